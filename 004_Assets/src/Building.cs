using System;
using System.Collections.Generic;
using UnityEngine;
using ShareLogic.GameLogic;
using VELROVIK;
using VELROVIK.ShareDataFormat;

// a placeable map object (Deco, Tile, House, Factory): size in tiles, map index, flip, and one behaviour per BuildingState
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
	/// <summary>
	/// -1 is the value GetMapIndex gives off the map; PickUp refreshes it from where the building
	/// stands.
	/// </summary>
	[HideInInspector] public int m_MapIndex = -1;
	[HideInInspector] public bool m_Flipped;
	[HideInInspector] public bool m_FlippedBeforeChanged;
	[HideInInspector] public BuildingState m_CurrentState;
	[HideInInspector] public bh_Building m_CurrentBehavior;

	/// <summary>
	/// Filled through AddBehavior and emptied by Initialize.
	/// </summary>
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
		// Every behaviour is cleared here, so AddBehavior calls must come after Initialize or
		// ChangeState finds nothing.
		m_dic_Behavior.Clear();
	}

	public virtual void ChangeAni() { }

	public virtual void SetSize() { }

	public void AddBehavior(BuildingState arg_State, bh_Building arg_Behavior)
	{
		// The indexer replaces an earlier behaviour for the same state instead of throwing.
		m_dic_Behavior[arg_State] = arg_Behavior;
	}

	public virtual void ChangeState(BuildingState arg_State)
	{
		// The state is set before the lookup, so a state with no behaviour throws
		// KeyNotFoundException with m_CurrentState already changed.
		m_CurrentState = arg_State;
		m_CurrentBehavior = m_dic_Behavior[arg_State];
	}

	public virtual void Rotate()
	{
		// Only the AniClip child is mirrored, by negating its x scale, so two calls restore it;
		// GetPosition passes m_Flipped on.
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
		// In tile units, local (1.05, 0.26) rounds to kx 1, ky 0; the sum is odd and 0.26 lies
		// above 0, so ky becomes 1.
		int kx = Mathf.RoundToInt(local.x / Map.m_TileWidth);
		int ky = Mathf.RoundToInt(local.y / Map.m_TileHeight);
		if (((kx + ky) & 1) != 0)
			ky += local.y / Map.m_TileHeight > ky ? 1 : -1;
		// local.z goes back unchanged, so the depth stays what it was.
		transform.position = origin + new Vector3(kx * Map.m_TileWidth, ky * Map.m_TileHeight, local.z);
	}

	// House and Factory: one taken out of the inventory or the store to place (Place: OK builds it where it stands, Cancel drops it),
	// or picked up on the map (PickUp: OK moves it there, Cancel puts it back); under construction until m_BuildCompleteTime
	protected bool m_Placing;
	protected bool m_Moving;
	public DateTime m_BuildCompleteTime;

	static bool prop_InFriendTown { get { return GameObject.Find("Undisposables").Seek("MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite; } }
	protected static rootview_MapEditor prop_MapEditor { get { return ObjectFinder.Seek(GameObject.Find("UI"), "rootview_MapEditor").GetComponent<rootview_MapEditor>(); } }

	protected void Place(int arg_UID, BuildingType arg_Type)
	{
		// m_Placing is set before the virtual Initialize, so an override can already read it.
		m_Placing = true;
		Initialize(arg_UID);
		m_go_Handler.GetComponent<Handler>().Show(Handler.HandlerType.INVENTORY, arg_Type);
		m_go_RegionChecker.GetComponent<RegionChecker>().Show(true);
	}

	// held long: the map editor with it picked up
	protected void PickUp(BuildingType arg_Type)
	{
		ObjectFinder.Seek(gameObject, "gauge_ChangeToEditMode").SetActive(false);
		prop_MapEditor.Show();
		m_go_Handler.GetComponent<Handler>().Show(Handler.HandlerType.MAP, arg_Type);
		prop_MapEditor.SelectObject(true, gameObject);
		m_go_RegionChecker.GetComponent<RegionChecker>().Show(true);
		m_Moving = true;
		// The start point for PutBack, and the index the move starts from for Confirm.
		m_OriginPos = transform.position;
		m_MapIndex = GetMapIndex();
		GameObject.Find("rootview_MenuBar").GetComponent<rootview_MenuBar>().LaunchMapEditor(true);
	}

	// the handler's move button: dragged, let go on the nearest tile
	protected void Drag(Vector2 arg_Delta)
	{
		if (m_Placing || m_Moving)
			transform.position += (Vector3)(arg_Delta / GameObject.Find("cam_Main").GetComponent<tk2dCamera>().ZoomFactor);
	}

	protected void Drop(bool arg_IsDown)
	{
		// Snaps only when the press ends.
		if ((m_Placing || m_Moving) && !arg_IsDown)
			Reposition();
	}

	// OK on a free place: the move (from m_MapIndex to here) or the build of one to place (here)
	protected void Confirm(Action<int, int> arg_Move, Action<int> arg_Build)
	{
		// Does nothing unless placing or moving and RegionChecker allows the spot.
		if (!(m_Placing || m_Moving) || !m_go_RegionChecker.GetComponent<RegionChecker>().CanBuildNow())
			return;
		if (m_Moving)
			arg_Move(m_MapIndex, GetMapIndex());
		else
			arg_Build(GetMapIndex());
	}

	// the move was taken: it stays here
	protected void Moved()
	{
		// Taken before PutBack, whose restore then leaves the building where it was dropped.
		m_OriginPos = transform.position;
		PutBack();
	}

	// Cancel: one to place (or one built and put aside) goes, one picked up goes back where it stood
	protected void PutBack()
	{
		if (m_Moving)
			transform.position = m_OriginPos;
		m_Moving = false;
		// An inactive object is destroyed like one still being placed.
		if (m_Placing || !gameObject.activeSelf)
		{
			prop_MapEditor.RestoreSelectedObject();
			Destroy(gameObject);
			return;
		}
		m_go_Handler.SetActive(false);
		m_go_RegionChecker.SetActive(false);
		prop_MapEditor.SelectObject(false, null);
	}

	// the handler's inventory button: asked first
	protected void AskToStore(mbox_Window_Confirm.OnEndDelegate arg_Store)
	{
		List<mbox_Window_Confirm.OnEndDelegate> callbacks = new List<mbox_Window_Confirm.OnEndDelegate>();
		callbacks.Add(arg_Store);
		// The second button does nothing.
		callbacks.Add(() => { });
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "보관함에 넣으실래요?", callbacks);
	}

	// under construction (arg_IsBuildState): BuildComplete when its time comes
	protected void Construct(bool arg_IsBuildState)
	{
		// Cancelled first, so only one Constructed call is ever pending; calling again
		// reschedules.
		CancelInvoke("Constructed");
		if (arg_IsBuildState)
			Invoke("Constructed", (float)Math.Max(0, (m_BuildCompleteTime - DateTime.Now).TotalSeconds));
	}

	// its time is up: told once the town's load is over (in a friend's town the buildings are the friend's)
	void Constructed()
	{
		// In a friend's town it stops here, with no retry.
		if (prop_InFriendTown)
			return;
		if (GameObject.Find("Undisposables").Seek("LoadingMonitor").activeSelf)
			Invoke("Constructed", 1f);
		else
			BuildComplete();
	}

	protected virtual void BuildComplete() { }

	// tapped while being built: done now for stars (one a GameSettings build_now_time_per_cash of the time left), asked first
	protected void AskToCompleteNow(Action<UserCost> arg_Complete)
	{
		if (prop_InFriendTown)
			return;
		// The setting must be in TimeSpan.Parse format, or this throws FormatException.
		int price = GeneralLogic.CalucateNeedCashWithIntervalPerCash(m_BuildCompleteTime - DateTime.Now, TimeSpan.Parse(GameSettings.build_now_time_per_cash));
		// Too little cash returns without showing the confirm box.
		if (!UserInfoManager.CheckCurrencyEnough(CostType.CASH, price))
			return;
		List<mbox_Window_Confirm.OnEndDelegate> callbacks = new List<mbox_Window_Confirm.OnEndDelegate>();
		callbacks.Add(() => arg_Complete(new UserCost(CostTypes.CASH, price)));
		callbacks.Add(() => { });
		MessageBoxManager.ShowResourceConfirmBox(CostType.CASH, TextConvertor.Load(18), price, callbacks);
	}
}
