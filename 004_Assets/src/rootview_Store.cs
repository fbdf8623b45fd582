/*
 * Runs a Unity store screen that finds its scroll view, popups, item selector and cells by
 * hierarchy path in Awake, then passes each tab and button event to a per-category resolver kept
 * in a dictionary. Show closes the item selector and both popups and opens the theme tab, and
 * ChangeTab switches the cells' subviews, makes that category's resolver current and refreshes the
 * infinite scroll. Deco and tile installs remember the clicked cell, hide the store, check the
 * item's conditions and open a message box whose confirm callback asks the current resolver to
 * purchase that cell. Hide records the scroll x position so RefreshDeco can restore it, and hands
 * back to the map editor's bottom bar when that editor is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class rootview_Store : View
{

	[HideInInspector]
	public UIScrollView m_scrv_This;
	[HideInInspector]
	public UIWrapContent m_wcontent_This;
	[HideInInspector]
	public GameObject m_go_Contents;
	[HideInInspector]
	public view_SetPopup m_view_SetPopup;
	[HideInInspector]
	public view_SetPopup m_view_ThemePopup;

	/// <summary>
	/// Filled once in Awake with five entries; looking up a category that was not added throws
	/// KeyNotFoundException.
	/// </summary>
	Dictionary<Category, catresolver_Store> m_dic_Resolver; // key : 탭 종류, value : 리졸버

	/// <summary>
	/// Set only in ChangeTab, so the install confirm callbacks purchase through whichever resolver
	/// belongs to the last selected tab.
	/// </summary>
	catresolver_Store m_catresolver_Store;

	/// <summary>
	/// Holds the contents object's children in hierarchy order; ChangeSubviewOfCells indexes it
	/// using the contents' current child count, so both must stay the same length.
	/// </summary>
	List<GameObject> m_list_Cells;

	/// <summary>
	/// Written by the install handlers before the message box opens and read by the confirm
	/// callbacks afterwards, carrying the cell across the wait for the user's answer.
	/// </summary>
	GameObject m_SelectedCell; // 설치/구매될 아이템의 셀

	GameObject m_go_ItemSelector; // 건물 아이템을 통해 건설/구매/이동을 결정할 수 있는 창.
	/// <summary>
	/// Written in Hide from the scroll view's local x and read in RefreshDeco to restore both the
	/// position and the panel clip offset.
	/// </summary>
	float m_XValueWhenHide;	// 홈 에디터에서 돌아오기 버튼 비징 및 좌측상단 팝 종류 렌더러 순서 이슈를 해결하기 위한 변수

	void Awake()
	{
		m_list_Cells = new List<GameObject>();

		m_scrv_This = ObjectFinder.Seek(gameObject, "Root", "view_SlotBase", "view_SlotContainer").GetComponent<UIScrollView>();
		m_go_Contents = ObjectFinder.Seek(gameObject, "Root", "view_SlotBase", "view_SlotContainer", "view_Contents");
		m_view_SetPopup = ObjectFinder.Seek(gameObject, "Root", "view_SetPopup").GetComponent<view_SetPopup>();
		m_view_ThemePopup = ObjectFinder.Seek(gameObject, "Root", "view_ThemePopup").GetComponent<view_SetPopup>();
		m_go_ItemSelector = ObjectFinder.Seek(gameObject, "Root", "view_ItemSelector");

		m_wcontent_This = m_go_Contents.GetComponent<UIWrapContent>();

		//---------------------------

		// ## 각 Resolver 에 대한 준비

		m_dic_Resolver = new Dictionary<Category, catresolver_Store> ();

		m_dic_Resolver.Add (Category.HOUSE, new catresolver_store_House (this));
		m_dic_Resolver.Add (Category.FACTORY, new catresolver_store_Factory (this));
		m_dic_Resolver.Add (Category.DECO, new catresolver_store_Deco (this));
		m_dic_Resolver.Add (Category.TILE, new catresolver_store_Tile (this));
		m_dic_Resolver.Add (Category.THEME, new catresolver_store_Theme (this));

		// ## 셀에 대한 준비

		for (int idx = 0; idx < m_go_Contents.transform.childCount; idx++)
		{
			GameObject t_go_Cell = m_go_Contents.transform.GetChild (idx).gameObject;

			m_list_Cells.Add (t_go_Cell);

			t_go_Cell.GetComponent<cell_Store> ().Initialize ();
		}

		// Both popups are initialised here so that Show and Hide can later close them through
		// Onclick_Close.
		m_view_SetPopup.Initialize();
		m_view_ThemePopup.Initialize();
	}

	public override void Show (params object[] arg_Params)
	{
		base.Show (arg_Params);

		this.gameObject.SetActive (true);

		// The selector and both popups are closed before ShowShop, so nothing left open on a
		// previous visit remains open when the theme tab loads.
		m_go_ItemSelector.GetComponent<view_itemSelector_Store>().Hide();
		m_view_SetPopup.Onclick_Close();
		m_view_ThemePopup.Onclick_Close();

		ShowShop ();
	}

	public override void Hide ()
	{
		//This code stores x value of view before hide
		m_XValueWhenHide = m_scrv_This.transform.localPosition.x;

		// The x position above is captured before the popups close and before the view is
		// deactivated.
		m_go_ItemSelector.GetComponent<view_itemSelector_Store>().Hide();
		m_view_SetPopup.Onclick_Close();
		m_view_ThemePopup.Onclick_Close();
		
		onclick_Close ();

		// The map editor is looked up under the UI object on every Hide; if it is active, the
		// store only deactivates itself and shows the editor's bottom bar, and base.Hide is not
		// run.
		GameObject EditorView = ObjectFinder.Seek(GameObject.Find ("UI"), "rootview_MapEditor");

		if (EditorView.activeSelf)
		{
			this.gameObject.SetActive (false);
			EditorView.GetComponent<rootview_MapEditor>().ShowBot();
		}
		else
			base.Hide ();	
	}

	public void Initialize () // 로딩 타이틀 씬으로 이동한 직후 실행되며, rootview_Store 는 항상 활성화 상태이므로 방법이 없어, 이 함수를 별도로 둔다.
	{
		Show();
	}

	public void ChangeTab (Category arg_Category) // 탭을 바꿀 때의 일
	{
		// Cells switch subview before the resolver's ChangeTab runs, and the infinite scroll is
		// refreshed only after both have happened.
		ChangeSubviewOfCells(arg_Category);

		m_catresolver_Store = m_dic_Resolver [arg_Category];

		m_catresolver_Store.ChangeTab ();

		ObjectFinder.Seek (gameObject, "Root", "view_SlotBase").GetComponent<scrview_Infinite>().Refresh();

		// Opening the factory, deco or tile tab clears that tab's new icon; the house and theme
		// tabs clear none here.
		if (arg_Category == Category.FACTORY)
		{
			NewManager.SetNewIcon(NewManager.Type.SHOP_FACTORY, false);
		}
		else if (arg_Category == Category.DECO)
		{
			NewManager.SetNewIcon(NewManager.Type.SHOP_DECO, false);
		}
		else if (arg_Category == Category.TILE)
		{
			NewManager.SetNewIcon(NewManager.Type.SHOP_TILE, false);
		}

		// 데코 옵션 처리
		GameObject t_go_decooption = ObjectFinder.Seek (gameObject, "Root", "view_DecoOption");

		// The deco option panel is visible only while the deco tab is selected.
		if (arg_Category == Category.DECO)
		{
			t_go_decooption.SetActive (true);
		}
		else
		{
			t_go_decooption.SetActive (false);
		}
	}


	public void ChangeTabVisual (Category arg_Category) // 선택된 탭을 표시해 준다. 처음 1번만 필요하므로, 많은 토글을 수정하지 않도록 별도의 함수.
	{
		GameObject t_go_Tabs = ObjectFinder.Seek (gameObject, "Root", "view_Tabs");

		ObjectFinder.Seek (t_go_Tabs, "view_toggle_House","toggle_Normal").GetComponent<UIToggle>().Set(arg_Category == Category.HOUSE);
		ObjectFinder.Seek (t_go_Tabs, "view_toggle_Factory","toggle_Normal").GetComponent<UIToggle>().Set(arg_Category == Category.FACTORY);
		ObjectFinder.Seek (t_go_Tabs, "view_toggle_Deco","toggle_Normal").GetComponent<UIToggle>().Set(arg_Category == Category.DECO);
		ObjectFinder.Seek (t_go_Tabs, "view_toggle_Tile","toggle_Normal").GetComponent<UIToggle>().Set(arg_Category == Category.TILE);
		// The theme toggle is always turned off here, so passing THEME leaves every tab toggle
		// off.
		ObjectFinder.Seek (t_go_Tabs, "view_toggle_Theme","toggle_Normal").GetComponent<UIToggle>().Set(false);
	}

    public void ShowDetail(Category arg_Cat, int arg_Id)
    {
        // House and factory open the item selector with the id, deco and tile first look up a uid
        // for the set id and give both to the resolver, and any other category does nothing.
        switch (arg_Cat)
        {
            case Category.HOUSE:
            case Category.FACTORY:
                ObjectFinder.Seek(this.gameObject, "Root", "view_ItemSelector").GetComponent<view_itemSelector_Store>().Show(arg_Cat, arg_Id);
                break;

            case Category.DECO:
                // Selects uid from Decos where setid equals arg_Id; one Step call reads one row,
                // so if the set has several rows only that first row's uid is used, and the query
                // is released afterwards.
                SQLiteQuery t_q_dsettable_uid = LocalDBManager.GetQueryResult
                    (
                         QueryBuilder.Style.SELECT
                        ,"Decos"
                        ,string.Format("setid = {0}", arg_Id)
                        ,false
                        ,"uid"
                    );

                t_q_dsettable_uid.Step();

                m_dic_Resolver[arg_Cat].Show(arg_Id, t_q_dsettable_uid.GetInteger("uid"));

                t_q_dsettable_uid.Release();
                break;

            case Category.TILE:
                // Same lookup as the deco case, against the Tiles table.
                SQLiteQuery t_q_bsettable_uid = LocalDBManager.GetQueryResult
                    (
                         QueryBuilder.Style.SELECT
                        ,"Tiles"
                        ,string.Format("setid = {0}", arg_Id)
                        ,false
                        ,"uid"
                    );

                t_q_bsettable_uid.Step();

                m_dic_Resolver[arg_Cat].Show(arg_Id, t_q_bsettable_uid.GetInteger("uid"));

                t_q_bsettable_uid.Release();
                break;
        }
    }

	public void RefreshDeco () // 홈 에디터 씬에서, 기본 구조물을 제거했을 때, 데코 목록을 보여준다.
	{
		gameObject.SetActive (true);

		m_dic_Resolver [Category.DECO].Refresh ();

		// Moving the scroll view to x and the clip offset to -x puts the view back where Hide left
		// it; for example, x = -240 gives clipOffset.x = 240.
		m_scrv_This.transform.localPosition = new Vector2 (m_XValueWhenHide, 0.0f);
		m_scrv_This.GetComponent<UIPanel> ().clipOffset = new Vector2 (-m_XValueWhenHide, 0.0f);
	}

	public override void Refresh() // Show 할 때마다 호출된다.
	{
		// Sorts the wrap content's children by name, then moves the scroll back to its start.
		m_wcontent_This.SortAlphabetically ();
		m_scrv_This.ResetPosition ();
	}

	void ChangeSubviewOfCells (Category arg_Category)
	{
		// The loop bound comes from the contents' child count while the index goes into
		// m_list_Cells, which matches only if no child is added after Awake.
		for (int idx = 0; idx < m_go_Contents.transform.childCount; idx++)
		{
			m_list_Cells [idx].GetComponent<cell_Store> ().ChangeSubview (arg_Category); // Stack : cell_Store
		}
	}

	void InitializeTab()
	{
		// Marks only the theme toggle as selected, matching the theme tab that ShowShop opens.
		GameObject t_go_Tabs = ObjectFinder.Seek (gameObject, "Root", "view_Tabs");

		ObjectFinder.Seek (t_go_Tabs, "view_toggle_House","toggle_Normal").GetComponent<UIToggle>().Set(false);
		ObjectFinder.Seek (t_go_Tabs, "view_toggle_Factory","toggle_Normal").GetComponent<UIToggle>().Set(false);
		ObjectFinder.Seek (t_go_Tabs, "view_toggle_Deco","toggle_Normal").GetComponent<UIToggle>().Set(false);
		ObjectFinder.Seek (t_go_Tabs, "view_toggle_Tile","toggle_Normal").GetComponent<UIToggle>().Set(false);
		ObjectFinder.Seek (t_go_Tabs, "view_toggle_Theme","toggle_Normal").GetComponent<UIToggle>().Set(true);
	}

	void HideUnusedPopup()
	{
		m_go_ItemSelector.SetActive(false);
	}

    void ShowShop()
	{
		ChangeTab (Category.THEME);
		InitializeTab ();

		// Deactivates the item selector object outright, after Show has already called its Hide.
		HideUnusedPopup ();
	}

	/// <summary>
	/// Empty, although Hide still calls it.
	/// </summary>
	public void onclick_Close()
	{
	}

	public void onclick_itemselector_Close () // 아이템 선택창 닫음.
	{
		m_go_ItemSelector.GetComponent<view_itemSelector_Store>().Hide();
	}

	public void onclick_ChangeTab (GameObject arg_Toggle) // 토글 agree 이벤트 연결
	{
		// Content changes only when the toggle has just become checked, but the colours below are
		// updated on both checked and unchecked events.
		if (UIHelper.IsToggleChecked (arg_Toggle))
		{
			// The tab is chosen by the name of the toggle's parent object; any other name changes
			// nothing.
			switch (arg_Toggle.transform.parent.name)
			{
				case "view_toggle_House":

					ChangeTab (Category.HOUSE);
					break;

				case "view_toggle_Factory":

					ChangeTab (Category.FACTORY);
					break;

				case "view_toggle_Deco":

					ChangeTab (Category.DECO);
					break;

				case "view_toggle_Tile":

					ChangeTab (Category.TILE);
					break;

				case "view_toggle_Theme":

					ChangeTab (Category.THEME);
					break;
				default:
					break;
			}
		}
		
		// A checked toggle gets white label and background; an unchecked one gets a partly
		// transparent label and a grey background.
		ObjectFinder.Seek (arg_Toggle, "lbl_Title").GetComponent<UILabel> ().color = UIHelper.IsToggleChecked (arg_Toggle) ? Color.white : new Color (1f, 1f, 1f, 0.5882353f);
		ObjectFinder.Seek (arg_Toggle, "img_Background").GetComponent<UISprite> ().color = UIHelper.IsToggleChecked (arg_Toggle) ? Color.white : new Color (0.5019608f, 0.5019608f, 0.5019608f);
	}

	public void onclick_Show(GameObject arg_Sender) // 칸의 고유번호(슬롯번호 아님)
	{
		// The category comes from the sender's tag_Item, so Show, Purchase and UnLock go to the
		// item's own resolver rather than the current one.
		Category t_Category = arg_Sender.GetComponent<tag_Item> ().m_Category;
		m_dic_Resolver [t_Category].Show (arg_Sender);
	}

	public void onclick_Purchase (GameObject arg_Sender)
	{
		Category t_Category = arg_Sender.GetComponent<tag_Item> ().m_Category;
		m_dic_Resolver [t_Category].Purchase (arg_Sender);
	}

	public void onclick_UnLock(GameObject arg_Sender)
	{
		Category t_Category = arg_Sender.GetComponent<tag_Item> ().m_Category;
		m_dic_Resolver [t_Category].UnLock (arg_Sender);
	}

	public void onclick_InstallDeco (GameObject arg_Source)
	{
		// Steps run in order: read the uid, fetch its condition strings, remember the cell, hide
		// the store, then check the conditions.
		int t_iUid = arg_Source.GetComponent<tag_Item> ().m_uid;
		string[] t_arrConditionList = dbwrapper_DecoSet.GetConditionString(t_iUid);

		List<mbox_Window_Confirm.OnEndDelegate> t_list_OnEnd = new List<mbox_Window_Confirm.OnEndDelegate>();

		m_SelectedCell = arg_Source;

		Hide();

		if (ConditionChecker.Check (t_arrConditionList)) //체크가 완료되면
		{
			t_list_OnEnd.Add (onclick_mb_installdeco_Confirm);
			t_list_OnEnd.Add (onclick_mb_installdeco_Cancel);

			// The confirm box gets two callbacks, confirm then cancel; on failure a check box gets
			// the single error callback.
			MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CONFIRM, "Install Deco!", t_list_OnEnd);
		}
		else
		{
			//(조건이 불충분합니다) 말풍선 띄우기. 
			t_list_OnEnd.Add(onclick_mb_installdecoerror_Confirm);

			MessageBoxManager.ShowMessageBox (MessageBoxManager.Type.CHECK, "Insufficient condition", t_list_OnEnd);
		}
	}

	public void onclick_InstallTile (GameObject arg_Source)
	{
		int t_iUid = arg_Source.GetComponent<tag_Item>().m_uid;
		// Same flow as the deco install, with conditions fetched from dbwrapper_TileSet.
		string[] t_arrConditionList = dbwrapper_TileSet.GetConditionString(t_iUid);

		List<mbox_Window_Confirm.OnEndDelegate> t_list_OnEnd = new List<mbox_Window_Confirm.OnEndDelegate>();

		m_SelectedCell = arg_Source;

		Hide();

		if (ConditionChecker.Check(t_arrConditionList)) //체크가 완료되면
		{
			t_list_OnEnd.Add(onclick_mb_installtile_Confirm);
			t_list_OnEnd.Add(onclick_mb_installtile_Cancel);

			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "Install tile!", t_list_OnEnd);
		}
		else
		{
			//(조건이 불충분합니다) 말풍선 띄우기. 
			t_list_OnEnd.Add(onclick_mb_installtileerror_Confirm);

			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, "Insufficient condition", t_list_OnEnd);
		}
	}

	#region mbox_InstallDeco 델리게이트 대상 함수
	/// <summary>
	/// Purchases the remembered cell through the resolver last set by ChangeTab.
	/// </summary>
	public void onclick_mb_installdeco_Confirm()
	{
		m_catresolver_Store.Purchase(m_SelectedCell);
	}
	/// <summary>
	/// Cancel and error callbacks do nothing, so dismissing the box leaves the store hidden and
	/// nothing purchased.
	/// </summary>
	public void onclick_mb_installdeco_Cancel()
	{
		
	}
	public void onclick_mb_installdecoerror_Confirm()
	{
	}
	#endregion

	#region mbox_InstallTile 델리게이트 대상 함수
	public void onclick_mb_installtile_Confirm()
	{
		m_catresolver_Store.Purchase(m_SelectedCell);
	}
	public void onclick_mb_installtile_Cancel()
	{

	}
	public void onclick_mb_installtileerror_Confirm()
	{
	}
	#endregion
}
