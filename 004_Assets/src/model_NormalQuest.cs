/*
 * Keeps the client's quest state in two static collections: a list of quests on hand (running ones
 * from the server plus quests offered locally) and a map from quest id to completion flag.
 * Initialize creates them. LoadQuestInfo then fetches the completed list and the running list in
 * that order through a shared Executor, and each response handler advances the chain. Accept,
 * complete, complete-with-cash and cancel each store the target quest and the caller's callback in
 * static fields and send one request. The matching response handler updates the collections,
 * inventory and currency, invokes the callback and rebuilds the list from the local quest table.
 */
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ShareDataFormat;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using System.Collections.Generic;
using UnityEngine;

public class model_NormalQuest : Model
{

	/// <summary>
	/// Serves as the callback type for both a successful accept and a successful cancel.
	/// </summary>
	public delegate void AcceptDelegate();
	/// <summary>
	/// Receives the IsChangedLevel flag of the character experience change reported by the server.
	/// </summary>
	public delegate void CompleteDelegate(bool levelUp);

	/// <summary>
	/// GetConditionFormat_Slot picks a column pattern only for ACCEPT and COMPLETE; PREREQUISITION
	/// selects none there.
	/// </summary>
	public enum ConditionType
	{
		PREREQUISITION = 1, ACCEPT, COMPLETE,
	}


	/// <summary>
	/// Null until Initialize. Holds running quests loaded from the server, forced quests added by
	/// RefreshForcedQuest in state NEW, and normal quests added once their accept succeeds.
	/// </summary>
	static List<Quest> m_list_Quest = null;
	public static List<Quest> prop_list_Quest
	{
		get
		{
			return m_list_Quest;
		}
	}

	/// <summary>
	/// Key is the quest id, starting at 1 because it is filled from a zero-based bit list. A
	/// missing key or a false value both count as not completed.
	/// </summary>
	static Dictionary<int, bool> m_dic_CompletedQuest = null;
    public static Dictionary<int, bool> prop_dic_CompletedQuest
	{
		get
		{
			return m_dic_CompletedQuest;
		}
	}
	/// <summary>
	/// Runs the two load steps of LoadQuestInfo one after another; each step only advances when a
	/// response handler calls ExecuteNext.
	/// </summary>
	static Executor m_Executor;

	/// <summary>
	/// Shared by all four request kinds, so accept and complete responses act on whichever quest
	/// was passed most recently.
	/// </summary>
	static Quest m_LinkedQuest;
	/// <summary>
	/// Invoked with true by the running-list response, which is the last step of LoadQuestInfo.
	/// </summary>
	static Execution.Delegate m_dlg_oncomplete_LoadCompletedQuestList;

	static AcceptDelegate m_dlg_Accept;
	static CompleteDelegate m_dlg_Complete;
	static CompleteDelegate m_dlg_CompleteWithCash;
	static AcceptDelegate m_dlg_CancelQuest;


	/// <summary>
	/// Must run before any other member, because every method dereferences these fields. Calling it
	/// again discards all loaded quest state.
	/// </summary>
	public static void Initialize()
	{
		m_list_Quest = new List<Quest>();
		m_dic_CompletedQuest = new Dictionary<int, bool>();
		m_Executor = new Executor();
	}

	/// <summary>
	/// Queues the completed-list load ahead of the running-list load and starts the first. The
	/// completed-list response starts the second load, and the running-list response calls the
	/// stored callback. A non-success result stops the chain, so the callback is not reached.
	/// </summary>
	public static void LoadQuestInfo(Execution.Delegate arg_oncomplete_LoadCompletedQuestList)
	{
		m_dlg_oncomplete_LoadCompletedQuestList = arg_oncomplete_LoadCompletedQuestList;
		m_Executor.Add(new Execution(LoadCompletedQuestList));
		m_Executor.Add(new Execution(LoadRunningQuestList));

		m_Executor.ExecuteNext();
	}

	/// <summary>
	/// Forced quests are added before the sort and the view refresh, so new entries appear in the
	/// correct order. The view is looked up by name under the "UI" object on every call.
	/// </summary>
	public static void RefreshQuest(bool ShowForcedQuest = true)
	{
		RefreshForcedQuest();

		Model.SendRefreshMessage();
		Sort();
		rootview_quest_LeftSide VIEW = UnityEngine.GameObject.Find("UI").Seek("rootview_quest_LeftSide").GetComponent<rootview_quest_LeftSide>();
		VIEW.Refresh(ShowForcedQuest);
	}


	/// <summary>
	/// The callback runs only after a successful response. Both house fields are 0 when the quest
	/// table gives house 0 for this quest; otherwise they come from the quest's mandrake id. The
	/// condition groups come from the accept columns.
	/// </summary>
	public static void AcceptQuest(Quest arg_Quest, AcceptDelegate arg_Delegate)
	{
		m_LinkedQuest = arg_Quest;
		m_dlg_Accept = arg_Delegate;

		NormalQuestAcceptRequest request = new NormalQuestAcceptRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.QuestId = m_LinkedQuest.m_uid;
		if (DBHelper.QUEST.GetHouseIDByQuestUID(arg_Quest.m_uid) == 0)
		{
			request.HouseId = 0;
			request.HouseMapStorageSlotKey = 0;
		}
		else
		{
			request.HouseId = DBWrapper.GetHouseUIDByMandrakeUID(m_LinkedQuest.m_uid_Mandrake);
			request.HouseMapStorageSlotKey = MandrakeManager.GetHouseMapStorageKey(m_LinkedQuest.m_uid_Mandrake);
		}
		request.ConditionStorageSlotGroupList = GetConditionFormat_Slot(ConditionType.ACCEPT, m_LinkedQuest.m_uid);

		Undisposables.m_NetworkManager.Send<NormalQuestAcceptRequest, NormalQuestAcceptResponse>(request, response_NormalQuestAcceptResponse);

		DebugHelper.Log("[Veltalor] Sending packet : NormalQuestAcceptRequest " + request.QuestId);

	}

	/// <summary>
	/// The reward list is built first so the inventory check can see it. If there is no room, the
	/// method returns without sending; the quest and the callback stay stored, but the callback is
	/// never called.
	/// </summary>
	public static void CompleteQuest(Quest arg_Quest, CompleteDelegate arg_Delegate)
	{
		m_LinkedQuest = arg_Quest;
		m_dlg_Complete = arg_Delegate;

		NormalQuestCompleteRequest request = new NormalQuestCompleteRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.QuestId = m_LinkedQuest.m_uid;
		if (DBHelper.QUEST.GetHouseIDByQuestUID(arg_Quest.m_uid) == 0)
		{
			request.HouseId = 0;
			request.HouseMapStorageSlotKey = 0;
		}
		else
		{
			request.HouseId = DBWrapper.GetHouseUIDByMandrakeUID(m_LinkedQuest.m_uid_Mandrake);
			request.HouseMapStorageSlotKey = MandrakeManager.GetHouseMapStorageKey(m_LinkedQuest.m_uid_Mandrake);
		}
		request.AcquireRewardStorageSlotList = GetRewardFormat(m_LinkedQuest.m_uid);

		if (!InventoryManager.CheckRewardInventoryAvailable(request.AcquireRewardStorageSlotList)) return;

		request.ConditionStorageSlotGroupList = GetConditionFormat_Slot(ConditionType.COMPLETE, m_LinkedQuest.m_uid);

		Undisposables.m_NetworkManager.Send<NormalQuestCompleteRequest, NormalQuestCompleteResponse>(request, response_NormalQuestComplteResonse);

		DebugHelper.Log("[Veltalor] Sending packet : NormalQuestCompletRequest");

	}

	/// <summary>
	/// Same flow as CompleteQuest, but it sends no condition slots. Instead it reports the player's
	/// current cash and coin for the server to charge against.
	/// </summary>
	public static void CompleteQuestWithCash(Quest arg_Quest, CompleteDelegate arg_Delegate)
	{
		m_LinkedQuest = arg_Quest;
		m_dlg_CompleteWithCash = arg_Delegate;

		NormalQuestCompleteWithCashRequest request = new NormalQuestCompleteWithCashRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.QuestId = m_LinkedQuest.m_uid;
		if (DBHelper.QUEST.GetHouseIDByQuestUID(arg_Quest.m_uid) == 0)
		{
			request.HouseId = 0;
			request.HouseMapStorageSlotKey = 0;
		}
		else
		{
			request.HouseId = DBWrapper.GetHouseUIDByMandrakeUID(m_LinkedQuest.m_uid_Mandrake);
			request.HouseMapStorageSlotKey = MandrakeManager.GetHouseMapStorageKey(m_LinkedQuest.m_uid_Mandrake);
		}
		request.AcquireRewardStorageSlotList = GetRewardFormat(m_LinkedQuest.m_uid);

		if (!InventoryManager.CheckRewardInventoryAvailable(request.AcquireRewardStorageSlotList))
			return;

		request.CurrentCash = UserInfoManager.prop_Cash;
		request.CurrentCoin = UserInfoManager.prop_Coin;

		Undisposables.m_NetworkManager.Send<NormalQuestCompleteWithCashRequest, NormalQuestCompleteWithCashResponse>(request, response_NormalQuestCompleteWithCashResponse);

		DebugHelper.Log("[Veltalor] Sending packet : NormalQuestCompletRequestWithCash");

	}

	/// <summary>
	/// Only the quest id is sent. The response removes the quest by the id it echoes back.
	/// </summary>
	public static void CancelQuest(Quest arg_Quest, AcceptDelegate arg_Delegate)
	{
		m_LinkedQuest = arg_Quest;
		m_dlg_CancelQuest = arg_Delegate;

		NormalQuestCancelRequest request = new NormalQuestCancelRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.QuestId = m_LinkedQuest.m_uid;

		Undisposables.m_NetworkManager.Send<NormalQuestCancelRequest, NormalQuestCancelResponse>(request, response_NormalQuestCancelResponse);

		DebugHelper.Log("[Veltalor] Sending packet : NormalQuestCancelRequest");

	}

	/// <summary>
	/// Works in two passes. First it re-evaluates the state of every listed running quest. Then,
	/// unless two forced quests are already listed, it walks the forced-quest rows and adds each
	/// acceptable one until slots run out.
	/// </summary>
	public static void RefreshForcedQuest()
	{
		// running . 진행중
		foreach (Quest quest_Current in m_list_Quest)
		{
			int currentQuestUID = quest_Current.m_uid;
			if (IsItRunningQuest(currentQuestUID))
			{
				DebugHelper.Log("QuestUID - Running {0}", currentQuestUID);

				// If the conditions are met, a quest already in DONE stays DONE and any other
				// becomes CHECK; otherwise it becomes PROGRESSING. The validation call also
				// updates m_PercentageOfQuestCompletion.
				quest_Current.m_State = ValidateCompleteConditions(quest_Current) ? (quest_Current.m_State == QuestState.DONE) ? QuestState.DONE : QuestState.CHECK : QuestState.PROGRESSING;
			}

		}
		// Two listed forced quests is the cap, so the table scan is skipped entirely.
		if (m_list_Quest.FindAll(x => x.m_Type == QuestType.FORCED).Count >= 2)
			return;

		SQLiteQuery qr_Quest = DBWrapper.GetForcedQuestList();
		while (qr_Quest.Step())
		{
			int QuestUID = qr_Quest.GetInteger("uid");
			int m_uid_Mandrake = qr_Quest.GetInteger("uid_mandrake");

			if (IsItCompletedQuest(QuestUID))
			{
				continue;
			}
			if (IsItListedQuest(QuestUID))
			{
				continue;
			}

			// Uses break, not continue, so the scan ends at the first row that finds no free slot.
			if (!IsThereEmptySlot(QuestUID)) break;

			if (IsItAcceptableQuest(QuestUID))
			{
				DebugHelper.Log("[Veltalor] Refresh forced quest : QuestUID - Accept {0}", QuestUID);
				Quest quest_Current = new Quest();
				quest_Current.m_uid = QuestUID;
				quest_Current.m_uid_Mandrake = m_uid_Mandrake;
				quest_Current.m_InstantCash = qr_Quest.GetInteger("cash_instant");
				quest_Current.m_State = QuestState.NEW;
				// A "forced" value of "Yes" maps to QuestType value 1; any other text maps to 0.
				quest_Current.m_Type = (QuestType)((qr_Quest.GetString("forced").Equals("Yes")) ? 1 : 0);
				quest_Current.m_CanCompleteWithCash = qr_Quest.GetString("immediately_complete").Equals("Yes");

				m_list_Quest.Add(quest_Current);
				continue;
			}
		}
		qr_Quest.Release();


	}

	/// <summary>
	/// Scans the rows of one mandrake's quests in query order and skips completed ones. The first
	/// running quest found is returned after its fields are refreshed from the table. Otherwise the
	/// first acceptable quest is returned as a new NEW quest that is not added to the list. The
	/// result is null if nothing qualifies.
	/// </summary>
	public static Quest GetProperQuest(int arg_MandrakeUID)
	{
		Quest result = null;
		SQLiteQuery qr_Quest = DBWrapper.GetQuestList(arg_MandrakeUID);
		while (qr_Quest.Step())
		{
			int QuestUID = qr_Quest.GetInteger("uid");

			if (IsItCompletedQuest(QuestUID))
			{
				DebugHelper.Log("[Veltalor] Check Completed quest {0}", QuestUID);
				continue;
			}


			// running . 진행중
			if (IsItRunningQuest(QuestUID))
			{
				DebugHelper.Log("QuestUID - Running {0}", QuestUID);

				// Find returns the instance already in m_list_Quest, so the assignments below
				// change the shared entry. IsItRunningQuest has just confirmed that the entry
				// exists.
				result = m_list_Quest.Find(x => x.m_uid == QuestUID);
				result.m_uid = QuestUID;
				result.m_uid_Mandrake = arg_MandrakeUID;
				result.m_InstantCash = qr_Quest.GetInteger("cash_instant");
				// Unlike RefreshForcedQuest, this does not preserve DONE: a met condition always
				// yields CHECK.
				result.m_State = (ValidateCompleteConditions(result)) ? QuestState.CHECK : QuestState.PROGRESSING;
				result.m_Type = (QuestType)((qr_Quest.GetString("forced").Equals("Yes")) ? 1 : 0);
				result.m_CanCompleteWithCash = qr_Quest.GetString("immediately_complete").Equals("Yes");

				break;
			}

			// The result is still null at this point, because any earlier match broke out of the
			// loop. A full slot therefore ends the search with null.
			if (!IsThereEmptySlot(QuestUID)) break;

			if (IsItAcceptableQuest(QuestUID))
			{
				DebugHelper.Log("QuestUID - Accept {0}", QuestUID);

				result = new Quest();
				result.m_uid = QuestUID;
				result.m_uid_Mandrake = arg_MandrakeUID;
				result.m_InstantCash = qr_Quest.GetInteger("cash_instant");
				result.m_State = QuestState.NEW;
				result.m_Type = (QuestType)((qr_Quest.GetString("forced").Equals("Yes")) ? 1 : 0);
				result.m_CanCompleteWithCash = qr_Quest.GetString("immediately_complete").Equals("Yes");
				break;
			}
		}
		qr_Quest.Release();


		return result;
	}

	/// <summary>
	/// arg_Index is 1-based, matching the column names condition_complete_1 to
	/// condition_complete_4.
	/// </summary>
	public static string GetConditionDescription(SQLiteQuery arg_Query, int arg_Index)
	{
		return ConditionChecker.GetDescription2(arg_Query.GetString(string.Format("condition_complete_{0}", arg_Index)), arg_Query.GetInteger("uid_mandrake"));
	}

	public static string GetConditionStateDescription(SQLiteQuery arg_Query, int arg_Index)
	{
		return ConditionChecker.GetCompletionDescription(arg_Query.GetString(string.Format("condition_complete_{0}", arg_Index)));
	}

	/// <summary>
	/// True when any listed quest has this id, whatever its state or type.
	/// </summary>
	public static bool IsItListedQuest(int arg_QuestUID)
	{
		bool result = false;

		Quest quest = m_list_Quest.Find(x => x.m_uid == arg_QuestUID);
		if (quest != null)
		{
			result = true;
		}
		else
		{
			result = false;
		}

		return result;
	}

	/// <summary>
	/// A listed quest counts as running unless it is a forced quest still flagged as waiting for
	/// acceptance.
	/// </summary>
	public static bool IsItRunningQuest(int arg_QuestUID)
	{

		bool result = false;

		Quest quest = m_list_Quest.Find(x => x.m_uid == arg_QuestUID);
		if (quest != null)
		{
			if (quest.m_Type == QuestType.FORCED && quest.m_WaitingAcceptionForForcedQuest)
			{
				result = false;
			}
			else
			{
				result = true;
			}
		}
		else
		{
			result = false;
		}

		return result;
	}

	#region ========== Network response ==========

	/// <summary>
	/// Bit i of the list marks quest id i+1; for example, bit 0 set means quest 1 is completed.
	/// Because Dictionary.Add throws on a duplicate key, this can only succeed once per Initialize.
	/// </summary>
	public static void response_UserGameDataNormalQuestCompleteListResponse(BinaryPacket<UserGameDataNormalQuestCompleteListResponse> packet)
	{
		if (packet.Data.ResultNumber != (int)VELROVIKGameDataWebResultNumber.SUCCESSED)
		{

			return;
		}

		// Every successful response stores the server's transaction serial, so the next request
		// carries it.
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

		int listMaxCount = packet.Data.CompleteQuesBookBitList.GetMaxFieldCount();
		DebugHelper.Log("[veltalor] Max quest count : {0}", listMaxCount);

		for (int index = 0; index < listMaxCount; index++)
		{
			m_dic_CompletedQuest.Add(index + 1, packet.Data.CompleteQuesBookBitList[index]);
			if (packet.Data.CompleteQuesBookBitList[index])
			{
				DebugHelper.Log("[Veltalor] Completed quest : #{0}", index + 1);
			}
		}

		// Starts the queued running-list load.
		m_Executor.ExecuteNext();
	}

	/// <summary>
	/// Builds one Quest per running entry and copies the server's per-condition state array. The
	/// type read from DBWrapper is then overwritten by the table's "forced" column. Countable
	/// conditions are registered before the quest is added to the list.
	/// </summary>
	public static void response_UserGameDataNormalQuestRunningListResponse(BinaryPacket<UserGameDataNormalQuestRunningListResponse> packet)
	{
		if (packet.Data.ResultNumber != (int)VELROVIKGameDataWebResultNumber.SUCCESSED)
		{

			return;
		}
		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

		List<UserRunningQuest> userQuestList = packet.Data.RunningQuestList;

		for (int index = 0; index < userQuestList.Count; index++)
		{
			Quest quest = new Quest();
			quest.m_uid = userQuestList[index].QuestId;
			quest.m_Type = DBWrapper.GetQuestType(quest.m_uid);
			quest.m_Conditionstate = packet.Data.RunningQuestList[index].CompleteConditionState;
			quest.m_WaitingAcceptionForForcedQuest = false;

			SQLiteQuery qr_Quest = DBWrapper.GetQuestInfo(userQuestList[index].QuestId);
			qr_Quest.Step();
			int QuestUID = qr_Quest.GetInteger("uid");
			int m_uid_Mandrake = qr_Quest.GetInteger("uid_mandrake");

			quest.m_uid_Mandrake = m_uid_Mandrake;
			quest.m_InstantCash = qr_Quest.GetInteger("cash_instant");
			quest.m_Type = (QuestType)((qr_Quest.GetString("forced").Equals("Yes")) ? 1 : 0);
			quest.m_CanCompleteWithCash = qr_Quest.GetString("immediately_complete").Equals("Yes");

			qr_Quest.Release();

			QuestConditionValidator.RegistCountableCondition(quest);

			m_list_Quest.Add(quest);
			DebugHelper.Log("[veltalor] Running quest uid = {0} / Type:{1} /", quest.m_uid, (quest.m_Type == QuestType.FORCED) ? "Forced" : "Normal");


		}
		// Ends the LoadQuestInfo chain.
		m_dlg_oncomplete_LoadCompletedQuestList(true);


	}

	/// <summary>
	/// Forced quests are already listed by RefreshForcedQuest, so only their waiting flag is
	/// cleared. Normal quests come from GetProperQuest and are added to the list here. The callback
	/// runs before condition registration and before the list is rebuilt without showing forced
	/// quests.
	/// </summary>
	public static void response_NormalQuestAcceptResponse(BinaryPacket<NormalQuestAcceptResponse> packet)
	{

		if (packet.Data.ResultNumber == (int)VELROVIKGameDataWebResultNumber.SUCCESSED)
		{
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			DebugHelper.Log("[veltalor] AcceptedQuestID : {0}", packet.Data.QuestId);
			if (m_LinkedQuest.m_Type == QuestType.FORCED)
			{
				m_LinkedQuest.m_WaitingAcceptionForForcedQuest = false;
			}
			else
			{
				m_list_Quest.Add(m_LinkedQuest);
			}

			m_dlg_Accept();

			QuestConditionValidator.RegistCountableCondition(m_LinkedQuest);

			RefreshQuest(false);
		}
		else
		{

		}
	}

	/// <summary>
	/// Removes the quest, marks it completed, then applies experience, changed condition slots,
	/// house experience and level, rewards and currency. After that it calls back and refreshes the
	/// user info, quest list and talk views in that order.
	/// </summary>
	public static void response_NormalQuestComplteResonse(BinaryPacket<NormalQuestCompleteResponse> packet)
	{

		if (packet.Data.ResultNumber == (int)VELROVIKGameDataWebResultNumber.SUCCESSED)
		{
			DebugHelper.Log("[veltalor] Completed QuestID : {0}", packet.Data.QuestId);

			// Matches by the stored quest's id rather than by the id in the response.
			Quest removeQuest = m_list_Quest.Find(x => x.m_uid == m_LinkedQuest.m_uid);
			if (removeQuest != null)
			{
				m_list_Quest.Remove(removeQuest);
			}

			// The indexer adds or overwrites the entry, so prerequisite checks in the following
			// RefreshQuest see this quest as completed.
			m_dic_CompletedQuest[m_LinkedQuest.m_uid] = true;


			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			InventoryManager.AddItem(packet.Data.UserCharacterIncreaseExp);

			// Applies the condition storage changes that the server reports, through SetItems.
			foreach (var changeUserStorage in packet.Data.ChangedConditionStorageSlotGroupList)
			{
				SetItems(changeUserStorage);
			}

			// The mandrake id from the quest table selects the house that receives the experience.
			SQLiteQuery Quest_quest = DBWrapper.GetQuestInfo(packet.Data.QuestId);
			Quest_quest.Step();

			int m_uid_Mandrake = Quest_quest.GetInteger("uid_mandrake");
			Quest_quest.Release();

			InventoryManager.AddItem(packet.Data.UserHouseIncreaseExp, MandrakeManager.GetHouseByMandrakeId(m_uid_Mandrake));

			// The house is levelled locally only when the server reports a level change.
			if (packet.Data.UserHouseIncreaseExp.IsChangedLevel)
			{
				MandrakeManager.GetHouseByMandrakeId(m_uid_Mandrake).LevelUp();
			}

			foreach (RewardNormalTypeResultUnit ResultUnit in packet.Data.RewardUnitList)
			{
				InventoryManager.AddItem(ResultUnit.AcquireRewardSlot);
			}

			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.prop_Coin = packet.Data.CurrentCoin;

			m_dlg_Complete(packet.Data.UserCharacterIncreaseExp.IsChangedLevel);
			UserInfoManager.Refresh();
			RefreshQuest(false);

			MandTalkManager.Refresh();
			VFXManager.PlayFXUI(VFXType.QUEST_COMPLETE, Vector2.zero);
		}
		else
		{

		}
	}

	/// <summary>
	/// Mirrors the normal completion response, except that no condition slot changes are applied
	/// and each reward unit is passed to AddItem whole.
	/// </summary>
	public static void response_NormalQuestCompleteWithCashResponse(BinaryPacket<NormalQuestCompleteWithCashResponse> packet)
	{

		if (packet.Data.ResultNumber == (int)VELROVIKGameDataWebResultNumber.SUCCESSED)
		{
			DebugHelper.Log("[veltalor] Completed QuestID <With cash> : {0}", packet.Data.QuestId);

			Quest removeQuest = m_list_Quest.Find(x => x.m_uid == m_LinkedQuest.m_uid);
			if (removeQuest != null)
			{
				m_list_Quest.Remove(removeQuest);
			}

			m_dic_CompletedQuest[m_LinkedQuest.m_uid] = true;


			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			InventoryManager.AddItem(packet.Data.UserCharacterIncreaseExp);

			SQLiteQuery Quest_quest = DBWrapper.GetQuestInfo(packet.Data.QuestId);
			Quest_quest.Step();

			int m_uid_Mandrake = Quest_quest.GetInteger("uid_mandrake");
			Quest_quest.Release();

			InventoryManager.AddItem(packet.Data.UserHouseIncreaseExp, MandrakeManager.GetHouseByMandrakeId(m_uid_Mandrake));

			if (packet.Data.UserHouseIncreaseExp.IsChangedLevel)
			{
				MandrakeManager.GetHouseByMandrakeId(m_uid_Mandrake).LevelUp();
			}

			foreach (RewardNormalTypeResultUnit ResultUnit in packet.Data.RewardUnitList)
			{
				InventoryManager.AddItem(ResultUnit);
			}

			UserInfoManager.prop_Cash = packet.Data.CurrentCash;
			UserInfoManager.prop_Coin = packet.Data.CurrentCoin;

			m_dlg_CompleteWithCash(packet.Data.UserCharacterIncreaseExp.IsChangedLevel);
			UserInfoManager.Refresh();
			RefreshQuest(false);

			MandTalkManager.Refresh();
			VFXManager.PlayFXUI(VFXType.QUEST_COMPLETE, Vector2.zero);

		}
		else
		{

		}
	}

	/// <summary>
	/// Removes the quest by the id in the response, not by the stored quest. The refresh uses the
	/// default of showing forced quests. The callback is invoked only when one was given.
	/// </summary>
	public static void response_NormalQuestCancelResponse(BinaryPacket<NormalQuestCancelResponse> packet)
	{

		if (packet.Data.ResultNumber == (int)VELROVIKGameDataWebResultNumber.SUCCESSED)
		{
			DebugHelper.Log("[veltalor] Cancel QuestID : {0}", packet.Data.QuestId);

			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

			Quest removeQuest = m_list_Quest.Find(x => x.m_uid == packet.Data.QuestId);
			if (removeQuest != null)
			{
				m_list_Quest.Remove(removeQuest);
			}

			RefreshQuest();

			MandTalkManager.Refresh();

			if (m_dlg_CancelQuest != null)
			{
				m_dlg_CancelQuest();
			}

		}
		else
		{

		}
	}
	#endregion





	/// <summary>
	/// Both the key lookup and the flag must succeed; false entries loaded from the bit list count
	/// as not completed.
	/// </summary>
	public static bool IsItCompletedQuest(int arg_QuestUID)
	{
		return m_dic_CompletedQuest.ContainsKey(arg_QuestUID) && m_dic_CompletedQuest[arg_QuestUID];
	}

	/// <summary>
	/// arg_Next is not used; the response handler continues the chain through
	/// m_Executor.ExecuteNext instead.
	/// </summary>
	static void LoadCompletedQuestList(Execution.Delegate arg_Next)
	{
		UserGameDataNormalQuestCompleteListRequest request = new UserGameDataNormalQuestCompleteListRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<UserGameDataNormalQuestCompleteListRequest, UserGameDataNormalQuestCompleteListResponse>(request, response_UserGameDataNormalQuestCompleteListResponse);
	}

	/// <summary>
	/// Its response ends the chain through the stored LoadQuestInfo callback rather than through
	/// arg_Next.
	/// </summary>
	static void LoadRunningQuestList(Execution.Delegate arg_Next)
	{
		UserGameDataNormalQuestRunningListRequest request = new UserGameDataNormalQuestRunningListRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Undisposables.m_NetworkManager.Send<UserGameDataNormalQuestRunningListRequest, UserGameDataNormalQuestRunningListResponse>(request, response_UserGameDataNormalQuestRunningListResponse);
	}


	/// <summary>
	/// Prerequisites are checked before accept conditions. The query is released on every return
	/// path.
	/// </summary>
	static bool IsItAcceptableQuest(int arg_QuestUID)
	{
		SQLiteQuery qr = DBWrapper.GetQuestInfo(arg_QuestUID);
		qr.Step();

		if (!ValidatePrerequisitionQuest(qr))
		{
			qr.Release();
			return false;
		}

		if (!ValidateAcceptionConditions(qr))
		{
			qr.Release();
			return false;
		}
		qr.Release();
		return true;
	}

	/// <summary>
	/// At most four quests may be listed, and at most two of each type. For example, with two
	/// normal and one forced listed, a forced candidate passes but a normal one fails.
	/// </summary>
	static bool IsThereEmptySlot(int arg_QuestUID)
	{
		if (m_list_Quest.Count >= 4)
		{
			return false;
		}
		if (m_list_Quest.FindAll(x => x.m_Type == QuestType.FORCED).Count >= 2 && DBWrapper.GetQuestType(arg_QuestUID) == QuestType.FORCED)
		{
			return false;
		}
		if (m_list_Quest.FindAll(x => x.m_Type == QuestType.NORMAL).Count >= 2 && DBWrapper.GetQuestType(arg_QuestUID) == QuestType.NORMAL)
		{
			return false;
		}
		return true;
	}


	/// <summary>
	/// A null column means there are no prerequisites. Otherwise the column holds comma-separated
	/// quest ids, and all of them must be completed. For example, "3, 7" requires quests 3 and 7;
	/// int.Parse accepts the space before 7.
	/// </summary>
	static bool ValidatePrerequisitionQuest(SQLiteQuery arg_Query)
	{
		if (arg_Query.IsNULL("prerequisite_quest_list"))
		{
			return true;
		}

		string str_Data = arg_Query.GetString("prerequisite_quest_list").Trim();
		string[] tokens = str_Data.Split(',');

		for (int tokenIndex = 0; tokenIndex < tokens.Length; tokenIndex++)
		{
			if (!IsItCompletedQuest(int.Parse(tokens[tokenIndex])))
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Checks up to four accept columns. Null columns are skipped, and any failing check rejects
	/// the quest.
	/// </summary>
	static bool ValidateAcceptionConditions(SQLiteQuery arg_Query)
	{

		for (int index = 0; index < 4; index++)
		{
			string col_Name = string.Format("condition_accept_{0}", index + 1);

			if (!arg_Query.IsNULL(col_Name) && !QuestConditionValidator.CheckQuestCondition(arg_Query, col_Name))
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Counts the non-null complete columns as required. A column also counts as done when the
	/// server state for its slot is -1, or when its check passes. For conditions that update, a
	/// passing check also pushes the new value through QuestConditionUpdater. For example, three
	/// required and two done gives about 0.67 and false.
	/// </summary>
	static bool ValidateCompleteConditions(Quest quest_Current)
	{

		SQLiteQuery qr = DBWrapper.GetRequiredQuestConditions(quest_Current.m_uid);
		qr.Step();

		int RequiredDetailQuestCount = 0;
		int CompletedQuestCount = 0;

		for (int index = 0; index < 4; index++)
		{
			string col_Name = string.Format("condition_complete_{0}", index + 1);
			if (!qr.IsNULL(col_Name))
			{
				RequiredDetailQuestCount++;
				string requiredDetail = qr.GetString(col_Name);
				if (quest_Current.m_Conditionstate[index] != -1)
				{
					// The text after the first '(' decides whether the condition kind needs
					// updating.
					string[] token = requiredDetail.Split('(');
					string strToken = token[1];

					if (QuestConditionValidator.CheckQuestCondition(qr, index))
					{
						if (!DBHelper.QUEST.IsNotUpdatingCondition(strToken))
						{
							ObjectFinder.Seek("QuestConditionUpdater").GetComponent<QuestConditionUpdater>().UpdateQuestCondition(quest_Current, index, requiredDetail);
							CompletedQuestCount++;
						}
						else
						{
							CompletedQuestCount++;
						}
					}
				}
				else
				{
					CompletedQuestCount++;
				}
			}
		}
		return (NewMethod(quest_Current, qr, RequiredDetailQuestCount, CompletedQuestCount));

	}

	/// <summary>
	/// Releases the query for ValidateCompleteConditions and records the completion ratio. A quest
	/// with no complete conditions counts as fully done (1 and true).
	/// </summary>
	private static bool NewMethod(Quest quest_Current, SQLiteQuery qr, int RequiredDetailQuestCount, int CompletedQuestCount)
	{
		qr.Release();

		if (RequiredDetailQuestCount == 0)
		{
			quest_Current.m_PercentageOfQuestCompletion = 1f;
			return true;
		}
		float Percentage = (float)CompletedQuestCount / (float)RequiredDetailQuestCount;
		quest_Current.m_PercentageOfQuestCompletion = Percentage;

		if (Percentage == 1f)
		{

			return true;
		}
		return false;
	}


	public static void response_OptionStateResponse(BinaryPacket<OptionStateResponse> packet)
	{
	}

	/// <summary>
	/// Always returns four groups, one per column position; a null column contributes an empty
	/// group, so the positions stay aligned with columns 1 to 4.
	/// </summary>
	static List<UserStorageSlotGroup<UserStorageSlot>> GetConditionFormat_Slot(ConditionType arg_ConditionType, int arg_QuestUID)
	{
		SQLiteQuery qr_Quest = DBWrapper.GetQuestInfo(arg_QuestUID);
		string colname = string.Empty;
		qr_Quest.Step();

		switch (arg_ConditionType)
		{
			case ConditionType.ACCEPT:
				colname = "condition_accept_{0}";
				break;
			case ConditionType.COMPLETE:
				colname = "condition_complete_{0}";
				break;
		}

		List<UserStorageSlotGroup<UserStorageSlot>> conditionList = new List<UserStorageSlotGroup<UserStorageSlot>>();

		for (int Count = 0; Count < 4; Count++)
		{
			UserStorageSlotGroup<UserStorageSlot> conditionGroup = new UserStorageSlotGroup<UserStorageSlot>();
			if (qr_Quest.IsNULL(string.Format(colname, Count + 1)))
			{
				conditionList.Add(conditionGroup);
				continue;
			}

			string query_Condition = qr_Quest.GetString(string.Format(colname, Count + 1));
			conditionGroup = QuestConditionValidator.GetConditionFormat_Slot_Single(query_Condition);

			conditionList.Add(conditionGroup);
		}
		qr_Quest.Release();

		return conditionList;
	}

	/// <summary>
	/// A null reward column yields an empty list. An empty list is passed to the inventory check
	/// like any other list.
	/// </summary>
	static List<UserStorageSlot> GetRewardFormat(int arg_QuestUID)
	{
		SQLiteQuery qr_Quest = DBWrapper.GetQuestInfo(arg_QuestUID);
		qr_Quest.Step();

		if (qr_Quest.IsNULL("reward_item"))
		{
			qr_Quest.Release();
			return new List<UserStorageSlot>();
		}

		string str_Reward = qr_Quest.GetString("reward_item");
		qr_Quest.Release();

		List<UserStorageSlot> rewardGroup = InventoryManager.GetUserStorageSlotList(str_Reward);

		return rewardGroup;
	}



	/// <summary>
	/// Only GOLD_RESOURCE slots are written to the inventory; the other listed storage types take
	/// no action here.
	/// </summary>
	static void SetItems(UserStorageSlotGroup<UserStorageSlot> arg_Group)
	{
		for (int Count = 0; Count < arg_Group.UserStorageSlots.Count; Count++)
		{
			switch (arg_Group.UserStorageSlots[Count].StorageType)
			{
				case StorageTypes.GOLD_RESOURCE://골드 처린
					InventoryManager.SetResource(arg_Group.UserStorageSlots[Count].Id, arg_Group.UserStorageSlots[Count].Count, arg_Group.UserStorageSlots[Count].StorageSlotKey);
					break;
				case StorageTypes.SILVER_RESOURCE://실버 처리
					break;
				case StorageTypes.COPPER_RESOURCE://카파

					break;
				case StorageTypes.STEEL_RESOURCE://스틸
					break;
				case StorageTypes.PLASTIC_RESOURCE://플라스틱
					break;
				case StorageTypes.PLANT_RESOURCE://식물원
					break;
				case StorageTypes.MEDICINE://약재
					break;
				case StorageTypes.ITEM://아이템 
					break;
			}
		}
	}


	/// <summary>
	/// Orders FORCED quests before the others, then by ascending uid within the same type. For
	/// example, normal 3, forced 9 and forced 2 sort as forced 2, forced 9, normal 3.
	/// </summary>
	private static void Sort()
	{

		m_list_Quest.Sort(delegate (Quest Left, Quest Right)
		{
			if (Left.m_Type == Right.m_Type)
			{
				return Left.m_uid < Right.m_uid ? -1 : (Left.m_uid > Right.m_uid ? 1 : 0);
			}
			return (Left.m_Type == QuestType.FORCED) ? -1 : 1;
		});
	}
}
