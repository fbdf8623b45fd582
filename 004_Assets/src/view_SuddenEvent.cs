using UnityEngine;

// Sudden event (mandrake talk) button on the HUD ([group_SuddenEvent]): MandTalkManager registers the next event here.
public class view_SuddenEvent : MonoBehaviour
{
    /// <summary>
    /// 0 means no event is registered, so Onclick_Show does nothing.
    /// </summary>
    int m_EventUid = 0;

    public void Regist(int arg_EventUid)
    {
        m_EventUid = arg_EventUid;
        this.gameObject.SetActive(true);
    }

    public void UnRegist()
    {
        m_EventUid = 0;
        this.gameObject.SetActive(false);
    }

    public void Onclick_Show()
    {
        if (m_EventUid != 0)
            MandTalkManager.ShowSuddenEvent(m_EventUid);
    }
}
