using System.Collections;
using UnityEngine;

// town camera (Cameras/cam_Main, tk2dCamera): kept inside the map, focuses objects, and runs the train ride between towns
public class cam_Main : MonoBehaviour
{
	/// <summary>
	/// Zero unless set, so the train leaves on the next frame.
	/// </summary>
	public float prop_Interval { get; set; }	// seconds before the train leaves
	public bool prop_CanMove { get; private set; }

	/// <summary>
	/// With these defaults x stays in -1000..1000 and y in -1000..0.
	/// </summary>
	Vector2 m_Bound = new Vector2(1000f, 500f);	// half size of the area the camera may show

	void Awake()
	{
		prop_CanMove = true;
	}

	// objects on the map react to touches (false while leaving for another town)
	public void StandActiveObject(bool arg_Active)
	{
		prop_CanMove = arg_Active;
		SetObjectsTouchable(arg_Active);
	}

	void SetObjectsTouchable(bool arg_Active)
	{
		// Passing true reaches inactive objects too. Objects added after this call keep their
		// colliders as they were.
		foreach (Collider2D col in ObjectFinder.Seek(GameObject.Find("Viewport"), "Objects").GetComponentsInChildren<Collider2D>(true))
			col.enabled = arg_Active;
	}

	// stop any camera move started by a drag
	public void DontMoveCam()
	{
		// Stops every iTween on the camera object, not only the drag move.
		iTween.Stop(gameObject);
	}

	// bounds from the map size (tiles 38x19 around the origin)
	public void SetSize()
	{
		// Height is doubled here and again in Refresh. With tiles 100x50 on a 10x10 map, x stays
		// in -1000..1000 and y in -2000..0.
		m_Bound = new Vector2(Map.m_TileWidth * MapManager.prop_Size.Width, Map.m_TileHeight * 2f * MapManager.prop_Size.Height);
		Refresh();
	}

	public void FocusToObject(GameObject arg_Target)
	{
		// Keeps the camera's own z. Refresh may then pull it back, so an object near the edge is
		// not centred.
		transform.position = new Vector3(arg_Target.transform.position.x, arg_Target.transform.position.y, transform.position.z);
		Refresh();
	}

	public void Refresh()
	{
		Vector3 pos = transform.position;
		pos.x = Mathf.Clamp(pos.x, -m_Bound.x, m_Bound.x);
		// The camera only goes below the origin: y is kept between -2 times the bound and 0.
		pos.y = Mathf.Clamp(pos.y, -m_Bound.y * 2f, 0f);
		transform.position = pos;
	}

	// leave the town shown now: to the friend's town being visited, or back home
	public void StartTrain()
	{
		StartCoroutine(co_StartTrain());
	}

	IEnumerator co_StartTrain()
	{
		// Touches stay off for the whole wait and the town change.
		yield return new WaitForSeconds(prop_Interval);
		MakeCity_Friend friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>();
		if (friend.m_FriendInvite)
			friend.CitySetting();
		else
		{
			// home: the friend's buildings and menus go, my town loads anew
			friend.InActiveObjects();
			friend.ReSetData();
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo").GetComponent<rootview_UserInfo>().ViewFriend(false);
			ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MenuBar").GetComponent<rootview_MenuBar>().ViewFriend(false);
			ObjectFinder.Seek(GameObject.Find("System"), "Tools", "SceneScheduler").GetComponent<sschd_City>().ReturnMyTown();
		}
		// Both branches end here, giving back touches and camera moves.
		StandActiveObject(true);
	}
}
