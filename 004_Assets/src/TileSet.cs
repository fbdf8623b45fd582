/*
 * Marks a tile placed in the map editor. Its storage slot key is its map tile index, which the Map
 * computes from the tile's local position. Clicking the tile hands this object to
 * rootview_MapEditor to select it.
 */
using UnityEngine;

public class TileSet : MonoBehaviour {

	private int m_UID;
	private int m_StorageSlotKey;
	private bool m_CanBuildOnIt;
	public int prop_UID{
		get{ return m_UID; }
		set{ m_UID = value; }
	}

	public bool prop_CanBuildOnIt {
		get {return m_CanBuildOnIt;}
		set {m_CanBuildOnIt = value;}
	}
	public int prop_StorageSlotKey {
		get {return GetMapIndex();}
	}

	/// <summary>
	/// A new tile has UID 0 until prop_UID is set.
	/// </summary>
	void Awake(){
		m_UID = 0;
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public int GetMapIndex() {
		Vector2 pos = (Vector2)transform.localPosition;
		
		int index = ObjectFinder.Seek (GameObject.Find ("Viewport"), "Map").GetComponent<Map>().GetTileIndexByPosition(pos);

		return index;
	}

	public void onclick_Selected() {
		GameObject.Find("rootview_MapEditor").GetComponent<rootview_MapEditor>().SelectTile(gameObject);
	}

}
