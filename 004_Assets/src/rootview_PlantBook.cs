/*
 * Shows a two-tab plant book, with a Mandrake tab (index 0) and an Illust tab (index 1), inside
 * one window. Awake fills parallel lists indexed by tab number: scroll views, views, tab buttons,
 * icons, labels and "new" markers. Show opens on the Mandrake tab and clears the plant book's new
 * icon. Later clicks go through OnClickTab, which calls TabSwitch to highlight the tab and then
 * ChoiceMandrake or ChoiceIllust to fill the header, the collection bar and the content. Each
 * total comes from counting the rows of a local database table.
 */
using System.Collections.Generic;
using UnityEngine;

public class rootview_PlantBook : View
{
    [HideInInspector]
    public List<GameObject> m_TabState = new List<GameObject>();       // New 탭 상태
    private List<GameObject> m_View = new List<GameObject>();          // 탭 항목
    private List<UIScrollView> m_Scroll = new List<UIScrollView>();    // 스크롤 뷰

    private List<UISprite> m_TabImg = new List<UISprite>();            // 탭 이미지
    private List<UILabel> m_TabLabel = new List<UILabel>();            // 탭 라벨
    private List<UIProgressBar> m_Count = new List<UIProgressBar>();   // 수집 카운트 바
    private List<UIButton> m_TabButton = new List<UIButton>();         // 탭 버튼

    /// <summary>
    /// Taken from the child count of the tab root, and used as the loop bound for every per-tab
    /// list; those lists have only two scroll and bar entries.
    /// </summary>
    private int m_viewCount;                                           // 탭 갯수
    private int m_BeforeIllustCount;
    private UILabel lbl_Title;

    private void Awake()
    {
        lbl_Title = ObjectFinder.Seek(this.gameObject, "Root", "[window_header]", "lbl_title").GetComponent<UILabel>();

        GameObject root_tab = ObjectFinder.Seek(this.gameObject, "Root", "[window_tab]");

        // The loop below indexes m_Scroll by tab number, and only two scroll views are added, so
        // the tab root must not have more children than that.
        m_viewCount = root_tab.transform.childCount;    // 컨텐츠 탭 갯수 

        // Order matters: index 0 is the Mandrake container and index 1 the Illust container,
        // matching the tab indices used by TabSwitch and ContentsSwitch.
        m_Scroll.Add(ObjectFinder.Seek(this.gameObject, "Root", "Container_Mandrake").GetComponent<UIScrollView>());
        m_Scroll.Add(ObjectFinder.Seek(this.gameObject, "Root", "Container_Illust").GetComponent<UIScrollView>());

        m_Count.Add(ObjectFinder.Seek(this.gameObject, "Root", "[mand_count]").GetComponent<UIProgressBar>());
        m_Count.Add(ObjectFinder.Seek(this.gameObject, "Root", "[illust_count]").GetComponent<UIProgressBar>());

        // 뷰 가져오기 및 탭 상태 비활성화
        for (int i = 0; i < m_viewCount; i++)
        {
            m_View.Add(ObjectFinder.Seek(m_Scroll[i].gameObject, "view_Scroll"));
            m_TabButton.Add(ObjectFinder.Seek(root_tab.transform.GetChild(i).gameObject, "toggle_Normal").GetComponent<UIButton>()); // 토글 버튼 가져오기
            m_TabImg.Add(ObjectFinder.Seek(m_TabButton[i].gameObject, "icon").GetComponent<UISprite>());                            // 토글 이미지 가져오기
            m_TabLabel.Add(ObjectFinder.Seek(m_TabButton[i].gameObject, "lbl_title").GetComponent<UILabel>());
            m_TabState.Add(ObjectFinder.Seek(m_TabButton[i].gameObject, "state"));

            // Starts every tab without its "new" marker; Show decides whether the Mandrake marker
            // comes back.
            m_TabState[i].SetActive(false);
        }

    }

    public override void Show(params object[] arg_Params)
    {
        this.gameObject.SetActive(true);

        // 탭 초기화
        if (UserInfoManager.m_NewMandList.Count != 0)
        {
            // Only the Mandrake marker depends on data here; the Illust marker stays hidden.
            m_TabState[0].SetActive(true);
        }

        // Opening always resets to the Mandrake tab, whatever tab was last selected.
        TabSwitch(0);
        ChoiceMandrake();
        base.Show();

        // Opening the book counts as seeing its new content, so the plant book's new icon is
        // cleared.
        NewManager.SetNewIcon(NewManager.Type.PLANTBOOK, false);

    }

    /// <summary>
    /// Gets the number of entries in the "&lt;str&gt;_PlantBook" table by stepping through every
    /// row of a full select and counting. For example, "Mandrake" queries Mandrake_PlantBook.
    /// </summary>
    private int CountPlantBook(string str)
    {
        int count = 0;
        SQLiteQuery db = null;
        db = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, string.Format("{0}_PlantBook", str), "1=1", false, "*");

        while (db.Step())
        {
            ++count;
        }

        // The query is released after counting, so every call runs and frees its own query.
        db.Release();

        return count;
    }

    // 만드라고라 선택
    private void ChoiceMandrake()
    {
        lbl_Title.text = TextConvertor.Load(1803); //만드라고라

        // Label reads "owned / total". For example, with 12 owned and 40 rows it shows "12 / 40".
        ObjectFinder.Seek(m_Count[0].gameObject, "lbl_count").GetComponent<UILabel>().text = string.Format("{0} / {1}", UserInfoManager.m_MandList.Count, CountPlantBook("Mandrake"));

        // Fill ratio of the bar, using the same numbers: 12 / 40 gives 0.3. The cast to float
        // avoids integer division, which would give 0. This runs the table count a second time.
        m_Count[0].value = (float)UserInfoManager.m_MandList.Count / CountPlantBook("Mandrake");

        m_View[0].GetComponent<view_Mandrake>().OpenMandrake();
        // Only the bar that belongs to the current tab is visible.
        m_Count[0].gameObject.SetActive(true);
        m_Count[1].gameObject.SetActive(false);

        ContentsSwitch(0);
        // Scrolls back to the start and refreshes the panel, so the list opens at the top after a
        // switch.
        m_Scroll[0].SetDragAmount(0f, 0f, false);
        m_Scroll[0].ResetPosition();
        m_Scroll[0].GetComponent<UIPanel>().Refresh();

    }

    // 도감 선택
    private void ChoiceIllust()
    {
        lbl_Title.text = TextConvertor.Load(1804); //도감

        // The owned part of the Illust label is the fixed value 0; only the total comes from the
        // table.
        ObjectFinder.Seek(m_Count[1].gameObject, "lbl_count").GetComponent<UILabel>().text = string.Format("{0} / {1}", 0, CountPlantBook("Illust"));

        m_View[1].GetComponent<view_Illust>().OpenIllust();

        m_Count[0].gameObject.SetActive(false);
        m_Count[1].gameObject.SetActive(true);

        ContentsSwitch(1);
        // Unlike the Mandrake tab, this only sets the drag amount; it does not reset the position
        // or refresh the panel.
        m_Scroll[1].SetDragAmount(0f, 0f, false);

    }

    // 선택된 탭 강조 표시
    private void TabSwitch(int num)
    {
        // Every tab is first set to the unselected look: gray tinted icon, black label, button
        // enabled. The selected index is then overridden to white and its button disabled, so
        // clicking the current tab does nothing.
        for (int i = 0; i < m_viewCount; i++)
        {
            m_TabImg[i].color = Color.gray;
            m_TabLabel[i].color = new Color(0.0f, 0.0f, 0.0f);
            m_TabImg[i].GrayScale(true);
            m_TabButton[i].enabled = true;

            if (i == num)
            {
                m_TabImg[i].color = Color.white;
                m_TabLabel[i].color = Color.white;
                m_TabImg[i].GrayScale(false);
                m_TabButton[i].enabled = false;
            }
        }
    }

    // 선택된 뷰만 활성화
    private void ContentsSwitch(int num)
    {
        // Deactivates every view and then activates only the one at num, so exactly one view shows
        // when num is in range.
        for (int i = 0; i < m_viewCount; i++)
        {
            m_View[i].gameObject.SetActive(false);
            if (i == num)
            {
                m_View[i].gameObject.SetActive(true);
            }
        }
    }

    // 클릭한 탭으로 변경
    public void OnClickTab(GameObject obj)
    {
        // Dispatches on the clicked object's name; names other than these two are ignored.
        switch (obj.name)
        {
            case "view_toggle_00":  //만드라고라 클릭
                TabSwitch(0);
                ChoiceMandrake();
                break;

            case "view_toggle_01":  //도감 클릭
                TabSwitch(1);
                ChoiceIllust();
                break;
        }
    }

    // 창 닫기
    public override void Hide()
    {
        base.Hide();
    }

}
