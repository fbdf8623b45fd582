/*
 * Marks one condition of a running quest as completed (-1) locally, then registers the update with
 * the server. The response copies the server's condition state into every quest of
 * model_NormalQuest's list that has the same uid.
 */
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ClientServerPacket.ToServer;
using OwlLibForUnity.Network.Packet;
using UnityEngine;

// 진행 중 퀘스트의 완료 조건 하나를 달성했음을 서버에 저장한다 (조건 상태 -1 = 완료).
public class QuestConditionUpdater : MonoBehaviour
{
	public void UpdateQuestCondition(Quest arg_Quest, int arg_Index, string arg_Condition)
	{
		// This is set before the request, so the quest reads as completed without waiting for the
		// server. With the default four-entry list, arg_Index must be 0 to 3.
		arg_Quest.m_Conditionstate[arg_Index] = -1;

		NormalQuestConditionUpdateRequest request = new NormalQuestConditionUpdateRequest();
		request.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
		request.QuestId = arg_Quest.m_uid;
		request.CompleteConditionIndex = arg_Index;
		request.CompleteConditionState = -1;
		Undisposables.m_NetworkManager.Regist<NormalQuestConditionUpdateRequest, NormalQuestConditionUpdateResponse>(request, response_NormalQuestConditionUpdateResponse);

		DebugHelper.Log("[Veltalor] Quest condition update : {0} / {1}", arg_Quest.m_uid, arg_Condition);
	}

	void response_NormalQuestConditionUpdateResponse(BinaryPacket<NormalQuestConditionUpdateResponse> packet)
	{
		// A nonzero result leaves the local -1 and the transaction serial as they were.
		if (packet.Data.ResultNumber != 0)
			return;

		Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
		foreach (Quest quest in model_NormalQuest.prop_list_Quest)
		{
			if (quest.m_uid == packet.Data.QuestId)
				quest.m_Conditionstate[packet.Data.CompleteConditionIndex] = packet.Data.CompleteConditionState;
		}
	}
}
