/*
 * Shows terms text in a scroll view. Open loads the context of the highest-version row from the
 * Terms table into the label, then activates and shows the view. Show resizes the label's 2D
 * collider to the label's size. Agreeing calls AgreeTerms on the title scene manager.
 */
using UnityEngine;

public class rootview_Terms : View
{
    private UIScrollBar m_ScrollBar;
    private UIScrollView m_ScrollView;

    void Start()
    {

        m_ScrollBar = ObjectFinder.Seek(this.gameObject, "Root", "ScrollBar").GetComponent<UIScrollBar>();
        m_ScrollView = ObjectFinder.Seek(this.gameObject, "Root", "scrview_Context").GetComponent<UIScrollView>();
        // Starts the scroll view at its first position.
        m_ScrollView.SetDragAmount(0, 0, false);
    }

	public override void Show(params object[] arg_Params)
	{
        base.Show(arg_Params);

        // 텍스트 정렬 => 저장된 텍스트 그 만큼 보이도록
        GameObject context = ObjectFinder.Seek(this.gameObject, "Root", "scrview_Context", "lbl_Normal");
        UILabel lbl = context.GetComponent<UILabel>();
        BoxCollider2D boxColi = context.GetComponent<BoxCollider2D>();
        // Sizes the collider to the label so the whole text area can be dragged; it runs on every
        // Show, after Open has set the text.
        boxColi.size = new Vector2(lbl.width, lbl.height);
        // Moves the collider down by half the label height. A height of 800 gives an offset of
        // -400, so the box spans from the label origin down to -800. The height is an int, so odd
        // heights round toward zero.
        boxColi.offset = new Vector2(0, -(lbl.height / 2));
    }

    // 약관 창 닫기
    public override void Hide()
	{
		base.Hide();

	}

    public void Open()
    {
        // The subquery picks the largest version, so only the newest terms are shown.
        SQLiteQuery db = LocalDBManager.GetQueryResult(
            QueryBuilder.Style.SELECT, 
            "Terms", 
            "version = (select max(version) from Terms)", 
            false,
            "version",
            "context"
            );

        db.Step();
        string text = db.GetString("context");
        ObjectFinder.Seek(this.gameObject, "Root", "scrview_Context", "lbl_Normal").GetComponent<UILabel>().text = text;
        db.Release();

        // The text is set before Show, so the collider sizing in Show uses the new label size.
        this.gameObject.SetActive(true);
        this.Show();

    }

    // 약관 동의
    public void Onclick_AgreeTerms()
	{
        // Agreement is handled by the SceneManager object's SceneManager_Title component, not by
        // this view.
        GameObject.Find ("SceneManager").GetComponent<SceneManager_Title> ().AgreeTerms ();
    }

    // 약관 창 닫기
    public void OnClick_Close()
	{
        Hide();

    }
}
