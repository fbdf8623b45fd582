/*
 * A Building subclass whose per-state behaviours do the work. Initialize registers the
 * searching-ground, normal and installing behaviours, enters SEARCHING_GROUND, then loads the
 * sprite and footprint from the tile set database. Every UI handler forwards to whichever
 * behaviour is current, so the same tap acts differently while placing or after placement.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Tile : Building {

	public Tile() {

	}

	public void Awake () {
		base.Awake();
	}

	public void Start() {
		base.Start();
	}
	
	/// <summary>
	/// The type and UID are set after base.Initialize, before the behaviours and database lookups
	/// that read m_UID.
	/// </summary>
	public override void Initialize (int arg_UID, bool arg_LoadAsset = true) {
		base.Initialize(arg_UID, arg_LoadAsset);
		m_BuildingType = BuildingType.TILE;
		m_UID = arg_UID;
		AddBehavior(BuildingState.SEARCHING_GROUND, new bh_tile_SearchingGround(gameObject));
		AddBehavior(BuildingState.NORMAL, new bh_tile_Normal(gameObject));
		AddBehavior(BuildingState.INSTALLING, new bh_tile_Install(gameObject));
		ChangeState(BuildingState.SEARCHING_GROUND);

		ChangeAni();
		
		SetSize();
	}

	//Ani is Tile Num
	public override void ChangeAni() {
		SQLiteQuery queryResult;
		queryResult = dbwrapper_TileSet.GetInfo(m_UID, "ani");
		queryResult.Step();
		// The ani value must be two integers joined by an underscore, or int.Parse throws. Only
		// the first part is stored, as m_SetID, and the sprite itself is chosen by m_UID.
		string[] key = queryResult.GetString("ani").Split('_');

		int id = int.Parse(key[0]);
		int set = int.Parse(key[1]);
		queryResult.Release();

		this.m_SetID = id;

		tk2dSprite newImage = m_go_AniClip.GetComponent<tk2dSprite>();

		Undisposables.m_ResourcePool.SetTk2dSprite(newImage, AssetResourcePool.AtlasType.TILE, m_UID);
	}

	public override void SetSize() {
		SQLiteQuery queryResult = dbwrapper_TileSet.GetSingleRecord(m_UID, "size");
		queryResult.Step();
		string size = queryResult.GetString("size");
		// The size is stored as WIDTHxHEIGHT, so "2x3" gives width 2 and height 3. The region
		// checker turns that into a 2 by 3 box grid, with at most 4 per side.
		m_TileSize.m_Width = int.Parse(size.Split('x')[0]);
		m_TileSize.m_Height = int.Parse(size.Split('x')[1]);

		m_go_RegionChecker.GetComponent<RegionChecker> ().SetSize (m_TileSize.m_Width, m_TileSize.m_Height);

		queryResult.Release();
	}

	public void onclick_handler_OK() {
		m_CurrentBehavior.onclick_handler_OK(false);
	}
	
	public void onclick_handler_Cancel() {
		m_CurrentBehavior.onclick_handler_Cancel();
	}
	
	public void onclick_handler_Rotate() {
		m_CurrentBehavior.onclick_handler_Rotate();
	}
	
	public void onpress_handler_Move(bool arg_IsDown) {
		m_CurrentBehavior.onpress_handler_Move(arg_IsDown);
	}
	
	public void ondrag_handler_Move(Vector2 arg_Delta) {
		m_CurrentBehavior.ondrag_handler_Move(arg_Delta);
	}

	public void onclick_MainCollider () {
		m_CurrentBehavior.onclick_MainCollider();
	}

	public void onclick_handler_Inventory() {
		// The first handler forwards the inventory action to the current behaviour. The second
		// one, for cancel, does nothing.
		List<mbox_Window_Confirm.OnEndDelegate> list_handlers = new List<mbox_Window_Confirm.OnEndDelegate>();
		list_handlers.Add(new mbox_Window_Confirm.OnEndDelegate(
			() => {
				m_CurrentBehavior.onclick_handler_Inventory();
			}));
		list_handlers.Add(new mbox_Window_Confirm.OnEndDelegate(
			() => {
				//취소버튼 눌렀을때 할일
			}));
		
		MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "보관함에 넣으실래요?", list_handlers);
	}
	
	public void onclick_handler_Sell() {
		m_CurrentBehavior.onclick_handler_Sell();
	}
}
