using System.Collections.Generic;

// One listed quest (model_NormalQuest.prop_list_Quest): the DB row it comes from plus its live state.
public class Quest
{
	public int m_uid;
	public int m_uid_Mandrake;
	public QuestType m_Type;
	public QuestState m_State;
	public int m_InstantCash;
	public bool m_CanCompleteWithCash;
	public bool m_WaitingAcceptionForForcedQuest;
	public List<int> m_Conditionstate = new List<int> { 0, 0, 0, 0 };						// per condition index, -1 = completed (UserRunningQuest.CompleteConditionState)
	/// <summary>
	/// Kept as a float; this class neither fixes its range nor keeps it in step with
	/// m_Conditionstate.
	/// </summary>
	public float m_PercentageOfQuestCompletion;
}
