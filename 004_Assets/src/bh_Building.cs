using UnityEngine;

// what a Building does with its handler buttons and drags in one BuildingState; the state classes override what they need
public class bh_Building
{
	protected GameObject m_go_Root;

	public bh_Building(GameObject arg_Root)
	{
		m_go_Root = arg_Root;
	}

	/// <summary>
	/// Looked up on each access; the root must carry a Building.
	/// </summary>
	protected Building prop_Building { get { return m_go_Root.GetComponent<Building>(); } }

	public virtual void onclick_handler_OK(bool buildnow = false) { }

	public virtual void onclick_handler_Cancel() { }
	public virtual void onclick_handler_Inventory() { }
	public virtual void onclick_handler_Sell() { }

	public virtual void onclick_handler_Rotate()
	{
		prop_Building.Rotate();
	}

	// let go after a drag: onto the nearest tile
	public virtual void onpress_handler_Move(bool arg_IsDown)
	{
		// Snaps only on release, not while held.
		if (!arg_IsDown)
			prop_Building.Reposition();
	}

	public virtual void ondrag_handler_Move(Vector2 arg_Delta)
	{
		// Screen delta divided by zoom so the building follows the pointer: 10 px at zoom 2 moves
		// 5 units.
		float zoom = GameObject.Find("cam_Main").GetComponent<tk2dCamera>().ZoomFactor;
		m_go_Root.transform.position += (Vector3)(arg_Delta / zoom);
	}

	public virtual void onclick_MainCollider() { }

	public int GetTileIndex()
	{
		return prop_Building.GetMapIndex();
	}

	public void Destory()
	{
		// Removes the whole root object at the end of the frame; code after the call still runs
		// this frame.
		GameObject.Destroy(m_go_Root);
	}
}
