/*
 * Sets the orthographic size at start so a 1280×720 view stays fully visible on screens narrower
 * than 16:9.
 */
using UnityEngine;

public class CameraScale : MonoBehaviour
{
    void Start()
    {
        float compare_Value = 1280.0f / 720.0f;
        float check_value = (float)Screen.width / (float)Screen.height;

        // At 4:3, 360 × 1.778 / 1.333 gives 480, while 16:9 or wider keeps 360.
        float ratio_Value = compare_Value > check_value ? 360.0f * compare_Value / check_value : 360.0f;

        GetComponent<Camera>().orthographicSize = ratio_Value;
    }
}
