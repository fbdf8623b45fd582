/*
 * Displays the town hall's coin production. Update compares the production end time with the clock
 * each frame to drive the timer, the progress bar and the loot button. Onclick_Income shows the
 * current level's coin amount and asks the Townhall to collect, hiding the loot button when its
 * callback runs.
 */
using UnityEngine;
using System;

/// <summary>
/// 금화 수급소
/// </summary>
public class view_CoinCollector : MonoBehaviour
{
    // 타운홀
    [HideInInspector]
    private Townhall m_Townhall;

    /// <summary>
    /// 초기화
    /// </summary>
    private void Awake()
    {
        m_Townhall = ObjectFinder.Seek(GameObject.Find("Objects"), new string[] { "Houses", "TownHall" }).GetComponent<Townhall>();
    }

    /// <summary>
    /// 수확할 금화
    /// </summary>
    /// <param name="arg_Coin"></param>
    public void SetIncome(int arg_Coin)
    {
        // Uses grouped thousands, so 12345 shows as 12,345 under a comma-grouping culture.
        ObjectFinder.Seek(gameObject, new string[] { "[group_progress]", "lbl_value" }).GetComponent<UILabel>().text = arg_Coin.ToString("#,##0");
    }

    /// <summary>
    /// 남은 시간
    /// </summary>
    /// <param name="arg_TimeText"></param>
    public void SetTime(string arg_TimeText)
    {
        ObjectFinder.Seek(gameObject, new string[] { "lbl_timer" }).GetComponent<UILabel>().text = arg_TimeText;
    }

    /// <summary>
    /// 진행 정도
    /// </summary>
    /// <param name="arg_Progress"></param>
    public void SetProgress(float arg_Progress)
    {
        ObjectFinder.Seek(gameObject, new string[] { "[group_progress]", "pb_bar" }).GetComponent<UISprite>().fillAmount = arg_Progress;
    }

    /// <summary>
    /// 업데이트
    /// </summary>
    private void Update()
    {
        // 종료
        if (TownHallManager.prop_MakeCoinEndTime <= DateTime.Now)
        {
            // Once the end time has passed, the loot button shows and the bar is full.
            ObjectFinder.Seek(gameObject, new string[] { "[btn_loot]" }).SetActive(true);

            SetTime("완료");
            SetProgress(1);
        }
        else
        {
            ObjectFinder.Seek(gameObject, new string[] { "[btn_loot]" }).SetActive(false);

            // GetTimeToCoin is scaled by 1000 to milliseconds to match the remaining time.
            // Example: 600 s in total with 150000 ms left gives progress 0.75 and a timer built
            // from 150 seconds.
            double TotalTime = TownHallManager.GetTimeToCoin() * 1000;
            double CurrentTime = (TownHallManager.prop_MakeCoinEndTime - DateTime.Now).TotalMilliseconds;         

            SetProgress(1 - (float)(CurrentTime / TotalTime));
            SetTime(TimeToString.SecToString((int)CurrentTime / 1000));
        }
    }

    /// <summary>
    /// 금화
    /// </summary>
    public void Onclick_Income()
    {
        // 타운 홀에 대한 처리
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TownHall", string.Format("lv={0}", TownHallManager.prop_Level), false, new string[] { "make_coin_time", "make_coin_amount" });
        // Reads the row for the current town hall level, but only make_coin_amount is used.
        qr.Step();
        {
            SetIncome(qr.GetInteger("make_coin_amount"));
        }
        qr.Release();

        m_Townhall.Income(delegate ()
        {
            ObjectFinder.Seek(gameObject, new string[] { "[btn_loot]" }).SetActive(false);
        });        
    }
}
