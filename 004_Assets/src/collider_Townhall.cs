/*
 * Routes a town hall click to Townhall outside edit mode and to House inside it.
 */
using UnityEngine;

public class collider_Townhall : MonoBehaviour {

	public GameObject m_Root;
	void OnClick()
	{
		if(SystemStatus.IsEditMode() == false)
		{
			m_Root.GetComponent<Townhall>().Onclick_MainCollider();
		}
		else
		{
			m_Root.GetComponent<House>().OnClick_MainCollider();
		}
	}
}
