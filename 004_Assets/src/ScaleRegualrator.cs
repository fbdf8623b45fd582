/*
 * Keeps this object's apparent size constant under camera zoom by setting its local scale to the
 * inverse of the tk2d camera's zoom factor. It recomputes on enable and on every zoom event; for
 * example, a zoom factor of 2 gives a scale of 0.5.
 */
using UnityEngine;

public class ScaleRegualrator : MonoBehaviour
{
    private Transform m_tf_Camera;
    private Transform m_tf_This;

    private globaltouchenvethandler_City m_GlobalTouchEvent;

    private void Awake()
    {
        // Awake runs before OnEnable, so this handler exists before OnEnable subscribes to it.
        m_GlobalTouchEvent = ObjectFinder.Seek(GameObject.Find("System"), new string[] { "Tools", "GlobalTouchEventHandler" }).GetComponent<globaltouchenvethandler_City>();

        m_tf_Camera = GameObject.Find("cam_Main").transform;
        m_tf_This = transform;
    }

    private void OnEnable()
    {
        m_GlobalTouchEvent.prop_OnZoom += Zoom;
        // Applies the current zoom immediately instead of waiting for the next zoom event.
        Zoom();
    }

    private void OnDisable()
    {
        // Unsubscribing keeps a disabled object from still being rescaled.
        m_GlobalTouchEvent.prop_OnZoom -= Zoom;
    }

    private void Zoom()
    {
        var pos = m_tf_This.localPosition;
        float cameraScale = m_tf_Camera.GetComponent<tk2dCamera>().ZoomFactor;        
        float myScale = 1 / cameraScale;
        // Z stays 1 so only the on-screen width and height follow the zoom.
        m_tf_This.localScale = new Vector3(myScale, myScale, 1f);
    }
}
