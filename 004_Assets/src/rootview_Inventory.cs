/*
 * Drives the inventory screen: Awake caches the pooled item cells under the contents object and
 * builds one resolver per category. ChangeTab then points every cell and the active resolver at
 * the chosen category. Tab toggles, purchase, unlock and install buttons all route through
 * m_catresolver_Inven, so ChangeTab must run before any of them. The install buttons remember the
 * pressed cell in m_SelectedCell, hide this view, and ask for confirmation through a message box
 * whose confirm handler then buys that cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class rootview_Inventory : View
{
    [HideInInspector]
    public UIScrollView     m_scrv_This;
    [HideInInspector]
    public UIWrapContent    m_wcontent_This;
    [HideInInspector]
    public GameObject       m_go_Contents;
    [HideInInspector]
    public GameObject		m_Empty;

    /// <summary>
    /// Maps each of the four categories to its resolver. It is filled once in Awake, and ChangeTab
    /// looks the tab up here, so a category without an entry would throw KeyNotFoundException.
    /// </summary>
    private Dictionary<Category, catresolver_Inven> m_dic_Resolver;
    /// <summary>
    /// Resolver of the tab last passed to ChangeTab; purchase, unlock and install confirmations all
    /// go to it, and it stays null until the first ChangeTab.
    /// </summary>
    private catresolver_Inven                       m_catresolver_Inven;



    /// <summary>
    /// Cell objects captured in child order from the contents children in Awake;
    /// ChangeSubviewOfCells indexes this list by the current child count.
    /// </summary>
    private List<GameObject> m_list_Cells;
    /// <summary>
    /// Cell from the last install click, kept because the message box confirm handler takes no
    /// argument and must still know what to purchase.
    /// </summary>
    private GameObject       m_SelectedCell;

    private GameObject m_go_ItemSelector;

    // 상태 전환 관련 함수. 상태가 바뀔 때 호출됩니다. (항상 base.~~()를 먼저 실행시켜 주세요.)
    //----------------------------------------------------------------------------------------------------
    void Awake()
    {
        DebugHelper.Log("-------------------------- Inventory AWAKE! ---------------------------");

        m_list_Cells = new List<GameObject>();

        m_Empty = this.gameObject.Seek("Root", "view_SlotBase", "Empty");
        m_scrv_This = this.gameObject.Seek("Root", "view_SlotBase", "view_SlotContainer").GetComponent<UIScrollView>();
        m_go_Contents = this.gameObject.Seek("Root", "view_SlotBase", "view_SlotContainer", "view_Contents");
        m_go_ItemSelector = this.gameObject.Seek("Root", "view_ItemSelector");
        m_wcontent_This = m_go_Contents.GetComponent<UIWrapContent>();

        m_dic_Resolver = new Dictionary<Category, catresolver_Inven>();

        m_dic_Resolver.Add(Category.HOUSE, new catresolver_inven_House(this));
        m_dic_Resolver.Add(Category.FACTORY, new catresolver_inven_Factory(this));
        m_dic_Resolver.Add(Category.DECO, new catresolver_inven_Deco(this));
        m_dic_Resolver.Add(Category.TILE, new catresolver_inven_Tile(this));

        // Each existing child is a pooled cell, registered and initialized here once rather than
        // on every tab change.
        int tTotalCount = m_go_Contents.transform.childCount;

        for (int i = 0; i < tTotalCount; ++i)
        {
            GameObject tCell = m_go_Contents.transform.GetChild(i).gameObject;
            m_list_Cells.Add(tCell);
            tCell.GetComponent<cell_Inven>().Initialize();
        }
    }

    public override void Show(params object[] arg_Params)
    {
        base.Show(arg_Params);
    }


    public override void Hide()
    {
        m_go_ItemSelector.GetComponent<view_itemSelector_Inven>().Hide();
        onclick_Close();
        base.Hide();

        // After the base hide, the map editor's prop_AlreadyOn decides whether
        // MapManager.Show_MainUI(false, "none") is called.
        GameObject tGo = GameObject.Find("UI").Seek("rootview_MapEditor");
        if (tGo.GetComponent<rootview_MapEditor>().prop_AlreadyOn)
        {
            MapManager.Show_MainUI(false, "none");
        }
    }
    //----------------------------------------------------------------------------------------------------



    // public method.
    //----------------------------------------------------------------------------------------------------
    public void Initialize(Category arg_Category = Category.HOUSE)
    {
        // Show() with no arguments binds to the public params override. Show(arg_Category) binds
        // to the private Show(Category) overload, whose exact match beats the params form. So the
        // base view is shown first and then the tab is set up.
        Show();
        Show(arg_Category);
    }


    public void ChangeTab(Category arg_Category)
    {
        // Cells switch subview first, then the resolver for the tab is selected and its ChangeTab
        // runs, and only after that is the infinite scroll view refreshed.
        ChangeSubviewOfCells(arg_Category);

        m_catresolver_Inven = m_dic_Resolver[arg_Category];
        m_catresolver_Inven.ChangeTab();

        this.gameObject.Seek("Root", "view_SlotBase").GetComponent<scrview_Infinite>().Refresh();

        switch (arg_Category)
        {
            case Category.HOUSE:
                NewManager.SetNewIcon(NewManager.Type.INVEN_HOUSE, false);
                break;
            case Category.FACTORY:
                NewManager.SetNewIcon(NewManager.Type.INVEN_FACTORY, false);
                break;
            case Category.DECO:
                NewManager.SetNewIcon(NewManager.Type.INVEN_DECO, false);
                break;
            case Category.TILE:
                NewManager.SetNewIcon(NewManager.Type.INVEN_TILE, false);
                break;
        }

        GameObject tInvenOption = this.gameObject.Seek("Root", "view_Option");
        tInvenOption.SetActive(arg_Category == Category.HOUSE);
    }


    public void HideUnusedPopup()
    {
        m_go_ItemSelector.GetComponent<view_itemSelector_Inven>().Hide();
    }


    //----------------------------------------------------------------------------------------------------

    // button event.
    //----------------------------------------------------------------------------------------------------
    public void onclick_Close()
    {
    }


    public void onclick_itemselector_Close()
    {
        m_go_ItemSelector.SetActive(false);
    }


    public void onclick_ChangeTab(GameObject arg_Toggle)
    {
        // Only a toggle that is now checked changes tab, with the parent object's name picking the
        // category; unknown names change nothing, while checked and unchecked toggles alike are
        // recolored below.
        if (arg_Toggle.IsToggleChecked())
        {
            DebugHelper.Log(arg_Toggle.transform.parent.name);
            switch (arg_Toggle.transform.parent.name)
            {
                case "view_toggle_House":
                    ChangeTab(Category.HOUSE);
                    break;

                case "view_toggle_Factory":
                    ChangeTab(Category.FACTORY);
                    break;

                case "view_toggle_Deco":
                    ChangeTab(Category.DECO);
                    break;

                case "view_toggle_Tile":
                    ChangeTab(Category.TILE);
                    break;
            }
        }

        // Checked tabs get full white; unchecked ones get a label at alpha 150/255 (about 0.59)
        // and a mid-grey background of 128/255 per channel.
        arg_Toggle.Seek("lbl_Title").GetComponent<UILabel>().color = arg_Toggle.IsToggleChecked() ? Color.white : new Color(1, 1, 1, 150f / 255f);
        arg_Toggle.Seek("img_Background").GetComponent<UISprite>().color = arg_Toggle.IsToggleChecked() ? Color.white : new Color(128f/255f, 128f/255f, 128f/255f);
    }

    public void onclick_Purchase(GameObject arg_Sender)
    {
        m_catresolver_Inven.Purchase(arg_Sender);
    }


    public void onclick_UnLock(GameObject arg_Sender)
    {
        m_catresolver_Inven.UnLock(arg_Sender);
    }
	
	public void onclick_InstallDeco(GameObject arg_Source)
	{
		int tDecoTableID = arg_Source.GetComponent<tag_Item>().m_uid;
		// Condition strings come from the deco table entry whose ID is the item's m_uid, and
		// ConditionChecker decides which message box appears.
		string[] tChecker = dbwrapper_DecoSet.GetConditionString(tDecoTableID);

		List<mbox_Window_Confirm.OnEndDelegate> tOnEndDelegate = new List<mbox_Window_Confirm.OnEndDelegate>();
        m_SelectedCell = arg_Source;

        // This view is deactivated before the message box opens, so the box is shown with the
        // inventory hidden.
        gameObject.SetActive(false);

        if (ConditionChecker.Check(tChecker))
		{
			// The confirm handler is added first and the cancel handler second; the failure box
			// gets a single handler.
			tOnEndDelegate.Add(onclick_mb_installdeco_Confirm);
			tOnEndDelegate.Add(onclick_mb_installdeco_Cancel);
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "Install Deco!", tOnEndDelegate);
		}
		else
		{
			tOnEndDelegate.Add(onclick_mb_installdecoerror_Confirm);
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, "Insufficient condition", tOnEndDelegate);
		}
	}
	
	public void onclick_InstallTile(GameObject arg_Source)
	{
		int tDecoTableID = arg_Source.GetComponent<tag_Item>().m_uid;
		string[] tChecker = dbwrapper_TileSet.GetConditionString(tDecoTableID);
		
		List<mbox_Window_Confirm.OnEndDelegate> tOnEndDelegate = new List<mbox_Window_Confirm.OnEndDelegate>();
		m_SelectedCell = arg_Source;
		
		gameObject.SetActive(false);
		
		if (ConditionChecker.Check(tChecker))
		{
			tOnEndDelegate.Add(onclick_mb_installtile_Confirm);
			tOnEndDelegate.Add(onclick_mb_installtile_Cancel);
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CONFIRM, "Install tile!", tOnEndDelegate);
		}
		else
		{
			tOnEndDelegate.Add(onclick_mb_installtileerror_Confirm);
			MessageBoxManager.ShowMessageBox(MessageBoxManager.Type.CHECK, "Insufficient condition", tOnEndDelegate);
		}
	}

	public void onclick_mb_installdeco_Confirm()
	{
		// Buys the stored cell through whichever resolver is active when the box is confirmed.
		m_catresolver_Inven.Purchase(m_SelectedCell);
	}

	public void onclick_mb_installdeco_Cancel()
	{
	}

	public void onclick_mb_installdecoerror_Confirm()
	{
	}
	
	public void onclick_mb_installtile_Confirm()
	{
		m_catresolver_Inven.Purchase(m_SelectedCell);
	}
	
	public void onclick_mb_installtile_Cancel()
	{
	}
	
	public void onclick_mb_installtileerror_Confirm()
	{
	}

    //----------------------------------------------------------------------------------------------------



    // private method.
    //----------------------------------------------------------------------------------------------------
    private void ChangeSubviewOfCells(Category arg_Category)
    {
        // The bound is the current child count, while m_list_Cells was filled in Awake, so the
        // number of children must not change between the two.
        int tTotalCount = m_go_Contents.transform.childCount;
        
        for (int i = 0; i < tTotalCount; ++i)
        {
            m_list_Cells[i].GetComponent<cell_Inven>().ChangeSubview(arg_Category);
        }
    }


    private void InitializeTab()
    {
        GameObject tViewTab = this.gameObject.Seek("Root", "view_Tabs");

        // 메인은 항상 체크되어있는 채로 시작.
        tViewTab.Seek("view_toggle_House", "toggle_Normal").GetComponent<UIToggle>().Set(true);
        tViewTab.Seek("view_toggle_House", "toggle_Normal", "lbl_Title").GetComponent<UILabel>().text = TextConvertor.Load(1013); // House

        tViewTab.Seek("view_toggle_Factory", "toggle_Normal").GetComponent<UIToggle>().Set(false);
        tViewTab.Seek("view_toggle_Factory", "toggle_Normal", "lbl_Title").GetComponent<UILabel>().text = TextConvertor.Load(1014); // Factory

        tViewTab.Seek("view_toggle_Deco", "toggle_Normal").GetComponent<UIToggle>().Set(false);
        tViewTab.Seek("view_toggle_Deco", "toggle_Normal", "lbl_Title").GetComponent<UILabel>().text = TextConvertor.Load(1015); // Deco

		tViewTab.Seek("view_toggle_Tile", "toggle_Normal").GetComponent<UIToggle>().Set(false);
		tViewTab.Seek("view_toggle_Tile", "toggle_Normal", "lbl_Title").GetComponent<UILabel>().text = TextConvertor.Load(1016); // Tile
    }


    private void Show(Category arg_Category)
    {
        // Content is switched first; InitializeTab then marks House as the checked toggle and
        // reloads the titles, whatever arg_Category is.
        ChangeTab(arg_Category);
        InitializeTab();
    }

    //----------------------------------------------------------------------------------------------------
}
