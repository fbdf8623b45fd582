/*
 * Places decoration objects on the city map as a kind of building. Initialize registers the
 * search, normal and install behaviors, starts in SEARCHING_GROUND, loads the Spine animation and
 * sizes the colliders from the DecoSet table. Load moves an already placed deco to NORMAL. A
 * filled long-press gauge calls Onfull_Gauge, which pans the camera and then opens the map editor
 * on this object. Popup, press, drag and click handlers forward to the behavior for the current
 * state.
 */
using UnityEngine;
using Spine.Unity;

public class Deco : Building {
	
	/// <summary>
	/// Colorized main collider, sized with the others in SetSize and pushed to the sort depth in
	/// SortBuilding.
	/// </summary>
	[HideInInspector]public GameObject m_go_MainCollider_colorized;
		
	public Vector2 m_Position;
	public int m_Order;
	public int m_Rotation;
	
	public void Awake()
	{
		base.Awake();
		m_go_MainCollider_colorized = ObjectFinder.Seek(gameObject, "MainCollider_colorized");
	}
	
	public void Start()
	{
		base.Start();
	}
	public  void Update()
	{
		base.Update();
		
	}
	
	public override void Initialize(int arg_UID, bool arg_LoadAsset = true)
	{
		base.Initialize(arg_UID, arg_LoadAsset);
		m_go_PathCollider.transform.localPosition = new Vector3(0f, 0, 0);
		m_BuildingType = BuildingType.DECO;
		m_UID =arg_UID;
		
		AddBehavior(BuildingState.SEARCHING_GROUND, new bh_deco_SearchingGround(gameObject));
		AddBehavior(BuildingState.NORMAL, new bh_deco_Normal(gameObject));
		AddBehavior(BuildingState.INSTALLING, new bh_deco_Install(gameObject));
		ChangeState(BuildingState.SEARCHING_GROUND);
		
		// With arg_LoadAsset false the Spine data is not requested, but the size and position are
		// still set.
		if(arg_LoadAsset == true)
		{
			ChangeAni();
		}

		SetSize();
		Reposition();
	}
	
	/// <summary>
	/// Puts an already placed deco straight into NORMAL, hides its handler and region checker, and
	/// sets its draw depth.
	/// </summary>
	public virtual void Load()
	{
		ChangeState(BuildingState.NORMAL);
		m_go_Handler.SetActive(false);
		m_go_RegionChecker.SetActive(false);
		SortBuilding();
	}
	
	public override void ChangeAni()
	{
		SQLiteQuery t_Record = dbwrapper_DecoSet.GetSingleRecord(m_UID, "name", "ani");
		t_Record.Step();
		// The ani field has the form pool_type: "12_3" gives the bundle deco_12.unity3d and the
		// skeleton asset 12_obj_3_SkeletonData.
		int t_PoolID =int.Parse(t_Record.GetString("ani").Split('_')[0]);
		int t_AniType =int.Parse(t_Record.GetString("ani").Split('_')[1]);
		string t_PoolName = string.Format("{0}{1}{2}", "deco_", t_PoolID, ".unity3d");
		string t_AniName = string.Format("{0}{1}{2}{3}", t_PoolID, "_obj_", t_AniType, "_SkeletonData");
		
		SkeletonAnimation t_SkeletonAni = m_go_AniClip.GetComponent<SkeletonAnimation>();
		// The renderer is enabled and the clip shown only in the callback, after the pool has set
		// the data asset.
		Undisposables.m_SpinePool.SetDataAsset(t_SkeletonAni, t_PoolName, t_AniName,() => {
			t_SkeletonAni.AnimationName = "animation";
			m_go_AniClip.GetComponent<MeshRenderer>().enabled = true;
			m_go_AniClip.SetActive(true);});
	}
	
	public override void SetSize ()
	{
		SQLiteQuery t_Record = dbwrapper_DecoSet.GetSingleRecord(m_UID, "size");
		t_Record.Step();
		string t_BuildingSize = t_Record.GetString("size");
		t_Record.Release();
		
		m_TileSize.m_Width = int.Parse(t_BuildingSize.Split('x')[0]);
		m_TileSize.m_Height= int.Parse(t_BuildingSize.Split('x')[1]);
		
		m_go_RegionChecker.GetComponent<RegionChecker>().SetSize(m_TileSize.m_Width, m_TileSize.m_Height);
		
		BoxCollider2D t_Collider_LandCol = m_go_LandCollider.GetComponent<BoxCollider2D>();
		BoxCollider2D t_Collider_PathCol = m_go_PathCollider.GetComponent<BoxCollider2D>();
		BoxCollider2D t_Collider_MainCol = m_go_MainCollider_colorized.GetComponent<BoxCollider2D>();
		
		// Each tile is 50 units. A 2x3 deco gets a 100 by 150 box offset by (25, 50), so the first
		// tile stays centred on the pivot and the rest extend toward +x and +y.
		t_Collider_MainCol.size  =new Vector2(m_TileSize.m_Width*50, m_TileSize.m_Height*50);
		t_Collider_MainCol.offset = new Vector2((t_Collider_MainCol.size.x-50)/2f, (t_Collider_MainCol.size.y-50)/2f);
		t_Collider_PathCol.size  =new Vector2(m_TileSize.m_Width*50, m_TileSize.m_Height*50);
		t_Collider_PathCol.offset = new Vector2((t_Collider_PathCol.size.x-50)/2f, (t_Collider_PathCol.size.y-50)/2f);
		t_Collider_LandCol.size  =new Vector2(m_TileSize.m_Width*50, m_TileSize.m_Height*50);
		t_Collider_LandCol.offset = new Vector2((t_Collider_LandCol.size.x-50)/2f, (t_Collider_LandCol.size.y-50)/2f);
	}
	
	
	public  void SortBuilding()
	{
		BoxCollider2D t_Collider = ObjectFinder.Seek(gameObject,"LandCollider").GetComponent<BoxCollider2D>();

		// Depth comes from the land collider's y plus three quarters of its offset, truncated and
		// then negated: y 100 with offset 50 gives -137 * 10 = -1370, so sortingOrder 3130 and
		// collider z 1370.
		int t_DepthIndex = -(int)(t_Collider.transform.position.y+(t_Collider.offset.y * 0.75f))*10;
		
		Renderer t_Model;
		t_Model = m_go_AniClip.GetComponent<Renderer>();
		t_Model.sortingOrder = t_DepthIndex+ 4500;
		
		ObjectFinder.Seek( m_go_AniClip, "MainCollider" ).transform.localPosition = new Vector3(0, 0, -t_DepthIndex);
		m_go_MainCollider_colorized.transform.localPosition = new Vector3(0, 0, -t_DepthIndex);
	}
	
	#region DecoClickHandler
	
	/// <summary>
	/// Called when the hold gauge fills. It hides the gauge and pans the camera to 60 units above
	/// the deco over distance × 0.001 s, then iTween calls OnComplete_Focus by name on this object.
	/// </summary>
	public void Onfull_Gauge()
	{
		ObjectFinder.Seek(gameObject, "gauge_ChangeToEditMode").SetActive(false);
		GameObject t_Cam = GameObject.Find("cam_Main");
		float t_Dist = Vector2.Distance((Vector2)t_Cam.transform.position, (Vector2)gameObject.transform.position);
		float t_Time = t_Dist * 0.001f;
		iTween.MoveTo(t_Cam, iTween.Hash("x", transform.position.x, "y", transform.position.y+60, "time", t_Time, "oncompletetarget", gameObject, "oncomplete", "OnComplete_Focus"));
	}

	public void OnComplete_Focus()
	{
		GameObject t_MenuBar  =GameObject.Find("rootview_MenuBar");
		GameObject t_UI  = GameObject.Find("UI");
		GameObject t_rootview_MapEditor = ObjectFinder.Seek(t_UI, "rootview_MapEditor");
		rootview_MapEditor t_Rootview_MapEditor = t_rootview_MapEditor.GetComponent<rootview_MapEditor>();
		t_Rootview_MapEditor.Show();
		
		m_go_Handler.GetComponent<Handler>().Show(Handler.HandlerType.MAP, BuildingType.DECO);
		
		t_Rootview_MapEditor.SelectObject(true, gameObject);
		// Position, map index and flip state are recorded as editing begins.
		m_OriginPos = transform.position;
		m_MapIndex = GetMapIndex();
		 m_FlippedBeforeChanged = m_Flipped;
		
		m_go_RegionChecker.GetComponent<RegionChecker>().Show(true);
		
		// Raises the clip's sortingOrder 20000 above the 4500 base that SortBuilding uses.
		ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Renderer>().sortingOrder =4500+ 20000;
		t_MenuBar.GetComponent<rootview_MenuBar>().LaunchMapEditor(true);
	}
	
	public override void ChangeState(BuildingState arg_State)
	{
		base.ChangeState(arg_State);
		
		// The touch sender, and with it the long-press gauge, works only in NORMAL; any other
		// state disables it.
		ObjectFinder.Seek(m_go_AniClip, "MainCollider").GetComponent<collider_TouchEventSender>().enabled = m_CurrentState == BuildingState.NORMAL;
	}
	
	public override void Rotate()
	{
		base.Rotate();		
		
		GameObject t_gauge = ObjectFinder.Seek(gameObject, "gauge_ChangeToEditMode");
		// Negates the gauge's x scale on each rotation and resets y and z to 1.
		t_gauge.transform.localScale = new Vector3(-(t_gauge.transform.localScale.x), 1f, 1f);
	}
	
	
	public void RefreshMainCollider()
	{
		// Re-enables the follower's collider for every attachment name it holds.
		var t_Anicollider = ObjectFinder.Seek(m_go_AniClip, "MainCollider").GetComponent<Spine.Unity.BoundingBoxFollower>();
		
		foreach(var item in t_Anicollider.attachmentNameTable)
    	{
			var t_Col = t_Anicollider.colliderTable[item.Key];
			t_Col.enabled = true;
		}
	}
	#endregion
	#region Popup Button
	public void onclick_handler_OK()
	{
		m_CurrentBehavior.onclick_handler_OK(false);
	}
		
	public void onclick_handler_Cancel()
	{
		m_CurrentBehavior.onclick_handler_Cancel();
	}
		
	public void onclick_handler_Rotate()
	{
		m_CurrentBehavior.onclick_handler_Rotate();
	}
	
	public void onclick_handler_Sell()
	{
		m_CurrentBehavior.onclick_handler_Sell();
	}
	
	public void onclick_handler_Inventory()
	{
		// In the confirm box, the first callback moves the deco to inventory through the current
		// behavior, and the second does nothing.
		System.Collections.Generic.List<mbox_Window_Confirm.OnEndDelegate> t_callbacklist = new System.Collections.Generic.List<mbox_Window_Confirm.OnEndDelegate>();
		t_callbacklist.Add(
			delegate() {
				m_CurrentBehavior.onclick_handler_Inventory();
			}
		);
		t_callbacklist.Add(
			delegate() {
				
			}
		);
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "보관함에 넣으실래요?", t_callbacklist); 
	}
	
	public void onpress_handler_Move(bool arg_IsDown)
	{
		m_CurrentBehavior.onpress_handler_Move(arg_IsDown);
	}
	#endregion
			
	#region Common Touch & Drag Handler
	public void ondrag_handler_Move(Vector2 arg_Delta)
	{
		m_CurrentBehavior.ondrag_handler_Move(arg_Delta);
	}
	#endregion
	
	
	public void onclick_MainCollider()
	{
		m_CurrentBehavior.onclick_MainCollider();
	}
}
