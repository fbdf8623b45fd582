/*
 * Tracks a free draw's cooldown as a fixed end time: DateTime.Now plus the time left given to
 * SettingTime. While StartTime's coroutine runs, it redraws the countdown once a second until that
 * time passes, then swaps in the free draw button. Until SettingTime is called, Use_TimeFree
 * returns false and the other methods do nothing.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 뽑기 기계 한 칸: 무료 뽑기 쿨타임을 세고 남은 시간을 보여준다.
/// </summary>
public class view_GachaList : MonoBehaviour
{
    private bool m_HasFreeSlot = false;
    private DateTime m_FreeTime;

    // 무료 슬롯의 남은 쿨타임
    public void SettingTime(TimeSpan arg_LeftTime)
    {
        m_HasFreeSlot = true;
        m_FreeTime = DateTime.Now.Add(arg_LeftTime);
    }

    // 지금 무료로 뽑을 수 있는가
    public bool Use_TimeFree()
    {
        return m_HasFreeSlot && DateTime.Now >= m_FreeTime;
    }

    public void StartTime()
    {
        if (!m_HasFreeSlot) return;

        // Stopping first keeps a second StartTime call from running two countdowns at once.
        StopAllCoroutines();
        StartCoroutine(co_Time());
    }

    public void Refresh()
    {
        if (!m_HasFreeSlot) return;

        GameObject time = ObjectFinder.Seek(this.gameObject, "[group_info]", "[group_time_value]");
        time.SetActive(true);
        if (Use_TimeFree())
        {
            ObjectFinder.Seek(time, "lbl_value").GetComponent<UILabel>().text = TextConvertor.Load(4011);
            ObjectFinder.Seek(this.gameObject, "[group_btn]", "[btn_1]").SetActive(false);
            ObjectFinder.Seek(this.gameObject, "[group_btn]", "[btn_1_free]").SetActive(true);
            ObjectFinder.Seek(this.gameObject, "[group_btn]", "[btn_1_free]", "[group_ticket]").SetActive(false);
        }
        else
        {
            ObjectFinder.Seek(time, "lbl_value").GetComponent<UILabel>().text = TimeToString.SecToString((int)(m_FreeTime - DateTime.Now).TotalSeconds);
        }
    }

    IEnumerator co_Time()
    {
        while (!Use_TimeFree())
        {
            Refresh();
            yield return new WaitForSeconds(1.0f);
        }
        // One last Refresh after the loop shows the free state.
        Refresh();
    }
}
