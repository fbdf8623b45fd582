using System.Collections.Generic;
using UnityEngine;

// a placeable map object (Deco, Tile): size in tiles, map index, flip, and one behaviour per BuildingState
public class Building : MonoBehaviour
{
	public struct TileSize { public int m_Width; public int m_Height; }

	[HideInInspector] public BuildingType m_BuildingType;
	[HideInInspector] public int m_UID;
	[HideInInspector] public int m_SetID;
	[HideInInspector] public TileSize m_TileSize;
	[HideInInspector] public GameObject m_go_AniClip;
	[HideInInspector] public GameObject m_go_RegionChecker;
	[HideInInspector] public GameObject m_go_Handler;
	[HideInInspector] public GameObject m_go_PathCollider;
	[HideInInspector] public GameObject m_go_LandCollider;
	[HideInInspector] public Vector3 m_OriginPos;
	[HideInInspector] public int m_MapIndex = -1;
	[HideInInspector] public bool m_Flipped;
	[HideInInspector] public bool m_FlippedBeforeChanged;
	[HideInInspector] public BuildingState m_CurrentState;
	[HideInInspector] public bh_Building m_CurrentBehavior;

	Dictionary<BuildingState, bh_Building> m_dic_Behavior = new Dictionary<BuildingState, bh_Building>();

	public int prop_UID { get { return m_UID; } }
	public int prop_MapIndex { get { return m_MapIndex; } set { m_MapIndex = value; } }
	public bool prop_Flipped { get { return m_Flipped; } }
	public bool prop_FlippedBeforeChanged { get { return m_FlippedBeforeChanged; } }

	public void Awake()
	{
		m_go_AniClip = ObjectFinder.Seek(gameObject, "AniClip");
		m_go_RegionChecker = ObjectFinder.Seek(gameObject, "RegionChecker");
		m_go_Handler = ObjectFinder.Seek(gameObject, "Handler");
		m_go_PathCollider = ObjectFinder.Seek(gameObject, "PathCollider");
		m_go_LandCollider = ObjectFinder.Seek(gameObject, "LandCollider");
	}

	public void Start() { }

	public void Update() { }

	public virtual void Initialize(int arg_UID, bool arg_LoadAsset = true)
	{
		m_UID = arg_UID;
		m_dic_Behavior.Clear();
	}

	public virtual void ChangeAni() { }

	public virtual void SetSize() { }

	public void AddBehavior(BuildingState arg_State, bh_Building arg_Behavior)
	{
		m_dic_Behavior[arg_State] = arg_Behavior;
	}

	public virtual void ChangeState(BuildingState arg_State)
	{
		m_CurrentState = arg_State;
		m_CurrentBehavior = m_dic_Behavior[arg_State];
	}

	public virtual void Rotate()
	{
		m_Flipped = !m_Flipped;
		Vector3 scale = m_go_AniClip.transform.localScale;
		m_go_AniClip.transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
	}

	static Map GetMap()
	{
		return ObjectFinder.Seek(GameObject.Find("Viewport"), "Map").GetComponent<Map>();
	}

	// where the building stands when its region's far corner is on this map index
	public Vector2 GetPosition(int arg_MapIndex)
	{
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetBuildingPosition(arg_MapIndex, m_TileSize.m_Width, m_TileSize.m_Height, m_Flipped);
	}

	// map index under the region's far corner now (-1 off the map)
	public int GetMapIndex()
	{
		return m_go_RegionChecker.GetComponent<RegionChecker>().GetTileIndex(m_TileSize.m_Width, m_TileSize.m_Height);
	}

	public int GetTileIndex()
	{
		return GetMapIndex();
	}

	// snap onto the nearest tile of the isometric grid (38 x 19, x/38 and y/19 of the same parity)
	public void Reposition()
	{
		Reposition(transform);
	}

	public static void Reposition(Transform transform)
	{
		Vector3 origin = GetMap().transform.position - new Vector3(0f, Map.m_TileHeight, 0f);	// a building stands half a tile below its tile (GetPosition)
		Vector3 local = transform.position - origin;
		int kx = Mathf.RoundToInt(local.x / Map.m_TileWidth);
		int ky = Mathf.RoundToInt(local.y / Map.m_TileHeight);
		if (((kx + ky) & 1) != 0)
			ky += local.y / Map.m_TileHeight > ky ? 1 : -1;
		transform.position = origin + new Vector3(kx * Map.m_TileWidth, ky * Map.m_TileHeight, local.z);
	}
}
