/*
 * Chooses and opens sudden talk events for mandrakes, using the SuddenEvent table in the local
 * database and a server round trip. A BitList indexed by event uid minus one records which events
 * are already opened. Refresh empties the candidate list, notifies registered readers, then shows
 * the lowest candidate uid in the sudden-event view. GetProperSuddenTalk adds at most one eligible
 * event per call. ShowSuddenEvent sends an open request, and a successful response marks the bit,
 * plays the event dialog and calls Refresh again.
 */
using UnityEngine;
using System.Collections.Generic;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using OwlLibForUnity;
using OwlLibForUnity.Network;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;

public class MandTalkManager
{
	public delegate void delegate_Model();
	/// <summary>
	/// Multicast event fired by SendRefreshMessage; readers join and leave through RegisterReader
	/// and UnregisterReader.
	/// </summary>
	static event delegate_Model m_SendRefershMessage;

	/// <summary>
	/// Candidate event uids gathered between refreshes; it is created on the first Refresh, so
	/// GetProperSuddenTalk and ShowRootView need Refresh to have run once.
	/// </summary>
	static List<int> m_EventIdList;
	/// <summary>
	/// Opened flags, with bit n for event uid n+1; SetList must supply it before any lookup.
	/// </summary>
	static BitList m_List;

	public static void SetList(BitList arg_List)
	{
		m_List = arg_List;
	}
	public static void SetList(int arg_Index, bool arg_Opened)
	{
		m_List[arg_Index] = arg_Opened;
	}
	public static bool GetSuddenEventOpened(int arg_Uid)
	{
		// Uid 1 maps to bit 0, the same offset used by NotSeenContent and the response handler.
		return m_List.IsEnable(arg_Uid - 1);
	}

	public static void Refresh()
	{
		if(m_EventIdList == null)
		{
			m_EventIdList = new List<int>();
		}
		else
		{
			m_EventIdList.Clear();
		}

		// Readers run synchronously here, so anything added to m_EventIdList during the call is in
		// the list when ShowRootView sorts it.
		SendRefreshMessage();

		ShowRootView();
	}

	/// <summary>
	/// Walks the events of the house whose mandrakeid matches, in query order, and takes the first
	/// one that is unopened, whose mandrake is enabled, whose prerequisite quests are done and
	/// whose accept conditions pass. That uid is appended to m_EventIdList and returned; 0 means no
	/// event qualified.
	/// </summary>
	public static int GetProperSuddenTalk(int arg_MandId)
	{
		int EventUid = 0;
		SQLiteQuery Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "SuddenEvent", string.Format("uid_house=(select uid from houses where mandrakeid = {0})", arg_MandId), false, new string[]{"*"});

		while(Query.Step() == true)
		{
			if(NotSeenContent(Query) == true && MandAvailable(Query) && ValidatePrerequisiteQuest(Query) && ValidateAcceptCondtion (Query))
			{
				EventUid = Query.GetInteger("uid");
				m_EventIdList.Add(Query.GetInteger("uid"));
				break;
			}
		}

		Query.Release();

		return EventUid;
	}

	public static void ShowSuddenEvent(int arg_EventUid)
	{
		request_SuddenEventOpenRequest(arg_EventUid);
	}

	public static void RegisterReader(delegate_Model arg_Model)
	{
		m_SendRefershMessage += arg_Model;
	}
	public static void UnregisterReader(delegate_Model arg_Model)
	{
		m_SendRefershMessage -= arg_Model;
	}
	public static void SendRefreshMessage()
	{
		if(m_SendRefershMessage != null)
		{
			m_SendRefershMessage();
		}
	}

	public static void ShowRootView()
	{
		view_SuddenEvent rootView = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_UserInfo", "[group_SuddenEvent]").GetComponent<view_SuddenEvent>();
		// Sorting makes the lowest pending uid the one registered; an empty list clears the view
		// instead.
		m_EventIdList.Sort();
		if(m_EventIdList.Count > 0)
		{
			rootView.Regist(m_EventIdList[0]);
		}
		else
		{
			rootView.UnRegist();
		}
	}

	static bool NotSeenContent(SQLiteQuery arg_Query)
	{
		return !m_List.IsEnable(arg_Query.GetInteger("uid") - 1);
	}

	static bool MandAvailable(SQLiteQuery arg_Query)
	{
		return MandrakeManager.GetMandrakeInfoByHouseId(arg_Query.GetInteger("uid_house")).m_Enabled;
	}

	static bool ValidatePrerequisiteQuest (SQLiteQuery arg_Query)
	{
		// A NULL column means the event has no prerequisites.
		if(arg_Query.IsNULL("prerequisite_quest_list")) {
			return true;
		}

		string PrerequisistQuestData = arg_Query.GetString("prerequisite_quest_list");
		// For "3,7" both quest 3 and quest 7 must be completed; int.Parse throws on a non-numeric
		// item.
		string[] SplitedData = PrerequisistQuestData.Split (',');

		for(int i = 0; i < SplitedData.Length; i++) {
			if(!model_NormalQuest.IsItCompletedQuest(int.Parse(SplitedData[i]))) {
				return false;
			}
		}

		return true;
	}

	static bool ValidateAcceptCondtion (SQLiteQuery arg_Query)
	{
		// Checks condition_accept_1 to condition_accept_4; a NULL column is skipped, and the first
		// failing condition rejects the event.
		for(int i = 0; i < 4; i++)
		{
			string conditionKey = "condition_accept_" + (i+1);
			if(!arg_Query.IsNULL(conditionKey))
			{
				if(!QuestConditionValidator.CheckQuestCondition(arg_Query, conditionKey))
				{
					return false;
				}
			}
		}
		return true;
	}

	static void request_SuddenEventOpenRequest(int arg_EventUid)
	{
		SuddenEventOpenRequest Request = new SuddenEventOpenRequest();
		Request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		Request.EventOpenId = arg_EventUid;
		// One slot group per accept condition is sent with the event id.
		Request.ConditionStorageSlotGroupList = GetConditionFormat_Slot(arg_EventUid);
		
		Undisposables.m_NetworkManager.Send<SuddenEventOpenRequest, SuddenEventOpenResponse>(Request, response_SuddenEventOpenResponse);
	}

	static void response_SuddenEventOpenResponse(BinaryPacket<SuddenEventOpenResponse> packet)
	{
		if(packet.Data.ResultNumber == 0)
		{
			// The serial and the opened bit change only when ResultNumber is 0; any other result
			// leaves state untouched and shows no dialog.
			Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
			m_List.SetEnable(packet.Data.EventOpenId - 1);

			SQLiteQuery Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "SuddenEvent", string.Format("uid={0}", packet.Data.EventOpenId), false, new string[]{"*"});
			if(Query.Step() == true)
			{
				rootview_Dialog Rootview = ObjectFinder.Seek(GameObject.Find("UI"), "rootview_Dialog").GetComponent<rootview_Dialog>();

				// scenekey holds three comma-separated integers: "12,305,2" gives scene key 12,
				// normal quest uid 305 and index 2.
				string[] SplitedData = Query.GetString("scenekey").Split(',');
				int SceneKey = int.Parse(SplitedData[0]);
				int NormalQuestUID = int.Parse(SplitedData[1]);
				int Index = int.Parse(SplitedData[2]);
				
				Rootview.ShowDialog(SceneKey, NormalQuestUID, true, null, Index);
				
				Query.Release();
			}

			// Quests refresh first, then Refresh rebuilds the candidates with this event's bit now
			// set.
			model_NormalQuest.RefreshQuest(true);
			Refresh();
		}
	}

	static List<VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>> GetConditionFormat_Slot (int arg_EventUID)
	{
		SQLiteQuery Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "SuddenEvent", string.Format("uid={0}", arg_EventUID), false, new string[]{"*"});
		string conditionKey = "condition_accept_{0}";
		Query.Step ();

		List<VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>> ConditionStorages = new List<VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>> ();
		for(int i = 0; i < 4; i++)
		{	
			VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> temp = new VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> ();

			if(Query.IsNULL(string.Format(conditionKey, i + 1)))
			{
				ConditionStorages.Add (temp);
				continue;
			}

			string QuestConditionData = Query.GetString(string.Format(conditionKey, i + 1));
			temp = QuestConditionValidator.GetConditionFormat_Slot_Single(QuestConditionData);
			ConditionStorages.Add(temp);
		}

		Query.Release ();
		return ConditionStorages;
	}
}
