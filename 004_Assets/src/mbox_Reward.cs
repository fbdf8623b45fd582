/*
 * Reward popup whose setters fill the icon, count, title, name and texts. SetDelegate stores the
 * end callback and registers OnClick_OK with ESCWindowCloser, so escape acts like OK. OK
 * unregisters, hides the window and then runs the stored callback.
 */
using UnityEngine;
using VELROVIK;

// 보상 알림 창 (UI/mbox_Reward) : 보상 아이콘과 수량, 제목, 내용. 확인을 누르면 닫고 다음 동작을 부른다.
public class mbox_Reward : MonoBehaviour
{
    public delegate void OnEndDelegate();
    OnEndDelegate m_OnEnd;

    public void SetReward(RewardTypes arg_Type, int arg_Uid, int arg_Count)
    {
        Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(gameObject, "img_icon").GetComponent<UISprite>(), arg_Type, arg_Uid);
        // The "#,##0" format groups thousands, so 12345 shows as 12,345.
        ObjectFinder.Seek(gameObject, "lbl_value").GetComponent<UILabel>().text = arg_Count.ToString("#,##0");
    }

    public void SetTitle(string arg_Title, string arg_Name, bool arg_ShowName)
    {
        ObjectFinder.Seek(gameObject, "lbl_title").GetComponent<UILabel>().text = arg_Title;
        ObjectFinder.Seek(gameObject, "lbl_name").GetComponent<UILabel>().text = arg_Name;
        ObjectFinder.Seek(gameObject, "lbl_name").SetActive(arg_ShowName);
    }

    public void SetContents(string arg_Desc, string arg_SubDesc)
    {
        ObjectFinder.Seek(gameObject, "lbl_desc").GetComponent<UILabel>().text = arg_Desc;
        ObjectFinder.Seek(gameObject, "lbl_subdesc").GetComponent<UILabel>().text = arg_SubDesc;
    }

    public void SetDelegate(OnEndDelegate arg_OnEnd)
    {
        m_OnEnd = arg_OnEnd;
        // Escape is only wired up here, so a popup shown without SetDelegate has no escape
        // handler.
        ESCWindowCloser.Register(gameObject, OnClick_OK);
    }

    public void OnClick_OK()
    {
        ESCWindowCloser.Remove(OnClick_OK);
        // The window is hidden, not destroyed, so the same object can be filled and shown again.
        gameObject.SetActive(false);
        if (m_OnEnd != null)
            m_OnEnd();
    }
}
