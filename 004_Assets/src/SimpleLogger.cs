/*
 * A MonoBehaviour exposing one public method, PrintSomething, with an empty body.
 */
using UnityEngine;

public class SimpleLogger : MonoBehaviour
{
	#region Method
	public void PrintSomething() {
	}
	#endregion
}
