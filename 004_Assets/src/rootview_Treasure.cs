/*
 * Controls the tavern's treasure-hunt screen: a main menu with an NPC greeting, plus map, area,
 * stage-detail and completion sub-views that are reached from it. Show raises the tavern's drawing
 * order and hides quest UI, and Hide puts both back. A tavern below level 1 gets the upgrade view
 * in place of the menu. Callers can queue a TreasureInfo with SelectAfterShow, and the next Show
 * opens the map and the view that matches that entry's state.
 */
using UnityEngine;
using System;

public class rootview_Treasure : View
{
	private Tavern			m_Tavern = null;
	/// <summary>
	/// Never read or written in the code here.
	/// </summary>
	private	int[]			m_map_KeyArray;
	/// <summary>
	/// One-shot entry opened by the next Show and then cleared.
	/// </summary>
	private	TreasureInfo	m_SelectAfterShow = null;

	public void SelectAfterShow( TreasureInfo arg_Info)
	{
		m_SelectAfterShow = arg_Info;
	}

#region Initialize
	public override void Initialize (bool arg_ApplySub = false)
	{
		m_Tavern = ObjectFinder.Seek( GameObject.Find("Viewport") , new string[]{"Objects" , "Buildings" , "Tavern"}).GetComponent<Tavern>();
		// Initializes the area, stage and completion sub-views once; the map and upgrade views are
		// not initialized here.
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_Area"}).GetComponent<view_TreasureProgress>().Initialize();
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_Tamhum_Detail"}).GetComponent<view_TreasureStage>().Initialize();
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_Tamhum_Complete"}).GetComponent<view_TreasureComplete>().Initialize();
	}
#endregion

#region Show
	public override void Show (params object[] arg_Params)
	{
		// The base Show always gets an empty array, so any arguments passed in do not reach it.
		base.Show(new object[0]);

		GameObject.Find("GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().prop_ZoomFactor =1;

		this.gameObject.SetActive( true);
	
		VirtualUI.SetUpgradeVUI( true);
		MapManager.EnableQuestButton(false , true);
		MandrakeManager.SetActiveQuestIcon(false);


		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_menu"}).SetActive( true);
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_title"}).SetActive( true);
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "ctl_Window_Request"}).SetActive( true);

		// Raises the tavern animation's sorting order so it draws over the map while this screen
		// is open; Hide sets it back to 3500.
		ObjectFinder.Seek( GameObject.Find("Buildings") , new string[]{ "Tavern" , "AniClip" }).GetComponent<Renderer>().sortingOrder = 24500;


		// A tavern below level 1 shows the upgrade view with the menu hidden, and skips the NPC
		// greeting setup below.
		if( m_Tavern.prop_Level < 1)
		{
			ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_menu"}).SetActive( false);
			ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_Upgrade"}).GetComponent<view_TreasureUpgrading>().Show();
		}
		else
		{
			ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_menu"}).SetActive( true);

			ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_Upgrade"}).SetActive( false);

			ObjectFinder.Seek( GameObject.Find("UI") , new string[]{ "rootview_UserInfo" , "[group_user_info]"}).SetActive( true);
			ObjectFinder.Seek( GameObject.Find("UI") , new string[]{ "rootview_UserInfo" , "[group_inven]"}).SetActive( true);

			ctl_Window_Request requestWindow = ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "ctl_Window_Request"}).GetComponent<ctl_Window_Request>();

			
			requestWindow.Initialize();

			// Loads the NPC with uid 1 for the request window's name, greeting and portrait.
			SQLiteQuery qr_Character = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT , "Npcs" , string.Format( "uid = {0}" , 1) , false , new string[]{"*"});
			qr_Character.Step();

			requestWindow.SetCharacterName(qr_Character.GetString("name"));
			// Random.Range with int bounds excludes the upper bound, so this reads greeting_1,
			// greeting_2 or greeting_3.
			requestWindow.SetComment( qr_Character.GetString( string.Format("greeting_{0}" , UnityEngine.Random.Range( 1 , 4))));

			string name = qr_Character.GetString("char_img");
			UITexture resource = ObjectFinder.Seek( this.gameObject , new string[]{"Root" , "ctl_Window_Request" , "portrait"}).GetComponent<UITexture>();
			Undisposables.m_ResourcePool.ReadIllust( name , resource);

			qr_Character.Release();

		}

		// Goes straight to the map and the view for the queued entry, then clears it so a later
		// Show starts at the menu.
		if( m_SelectAfterShow != null)
		{
			Onclick_TreasureHunt();
			Onclick_SelectInfo( m_SelectAfterShow);
			m_SelectAfterShow = null;
		}
	}
#endregion

	public void Refresh()
	{
		// Only the map and stage-detail views are refreshed; the area and completion views update
		// when they are shown.
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Map"}).GetComponent<view_TreasureMap>().Refresh();
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Tamhum_Detail"}).GetComponent<view_TreasureStage>().Refresh();

	}


	#region OnClick

	public void Onclick_Talk()
	{


		SQLiteQuery qr_Npc = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Npcs", string.Format("uid={0}" , 1) , false , new string[]{"dialog_list"});
		qr_Npc.Step();

		string dialog_list = qr_Npc.GetString("dialog_list");
		// dialog_list is expected to hold at least three comma-separated integers: dialog uid,
		// speaker uid, then portrait position; fewer entries or non-numeric values throw here.
		string[] arrString = dialog_list.Split(',');
		int konDialogUid 		= int.Parse(arrString[0]);
		int konUid				= int.Parse( arrString[1]);
		int konportraitPosition = int.Parse( arrString[2]);

		qr_Npc.Release();

		// The screen is closed before the dialog starts, and the dialog's end callback reopens it
		// with Show.
		Close();
		
		rootview_Dialog dialogroot = ObjectFinder.Seek( GameObject.Find("UI") , new string[]{"rootview_Dialog"}).GetComponent<rootview_Dialog>();
		dialogroot.ShowDialog( konDialogUid , konUid , true, null , konportraitPosition);
		
		dialogroot.m_OnEnd = delegate
		{
			Show();
		};

	}

	public void Onclick_TreasureHunt()
	{
		// Hides the menu and title while the map is up; Onclick_ReturnFromMap turns them back on.
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_menu"}).SetActive( false);
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_title"}).SetActive( false);
		this.Refresh();
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Map"}).GetComponent<view_TreasureMap>().Show();
	}

	public void Onclick_ReturnFromMap()
	{
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_menu"}).SetActive( true);
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_title"}).SetActive( true);
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "ctl_Window_Request"}).SetActive( true);
	}

	public void TreasureHuntFinished( TreasureInfo arg_Info)
	{
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Tamhum_Complete"}).GetComponent<view_TreasureComplete>().Show( arg_Info);
	}

	public void Onclick_SelectInfo( TreasureInfo arg_Info)
	{
		// Only AVAILABLE, EXPLORING and COMPLETED open a view (area, stage detail, completion);
		// every other state does nothing.
		switch( arg_Info.m_State)
		{
		case TreasureState.LOCKED :
			break;
		case TreasureState.AVAILABLE :
			ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Area"}).GetComponent<view_TreasureProgress>().Show( arg_Info);
			break;
		case TreasureState.EXPLORING :
			ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Tamhum_Detail"}).GetComponent<view_TreasureStage>().Show( arg_Info);
			break;
		case TreasureState.COMPLETED :
			ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Tamhum_Complete"}).GetComponent<view_TreasureComplete>().Show( arg_Info);
			break;
		case TreasureState.FULL :
			break;
		case TreasureState.UNAVAILABLE :
			break;
		default :
			break;
		}
	}
#endregion

#region Hide
	public override void Hide ()
	{
		// Besides hiding, this undoes Show's side effects: virtual UI, quest button and quest icon
		// are restored, and every sub-view is switched off.
		base.Hide ();

		VirtualUI.SetUpgradeVUI( false);
		MapManager.EnableQuestButton(true , true);

		MandrakeManager.SetActiveQuestIcon(true);
		
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Area"}).SetActive( false);
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Map"}).SetActive( false);
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Tamhum_Detail"}).SetActive( false);
		ObjectFinder.Seek( this.gameObject , new string[]{ "Root", "view_Tamhum_Complete"}).SetActive( false);

		// Returns the tavern animation to the sorting order it has outside this screen.
		ObjectFinder.Seek( GameObject.Find("Viewport") , new string[]{"Objects" ,"Buildings" , "Tavern" , "AniClip"}).GetComponent<Renderer>().sortingOrder = 3500;
	}

	public void Close()
	{
		Hide();
	}
#endregion
}
