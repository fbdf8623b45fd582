/*
 * Runs the costume shop screen: it opens on an NPC greeting and a menu, and OnClick_Costume
 * switches to an editor with one slot and one scrolling list of costumes per avatar part. Two
 * part-to-id maps are shared with the list units: m_Dic_Info_Origin holds what the character wears
 * and m_Dic_Info_Selected what the player has picked, and units read both to mark themselves
 * equipped or selected. Picking a unit changes the selected map, its slot and the preview
 * character, and Apply sends both maps to the server; on success both maps are reloaded from the
 * new identity. The editor must be opened through OnClick_Costume before a pick, an Apply or a
 * unit refresh reads the maps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;

using Spine.Unity;

public class rootview_Costume : View
{
	/// <summary>
	/// Set by Initialize so that its hierarchy lookups run once, on the first Show.
	/// </summary>
	private bool m_Initialized;
	/// <summary>
	/// Part to costume id the character currently wears, copied from
	/// UserInfoManager.m_CharacterIdentity by SetCharacter; view_CostumeListUnit reads it to show
	/// its equipped mark.
	/// </summary>
	public Dictionary<SpineHelper.AvatarPart, int> m_Dic_Info_Origin;
	/// <summary>
	/// Part to costume id picked in the editor; it starts equal to the origin map and changes only
	/// through OnClick_Select, which is why CheckSame compares the two.
	/// </summary>
	public Dictionary<SpineHelper.AvatarPart, int> m_Dic_Info_Selected;
	/// <summary>
	/// Costume ids available per part, rebuilt by SetData each time the editor opens; each list is
	/// handed by reference to its view_CostumeList.
	/// </summary>
	private Dictionary<SpineHelper.AvatarPart, List<int>> m_Dic_List;
	/// <summary>
	/// List view per part, keyed by the upper-cased names of the children of Root/group_list.
	/// </summary>
	private Dictionary<SpineHelper.AvatarPart, view_CostumeList> m_Dic_Object;
	/// <summary>
	/// Display slot per part, keyed by the upper-cased names of the children of
	/// Root/group_center/slot.
	/// </summary>
	private Dictionary<SpineHelper.AvatarPart, view_CostumeDisplaySlot> m_Dic_Slot;
	
	/// <summary>
	/// Large preview figure under Root/group_center, dressed from the identity by SetCharacter and
	/// changed part by part by OnClick_Select.
	/// </summary>
	private SkeletonAnimation m_Character;
	
	/// <summary>
	/// Opens the shop front, not the editor; the parameter array is ignored, so the dialog callback
	/// in Onclick_Talk can call Show() with none.
	/// </summary>
	public override void Show ( params object[] arg_Params )
	{
		base.Show ();
		if ( !m_Initialized )
		{
			Initialize();
		}
		gameObject.SetActive( true );
		// VirtualUI, the quest button and the quest icon are switched here and switched back in
		// the else branch of Hide.
		VirtualUI.SetUpgradeVUI( true );
		MapManager.EnableQuestButton( false, true );
		MandrakeManager.SetActiveQuestIcon( false );
		// The CostumeShop clip is raised to sorting order 24500 while the view is open and the
		// world's Characters are hidden; Hide restores 4500 and shows them again.
		ObjectFinder.Seek( GameObject.Find( "Buildings" ), new string[]{
			"CostumeShop",
			"AniClip"
		} ).GetComponent<Renderer>().sortingOrder = 24500;
		ObjectFinder.Seek( GameObject.Find( "Objects" ), new string[]{
			"Characters"
		} ).SetActive( false );
		ctl_Window_Request temp_RequestView = ObjectFinder.Seek( gameObject, new string[]{
			"Root",
			"ctl_Window_Request"
		} ).GetComponent<ctl_Window_Request>();
		temp_RequestView.Initialize();
		// Only the first row of the Npcs query for uid 3 is read; its name, a greeting and its
		// portrait fill the request window.
		SQLiteQuery temp_Query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Npcs", string.Format( "uid = {0}", 3 ), false, new string[]{"*"} );
		temp_Query.Step();
		temp_RequestView.SetCharacterName( temp_Query.GetString( "name" ) );
		// Random.Range with int bounds excludes the upper bound, so the column read is greeting_1,
		// greeting_2 or greeting_3.
		temp_RequestView.SetComment( temp_Query.GetString( string.Format( "greeting_{0}", UnityEngine.Random.Range( 1, 4 ) ) ) );
		string temp_IllustPath = temp_Query.GetString( "char_img" );
		UITexture temp_Portrait = ObjectFinder.Seek( gameObject, new string[]{
			"Root",
			"ctl_Window_Request",
			"portrait"
		} ).GetComponent<UITexture>();
		Undisposables.m_ResourcePool.ReadIllust( temp_IllustPath, temp_Portrait );
		// Release comes after every GetString, since all three values are read from the same query
		// result.
		temp_Query.Release();
	}
	
	/// <summary>
	/// With the editor panel open, a hide request only closes the editor and returns to the menu; a
	/// second one hides the whole view and undoes what Show changed in the world.
	/// </summary>
	public override void Hide ()
	{
		if ( ObjectFinder.Seek( gameObject, new string[]{
			"Root",
			"group_center"
		} ).activeSelf )
		{
			OnClick_CloseCostume();
		}
		else
		{
			base.Hide();
			VirtualUI.SetUpgradeVUI( false );
			MapManager.EnableQuestButton( true, true );
			MandrakeManager.SetActiveQuestIcon( true );
			ObjectFinder.Seek( GameObject.Find( "Buildings" ), new string[]{
				"CostumeShop",
				"AniClip"
			} ).GetComponent<Renderer>().sortingOrder = 4500;
			ObjectFinder.Seek( GameObject.Find( "Objects" ), new string[]{
				"Characters"
			} ).SetActive( true );
			gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// Builds the part maps from the scene hierarchy; each child name, upper-cased, must parse as
	/// an AvatarPart or Enum.Parse throws, and two children naming the same part make
	/// Dictionary.Add throw. A child named hair, for example, maps to HAIR.
	/// </summary>
	public void Initialize ()
	{
		m_Initialized = true;
		
		m_Dic_Info_Origin = new Dictionary<SpineHelper.AvatarPart, int>();
		m_Dic_Info_Selected = new Dictionary<SpineHelper.AvatarPart, int>();
		
		m_Character = ObjectFinder.Seek( gameObject, new string[]{
			"Root",
			"group_center",
			"character"
		} ).GetComponent<SkeletonAnimation>();
		
		m_Dic_Object = new Dictionary<SpineHelper.AvatarPart, view_CostumeList>();
		foreach ( Transform temp_Object in this.transform.FindChild( "Root" ).FindChild( "group_list" ) )
		{
			SpineHelper.AvatarPart temp_Part = ( SpineHelper.AvatarPart )Enum.Parse( typeof( SpineHelper.AvatarPart ), temp_Object.name.ToUpper() );
			m_Dic_Object.Add( temp_Part, temp_Object.gameObject.GetComponent<view_CostumeList>() );
		}
		
		m_Dic_Slot = new Dictionary<SpineHelper.AvatarPart, view_CostumeDisplaySlot>();
		foreach ( Transform temp_Object in this.transform.FindChild( "Root" ).FindChild( "group_center" ).FindChild( "slot" ) )
		{
			SpineHelper.AvatarPart temp_Part = ( SpineHelper.AvatarPart )Enum.Parse( typeof( SpineHelper.AvatarPart ), temp_Object.name.ToUpper() );
			m_Dic_Slot.Add( temp_Part, temp_Object.GetComponent<view_CostumeDisplaySlot>() );
		}
	}
	
	/// <summary>
	/// Switches from the menu to the editor and registers ESC to close it again. The order of the
	/// setup calls matters: SetCharacter fills both maps before SetSlot reads the selected ids and
	/// before SetData sets up the lists, whose units read both maps in RefreshState.
	/// </summary>
	public void OnClick_Costume ()
	{
		ESCWindowCloser.Register( ObjectFinder.Seek( this.gameObject, new string[]{
			"Root",
			"group_center"
		} ), OnClick_CloseCostume, false );
		
		ObjectFinder.Seek( this.gameObject, new string[]{
			"Root",
			"view_menu"
		} ).SetActive( false );
		ObjectFinder.Seek( this.gameObject, new string[]{
			"Root",
			"ctl_Window_Request"
		} ).SetActive( false );
		ObjectFinder.Seek( this.gameObject, new string[]{
			"Root",
			"group_center"
		} ).SetActive( true );
		ObjectFinder.Seek( this.gameObject, new string[]{
			"Root",
			"group_list"
		} ).SetActive( true );
		SetCharacter();
		SetAnimation();
		SetSlot();
		SetData();
		
		// Resolves to the private Show(AvatarPart) overload rather than Show(params object[]),
		// since C# prefers the non-params match; the editor therefore opens on the hair tab.
		Show( SpineHelper.AvatarPart.HAIR );
	}
	
	//! 코스튬 대화!
	public void Onclick_Talk ()
	{
		// dialog_list of the Npcs row with uid 3 is read as comma-separated integers: island,
		// dialog and sub-dialog. Fewer than three fields throws IndexOutOfRangeException, and a
		// non-numeric field throws FormatException from int.Parse.
		var temp_Query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "Npcs", string.Format( "uid={0}", 3 ), false, new string[]{ "dialog_list" } );
		temp_Query.Step();
		string temp_DialogStr = temp_Query.GetString( "dialog_list" );
		string[] temp_DialogArr = temp_DialogStr.Split( ',' );
		int temp_Island = int.Parse( temp_DialogArr[ 0 ] );
		int temp_Dialog = int.Parse( temp_DialogArr[ 1 ] );
		int temp_SubDialog = int.Parse( temp_DialogArr[ 2 ] );
		temp_Query.Release();
		// If the editor panel is open, this only closes the editor; otherwise the whole view is
		// hidden before the dialog opens.
		this.Hide();
		rootview_Dialog view_Dialog = ObjectFinder.Seek( GameObject.Find( "UI" ), new string[]{
			"rootview_Dialog"
		} ).GetComponent<rootview_Dialog>();
		view_Dialog.ShowDialog( temp_Island, temp_Dialog, true, null, temp_SubDialog );
		// Assigned after ShowDialog returns, replacing any earlier value of m_OnEnd; when the
		// dialog ends, the parameterless Show reopens the shop front.
		view_Dialog.m_OnEnd = () => {
			Show();
		};
	}
	
	/// <summary>
	/// Reverses OnClick_Costume's panel switch and drops its ESC registration; the maps and the
	/// preview are left as they are until the next OnClick_Costume rebuilds them.
	/// </summary>
	public void OnClick_CloseCostume ()
	{
		ESCWindowCloser.Remove( OnClick_CloseCostume );
		
		ObjectFinder.Seek( this.gameObject, new string[]{
			"Root",
			"view_menu"
		} ).SetActive( true );
		ObjectFinder.Seek( this.gameObject, new string[]{
			"Root",
			"ctl_Window_Request"
		} ).SetActive( true );
		ObjectFinder.Seek( this.gameObject, new string[]{
			"Root",
			"group_center"
		} ).SetActive( false );
		
		ObjectFinder.Seek( this.gameObject, new string[]{
			"Root",
			"group_list"
		} ).SetActive( false );
	}
	
	public void OnClick_ShowList ( GameObject obj )
	{
		// The clicked tab's GameObject name, upper-cased, selects the part, so a tab named glasses
		// shows the GLASSES list; a name outside AvatarPart throws.
		SpineHelper.AvatarPart temp_Part = ( SpineHelper.AvatarPart )Enum.Parse( typeof( SpineHelper.AvatarPart ), obj.name.ToUpper() );
		Show( temp_Part );
	}
	
	/// <summary>
	/// Called by a list unit. Looks up the skin by lower-cased part and image id, records the pick
	/// only in the selected map, redraws that part's slot and dresses the preview; the origin map
	/// stays unchanged until the server confirms.
	/// </summary>
	public void OnClick_Select ( SpineHelper.AvatarPart arg_Part, int arg_Id )
	{
		var temp_Query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "CostumeItems", string.Format( "type = '{0}' and image ='{1}'", arg_Part.ToString().ToLower(), arg_Id.ToString() ), false, new string[]{ "skin" } );
		temp_Query.Step();
		string temp_Skin = temp_Query.GetString( "skin" );
		temp_Query.Release();
		
		m_Dic_Info_Selected[ arg_Part ] = arg_Id;
		m_Dic_Slot[ arg_Part ].SetUnit( arg_Part, arg_Id );
		
		SpineHelper.SwapAvatarPart( m_Character, arg_Part, temp_Skin );
	}
	
	public void OnClick_Apply ()
	{
		//! 다르지 않으면 변경 안되었다고 알람!
		bool temp_CheckSame =  CheckSame();
		
		// When no part differs, only a message is shown and nothing is sent.
		if ( temp_CheckSame )
		{
			MessageBoxManager.ShowSimpleCheckBox( TextConvertor.Load( 3208 ) );
		}
		else
		{
			// For each of the six parts, the request carries the worn id from the origin map and
			// the picked id from the selected map, plus the current transaction serial; indexing
			// throws KeyNotFoundException if SetCharacter has not filled the maps.
			ChangeAvataRequest temp_Request = new ChangeAvataRequest();
			temp_Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
			temp_Request.BeforeDressType = m_Dic_Info_Origin[ SpineHelper.AvatarPart.DRESS ];
			temp_Request.BeforeFaceType = m_Dic_Info_Origin[ SpineHelper.AvatarPart.FACE ];
			temp_Request.BeforeGlasses = m_Dic_Info_Origin[ SpineHelper.AvatarPart.GLASSES ];
			temp_Request.BeforeHairType = m_Dic_Info_Origin[ SpineHelper.AvatarPart.HAIR ];
			temp_Request.BeforeHatType = m_Dic_Info_Origin[ SpineHelper.AvatarPart.HAT ];
			temp_Request.BeforeWeapon = m_Dic_Info_Origin[ SpineHelper.AvatarPart.WEAPON ];
			temp_Request.AfterDressType = m_Dic_Info_Selected[ SpineHelper.AvatarPart.DRESS ];
			temp_Request.AfterFaceType = m_Dic_Info_Selected[ SpineHelper.AvatarPart.FACE ];
			temp_Request.AfterGlassesType = m_Dic_Info_Selected[ SpineHelper.AvatarPart.GLASSES ];
			temp_Request.AfterHairType = m_Dic_Info_Selected[ SpineHelper.AvatarPart.HAIR ];
			temp_Request.AfterHatType = m_Dic_Info_Selected[ SpineHelper.AvatarPart.HAT ];
			temp_Request.AfterWeaponType = m_Dic_Info_Selected[ SpineHelper.AvatarPart.WEAPON ];
			Undisposables.m_NetworkManager.Send<ChangeAvataRequest, ChangeAvataResponse>( temp_Request, response_ChangeAvataResponse );
		}
	}
	
	/// <summary>
	/// Only results 0 and 6500 are handled; any other result leaves the screen and the maps
	/// unchanged.
	/// </summary>
	public void response_ChangeAvataResponse ( BinaryPacket<ChangeAvataResponse> packet )
	{
		//! 모두 변경 완료!
		if ( packet.Data.ResultNumber == 0 )
		{
			// The server's serial replaces the stored one, and the next request copies it into
			// TransactionSerial.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			MessageBoxManager.ShowSimpleCheckBox( TextConvertor.Load( 3207 ) );
			
			// The identity takes the ids the server reports as changed, not the local selection,
			// so the maps rebuilt below match what the server applied.
			UserInfoManager.m_CharacterIdentity.m_SkinNum_Dress = packet.Data.ChangedDressType;
			UserInfoManager.m_CharacterIdentity.m_SkinNum_Face = packet.Data.ChangedFaceType;
			UserInfoManager.m_CharacterIdentity.m_SkinNum_Glasses = packet.Data.ChangedGlassesType;
			UserInfoManager.m_CharacterIdentity.m_SkinNum_Hair = packet.Data.ChangedHairType;
			UserInfoManager.m_CharacterIdentity.m_SkinNum_Hat = packet.Data.ChangedHatType;
			UserInfoManager.m_CharacterIdentity.m_SkinNum_Weapon = packet.Data.ChangedWeaponType;
			
			ObjectFinder.Seek( GameObject.Find( "Objects" ), new string[]{
				"Characters",
				"UserCharacter"
			} ).GetComponent<UserCharacter>().Initialized();
			
			// SetCharacter copies the new identity into both maps, so CheckSame is true again;
			// RefreshUnitsState then moves the equipped and selected marks.
			SetCharacter();
			RefreshUnitsState();
		}
		//! 변경할 코스튬 중에 라이선스 가 없는 코스튬이 있음.
		else if ( packet.Data.ResultNumber == 6500 ) 
		{
			// Result 6500 reuses text 3208, the same message shown when applying with no change.
			MessageBoxManager.ShowSimpleCheckBox( TextConvertor.Load( 3208 ) );
		}
	}
	
	/// <summary>
	/// Discards the picks: both maps and the preview return to the identity, the slots are redrawn
	/// from the restored selected map, and every unit re-reads its marks.
	/// </summary>
	public void OnClick_Reset ()
	{
		SetCharacter();
		SetSlot();
		RefreshUnitsState();
	}
	
	/// <summary>
	/// The character's personality index picks a name from UserInfoManager.m_PersonalityArray, and
	/// the AvatarCombination row for that personality gives a type; the preview then plays
	/// stand_&lt;type&gt;, so a type of 2 gives stand_2.
	/// </summary>
	private void SetAnimation ()
	{
		string temp_CharacterType = UserInfoManager.m_PersonalityArray[ UserInfoManager.m_CharacterIdentity.m_Personality ];
		var temp_Query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "AvatarCombination", string.Format( "key = 'personality' and value = '{0}'", temp_CharacterType ), false, new string[]{ "*" } );
		temp_Query.Step();
		string temp_AnimType = temp_Query.GetString( "type" );
		temp_Query.Release();
		m_Character.AnimationName = string.Format( "stand_{0}", temp_AnimType );
	}
	
	/// <summary>
	/// Walks every child of each list's [list] container, active or not; a unit that was never set
	/// up skips the update inside RefreshState.
	/// </summary>
	private void RefreshUnitsState ()
	{
		foreach ( KeyValuePair< SpineHelper.AvatarPart, view_CostumeList > pair in m_Dic_Object )
		{
			foreach ( Transform temp_Unit in pair.Value.transform.FindChild( "[list]" ) )
			{
				temp_Unit.GetComponent<view_CostumeListUnit>().RefreshState();
			}
		}
	}
	
	private void SetCharacter ()
	{
		//! 긁어모음
		m_Dic_Info_Origin.Clear();
		// Clear before Add keeps repeated calls, after Apply or Reset, from throwing on duplicate
		// keys. Both maps start with the same six ids, so right after this call CheckSame returns
		// true.
		m_Dic_Info_Origin.Add( SpineHelper.AvatarPart.DRESS, UserInfoManager.m_CharacterIdentity.m_SkinNum_Dress );
		m_Dic_Info_Origin.Add( SpineHelper.AvatarPart.HAIR, UserInfoManager.m_CharacterIdentity.m_SkinNum_Hair );
		m_Dic_Info_Origin.Add( SpineHelper.AvatarPart.FACE, UserInfoManager.m_CharacterIdentity.m_SkinNum_Face );
		m_Dic_Info_Origin.Add( SpineHelper.AvatarPart.GLASSES, UserInfoManager.m_CharacterIdentity.m_SkinNum_Glasses );
		m_Dic_Info_Origin.Add( SpineHelper.AvatarPart.HAT, UserInfoManager.m_CharacterIdentity.m_SkinNum_Hat );
		m_Dic_Info_Origin.Add( SpineHelper.AvatarPart.WEAPON, UserInfoManager.m_CharacterIdentity.m_SkinNum_Weapon );
		
		m_Dic_Info_Selected.Clear();
		m_Dic_Info_Selected.Add( SpineHelper.AvatarPart.DRESS, UserInfoManager.m_CharacterIdentity.m_SkinNum_Dress );
		m_Dic_Info_Selected.Add( SpineHelper.AvatarPart.HAIR, UserInfoManager.m_CharacterIdentity.m_SkinNum_Hair );
		m_Dic_Info_Selected.Add( SpineHelper.AvatarPart.FACE, UserInfoManager.m_CharacterIdentity.m_SkinNum_Face );
		m_Dic_Info_Selected.Add( SpineHelper.AvatarPart.GLASSES, UserInfoManager.m_CharacterIdentity.m_SkinNum_Glasses );
		m_Dic_Info_Selected.Add( SpineHelper.AvatarPart.HAT, UserInfoManager.m_CharacterIdentity.m_SkinNum_Hat );
		m_Dic_Info_Selected.Add( SpineHelper.AvatarPart.WEAPON, UserInfoManager.m_CharacterIdentity.m_SkinNum_Weapon );
		
		// The preview is dressed from the identity itself, not from the maps, and they hold the
		// same ids at this point.
		SpineHelper.SetAvatarFromData( m_Character, UserInfoManager.m_CharacterIdentity );
	}
	
	/// <summary>
	/// Each slot shows the selected id of its part; slot keys must be among the six parts
	/// SetCharacter fills, or the lookup throws.
	/// </summary>
	private void SetSlot ()
	{
		foreach ( KeyValuePair< SpineHelper.AvatarPart, view_CostumeDisplaySlot > pair in m_Dic_Slot )
		{
			pair.Value.SetUnit( pair.Key, m_Dic_Info_Selected[ pair.Key ] );
		}
	}
	
	/// <summary>
	/// Rebuilds the costume ids per part from scratch each time the editor opens, so a reward
	/// costume appears once its house has reached the required level.
	/// </summary>
	private void SetData ()
	{
		m_Dic_List = new Dictionary <SpineHelper.AvatarPart, List<int> > ();
		
		// Every AvatarPart value gets an empty list first, so a part with no costumes still has an
		// entry and its view shows the empty placeholder.
		foreach ( SpineHelper.AvatarPart temp_Part in Enum.GetValues( typeof( SpineHelper.AvatarPart ) ) )
		{
			m_Dic_List.Add( temp_Part, new List<int>() );
		}
		
		// Basic costumes are always listed. The column list is passed as one string; each row's
		// type must parse as an AvatarPart and its image must be an integer string.
		var temp_Query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "CostumeItems", string.Format( "itemtype = 'basic'" ), false, new string[]{
			"image, type"
		} );
		while( temp_Query.Step() )
		{
			string temp_UnitType = temp_Query.GetString( "type" );
			SpineHelper.AvatarPart temp_UnitPart = ( SpineHelper.AvatarPart )Enum.Parse( typeof( SpineHelper.AvatarPart ), temp_UnitType.ToUpper() );
			m_Dic_List[ temp_UnitPart ].Add( int.Parse( temp_Query.GetString( "image" ) ) );
		}
		temp_Query.Release();
		
		//! 보상 코스튬 추가...
		temp_Query = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "MandrakeLevelReward a, CostumeItems b", string.Format( "a.uid = b.house_id and b.itemtype ='reward'" ), false,
								new string[] { "b.image image, b.house_id house_id, b.reward_level reward_level, b.type costume_type" } );
		// A reward costume joins the list only when the house named by house_id is found and its
		// level is at least reward_level; reward_level 3, for example, needs a house at level 3 or
		// higher.
		while( temp_Query.Step() )
		{
			int temp_HouseID = temp_Query.GetInteger( "house_id" );
			int temp_Level = temp_Query.GetInteger( "reward_level" );
			string temp_CostumeType = temp_Query.GetString( "costume_type" );
			
			HouseInfo temp_HouseInfo = null;
			House temp_House = HouseManager.GetHouseInfo( temp_HouseID );
			
			// HouseManager is checked first, then the inventory's house list; a house found in
			// neither keeps the costume out.
			if ( temp_House != null )
				temp_HouseInfo = temp_House.m_Info;	// house에 관련된 모든 정보는 HouseInfo로 부터
			else // house가 없을 경우 InventoryManager의 HouseInfo로부터 찾아낸다.
				temp_HouseInfo = InventoryManager.m_list_HouseInfo.Find( x => x.HouseId == temp_HouseID );
			
			if ( temp_HouseInfo != null && temp_HouseInfo.Level >= temp_Level )
			{
				SpineHelper.AvatarPart temp_CostumePart = (SpineHelper.AvatarPart) Enum.Parse( typeof( SpineHelper.AvatarPart ), temp_CostumeType.ToUpper() );
				m_Dic_List[ temp_CostumePart ].Add( int.Parse( temp_Query.GetString( "image" ) ) );
			}
		}
		temp_Query.Release();
		
		// Each list view receives its part's list by reference and resets its cells from it.
		foreach ( KeyValuePair< SpineHelper.AvatarPart, view_CostumeList > pair in m_Dic_Object )
		{
			pair.Value.Initialize( pair.Key, m_Dic_List[ pair.Key ] );
		}
	}
	
	/// <summary>
	/// Switches the editor to one part: stores 0 under costume_&lt;part&gt;, the key each slot's
	/// CheckNew reads, so that slot's new icon stays off the next time it is set; then it
	/// highlights only that slot and shows only that list.
	/// </summary>
	private void Show ( SpineHelper.AvatarPart arg_Part )
	{
		PlayerPrefs.SetInt( string.Format( "costume_{0}", arg_Part ), 0 );
		foreach ( KeyValuePair< SpineHelper.AvatarPart, view_CostumeDisplaySlot > pair in m_Dic_Slot )
		{
			pair.Value.Selected( pair.Key == arg_Part );
		}
		
		foreach ( KeyValuePair< SpineHelper.AvatarPart, view_CostumeList > tempPair in m_Dic_Object )
		{
			// Every list is deactivated before the chosen one is activated, so exactly one list is
			// visible, and the chosen list's OnEnable resets its scroll position.
			m_Dic_Object[ tempPair.Key ].gameObject.SetActive( false );
		}
		m_Dic_Object[ arg_Part ].gameObject.SetActive( true );
	}
	
	//! 변경전 변경후 똑같으면 참!
	private bool CheckSame ()
	{
		// Returns false at the first part whose picked id differs from the worn one; HAIR worn 3
		// and picked 5, for example, gives false. Only origin keys are visited, and each must also
		// exist in the selected map.
		bool temp_CheckSame = true;
		
		foreach ( KeyValuePair< SpineHelper.AvatarPart, int > pair in m_Dic_Info_Origin )
		{
			if ( m_Dic_Info_Origin[ pair.Key ] != m_Dic_Info_Selected[ pair.Key ] )
			{
				temp_CheckSame = false;
				break;
			}
		}
		
		return temp_CheckSame;
	}
}
