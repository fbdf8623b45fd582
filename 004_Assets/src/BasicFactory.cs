/*
 * Runs one basic production building in the city scene, identified by UID and matched against the
 * server's factory records. Start finds the child objects and scene components. CheckProduct then
 * copies the matching record from BasicFactories into m_BasicFactory, sets the next completion
 * time and picks the animation. The UpdatTime coroutine ticks once a second and adds finished
 * items up to the storage cap. Tapping the building shows a locked-build box, sends a collect
 * request, or pans the camera and opens the factory panel, and the response_ callbacks store the
 * new transaction serial and refresh the same shared fields.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity;
using OwlLibForUnity.Network.Packet;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasicFactory : MonoBehaviour
{
    #region 밸류
    /// <summary>
    /// Compared against BasicFactoryId to find this building's record, used as the item id when
    /// collecting, and mapped to the button index UID - 1 (UID 1 enables m_Buttons[0]).
    /// </summary>
    public int UID;
    [HideInInspector]
    public bool m_FactoryOpen = false;
    [HideInInspector]
    public TimeSpan cTime;
    [HideInInspector]
    public DateTime aTime = new DateTime();
    private AssetResourcePool m_ResourcePool;
    private cam_Main m_go_CameraMain;
    private MakeCity_Friend m_Friend;
    [HideInInspector]
    public UserBasicFactoryData m_BasicFactory = new UserBasicFactoryData();
    [HideInInspector]
    public List<UserBasicFactoryData> BasicFactories;
    private SkeletonAnimation m_Ani;
    private GameObject m_rootviewBasicFactory;
    private GameObject m_FactoryImg;
    private GameObject m_BtnOpen;
    [HideInInspector]
    public GameObject m_ProductComplete;
    private UISprite m_ProductImg;
    private UILabel m_CountLabel;
    /// <summary>
    /// While true the product bubble stays hidden. ActiveButton(false) and HideProduct set it, and
    /// ShowProduct or SwitchQuest(true) clear it.
    /// </summary>
    private bool m_Switch = false;
    private List<UIButton> m_Buttons = new List<UIButton>();
    #endregion

    #region 유니티
    void Start()
    {
        GameObject root = this.gameObject.transform.parent.gameObject;
        // Each child of the parent contributes one button, looked up as BasicFactory_1,
        // BasicFactory_2 and so on, so list order matches UID order.
        for (int i = 0; i < root.transform.childCount; ++i)
        {
            m_Buttons.Add(ObjectFinder.Seek(root, new string[] { string.Format("BasicFactory_{0}", i + 1), "BasicFactory", "btn_Collector" }).GetComponent<UIButton>());
        }

        m_rootviewBasicFactory = ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_BasicFactory" });
        m_FactoryImg = ObjectFinder.Seek(gameObject, new string[] { "BasicFactory" });
        m_Ani = m_FactoryImg.GetComponent<SkeletonAnimation>();

        m_ProductComplete = ObjectFinder.Seek(gameObject, new string[] { "ProductComplite" });
        m_CountLabel = ObjectFinder.Seek(m_ProductComplete, new string[] { "Count" }).GetComponent<UILabel>();
        m_ProductImg = ObjectFinder.Seek(m_ProductComplete, new string[] { "Product" }).GetComponent<UISprite>();
        m_go_CameraMain = GameObject.Find("cam_Main").GetComponent<cam_Main>();
        m_Friend = ObjectFinder.Seek(GameObject.Find("Undisposables"), new string[] { "MakeCity_Friend" }).GetComponent<MakeCity_Friend>();
        m_BtnOpen = ObjectFinder.Seek(gameObject, new string[] { "Btn_Open" });
        // The open button starts hidden. CheckProduct and ShowProduct reveal it only when the
        // player level meets the first-level condition.
        m_BtnOpen.SetActive(false);
        m_ResourcePool = Undisposables.m_ResourcePool;
    }
    #endregion

    #region 함수

    public void ActiveButton(bool active)
	{
        foreach (UIButton Button in m_Buttons)
        {
            Button.enabled = active;
        }
        // Disabling the buttons also suppresses the product bubble, and enabling them lets it show
        // again.
        m_Switch = !active;
    }

    public void StartTime()
    {
            // Each call starts a separate coroutine, and each one ticks the same shared fields.
            StartCoroutine(UpdatTime());
    }

    public void ResetCount(int count)
    {
        m_BasicFactory.CompletedResourceItemCount = count;
		// CheckProduct re-reads m_BasicFactory from BasicFactories, so the new count is kept only
		// when m_BasicFactory is that same list object.
		CheckProduct ();
    }

	public void ResetLevelup(UserBasicFactoryData data)
	{
		for (int i = 0; i < BasicFactories.Count; ++i)
		{
			if (BasicFactories[i].BasicFactoryId == UID)
			{
				// Replaces the list entry and the working record with the same object, so later
				// ticks update both.
				BasicFactories[i] = m_BasicFactory = data;
			}
		}
		CheckProduct ();
	}
	#endregion

	#region 코루틴
	public IEnumerator UpdatTime()
	{
        // Runs for the object's lifetime with a one-second wait per pass. Nothing happens until a
        // record for UID has been loaded into m_BasicFactory.
        for (; ; )
        {
			if(m_BasicFactory.BasicFactoryId == UID)
			{
				DateTime CurrentTime = System.DateTime.Now;
				cTime = aTime - CurrentTime;
                if (!m_Switch && m_BasicFactory.CompletedResourceItemCount != 0)
                {
                    m_ProductComplete.SetActive(true);
                }

                // On each expiry the next deadline is now plus OneOfMakeItemTime, and the count
                // grows by one while it stays below MaxMakeStorage. Example: with max 10 and count
                // 9 the count becomes 10 and the Ready branch runs, while at 10 the count no
                // longer grows.
                if (cTime.TotalSeconds <= 0)
				{
                        if (!m_Friend.m_FriendInvite && !m_Switch)
                            m_ProductComplete.SetActive(true);
                        aTime = System.DateTime.Now.Add(m_BasicFactory.OneOfMakeItemTime);
						if (m_BasicFactory.CompletedResourceItemCount < m_BasicFactory.MaxMakeStorage)
							m_BasicFactory.CompletedResourceItemCount += 1;

                    m_CountLabel.text = m_BasicFactory.CompletedResourceItemCount.ToString();

					// The AnimationName check keeps later ticks at full storage from restarting
					// the Ready animation, and the clamp pulls any count above the cap back to
					// MaxMakeStorage.
					if (!m_Friend.m_FriendInvite && m_BasicFactory.CompletedResourceItemCount >= m_BasicFactory.MaxMakeStorage && m_Ani.AnimationName != "Ready"){
						m_BasicFactory.CompletedResourceItemCount = m_BasicFactory.MaxMakeStorage;
						m_CountLabel.text = m_BasicFactory.MaxMakeStorage.ToString();
						m_Ani.AnimationName = "Ready";
						m_Ani.Initialize(true);
					}
				}
			}
			yield return new WaitForSeconds(1);
        }
	}
	#endregion

	#region 터치
    /// <summary>
    /// 오픈
    /// </summary>
    public void OnClick_Open()
    {
        // Fetches the shared list here because response_FactoryUpgrade edits it when the reply
        // arrives.
        BasicFactories = ObjectFinder.Seek(GameObject.Find("System"), new string[] { "Tools", "SceneScheduler" }).GetComponent<sschd_City>().BasicFactories;
        GameObject.Find("GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().prop_ZoomFactor = 1f;
        BasicFactoryUpgradeRequest packet = new BasicFactoryUpgradeRequest();
        // Level 0 asks the server to build the factory. The reply adds or replaces its record and
        // starts production.
        packet.TargetBasicFactoryCurrentLevel = 0;
        packet.TargetBasicFactoryId = UID;
        packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        packet.CurrentCoin = UserInfoManager.prop_Coin;
        packet.CurrentCash = UserInfoManager.prop_Cash;
        Undisposables.m_NetworkManager.Send<BasicFactoryUpgradeRequest, BasicFactoryUpgradeResponse>(packet, response_FactoryUpgrade);
    }

	public void Onclick_MainCollider()
	{
        if (m_Friend.m_FriendInvite)
            return;
        // A factory that is not open shows the lock box with the required level, taken as the text
        // after the first '=' in the condition column.
        if (!m_FactoryOpen)
        {
            SQLiteQuery sql = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BasicFactoriesConstructing", string.Format("basic_factory_id='{0}'", UID), false, new string[] { "*" });
            sql.Step();
            int level = int.Parse(sql.GetString("condition").Split('=')[1]);
            GameObject go_mbox = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/mbox_BuildLock"));
            go_mbox.transform.parent = GameObject.Find("UI").transform;
            go_mbox.GetComponent<mbox_BuildLock>().SetBuildComplete(sql.GetString("name"), m_Ani.SkeletonDataAsset, UID, level);
            sql.Release();
            return;
        }

        if (m_BasicFactory.CompletedResourceItemCount != 0)
		{
			// If the inventory can hold everything, the whole stock is requested and the method
			// returns without opening the panel.
			if(InventoryManager.AvailableCapacity() >= m_BasicFactory.CompletedResourceItemCount)
			{
				BasicFactoryAcquireItemRequest packet = new BasicFactoryAcquireItemRequest();
                packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
                packet.TargetBasicFactoryId = UID;
                packet.AcquireResourceItem = new UserItem() {
                    Id = UID, Count = m_BasicFactory.CompletedResourceItemCount, StorageSlotKey = InventoryManager.GetStorageSlotKey(UID)};
				Undisposables.m_NetworkManager.Send<BasicFactoryAcquireItemRequest, BasicFactoryAcquireItemResponse>(packet, response_BasicAcquireItem);
				return;
			}
			else if(InventoryManager.AvailableCapacity() != 0)
			{
				BasicFactoryAcquireItemRequest packet = new BasicFactoryAcquireItemRequest();
				packet.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				packet.TargetBasicFactoryId = UID;
				packet.AcquireResourceItem = new UserItem()
				{
					Id = UID,
					Count = m_BasicFactory.CompletedResourceItemCount - 
                        (m_BasicFactory.CompletedResourceItemCount - (int)InventoryManager.AvailableCapacity()), StorageSlotKey = InventoryManager.GetStorageSlotKey(UID)
				};
				Undisposables.m_NetworkManager.Send<BasicFactoryAcquireItemRequest, BasicFactoryAcquireItemResponse>(packet, response_BasicAcquireItem);
				return;
			}
			else if(!InventoryManager.CheckRewardInventoryAvailable(RewardTypes.RESOURCE, m_BasicFactory.CompletedResourceItemCount))
			{
				return;
            }
		}
        ObjectFinder.Seek(GameObject.Find("System"), new string[] { "Tools", "GlobalTouchEventHandler" })
            .GetComponent<globaltouchenvethandler_City>().prop_status_Zooming = true;
		m_go_CameraMain.DontMoveCam();
        // Pan time grows with distance at 0.001 seconds per unit. A gap of 500 units takes 0.5
        // seconds.
        float duration = Vector2.Distance(m_go_CameraMain.transform.position, this.gameObject.transform.position) * 0.001f;
        // The camera targets a point 100 units above the building's local position, and
        // OnComplete_CamFocus runs when the tween finishes.
        Vector2 posF = new Vector2(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y + 100);
        iTween.MoveTo(m_go_CameraMain.gameObject, iTween.Hash("x", posF.x, "y", posF.y
                , "time", duration
                , "oncompletetarget", this.gameObject, "oncomplete", "OnComplete_CamFocus"));

    }

    public void OnComplete_CamFocus()
    {
        // Only this building's button stays enabled while its panel is open.
        for (int i = 0; i < m_Buttons.Count; ++i)
        {
            if (i == UID - 1)
                m_Buttons[i].enabled = true;
            else
                m_Buttons[i].enabled = false;
        }

        GameObject.Find("GlobalTouchEventHandler").GetComponent<globaltouchenvethandler_City>().prop_ZoomFactor = 1f;
        m_rootviewBasicFactory.SetActive(true);
        m_rootviewBasicFactory.GetComponent<rootview_BasicFactory>().OpenBasicFactory(UID, m_BasicFactory.CompletedResourceItemCount);

        // Raises the building's draw order so it renders above the opened panel.
        m_FactoryImg.GetComponent<Renderer>().sortingOrder = 24500;
        VirtualUI.SetBasicFactoryVUI(true);
    }
	#endregion

	#region 콜백
	public void response_FactoryUpgrade(BinaryPacket<BasicFactoryUpgradeResponse> packet)
	{
		// Any nonzero result is ignored, leaving the list, currency and serial unchanged.
		if(packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            bool found = false;
            // Replaces the record with a matching id, or appends it if none exists, so the
            // CheckProduct call below finds it and marks the factory open.
            for (int i = 0; i < BasicFactories.Count; ++i)
			{
				if(BasicFactories[i].BasicFactoryId == packet.Data.BasicFactory.BasicFactoryId)
				{
					BasicFactories[i] = packet.Data.BasicFactory;
					found = true;
					break;
				}
			}
			if (!found)
				BasicFactories.Add(packet.Data.BasicFactory);

			// The reply carries one currency. Its cost value replaces the local cash or coin
			// balance, depending on CostType.
			if(packet.Data.ChangedCurrency.CostType == CostTypes.CASH)
            {
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            }
			else
            {
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
            }
			SQLiteQuery sql = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid='{0}'",packet.Data.BasicFactory.BasicFactoryId), false, new string[] { "name" });
			sql.Step ();
            GameObject go_mbox = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/mbox_BuildComplete"));
            go_mbox.GetComponent<mbox_BuildComplete>().SetBuildComplete(sql.GetString("name"), m_Ani.SkeletonDataAsset, UID);
            sql.Release();

			// CheckProduct must run before StartTime so the coroutine starts with the new record
			// and deadline.
			CheckProduct();
			StartTime();

            model_NormalQuest.RefreshQuest(true);
            MandTalkManager.Refresh();
		}
	}
	public void response_BasicAcquireItem(BinaryPacket<BasicFactoryAcquireItemResponse> packet)
	{
		if(packet.Data.ResultNumber == 0)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			// Replies for other factory ids only update the transaction serial.
			if(packet.Data.BasicFactoryId == UID)
			{
				m_Ani.AnimationName = "Idle";
				m_Ani.Initialize(true);
				m_ProductComplete.SetActive(false);
				for(int i =0;i < BasicFactories.Count; ++i)
				{
					if(BasicFactories[i].BasicFactoryId == packet.Data.BasicFactoryId)
					{
						// Stores the leftover count and the remaining make time. CheckProduct then
						// reloads m_BasicFactory from this entry and resets aTime from that time.
						BasicFactories[i].CompletedResourceItemCount = packet.Data.LeftStoredResourceItemCount;
                        BasicFactories[i].CurrentCompleteMakeItemLeftTime = packet.Data.CurrentMakeItemLeftTime;
                        break;
					}
				}
				CheckProduct();

                // The item id and count come from the reply, not the request, so the server
                // decides how much was collected.
                InventoryManager.AddResource(packet.Data.AcquiredResourceItem.Id, packet.Data.AcquiredResourceItem.Count, packet.Data.ChangedResourceItem.StorageSlotKey);

				Vector3 pos = this.gameObject.transform.localPosition;
                VFXManager.PlayCollectResource(UID, new Vector2(pos.x, pos.y+60));

                GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("10_FXS_item_candy");
            }
		}
		else if(packet.Data.ResultNumber == 5601)
		{
			// For result 5601 the cost of the next bag level is read and a confirm box is offered.
			// Confirming sends an inventory upgrade, and the second, empty delegate does nothing.
			SQLiteQuery sql = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BagExpansionCost",string.Format("level='{0}'",InventoryManager.m_bagExpansionCurrLevel+1), false, new string[] { "*" });
			sql.Step();
			List<mbox_Window_Confirm.OnEndDelegate> go_MethodName = new List<mbox_Window_Confirm.OnEndDelegate>();

			go_MethodName.Add(delegate()
			{
				ResourceInventoryUpgradeRequest packetC = new ResourceInventoryUpgradeRequest();
				packetC.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
				packetC.CurrentCash = UserInfoManager.prop_Cash;
				packetC.CurrentCoin = UserInfoManager.prop_Coin;
				packetC.CurrentResourceInventoryLevel = InventoryManager.m_bagExpansionCurrLevel;
				Undisposables.m_NetworkManager.Send<ResourceInventoryUpgradeRequest, ResourceInventoryUpgradeResponse>(packetC, response_InventoryUpgradeResponse);
			});

			go_MethodName.Add(delegate()
			{
            });

            GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("3_FXS_ui_warning");
            MessageBoxManager.ShowResourceConfirmBox(CostType.CASH, TextConvertor.Load(2321), sql.GetInteger("cost"), go_MethodName);

			sql.Release();
		}
	}

	public void response_InventoryUpgradeResponse(BinaryPacket<ResourceInventoryUpgradeResponse> packet)
	{
		if(packet.Data.ResultNumber == 0)
		{
            GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayFX("5_FXS_item_heal");
            MessageBoxManager.ShowToastMessageBox(TextConvertor.Load(1518));
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            // Stores the new bag level and capacity from the reply before refreshing the user info
            // view with the new balance.
            InventoryManager.m_bagExpansionCurrLevel = packet.Data.ResourceInventoryLevel;
            InventoryManager.m_Bag_MaxItemCount = packet.Data.MaxResourceItemCountCapacity;
			if(packet.Data.ChangedCurrency.CostType == CostTypes.COIN)
                UserInfoManager.prop_Coin = packet.Data.ChangedCurrency.Cost;
			else
                UserInfoManager.prop_Cash = packet.Data.ChangedCurrency.Cost;
            ObjectFinder.Seek(GameObject.Find("UI"), new string[] { "rootview_UserInfo" }).GetComponent<rootview_UserInfo>().Refresh();
		}
    }
    #endregion

    public void CheckProduct()
    {
        // An empty list leaves the factory unbuilt and only sets the Building animation name.
        if (BasicFactories.Count != 0)
        {
            for (int i = 0; i < BasicFactories.Count; ++i)
            {
                // Entries before the match each run the else branch, so one level check is made
                // per non-matching entry, and the loop stops at the first match.
                if (BasicFactories[i].BasicFactoryId == UID)
                {
                    m_BasicFactory = BasicFactories[i];
                    m_FactoryOpen = true;
                    if (!m_Switch)
                    {
                        m_ProductComplete.SetActive(true);
                    }
                    m_ResourcePool.SetSprite(m_ProductImg, AssetResourcePool.AtlasType.RESOURCE, m_BasicFactory.BasicFactoryId, true);
                    m_ResourcePool.SetSpriteDisposable(m_ProductImg, false);
                    // The completion deadline restarts from the server's remaining time, measured
                    // from the moment of this call.
                    aTime = System.DateTime.Now.Add(m_BasicFactory.CurrentCompleteMakeItemLeftTime);
                    if(m_BtnOpen.activeSelf)
                        m_BtnOpen.SetActive(false);

                    // Full storage shows the Ready animation. Otherwise the bubble is hidden at
                    // zero, or shown with the count when m_Switch allows, and the Idle animation
                    // plays.
                    if (m_BasicFactory.CompletedResourceItemCount >= m_BasicFactory.MaxMakeStorage)
                    {
                        m_CountLabel.text = m_BasicFactory.CompletedResourceItemCount.ToString();
                        m_Ani.AnimationName = "Ready";
                        m_Ani.Initialize(true);
                    }
                    else
                    {
                        if (m_BasicFactory.CompletedResourceItemCount == 0)
                        {
                            m_ProductComplete.SetActive(false);
                        }
                        else
                        {
                            if(!m_Switch)
                                m_ProductComplete.SetActive(true);
                            m_CountLabel.text = m_BasicFactory.CompletedResourceItemCount.ToString();
                        }
                        m_Ani.AnimationName = "Idle";
                        m_Ani.Initialize(true);
                    }
                    break;
                }
                else
                {
                    SQLiteQuery sql = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BasicFactoriesConstructing", string.Format("basic_factory_id='{0}' and lv='1'", UID), false, new string[] { "condition" });
                    sql.Step();
                    // Skips the first four characters of the condition text and parses the rest as
                    // the unlock level. Here the open button appears only when that level equals
                    // the player's level.
                    int level = int.Parse(sql.GetString("condition").Substring(4));
                    sql.Release();
                    if (level == UserInfoManager.prop_Level && !m_FactoryOpen)
                    {
                        m_BtnOpen.SetActive(true);
                    }
                }
            }
        }
        else
            m_Ani.AnimationName = "Building";
    }

    public void SwitchQuest(bool value)
    {
        if (value)
        {
            // Clears the suppression before ShowProduct, which clears it as well and re-evaluates
            // the bubble and open button.
            m_Switch = false;
            ShowProduct();
        }
        else
        {
            HideProduct();
        }
    }

    public void HideProduct()
    {
        m_Switch = true;
        m_ProductComplete.SetActive(false);
        if (m_BtnOpen.activeSelf)
            m_BtnOpen.SetActive(false);
    }

    public void ShowProduct()
    {
        m_Switch = false;
        if (m_BasicFactory.CompletedResourceItemCount != 0)
            m_ProductComplete.SetActive(true);
        SQLiteQuery sql = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BasicFactoriesConstructing", string.Format("basic_factory_id='{0}' and lv='1'", UID), false, new string[] { "condition" });
        sql.Step();
        int level = int.Parse(sql.GetString("condition").Substring(4));
        // Unlike CheckProduct, this check uses <=, so the open button shows for any player at or
        // above the unlock level while the factory is unopened.
        if (level <= UserInfoManager.prop_Level && !m_FactoryOpen)
        {
            m_BtnOpen.SetActive(true);
        }
        sql.Release();
    }
}
