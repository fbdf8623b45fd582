using System;
using UnityEngine;

// town pan / zoom input (System/Tools/GlobalTouchEventHandler): drags move cam_Main, zoom changes its tk2dCamera
public class globaltouchenvethandler_City : MonoBehaviour
{
	public event Action prop_OnZoom;
	public bool prop_status_Zooming { get; set; }

	const float c_MinZoom = 0.5f;
	const float c_MaxZoom = 2f;

	bool m_Pressed;
	cam_Main m_Cam;

	cam_Main Cam
	{
		// The camera is found on first use and cached after that.
		get { return m_Cam ?? (m_Cam = ObjectFinder.Seek(GameObject.Find("Cameras"), "cam_Main").GetComponent<cam_Main>()); }
	}

	public float prop_ZoomFactor
	{
		get { return Cam.GetComponent<tk2dCamera>().ZoomFactor; }
		set
		{
			// Zoom stays within 0.5 to 2. Listeners are called on every set, even when the value
			// does not change.
			Cam.GetComponent<tk2dCamera>().ZoomFactor = Mathf.Clamp(value, c_MinZoom, c_MaxZoom);
			if (prop_OnZoom != null)
				prop_OnZoom();
		}
	}

	// the map size changed: the camera keeps inside it
	public void SetSize()
	{
		prop_ZoomFactor = 1f;
		Cam.Refresh();
	}

	public void OnPressExternal(bool arg_Pressed)
	{
		m_Pressed = arg_Pressed;
		if (arg_Pressed)
			Cam.DontMoveCam();
	}

	public void OnDrag(Vector2 arg_Delta)
	{
		if (!m_Pressed || prop_status_Zooming || !Cam.prop_CanMove)
			return;
		// The camera moves against the drag and less when zoomed in: at zoom 2, a 10-unit drag
		// moves it 5.
		Cam.transform.position -= (Vector3)(arg_Delta / prop_ZoomFactor);
		Cam.Refresh();
	}

	// leaving the town scene: no more input, listeners dropped
	public void ExitGameScene()
	{
		m_Pressed = false;
		prop_status_Zooming = false;
		prop_OnZoom = null;
	}
}
