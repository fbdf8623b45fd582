/*
 * Forwards quest-list refresh requests to model_NormalQuest.RefreshQuest, passing true.
 */
using UnityEngine;

public class tehandler_Quest : MonoBehaviour
{
	#region MonoMethod
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	#endregion
	public void RefreshQuestList()
	{
		model_NormalQuest.RefreshQuest(true);
	}
}
