/*
 * Drives the treasure hall building. Initialize prepares the treasure view, fills TreasureManager
 * from enabled local database rows, and requests the list of running treasure hunts, whose
 * response restores end times, checkpoint events and assigned mandrakes, then advances the
 * executor. Tapping the building tweens the camera to it. When the camera arrives, the code either
 * completes a finished upgrade or refreshes the event list once the update interval has passed and
 * opens the view. The upgrade properties decide when the upgrade-complete button appears, either
 * immediately or through a named timer. Every request sends the current transaction serial, and
 * every successful response stores the new serial back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK;
using Spine.Unity;
using OwlLibForUnity.Network.Packet;

public class Tavern : MonoBehaviour {

	//건물정보
	private int m_Level;
	private SkeletonAnimation m_Animation;

	//업데이트용 수행원
	private Executor m_Executor;

	//터치타이머
	private DateTime m_PreviousUpdateTime;
	/// <summary>
	/// The number of seconds that must pass since the last event list refresh before
	/// OnComplete_CamFocus requests the list again.
	/// </summary>
	private int m_UpdateInterval;

	//업그레이드
	private bool m_Upgrading;
	private DateTime m_UpgradeEndTime;

	/// <summary>
	/// Set this before prop_UpgradeEndTime, because that setter reads m_Upgrading.
	/// </summary>
	public bool prop_Upgrading{
		get{ return m_Upgrading;}
		set{m_Upgrading = value;}
	}
	public DateTime prop_UpgradeEndTime{
		get{return m_UpgradeEndTime;}
		set{
			m_UpgradeEndTime = value;
			// There are three cases. A pending upgrade starts a timer, an upgrade already past its
			// end shows the complete button at once, and no upgrade hides the button.
			if(value > DateTime.Now && m_Upgrading){//타이머 가동할것
				// The remaining seconds are rounded, so 90.4 seconds left waits 90.
				int restTime = Mathf.RoundToInt((float)(m_UpgradeEndTime - DateTime.Now).TotalSeconds);//테이블에 적혀있는 시간이랑 현재시간꺼 빼서 int로 변환
				ObjectFinder.Seek("Timer").GetComponent<Timer>().Wait("OnComplete_Upgrade_Treasure", restTime, () =>{
					ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);
					if(m_Rootview != null && m_Rootview.gameObject.activeSelf){
						m_Rootview.Hide();
					}
				});

			}else if(value <= DateTime.Now && m_Upgrading){
				m_UpgradeEndTime = DateTime.Now;//오버플로우 방지
				ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);
				if(m_Rootview != null && m_Rootview.gameObject.activeSelf){
					m_Rootview.Hide();
				}
			}else{
				ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);
			}
		}
	}

	//주막관련정보
	rootview_Treasure m_Rootview;
	/// <summary>
	/// Setting the level also reloads its animation. Writing m_Level directly skips that.
	/// </summary>
	public int prop_Level{
		get{ return m_Level;	}
		set{
			m_Level = value;
			SetAni();
		}
	}

	/// <summary>
	/// The rootview and TreasureManager are prepared first and the running list request is sent.
	/// Then every enabled treasure row is added, and the rootview is initialized again with the
	/// treasures in place. The running list handler looks treasures up in TreasureManager by uid.
	/// </summary>
	public void Initialize(Executor arg_Executor) {
		m_Executor = arg_Executor;
		m_UpdateInterval = GameSettings.event_treasure_update_interval;
		m_Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Treasure").GetComponent<rootview_Treasure>();
		m_Rootview.Initialize(false);

		TreasureManager.Initialize();
		LoadTreasureList();
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures", "is_enable = 'y'", false, "uid");
		while(query.Step()) {
			TreasureInfo info = new TreasureInfo();
			info.Initialize(false);
			info.SetBaseInfo(query.GetInteger("uid"));

			TreasureManager.Add(info);
			info.Refresh();
		}
		query.Release();
		m_Rootview.Initialize(false);
	}

	public void SwitchQuest(bool arg_Active) {
		if(arg_Active) {
			// Each icon shows only when its PlayerPrefs flag equals 1. A missing key reads as 0,
			// which hides the icon.
			bool NewIcon = PlayerPrefs.GetInt("new_ui_TREASURE_COMPLETE") == 1;
			ObjectFinder.Seek(gameObject, "Complete").SetActive(NewIcon);
			// The upgrade-complete icon appears only at level 0, for an upgrade whose end time has
			// passed.
			bool QuestIcon_UpgradeComplete = (m_Level == 0 && m_UpgradeEndTime <= DateTime.Now && m_Upgrading);
			ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(QuestIcon_UpgradeComplete);
			bool UpgradeIcon = PlayerPrefs.GetInt("new_ui_TREASURE_UPGRADE") == 1;
			ObjectFinder.Seek(gameObject, "Upgrade").SetActive(UpgradeIcon);
			bool NewMandIcon = PlayerPrefs.GetInt("new_ui_TREASURE_NEW") == 1;
			ObjectFinder.Seek(gameObject, "New").SetActive(NewMandIcon && m_Level > 0);
		}
		else {
			ObjectFinder.Seek(gameObject, "Complete").SetActive(false);
			ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);
			ObjectFinder.Seek(gameObject, "Upgrade").SetActive(false);
			ObjectFinder.Seek(gameObject, "New").SetActive(false);
		}
	}

	//애니메이션 설정
	private void SetAni(){
		// Level 0 keeps the current animation. Other levels read their clip name from the
		// TreasureHallGrade row for that level.
		if(m_Level == 0){
			return;
		}
		SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT,"TreasureHallGrade", string.Format("lv={0}", m_Level), false, "ani");
		query.Step();
		ObjectFinder.Seek(gameObject, "AniClip").GetComponent<SkeletonAnimation>().AnimationName = query.GetString("ani");
		query.Release();
	}






	//보물 찾기 시작 - 메인화면에서 주막 진입전 서버에 요청할 목록
	public void LoadTreasureList() {
		var r = new UserGameDataTreasureRunningListRequest();
		r.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<UserGameDataTreasureRunningListRequest, UserGameDataTreasureRunningListResponse>(r, response_UserGameDataTreasureRunningListResponse);
	}

	public void response_UserGameDataTreasureRunningListResponse(BinaryPacket<VELROVIK.ClientServerPacket.ToClient.UserGameDataTreasureRunningListResponse> packet) {
		// Only a successful response stores the serial and calls m_Executor.ExecuteNext. A failure
		// does neither.
		if(packet.Data.ResultNumber == 0) {
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			foreach(VELROVIK.ShareDataFormat.UserRunningTreasure info in packet.Data.RunningTreasureList) {
				TreasureInfo treasure = TreasureManager.GetInfoByUid(info.TreasureUid);
				// The remaining time is turned into an absolute end time based on the local clock.
				treasure.m_ExploreEndTime = DateTime.Now.Add(info.CompleteLeftTime);
				List<TreasureEventInfo> EventList = new List<TreasureEventInfo>();
				for(int i = 0; i < info.TreasureCheckPointList.Count; i++) {
					VELROVIK.ShareDataFormat.UserRunningTreasure.UserTreasureCheckPoint current = info.TreasureCheckPointList[i];
					TreasureEventInfo tempInfo = new TreasureEventInfo();
					// For example, four checkpoints get types 0, 1, 1, 2. A single checkpoint gets
					// 0, because the first-index test is checked first.
					tempInfo.m_Type = (TreasureEventInfo.PointType)(i == 0? 0 : (i == info.TreasureCheckPointList.Count - 1? 2:1));//0,1,2 = 첫째 줄 중간 마지막
					tempInfo.m_EventId = info.TreasureCheckPointGroupId;
					tempInfo.m_EventSubId = current.TreasureCheckPointSubId;
					tempInfo.m_ItemType = current.TreasureRewardSlot.RewardType;
					tempInfo.m_ItemCount = current.TreasureRewardSlot.ItemCount;
					tempInfo.m_ItemUid = current.TreasureRewardSlot.ItemId;
					tempInfo.m_SlotKey = current.TreasureRewardSlot.StorageSlotKey;
					EventList.Add(tempInfo);
				}
				treasure.m_list_EventResult = EventList;

				List<MandrakeInfo> TempMandList = new List<MandrakeInfo>();
				foreach(int HouseId in info.TreasureHouseIdList) {
					// House ids of zero or less are skipped. Each listed mandrake is disabled,
					// marked as hunting, and linked to this treasure.
					if(HouseId <= 0) continue;
					MandrakeInfo tempMan = MandrakeManager.GetMandrakeInfoByHouseId(HouseId);
					tempMan.m_Enabled = false;
					tempMan.m_TreasureHunting = true;
					tempMan.m_TreasureInfo = treasure;
					TempMandList.Add(tempMan);
				}
				treasure.m_MandArray = TempMandList;
				treasure.SetDialogue();

				treasure.StartExplore();
			}
			// An empty running list clears the TREASURE_COMPLETE new icon.
			if(packet.Data.RunningTreasureList.Count == 0) {
				NewManager.SetNewIcon(NewManager.Type.TREASURE_COMPLETE, false);
			}
			
			m_Executor.ExecuteNext();
		}
		else {
		}


	}
	//보물 찾기 이벤트 리스트 요청
	public void LoadEventTreasureList() {
		var r = new TreasureEventListRequest();
		r.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<TreasureEventListRequest, TreasureEventListResponse>(r, response_TreasureEventListResponse);
	}

	/// <summary>
	/// Each listed treasure is marked as an event with its repeat counts, end time and key. The
	/// refresh clock is then reset and the view opened, which finishes the refresh path started in
	/// OnComplete_CamFocus.
	/// </summary>
	public void response_TreasureEventListResponse(BinaryPacket<TreasureEventListResponse> packet) {
		if(packet.Data.ResultNumber == 0) {
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		
			foreach(VELROVIK.ShareDataFormat.UserTreasureEventState info in packet.Data.TreasureEventStateList) {
				TreasureInfo TempInfo = TreasureManager.GetInfoByUid(info.TreasureUid);
				TempInfo.m_IsEvent = true;
				TempInfo.m_MaxCount = info.MaxRepeatCount;
				TempInfo.m_CurrCount = info.CurrentRepeatCount;
				TempInfo.m_EventEndTime = DateTime.Now.Add(info.EventLeftTime);
				TempInfo.m_EventTreasureKey = info.EventTreasureKey;
			}
			m_PreviousUpdateTime = DateTime.Now;
            m_Rootview.Show();
		}
		else {
		}
	}

	public void Onclick_UpgradeComplete() {
		var r = new TreasureHallUpgradeCompleteRequest();
		r.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Regist<TreasureHallUpgradeCompleteRequest, TreasureHallUpgradeCompleteResponse>(r, response_TreasureHallUpgradeCompleteResponse);
	}

	/// <summary>
	/// This writes m_Level directly, so SetAni is skipped and the animation is set to "normal"
	/// here. On failure the button is shown again so it can be tapped once more.
	/// </summary>
	public void response_TreasureHallUpgradeCompleteResponse(BinaryPacket<TreasureHallUpgradeCompleteResponse> packet) {
		if(packet.Data.ResultNumber == 0) {
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_Level = packet.Data.TreasureHall.Level;
			m_Upgrading = false;
			ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(false);
			ObjectFinder.Seek(gameObject, "AniClip").GetComponent<SkeletonAnimation>().AnimationName = "normal";
		}
		else {
			ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").SetActive(true);
		}
	}

	public void OnComplete_CamFocus()
    {
		// The complete button is visible only after an upgrade has ended, so focusing the building
		// completes the upgrade instead of opening the view.
		if(ObjectFinder.Seek(gameObject, "btn_UpgradeComplete").activeSelf) {
			Onclick_UpgradeComplete();
		}
		else {
			if(m_Level > 0) {//레벨이 0이 아닐때만
				// m_PreviousUpdateTime starts at DateTime.MinValue, so the first focus at a level
				// above 0 refreshes the list. After that, with an interval of 300, a focus 301
				// seconds after the last refresh reloads the list.
				if((DateTime.Now - m_PreviousUpdateTime).TotalSeconds > m_UpdateInterval) {//여기서 강제 이벤트 갱신
					LoadEventTreasureList();
					// Returning here means the view is opened by the response rather than a second
					// time below.
					return;
				}
			}
			
			m_Rootview.Show();
		}
	}

	public void Onclick_MainCollider() {
		// Taps are ignored while the friend-invite flag is set.
		if(ObjectFinder.Seek(GameObject.Find("Undisposables"), "MakeCity_Friend").GetComponent<MakeCity_Friend>().m_FriendInvite) {
			return;
		}
		GameObject camMain = GameObject.Find("cam_Main");
		// The tween time grows with distance: a camera 1500 units away takes 1.5 seconds. The
		// target is 90 units above the building.
		float animationTime = Vector2.Distance(camMain.transform.position, this.gameObject.transform.position) * 0.001f;
		// When the tween finishes, it calls OnComplete_CamFocus on this object by name.
		iTween.MoveTo(camMain, iTween.Hash("x", transform.position.x,
                                                   "y", transform.position.y + 90,
		                                           	"time", animationTime,
		                                           	"oncompletetarget", gameObject,
		                                            "oncomplete", "OnComplete_CamFocus"));
	}

	public void Onclick_Immediate() {
		GameObject camMain = GameObject.Find("cam_Main");
		// Jumps the camera to the same focus point without a tween, then runs the focus step
		// directly.
		camMain.transform.localPosition = new Vector3(transform.position.x, transform.position.y + 90, -2500);
		OnComplete_CamFocus();
	}

}
