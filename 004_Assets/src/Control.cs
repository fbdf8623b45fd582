using UnityEngine;

// base of the small UI controls (tblock_Normal, toggle_Normal)
public class Control : MonoBehaviour
{
}
