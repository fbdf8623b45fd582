/*
 * Receives hover events for a tile collider and ignores them.
 */
using UnityEngine;

public class collider_Tile : MonoBehaviour {
	
	public void OnHover(bool arg_Enter)
	{
	}
}
