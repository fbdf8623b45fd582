/*
 * Shows a scrollable list of consumable items that grant house experience, and sends a request to
 * use one on the current house. SettingData is the entry point: it stores the house, runs Init
 * once to find the scroll and pool, builds m_GiftList from inventory items by reading each item's
 * ConsumableItem row, sorts the list by experience and hooks CreateGift to fill the cells.
 * CreateGift names each cell after its item uid, and a click parses that name to pick the item for
 * the request. The response handler removes the used item, calls SettingData again to rebuild the
 * list, and updates the house and the upgrade screen.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using ShareLogic.GameLogic;

public class view_Gift : MonoBehaviour {

	/// <summary>
	/// Makes Init run only once, on the first SettingData call; OnEnable and CreateGift depend on
	/// the fields Init sets.
	/// </summary>
	bool m_Init = false;

	private UIWrapContent m_Scroll;
	private AssetResourcePool m_ResourcePool;
	private House m_House;
		
	/// <summary>
	/// Cleared and refilled on each SettingData call; CreateGift indexes it by the absolute value
	/// of the wrap content's real index.
	/// </summary>
	private List<Dessert> m_GiftList;	

	/// <summary>
	/// One list entry: uid is the ConsumableItem uid, houseid its enable_mand_id, count the
	/// quantity held, and amount the experience that is shown and used for sorting.
	/// </summary>
	private class Dessert{
		public int houseid;
		public int count;
		public int amount;
		public int uid;
		public string name;
	}
		
	private void Init ()
	{
		// Init Gameobject
		m_Scroll = ObjectFinder.Seek (gameObject, "[group_list]", "[list]").GetComponent<UIWrapContent> ();
		m_ResourcePool = Undisposables.m_ResourcePool;
		m_GiftList = new List<Dessert>();
	}
	
	public void Open ()
	{
		gameObject.SetActive( true );
	}

	/// <summary>
	/// Resets the scroll view to its start each time the panel is shown; m_Scroll must already be
	/// set by an earlier SettingData call.
	/// </summary>
	void OnEnable()
	{		
		m_Scroll.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
	}

	/// <summary> 아이템 사용 버튼 클릭 시</summary>
	public void OnClick_ConsumableItem (GameObject obj) {
		// obj == <Cell_Consumable> 
		int cons_uid= int.Parse( obj.name );
		int maxLevel =0;
		
		// Reads max_level from the current house's Houses row; a house at or above it gets a
		// warning sound and toast, and no request is sent.
		SQLiteQuery q = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, 
		                                              "Houses",
		                                              string.Format("uid={0}", m_House.m_Info.HouseId),
		                                              false,
		                                              "*"
		                                              );
		q.Step();
		maxLevel = q.GetInteger("max_level");
		q.Release();
		
		if(m_House.m_Info.Level >= maxLevel)
		{
			GameObject.Find ("AudioManager").GetComponent<AudioManager>().PlayFX ("3_FXS_ui_warning");
			MessageBoxManager.ShowToastMessageBox( TextConvertor.Load(2108) ); //더 이상 맛있어질 수 없어요
			return;			
		}
		
		// Sends at most one request, for the first inventory consumable whose Id equals the parsed
		// cell name; if none matches, nothing is sent.
		for (int i=0; i<InventoryManager.m_list_Consumable.Count; i++)
		{
			if(InventoryManager.m_list_Consumable[i].Id == cons_uid)
			{
				VELROVIK.ClientServerPacket.ToServer.ConsumableItemUseHouseExpTypeRequest dessertReq;
				
				dessertReq = new VELROVIK.ClientServerPacket.ToServer.ConsumableItemUseHouseExpTypeRequest();
				// The request carries the network manager's current transaction serial; a success
				// response stores the serial it returns, so the next request uses the updated one.
				dessertReq.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				dessertReq.HouseId = m_House.m_Info.HouseId;
				dessertReq.CurrentConsumableItem = InventoryManager.m_list_Consumable[i];
				dessertReq.HouseStorageSlotPosition = new VELROVIK.ShareDataFormat.UserStorageSlotPosition( VELROVIK.StorageTypes.House , m_House.m_Info.m_MapStorageSlotKey );
				
				
				Undisposables.m_NetworkManager.Send<VELROVIK.ClientServerPacket.ToServer.ConsumableItemUseHouseExpTypeRequest,VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseHouseExpTypeResponse>(dessertReq,response_ConsumableItemUseHouseExpTypeResponse);
				
				
				break;
			}
		}
	}

	/// <summary>
	/// Handles the use response. Any result other than SUCCESS is only logged, which leaves the
	/// inventory, the serial and the UI unchanged.
	/// </summary>
	private void response_ConsumableItemUseHouseExpTypeResponse(OwlLibForUnity.Network.Packet.BinaryPacket<VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseHouseExpTypeResponse> packet){
		
		DebugHelper.Log(packet.Data.ResultNumber.ToString());
		
		// 사용한 후 리스트 갱신 
		if( packet.Data.ResultNumber == (int)VELROVIK.ClientServerPacket.ToClient.ConsumableItemUseHouseExpTypeResponse.Result.SUCCESS )
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			
			GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("4_FXS_onFever");
			
			// Removes the used count of the matching consumable from the inventory, then rebuilds
			// the list from the updated inventory and resets the scroll.
			for (int i=0; i<InventoryManager.m_list_Consumable.Count; i++)
			{
				if(InventoryManager.m_list_Consumable[i].Id == packet.Data.ConsumableItemConsumUnit.UsedConsumableItem.Id)
				{
					VELROVIK.ShareDataFormat.UserItem itemToRemove = packet.Data.ConsumableItemConsumUnit.UsedConsumableItem;
					
					InventoryManager.RemoveItem( ItemCategory.CONSUMABLE , itemToRemove.Id , itemToRemove.Count );
					
					SettingData(m_House, InventoryManager.m_list_Consumable);
					m_Scroll.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
					
					break;
				}
			}
			
			
			// interior UI refresh
			rootview_Upgrade view_root_upgrade = ObjectFinder.Seek (GameObject.Find("UI"), "rootview_Upgrade").GetComponent<rootview_Upgrade>();
			
			// model refresh
			InventoryManager.AddItem( packet.Data.HouseIncreaseExp , m_House );
			
			
			// 다음 보상 처리
			if( packet.Data.HouseIncreaseExp.IsChangedLevel )
			{
				model_NormalQuest.RefreshQuest( true );			
				MandTalkManager.Refresh();
				
				// After a level change, the level-up reward is shown as an item when its reward
				// type is not C_None, and as currency otherwise.
				if( packet.Data.HouseIncreaseExp.HouseLevelupReward.AcquireRewardSlot.RewardType != VELROVIK.RewardTypes.C_None )
				{
					view_root_upgrade.ShowRewardItem(packet);
				}
				else
				{
					view_root_upgrade.ShowRewardCurrency(packet);
				}
			}
			else
			{
				// Without a level change, the upgrade view is only refreshed.
				view_root_upgrade.Refresh();
			}
			
			
			// Plays the completion effect at the main camera's local x and y position.
			Transform tr = ObjectFinder.Seek(GameObject.Find("Cameras"),"cam_Main").transform;
			Vector2 test = new Vector2( tr.localPosition.x , tr.localPosition.y);
			VFXManager.PlayFXUI(VFXType.DESIRE_COMPLETE, test, "Movable");
		}
		else
		{
			DebugHelper.Log(packet.Data.ResultNumber.ToString());
		}
	}

	/// <summary>
	/// Rebuilds the list for the given house from the given items and reconfigures the wrap
	/// content; it can be called repeatedly, and Init runs only on the first call.
	/// </summary>
	public void SettingData (House house, List<VELROVIK.ShareDataFormat.UserItem> data)
	{
		m_House = house;
		
		if( !m_Init ) {
			m_Init = true;
			Init ();
		}
		
		if(m_GiftList.Count != 0){
			m_GiftList.Clear();
		}
		
		// Only items whose reward_1 text contains "HouseExp" become entries; every other item is
		// released and skipped.
		for (int i=0; i<data.Count; i++) 
		{
			SQLiteQuery q = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, 
		                                              "ConsumableItem",
		                                              string.Format("uid={0}", data[i].Id ),
		                                              false,
		                                              "*"
		                                              );
			q.Step();
			
			// if reward_1에 HouseExp가 있으면 소화제
			if( q.GetString("reward_1").Contains("HouseExp") )
			{	
				Dessert dessert = new Dessert();
				dessert.uid = q.GetInteger ("uid");
				dessert.houseid = q.GetInteger ("enable_mand_id");
				dessert.count = data[i].Count;
				dessert.name = q.GetString ("name");
				
				
				//Self card가 아니면서 전체 카드가 아닐 때, Dessert class보다 낮은 카드면 append하지 않도록
				int reqclass = dbwrapper_House.GetHouseClass(m_House.m_Info.HouseId);
				int thisClass = dbwrapper_House.GetHouseClass(dessert.houseid);
				if(thisClass > 0 && reqclass - thisClass ==1)
				{
					q.Release();
					continue;
				}
			
				
				// An entry for this house, or for any house (enable_mand_id 0), keeps the raw
				// experience; other entries are scaled through CalculateDessertExp, using the
				// normal percent for class 1 and the rare percent otherwise.
				if(m_House.m_Info.HouseId == q.GetInteger ("enable_mand_id") || q.GetInteger ("enable_mand_id") == 0 )
				{
					// Experience is the digits of the second comma-separated piece of reward_1, or
					// of the only piece; for "HouseExp,300" the second piece gives 300.
					string[] Exp = q.GetString ("reward_1").Split(',');
					
					int reward;
					if(Exp.Length >1)
					{	reward= int.Parse( Regex.Replace(Exp[1], @"\D", string.Empty) );
					}
					else
					{	reward= int.Parse( Regex.Replace(Exp[0], @"\D", string.Empty) );
					}
						
						
					
					dessert.amount = reward;					
				}				
				else
				{	
					string[] Exp = q.GetString ("reward_1").Split(',');
					int reward;
					if(Exp.Length >1)
						reward= int.Parse( Regex.Replace(Exp[1], @"\D", string.Empty) );
					else
					{	reward= int.Parse( Regex.Replace(Exp[0], @"\D", string.Empty) );
					}

					dessert.amount = GeneralLogic.CalculateDessertExp( reward , thisClass == 1 ? GameSettings.dessert_normal_percent : GameSettings.dessert_rare_percent);
				}
			
				m_GiftList.Add( dessert );
				dessert = null;
			}	
			q.Release();				
		}
		
		
		//Sorting by exp
		m_GiftList.Sort( 
			            delegate(Dessert s1, Dessert s2)
			            {
							return s2.amount.CompareTo(s1.amount);
						}
		);
		
		// set Content size
		int ht =0;
		// ht counts entries whose enable_mand_id is not NULL, and a count of 0 or 1 is raised by
		// one. minIndex -(ht-1) lets real indices run from 0 down to -(ht-1): three such entries
		// give minIndex -2 and indices 0, -1, -2, while zero entries give minIndex 0.
		for (int i=0; i<m_GiftList.Count; i++) {
			SQLiteQuery q = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT, 
		                                              "ConsumableItem",
		                                              string.Format("uid={0}", m_GiftList[i].uid),
		                                              false,
		                                              "*"
		                                              );
			q.Step();
			
			if(!q.IsNULL("enable_mand_id"))
				ht++;	
			q.Release();
		}
		if(ht<=1)
			ht++;

		m_Scroll.minIndex =    -(ht-1);
		// Init UIWrapContent.onInitializeItem
		m_Scroll.onInitializeItem = CreateGift;
		m_Scroll.ResetChildPositions ();
	}

	/// <summary>
	/// Fills one recycled cell. The negative real index is flipped into a list position, so real
	/// index -2 shows m_GiftList[2]. Cells past the end of the list, or whose item has a NULL
	/// enable_mand_id, stay hidden.
	/// </summary>
	private void CreateGift (GameObject arg_This, int wrapIndex, int realIndex)
	{	
		int instindex = realIndex;
		if ( instindex < 0 ) instindex = -instindex;
		arg_This.SetActive (false);
		
		if( instindex < m_GiftList.Count )
		{	
			SQLiteQuery q = LocalDBManager.GetQueryResult( QueryBuilder.Style.SELECT , "ConsumableItem" ,
			                                              string.Format( "uid={0}", m_GiftList[instindex].uid ), false , "*"
			                                              );
			q.Step( );
			if(!q.IsNULL("enable_mand_id"))
			{	
				UISprite m_mandface = ObjectFinder.Seek (arg_This, "[group_icon]", "img_mandface").GetComponent<UISprite>();
				m_mandface.gameObject.SetActive(false);
				
				arg_This.SetActive (true);
				
				// Both branches set the cell name to the uid that OnClick_ConsumableItem parses,
				// along with the item name, icon, held count and experience; only items tied to
				// one house can show the face icon.
				if( q.GetInteger("enable_mand_id") == 0)
				{	
					arg_This.name = m_GiftList[instindex].uid.ToString();
					ObjectFinder.Seek (arg_This, "lbl_item_name").GetComponent<UILabel>().text = q.GetString ("name"); 
					string[] image = q.GetString("image").Split('_'); 
					m_ResourcePool.SetSprite(ObjectFinder.Seek (arg_This, "[group_icon]", "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, m_GiftList[instindex].uid ); 
					
					ObjectFinder.Seek (arg_This, "[group_icon]", "[value]", "lbl_value").GetComponent<UILabel>().text = m_GiftList[instindex].count.ToString(); 
					ObjectFinder.Seek (arg_This, "[group_exp]", "lbl_value").GetComponent<UILabel>().text = m_GiftList[instindex].amount.ToString();
				}
				else{	
					string[] rewardSplit = q.GetString("reward_1").Split(',');
					arg_This.name = m_GiftList[instindex].uid.ToString();
					ObjectFinder.Seek (arg_This, "lbl_item_name").GetComponent<UILabel>().text = q.GetString ("name"); 
					string[] image = q.GetString("image").Split('_'); 
					m_ResourcePool.SetSprite(ObjectFinder.Seek (arg_This, "[group_icon]", "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, m_GiftList[instindex].uid ); 
					
					ObjectFinder.Seek (arg_This, "[group_icon]", "[value]", "lbl_value").GetComponent<UILabel>().text = m_GiftList[instindex].count.ToString(); 
					ObjectFinder.Seek (arg_This, "[group_exp]", "lbl_value").GetComponent<UILabel>().text = m_GiftList[instindex].amount.ToString();
					
					// The face icon for the GetMandrakeId result appears only when the image
					// name's first underscore-separated part is "specificexp"; it was hidden
					// above, so a recycled cell does not keep an earlier face.
					if(image[0] == "specificexp")
					{	
						m_ResourcePool.SetSprite( m_mandface, AssetResourcePool.AtlasType.MAND_FACE, dbwrapper_House.GetMandrakeId( q.GetInteger("enable_mand_id" ) ) );
						m_mandface.gameObject.SetActive(true);
					}
				}
			}
			q.Release();
		}
		else
		{
			arg_This.SetActive(false);
		}
	}
}
