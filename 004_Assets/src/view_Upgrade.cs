using UnityEngine;

// rootview_TownHall > Root > view_info > [group_upgrade] : conditions of the next town hall level and the upgrade button.
public class view_Upgrade : MonoBehaviour
{
	public void IsUpgrading(bool arg_Upgrading)
	{
		// This block is the inverse of view_UpgradeWaitInfo.IsUpgrading: one of the two is visible
		// at a time.
		gameObject.SetActive(!arg_Upgrading);
	}

	// arg_NextLevel : TownHall row of the next level (condition1..3)
	public void SetCondition(SQLiteQuery arg_NextLevel)
	{
		// The condition text is shown only when the check fails. A passed check clears it.
		bool passed = ConditionChecker.Check(arg_NextLevel);

		ObjectFinder.Seek(gameObject, "[btn_upgrade]").SetActive(passed);
		ObjectFinder.Seek(gameObject, "[btn_cannot_upgrade]").SetActive(!passed);
		ObjectFinder.Seek(gameObject, "lbl_condition").GetComponent<UILabel>().text = passed ? string.Empty : ConditionChecker.GetDescription(arg_NextLevel);
	}
}
