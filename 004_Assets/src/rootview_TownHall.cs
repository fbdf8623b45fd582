/*
 * Drives the town hall info panel, reading the current level's coin output, map size and class
 * icon from the local TownHall table and showing whether an upgrade is running or can start. Awake
 * caches every child view and the scene's TownHall building once, so the other methods assume
 * those lookups succeeded. Show calls Refresh, which fills the labels and then takes one of two
 * paths: it starts the Countdown_Upgrade coroutine while an upgrade runs, or it loads the next
 * level's row to show upgrade conditions. Upgrade sends a start request through the network
 * manager, and its response updates the shared managers before refreshing again. Closing goes
 * through OnClick_Close, which both Hide and the Blocker press use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ShareLogic.GameLogic;

public class rootview_TownHall : View
{
	/// <summary>
	/// Shared pool taken from Undisposables in Awake and used to set the class icon sprite.
	/// </summary>
	private AssetResourcePool m_ResourcePool;

	private UILabel	m_TownNameLabel = null;
	private UILabel m_LevelLabel = null;
	private UISprite m_LevelClass = null;

	private view_Information m_Information;
	private view_UpgradeWaitInfo m_UpgradeWaitInfo;
	private view_Upgrade 		m_Upgrade;

	private view_CoinCollector	m_CoinCollector;

	private GameObject 			m_ThemaPoint;
	private scrview_Infinite	m_scrollBar;

	/// <summary>
	/// The TownHall building in the world view, not part of this panel; Refresh changes its
	/// animation and Upgrade routes through its Income call.
	/// </summary>
	private Townhall				m_Townhall = null;

	private int m_MapIncrement_X = 0;
	private int m_MapIncrement_Y = 0;

	/// <summary>
	/// Level-contents popup; after its own Refresh, Refresh reads its m_NextLevel, m_NextType,
	/// m_NextAniName and m_NextDesc to build the next-level preview.
	/// </summary>
	innerpopup_TownhallLevelContents popup_Contents;

	void Awake()
	{
		m_ResourcePool = Undisposables.m_ResourcePool;

		m_Townhall = ObjectFinder.Seek(GameObject.Find("Viewport") , new string[]{"Objects","Houses","TownHall"}).GetComponent<Townhall>();

		m_TownNameLabel = ObjectFinder.Seek(this.gameObject , new string[]{"Root","view_Title","lbl_Normal_TownName"}).GetComponent<UILabel>();
		m_LevelLabel = ObjectFinder.Seek(this.gameObject , new string[]{"Root","view_Title","lbl_Normal_LevelValue"}).GetComponent<UILabel>();
		m_LevelClass = ObjectFinder.Seek(this.gameObject , new string[]{"Root","view_Title","img_class"}).GetComponent<UISprite>();

		m_Information = ObjectFinder.Seek(this.gameObject , new string[]{"Root","view_info","[group_info]"}).GetComponent<view_Information>();
		m_UpgradeWaitInfo = ObjectFinder.Seek(this.gameObject , new string[]{"Root","view_upgrade_progress"}).GetComponent<view_UpgradeWaitInfo>();

		m_CoinCollector = ObjectFinder.Seek(this.gameObject , new string[]{"Root","view_product_progress"}).GetComponent<view_CoinCollector>();


		m_Upgrade	= ObjectFinder.Seek(this.gameObject , new string[]{"Root","view_info","[group_upgrade]"}).GetComponent<view_Upgrade>();
		popup_Contents	= ObjectFinder.Seek(this.gameObject , new string[]{"Root","view_townhall_levelcontents"}).GetComponent<innerpopup_TownhallLevelContents>();



		m_scrollBar		= ObjectFinder.Seek(this.gameObject, new string[] { "Root", "view_info", "[group_eco]", "[eco_scroll]" }).GetComponent<scrview_Infinite>();
		m_ThemaPoint	= ObjectFinder.Seek(this.gameObject, new string[] { "Root", "view_info", "[group_eco]", "[eco_list]", "[list]" });


		// Copies the building's skeleton data onto the preview in the next-level panel, so that
		// setting AnimationName there in Refresh uses the same rig as the building.
		var skeletonDataAsset = ObjectFinder.Seek(GameObject.Find("Viewport") , new string[]{"Objects","Houses","TownHall","AniClip"}).GetComponent<Spine.Unity.SkeletonAnimation>().SkeletonDataAsset;
		ObjectFinder.Seek(this.gameObject , new string[]{"Root","view_nextlevel","progress","img_townhall"}).GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset =skeletonDataAsset;

	}

	public void TweenFinish( Color c)
	{
		ObjectFinder.Seek( GameObject.Find("VirtualUI") , new string[]{"vui_TownHall","spr_Background"}).GetComponent<tk2dSprite>().color = c;
		GameObject virtualUI = ObjectFinder.Seek( GameObject.Find("VirtualUI") , new string[]{"vui_TownHall"});
		
		// The background tint is always applied, but the virtual UI object is switched off when
		// VirtualUI.m_TownHallBG is false.
		if( !VirtualUI.m_TownHallBG)
		{
			virtualUI.SetActive(false);
		}
	}

	public override void Refresh()
	{
		// An inactive panel is not refreshed, so a Refresh call made while hidden does nothing and
		// Show has to run it again.
		if( !this.gameObject.activeSelf)
		{
			return;
		}

		m_TownNameLabel.text = UserInfoManager.m_TownName;
		m_LevelLabel.text = string.Format( "Lv.[f2eb7d]{0}[-]" , TownHallManager.prop_Level);

		SQLiteQuery qr_TownHallLevel = null;

		qr_TownHallLevel = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT,"TownHall", string.Format( "lv={0}" , TownHallManager.prop_Level) , false,  new string[]{"make_coin_time","make_coin_amount","ani","mapsize","icon_class"});
		// Only the first row for the current level is read; a single Step is expected to land on
		// it.
		qr_TownHallLevel.Step();


		ObjectFinder.Seek( m_Townhall.gameObject , new string[]{"AniClip"}).GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = qr_TownHallLevel.GetString( "ani");

		string 	makeCoinTime 	= qr_TownHallLevel.GetString("make_coin_time");
		int		makeCoin		= qr_TownHallLevel.GetInteger("make_coin_amount");
		string 	mapSize			= qr_TownHallLevel.GetString("mapsize");
		int		level_class		= qr_TownHallLevel.GetInteger("icon_class");

		// The coin interval is stored as text, converted to seconds, then formatted again for
		// display.
		int makeCoinTimeInSec = TimeToString.StringToSec(makeCoinTime);
		m_Information.SetCoinAmount( string.Format("{0:#,##0}" , makeCoin));
		m_Information.SetCoinTime(TimeToString.SecToString( makeCoinTimeInSec));
		m_Information.SetSize( mapSize);

		m_CoinCollector.SetIncome(makeCoin);

		m_ResourcePool.SetSprite( m_LevelClass , AssetResourcePool.AtlasType.CLASSICON , level_class , false );


		// The level query is released here because the name is reused below for the next level's
		// row.
		qr_TownHallLevel.Release();



		if( TownHallManager.prop_IsUpgrading)
		{
			m_UpgradeWaitInfo.IsUpgrading( true);
			m_Upgrade.IsUpgrading(true);
			m_CoinCollector.gameObject.SetActive( false);				
			// The coroutine is started by name, so StopCoroutine("Countdown_Upgrade") can stop it
			// and each Refresh during an upgrade starts another copy.
			StartCoroutine("Countdown_Upgrade");
		}
		else
		{
			m_CoinCollector.gameObject.SetActive( true);		

			m_UpgradeWaitInfo.IsUpgrading( false);
			m_Upgrade.IsUpgrading(false);

			// Reads the row for level + 1; if Step finds none, the current level is treated as
			// having no further upgrade and the upgrade view is hidden.
			qr_TownHallLevel = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT,"TownHall", string.Format( "lv={0}" , TownHallManager.prop_Level + 1) , false,  new string[]{ "*"});
			if( qr_TownHallLevel.Step() == true)
			{
				m_Upgrade.SetCondition( qr_TownHallLevel);
				qr_TownHallLevel.Release();
			}
			else
			{
				m_Upgrade.gameObject.SetActive(false);
			}
		}

		updatecell_ThemePointIndicator();


		popup_Contents.Refresh();

		var nextProgress = ObjectFinder.Seek( this.gameObject , new string[]{"Root","view_nextlevel"});
		
		// A next level of 0 shows the "complete" block, and any positive value shows the progress
		// block; exactly one of the two is visible for non-negative values.
		ObjectFinder.Seek( nextProgress , new string[]{"complete"}).SetActive( popup_Contents.m_NextLevel == 0);
		ObjectFinder.Seek( nextProgress , new string[]{"progress"}).SetActive( popup_Contents.m_NextLevel > 0);
		
		// The preview shows either the building animation or a tile description, depending on the
		// popup's next-entry type.
		ObjectFinder.Seek( nextProgress , new string[]{"progress" ,"img_townhall"}).SetActive( popup_Contents.m_NextType == TownhallLevelInfo.Type.BUILDING);
		ObjectFinder.Seek( nextProgress , new string[]{"progress" ,"img_townhall"}).GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = popup_Contents.m_NextAniName;
		
		ObjectFinder.Seek( nextProgress , new string[]{"progress" ,"[tile]"}).SetActive( popup_Contents.m_NextType == TownhallLevelInfo.Type.TILE);
		ObjectFinder.Seek( nextProgress , new string[]{"progress" ,"[tile]" ,"lbl_value"}).GetComponent<UILabel>().text = popup_Contents.m_NextDesc;
		
		ObjectFinder.Seek( nextProgress , new string[]{"progress","lbl_level_value"}).GetComponent<UILabel>().text = string.Format(TextConvertor.Load(37) , popup_Contents.m_NextLevel);

	}



	/// <summary>
	/// The upgrade request is built and sent only inside the callback passed to the building's
	/// Income, so the request goes out after that step rather than straight away.
	/// </summary>
	public void Upgrade()
	{
		m_Townhall.Income( delegate{

			VELROVIK.ClientServerPacket.ToServer.TownHallUpgradeStartRequest request = new VELROVIK.ClientServerPacket.ToServer.TownHallUpgradeStartRequest();

			// Sends the current transaction serial along with the client's cash, coin and level;
			// the response supplies the next serial.
			request.TransactionSerial 			= Undisposables.m_NetworkManager.prop_TransactionSerial;
			request.CurrentCash 				= UserInfoManager.prop_Cash;
			request.CurrentCoin 				= UserInfoManager.prop_Coin;
			request.CurrentTownHallLevel 		= TownHallManager.prop_Level;

			Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.TownHallUpgradeStartRequest , VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse>( request , response_TownHallUpgradeStartResponse );
		});
	}

	public void response_TownHallUpgradeStartResponse( OwlLibForUnity.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.TownHallUpgradeStartResponse> packet)
	{
		// A ResultNumber of 0 means success; any other value leaves local state unchanged and only
		// triggers the Refresh below.
		if( packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			TownHallManager.prop_IsUpgrading = true;				
			// Stores the server's remaining time in whole seconds; the fraction of a second is
			// dropped by the int cast.
			TownHallManager.prop_UpgradeLeftTime = (int)packet.Data.UpgradeTownHallLeftTime.TotalSeconds;
			
			// Only the currency named by CostType is overwritten with the server's value; a cost
			// type that is neither CASH nor COIN changes neither.
			if( packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.CASH)
			{
				UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
			}

			if( packet.Data.ChangedCurrency.CostType == VELROVIK.CostTypes.COIN)
			{
				UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			}

			UserInfoManager.Refresh();

			NewManager.SetNewIcon( NewManager.Type.TOWNHALL , false);

		}

		// Refresh runs on both success and failure, so a successful start switches the panel to
		// its upgrading layout and starts the countdown.
		Refresh();
	}

	private IEnumerator Countdown_Upgrade()
	{

		
		// Only the level + 1 row's time-per-cash value is used; it sets how much cash one unit of
		// remaining time costs.
		SQLiteQuery qr_TownHall = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "TownHall" , string.Format( "lv={0}" , TownHallManager.prop_Level + 1) , false , new string[]{ "buildtime","upgrade_now_time_per_cash","type_price","price"});
		
		qr_TownHall.Step();		

		TimeSpan timePerCash = new TimeSpan( 0,0,TimeToString.StringToSec( qr_TownHall.GetString("upgrade_now_time_per_cash")));
		// Both strings in this comparison are fixed, so costType always resolves to CASH.
		CostType costType = "cash".Equals("coin") ? CostType.COIN : CostType.CASH;
		m_UpgradeWaitInfo.UpgradeNowType( costType);
		qr_TownHall.Release();
		
		
		// Each pass runs once per frame (yield return null) until the formatted remaining time
		// comes back empty.
		while( true)
		{
			// Total upgrade length converted to milliseconds, to match remainSec, which is also in
			// milliseconds despite its name.
			double totalSec = TownHallManager.GetTimeToUpgrade() * 1000;
			double remainSec = (TownHallManager.prop_UpgradeEndTime - System.DateTime.Now).TotalMilliseconds ; 
			
			// The instant-finish price is recomputed every frame from the remaining seconds, so it
			// drops as the upgrade nears its end.
			int m_BuildNowCost = GeneralLogic.CalucateNeedCashWithIntervalPerCash( remainSec / 1000, timePerCash);
			m_UpgradeWaitInfo.UpgradeNowPrice( m_BuildNowCost);
			
			string remainTime = TimeToString.DateTimeToString(TownHallManager.prop_UpgradeEndTime);
			
			if( string.IsNullOrEmpty(remainTime))
			{
				break;
			}
			
			
			// Progress runs from 0 to 1; for example, a 600 s upgrade with 150 s left gives 1 -
			// 150000/600000 = 0.75.
			float upgradeRate =  1- (float)(remainSec / totalSec);
			m_UpgradeWaitInfo.SetTime((int)((remainSec) / 1000));
			m_UpgradeWaitInfo.SetProgress(upgradeRate);
			
			yield return null;
		}
	}

	IEnumerator CamReposition()
	{
		// Waits one frame before reading the camera and building positions.
		yield return null;

		GameObject m_go_CameraMain = GameObject.Find("cam_Main");
		Vector2 center = m_Townhall.GetComponent<House>().GetCenter();
		// Centres the main camera on the building's centre, raised 40 units on y, and keeps the
		// camera's z.
		m_go_CameraMain.transform.position = new Vector3( m_Townhall.transform.position.x + center.x 
		                                                 , m_Townhall.transform.position.y + center.y + 40 , m_go_CameraMain.transform.position.z);

	}

	void OnPress( GameObject go, bool state)
	{

		// A press on the object named "Blocker" closes the panel, whatever the press state.
		if( go.name.Equals("Blocker"))
		{
			Hide();
		}
	}

	void OnPress( bool state) {}



	/// <summary>
	/// Lays the eco points out six per row; rows beyond ceil(count / 6) are hidden. For example, 14
	/// points give 3 rows, and row 2 covers indices 12 to 17, so only list_0 and list_1 there stay
	/// active.
	/// </summary>
	public virtual void updatecell_ThemePointIndicator()
	{
		Transform virtualScrollList = m_ThemaPoint.transform;
		int scrollItemCount = (int)Mathf.Ceil((float) EcoPointManager.GetEcoPointCount() / 6f);


		for( int i = 0 ; i < virtualScrollList.childCount ; i++)
		{
			GameObject child = virtualScrollList.GetChild(i).gameObject;

			child.SetActive( i < scrollItemCount);

			if( i < scrollItemCount)
			{
				view_TownhallEcoUnit[] ecovItems = child.GetComponentsInChildren<view_TownhallEcoUnit>();
				
				for( int j = 0 ; j < 6 ; j++)
				{
					// Rows with fewer than six unit components skip the missing slots instead of
					// indexing past the array.
					if( j >= ecovItems.Length)
					{
						continue;
					}

					view_TownhallEcoUnit ecoItem = ecovItems[j];
					
					// The slot's visibility is set on the child named list_j, while its data goes
					// to the j-th unit component found in that row.
					GameObject eco = ObjectFinder.Seek( child , new string[]{ string.Format("list_{0}" , j)});

					int index = (i * 6) + j;

					if( index >= EcoPointManager.GetEcoPointCount())
					{
						eco.SetActive( false);
					}
					else
					{
						eco.SetActive( true);

						EcoInfo eco_Info = EcoPointManager.GetEcoPointByIndex(index);
						
						int uid = eco_Info.m_Uid;
						int amount = eco_Info.m_Amount;
						string name = eco_Info.m_Name;
						
						ecoItem.SetUid(uid);
						ecoItem.SetAmount( eco_Info.m_RequiredAmount , eco_Info.m_Amount);
					}
					
				}
			}
		}
	}

	#region OnClick



	public void OnClick_Close()
	{

		GameObject townHall = ObjectFinder.Seek( GameObject.Find("Viewport") , new string[]{"Objects","Houses","TownHall"});
		townHall.GetComponent<Townhall>().Onclick_Close();
		// Both the building's close handler and the virtual UI toggle run here; Hide calls this
		// before base.Hide.
		VirtualUI.SetTownhallVUI(false);
	}

	public void OnClick_Income()
	{
		m_CoinCollector.Onclick_Income();
	}



	public void OnClick_UpgradeTownHall()
	{
		// With no upgrade running, this opens the upgrade popup for the current level; during an
		// upgrade it offers to finish the upgrade with currency instead.
		if( TownHallManager.prop_IsUpgrading == false)
		{
			ObjectFinder.Seek( this.gameObject , new string[]{ "Root" , "view_upgrade"}).GetComponent<innerpopup_UpgradeTownHall>().Show( TownHallManager.prop_Level);
		}
		else
		{


			SQLiteQuery qr_TownHall = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, "TownHall" , string.Format( "lv={0}" , TownHallManager.prop_Level + 1) , false , new string[]{ "buildtime","upgrade_now_time_per_cash"});
			qr_TownHall.Step();
			string type = "cash";		
			int curTimeSec = TimeToString.StringToSec( qr_TownHall.GetString("buildtime"));
			TimeSpan timePerCash = new TimeSpan( 0,0,TimeToString.StringToSec( qr_TownHall.GetString("upgrade_now_time_per_cash")));
			qr_TownHall.Release();
			
			// Remaining time in seconds, turned into a price using the next level's time-per-cash
			// rate.
			double remainSec = (TownHallManager.prop_UpgradeEndTime - System.DateTime.Now).TotalSeconds;
			int priceUpgrade = GeneralLogic.CalucateNeedCashWithIntervalPerCash( remainSec , timePerCash);
			
			
			
			
			var yesBtnHandlers = new List<mbox_Window_Confirm.OnEndDelegate>();
			
			var costType = CostType.NONE;
			if( type.Equals("coin"))
			{
				costType = CostType.COIN;
			}

			if(type.Equals("cash")){
			 costType = CostType.CASH;
			}
			
			// The confirm box appears only if the user has enough currency for the price shown;
			// otherwise nothing happens.
			if( UserInfoManager.CheckCurrencyEnough(costType, priceUpgrade))
			{
				yesBtnHandlers.Add(delegate
				{
					
					// The pending "OnComplete_Upgrade" timer is stopped before paying, so the
					// normal completion path does not also run.
					ObjectFinder.Seek("Timer").GetComponent<Timer>().Stop("OnComplete_Upgrade");

					// The price is recomputed when the user confirms because time has passed since
					// the box opened; it can be lower than the price shown.
					remainSec = (TownHallManager.prop_UpgradeEndTime - System.DateTime.Now).TotalSeconds ; 

					priceUpgrade = GeneralLogic.CalucateNeedCashWithIntervalPerCash( remainSec , timePerCash);
					
					TownHallManager.UpgradeWithCash( costType , priceUpgrade);
					
					
				});
				
				// Second handler, for the other button of the confirm box, which does nothing.
				yesBtnHandlers.Add(delegate
				                   {
					return;
				});
				
				MessageBoxManager.ShowResourceConfirmBox( costType , TextConvertor.Load(18) , priceUpgrade , yesBtnHandlers);
			}
		}
		
	}

	public void Onclick_CannotUpgrade()
	{
		MessageBoxManager.ShowSimpleCheckBox( TextConvertor.Load( 2008));
	}





	public void Onclick_LevelContents()
	{



		// The popup is refreshed before it is shown, so it reflects the current level.
		ObjectFinder.Seek( this.gameObject , new string[]{"Root","view_townhall_levelcontents"}).GetComponent<innerpopup_TownhallLevelContents>().Refresh();
		ObjectFinder.Seek( this.gameObject , new string[]{"Root","view_townhall_levelcontents"}).GetComponent<innerpopup_TownhallLevelContents>().Show();
	}

	#endregion

	public override void Show(params object[] arg_Params)
	{
		base.Show(arg_Params);
		Refresh();
	}

	public override void Hide ()
	{
		// Runs the close path (building close handler and virtual UI off) before the base hide.
		OnClick_Close();
		base.Hide();
	}
}
