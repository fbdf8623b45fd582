/*
 * Sets the HUD profile labels and exp bar; each setter seeks its own child on every call, so they
 * can run in any order.
 */
using UnityEngine;

// HUD profile block of rootview_UserInfo ([group_user_info]): nickname, town name, level and exp bar.
public class view_UserProfile : MonoBehaviour
{
    public void SetNickName(string arg_NickName)
    {
        ObjectFinder.Seek(this.gameObject, "lbl_name").GetComponent<UILabel>().text = arg_NickName;
    }

    public void SetTownName(string arg_TownName)
    {
        ObjectFinder.Seek(this.gameObject, "lbl_town_name").GetComponent<UILabel>().text = arg_TownName;
    }

    /// <summary>
    /// Passed straight to the UIProgressBar's value, so callers give the level's progress as a
    /// fraction from 0 to 1.
    /// </summary>
    public void SetLevelProgress(float arg_Progress)
    {
        ObjectFinder.Seek(this.gameObject, "[pb]").GetComponent<UIProgressBar>().value = arg_Progress;
    }

    public void SetLevel(int arg_Level)
    {
        ObjectFinder.Seek(this.gameObject, "[level]", "lbl_value").GetComponent<UILabel>().text = arg_Level.ToString();
    }
}
