// Stand-in for the offerwall ad SDKs' components (IGAWorks, Appang): there is no offerwall to show.
using UnityEngine;

public class IGAWorks : MonoBehaviour
{
	public void onclick_OpenOfferwall() { }
}

public class Appang : MonoBehaviour
{
	public void onclick_OpenOfferwall() { }
}
