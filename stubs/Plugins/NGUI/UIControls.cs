// Stand-in for NGUI's event path and controls (UICamera, EventDelegate, UIButton, UIToggle, UIProgressBar, UISlider, UIScrollBar, UIInput).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public delegate void BoolDelegate(GameObject go, bool state);

	public static BoolDelegate onPress;

	// Sends an NGUI event (OnClick, OnPress, OnDrag...) to the object's scripts, as NGUI does.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (funcName == "OnPress" && onPress != null) onPress(go, (bool)obj);
	}

	// A tap: press, release, click.
	public static void Click(GameObject go)
	{
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
	}
}

public class EventDelegate
{
	public delegate void Callback();

	Callback m_Callback;

	public EventDelegate(Callback call) { m_Callback = call; }

	public bool Execute()
	{
		if (m_Callback == null) return false;
		m_Callback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color defaultColor = Color.white;
	public GameObject tweenTarget;

	void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	bool m_Value;

	public bool value { get { return m_Value; } set { Set(value); } }

	/// <summary>
	/// Only stores the state; NGUI's UIToggle.Set also runs onChange delegates and updates its
	/// group.
	/// </summary>
	public void Set(bool state)
	{
		if (m_Value == state) return;
		m_Value = state;
	}

	void OnClick()
	{
		if (enabled) Set(!m_Value);
	}
}

public class UIProgressBar : MonoBehaviour
{
	public int numberOfSteps;
	public float alpha = 1f;
	float m_Value = 1f;

	public float value
	{
		get { return m_Value; }
		// Clamps and snaps to steps but, unlike NGUI, fires no onChange and redraws nothing.
		set
		{
			float v = Math.Clamp(value, 0f, 1f);
			if (numberOfSteps > 1) v = (float)Math.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			m_Value = v;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider
{
	public float barSize = 1f;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
	public string defaultText = "";
}
