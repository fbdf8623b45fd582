using UnityEngine;

// the radial gauge that fills while a building is held down: prop_Value 0..1 is the sprite's fill
public class gauge_Radial : MonoBehaviour
{
	float m_Value;

	public float prop_Value
	{
		get { return m_Value; }
		set
		{
			m_Value = Mathf.Clamp(value, 0f, 1f);
			GetComponent<UISprite>().fillAmount = m_Value;
		}
	}
}
