using UnityEngine;

// the radial gauge that fills while a building is held down: prop_Value 0..1 is the sprite's fill
public class gauge_Radial : MonoBehaviour
{
	public float prop_Value
	{
		// Values outside 0..1 are clamped, so 1.4 fills the sprite fully.
		set { GetComponent<UISprite>().fillAmount = Mathf.Clamp(value, 0f, 1f); }
	}
}
