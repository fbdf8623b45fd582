/*
 * Start and Update are empty, so this component does nothing.
 */
using UnityEngine;

public class view_Coupon : MonoBehaviour
{

	void Start()
	{
	}

	void Update()
	{
	}
}
