/*
 * Shows up to four choice buttons for a dialog line and routes a click back to the parent
 * rootview_Dialog. Show reads the rows of Dialog_String{group} for a key that are flagged
 * select_text 'Y', fills the button labels and goto targets in order, and stacks the visible
 * buttons vertically. With hide "Y", picked uids are kept in m_Total across calls, so earlier
 * picks are greyed and the last choice waits until the others are chosen. OnClick_Select records
 * the pick, jumps the dialog to the target and calls Exit, which resets the buttons and hides the
 * view.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 선택지
/// </summary>
public class view_Choice : MonoBehaviour
{
    // 대화 처리에 대한 스크립트
    private rootview_Dialog m_Dialog;

    // 선택 인덱스
    [HideInInspector]
    public int m_SelectCount;

    // 초기화 여부
    private bool m_Init;

    // 체크키
    private int m_CashingKey;

    // 가시성 정도
    private string m_Hide = string.Empty;

    // 버튼
    private List<GameObject> m_Btn = new List<GameObject>();

    // 출력 텍스트
    private List<UILabel> m_Label = new List<UILabel>();

    // 타겟 인덱스
    private List<string> m_Goto = new List<string>();

    // 유니크 키
    [HideInInspector]
    public List<int> m_Uid = new List<int>();

    /// <summary>
    /// Uids already picked while hide is "Y"; the list is cleared by a click made while the last
    /// choice button is visible.
    /// </summary>
    [HideInInspector]
    public List<int> m_Total = new List<int>();

    // 자동 배치 버튼 설정
    private int[] m_Pos = { 165, 0, 55, 110, 165 };

    /// <summary>
    /// m_Pos, indexed by the number of visible buttons, gives the first button's y, and each later
    /// button sits m_PosGap lower. Example: 3 buttons start at 110, so they sit at 110, 5 and -100.
    /// Counts above 4 have no entry.
    /// </summary>
    private int m_PosGap = 105;

    /// <summary>
    /// 초기화 함수
    /// </summary>
    private void Initialize()
    {
        // The dialog controller must be two levels up in the hierarchy.
        m_Dialog = gameObject.transform.parent.parent.GetComponent<rootview_Dialog>();

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            // Button order, and so every index used below, follows child order; each button must
            // have a child named Label.
            m_Btn.Add(gameObject.transform.GetChild(i).gameObject);

            m_Label.Add(ObjectFinder.Seek(m_Btn[i], new string[] { "Label" }).GetComponent<UILabel>());
        }
    }

    /// <summary>
    /// 선택 출력
    /// </summary>
    /// <param name="group"></param>
    /// <param name="key"></param>
    /// <param name="uid"></param>
    /// <param name="hide"></param>
    public void Show(int group, int key, int uid, string hide)
    {
        // A new dialog key starts a fresh choice list; for the same key, m_SelectCount and m_Goto
        // keep their earlier values.
        if (m_CashingKey != key)
        {
            m_CashingKey = key;

            m_SelectCount = 0;

            m_Goto.Clear();
        }

        if (!m_Init)
        {
            m_Init = true;

            Initialize();
        }

        // 내 데이터 불러오기
        SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("Dialog_String{0}", group), string.Format("key={0} and select_text='Y'", key), false, new string[] { "count(select_text) count" });
        qr.Step();
        {
            int totalSelect = qr.GetInteger("count");

            for (int i = 0; i < totalSelect; i++)
            {
                // Choice rows are read at consecutive uids starting from uid, so the row at uid +
                // i fills label i.
                qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("Dialog_String{0}", group), string.Format("key={0} and uid={1}", key, uid + i), false, new string[] { "*" });
                qr.Step();
                {
                    if (qr.GetString("select_text") == "Y")
                    {
                        if (hide == "N")
                        {
                            // With hide "N" the uid list is emptied for each row, so it keeps no
                            // memory of earlier picks.
                            m_Uid.Clear();
                        }

                        if (m_Uid.Count != 0)
                        {
                            // With hide "Y" a uid already in the list is skipped, so showing the
                            // same key again adds no duplicate label or goto target.
                            if (!m_Uid.Contains(uid + i))
                            {
                                m_Uid.Add(uid + i);

                                m_Label[i].text = TextConvertor.Reserved_Word(qr.GetString("text"));

                                m_Goto.Add(qr.GetString("select_goto"));

                                m_SelectCount++;
                            }
                        }
                        else
                        {
                            m_Uid.Add(uid + i);

                            m_Label[i].text = TextConvertor.Reserved_Word(qr.GetString("text"));

                            m_Goto.Add(qr.GetString("select_goto"));

                            m_SelectCount++;
                        }
                    }
                }
                qr.Release();
            }
        }

        m_Hide = hide;

        // 스위치가 안 되어 있는 경우
        if (hide == "Y")
        {
            // 총 버튼의 수
            int TotalCount = 0;

            // The last choice is offered only once at least m_SelectCount - 1 picks are in
            // m_Total. Example: 3 choices and one pick gives 2 buttons; after two picks all 3
            // show.
            if (m_Total.Count >= m_SelectCount - 1)
            {
                TotalCount = m_SelectCount;
            }
            else
            {
                TotalCount = m_SelectCount - 1;
            }

            // 버튼 초기화
            for (int i = 0; i < 4; i++)
            {
                if (TotalCount > i)
                {
                    m_Btn[i].SetActive(true);
                }
                else
                {
                    m_Btn[i].SetActive(false);
                }
            }

            m_Btn[0].transform.localPosition = new Vector3(0, m_Pos[TotalCount], 0);

            for (int i = 0; i < TotalCount; i++)
            {
                if (i != 0)
                {
                    m_Btn[i].transform.localPosition = new Vector3(0, m_Btn[0].transform.localPosition.y - (m_PosGap * i), 0);
                }

                // 이미 선택한 경우
                if (m_Total.Count >= m_SelectCount - 1 && i < TotalCount - 1)
                {
                    // When the full set is shown, each button before the last is disabled and
                    // greyed as already chosen.
                    m_Btn[i].GetComponent<UIButton>().enabled = false;
                    ObjectFinder.Seek(m_Btn[i], new string[] { "Background" }).GetComponent<UISprite>().color = Color.grey;
                }
            }
        }
        else
        {
            // 버튼 초기화
            for (int i = 0; i < 4; i++)
            {
                if (m_SelectCount > i)
                {
                    m_Btn[i].SetActive(true);
                }
                else
                {
                    m_Btn[i].SetActive(false);
                }
            }

            m_Btn[0].transform.localPosition = new Vector3(0, m_Pos[m_SelectCount], 0);

            for (int i = 0; i < m_SelectCount; i++)
            {
                if (i != 0)
                {
                    m_Btn[i].transform.localPosition = new Vector3(0, m_Btn[0].transform.localPosition.y - (m_PosGap * i), 0);
                }
            }
        }
    }

    /// <summary>
    /// OnClick 이벤트
    /// </summary>
    /// <param name="obj"></param>
    public void OnClick_Select(GameObject obj)
    {
        // Button names carry their index from the eighth character on, and that index selects both
        // the goto target and the uid.
        int btn_index = int.Parse(obj.name.Substring(7));
        // The goto string must hold at least three comma-separated integers, which are passed in
        // order to ShowDialog.
        string[] _goto = m_Goto[btn_index].Split(',');

        m_Btn[btn_index].GetComponent<UIButton>().enabled = false;

        // 스위치가 안 되어 있는 경우
        if (m_Hide == "Y")
        {
            // 이미 선택했는데 또 선택했다면?
            if ((!m_Total.Contains(m_Uid[btn_index])))
            {
                m_Total.Add(m_Uid[btn_index]);
            }

            // A click made while the last button is visible ends the cycle and clears the picked
            // uids.
            if (m_Btn[m_SelectCount - 1].activeSelf)
            {
                m_Total.Clear();
            }
        }

        m_Dialog.ShowDialog(int.Parse(_goto[0]), int.Parse(_goto[1]), false, null, int.Parse(_goto[2]));
        Exit();
    }

    /// <summary>
    /// 선택지 종료
    /// </summary>
    public void Exit()
    {
        m_Hide = string.Empty;

        gameObject.transform.parent.parent.GetComponent<rootview_Dialog>().m_ActiveChoice = false;

        // 버튼 활성화
        for (int i = 0; i < m_Btn.Count; i++)
        {
            m_Btn[i].GetComponent<UIButton>().enabled = true;
            // Restores the normal background colour after any greying done in Show.
            ObjectFinder.Seek(m_Btn[i], new string[] { "Background" }).GetComponent<UISprite>().color = new Color(197 / 255f, 251 / 255f, 1);
        }

        gameObject.SetActive(false);
    }

}
