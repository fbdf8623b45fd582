/*
 * Component that attaches a single public integer, Value, to a game object.
 */
using UnityEngine;

public class slottag_General : MonoBehaviour
{
    public int Value;
}
