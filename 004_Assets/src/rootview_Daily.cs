/*
 * Runs the daily attendance reward window. Initialize collects the day cells under [group_list],
 * and SetDays shows the month, the time left and check marks on days 1 to m_Day. Open shows the
 * window and requests today's reward only once m_LeftTime has run out. A successful reply stores
 * the new serial and adds the rewards to the inventory. It then takes the month, day and next wait
 * from the server and redraws.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using OwlLibForUnity.Network.Packet;
using VELROVIK.ClientServerPacket.ToServer;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;

/// <summary>
/// 일일 보상 (출석) 창: 이번 달 받은 날 표시, 받을 때가 되면 오늘 보상을 받는다.
/// </summary>
public class rootview_Daily : View
{
    /// <summary>
    /// These public values are read by Open and SetDays; a successful reward reply overwrites all
    /// three.
    /// </summary>
    public int m_Month;
    public int m_Day;
    public TimeSpan m_LeftTime;

    private List<GameObject> m_list_Days = new List<GameObject>();

    public void Initialize()
    {
        // Clearing first lets Initialize run again without adding the same cells twice.
        m_list_Days.Clear();
        foreach (Transform tr in ObjectFinder.Seek(this.gameObject, "Root", "[group_list]").transform)
            m_list_Days.Add(tr.gameObject);
    }

    // 1 ~ m_Day 일 받음 표시 (arg_Received 가 false 면 아무것도 받지 않은 달), 다음 보상까지 남은 시간
    public void SetDays(bool arg_Received = true)
    {
        ObjectFinder.Seek(this.gameObject, "Root", "lbl_month").GetComponent<UILabel>().text = m_Month.ToString();
        ObjectFinder.Seek(this.gameObject, "Root", "lbl_time").GetComponent<UILabel>().text = TimeToString.SecToString((int)m_LeftTime.TotalSeconds);
        for (int i = 0; i < m_list_Days.Count; i++)
        {
            ObjectFinder.Seek(m_list_Days[i], "lbl_day").GetComponent<UILabel>().text = (i + 1).ToString();
            // Cell i is day i+1, so with m_Day 3 the checks show on cells 0, 1 and 2 (days 1 to
            // 3); none show when arg_Received is false.
            ObjectFinder.Seek(m_list_Days[i], "icon_check").SetActive(arg_Received && i < m_Day);
        }
    }

    public void Open()
    {
        Show();

        // While any time is still left (above zero seconds), today's reward is not due, so the
        // window only opens.
        if (m_LeftTime.TotalSeconds > 0) return;

        DailyRewardEventGetItemRequest tempRequest = new DailyRewardEventGetItemRequest();
        tempRequest.TransactionSerial = Undisposables.m_NetworkManager.prop_TransactionSerial;
        tempRequest.DailyRewardMonth = m_Month;
        tempRequest.DailyRewardDay = m_Day;

        Undisposables.m_NetworkManager.Send<DailyRewardEventGetItemRequest, DailyRewardEventGetItemResponse>(tempRequest, response_DailyRewardEventGetItemResponse);
    }

    public void response_DailyRewardEventGetItemResponse(BinaryPacket<DailyRewardEventGetItemResponse> packet)
    {
        // On any failure result nothing changes, not even the transaction serial.
        if (packet.Data.ResultNumber != (int)DailyRewardEventGetItemResponse.Result.SUCCESS) return;

        Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;

        foreach (RewardNormalTypeResultUnit unit in packet.Data.RewardUnitList)
            InventoryManager.AddItem(unit);
        UserInfoManager.Refresh();

        m_Month = packet.Data.DailyRewardMonth;
        m_Day = packet.Data.DailyRewardDay;
        m_LeftTime = packet.Data.DailyRewardNextTime;
        SetDays();
    }

    public void OnClick_Close()
    {
        Hide();
    }
}
