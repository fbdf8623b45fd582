/*
 * Base for one inventory tab. Subclasses supply the category, atlas, count, and each item's uid,
 * count and name, and the base fills the NGUI wrap content from them. Purchase takes an item into
 * the map editor to install it, and UnLock opens the store on that item.
 */
using UnityEngine;

// 인벤토리 탭 하나(분류별)의 일: 칸 채우기, 꺼내서 설치하기, 잠금 해제하러 상점 열기.
public abstract class catresolver_Inven
{
    protected rootview_Inventory m_Rootview;

    public catresolver_Inven(rootview_Inventory arg_Rootview)
    {
        m_Rootview = arg_Rootview;
    }

    protected abstract Category prop_Category { get; }
    protected abstract AssetResourcePool.AtlasType prop_AtlasType { get; }
    protected abstract int GetCount();
    protected abstract int GetUid(int arg_Index);
    protected abstract int GetItemCount(int arg_Index);
    protected abstract string GetName(int arg_Uid);

    public void ChangeTab()
    {
        int tCount = GetCount();
        m_Rootview.m_Empty.SetActive(tCount == 0);

        UIWrapContent tWrap = m_Rootview.m_wcontent_This;
        // Wrap indices run from -(count-1) to 0 and are negated into item indices, so with 3 items
        // the real indices 0, -1 and -2 show items 0, 1 and 2. With 0 items the empty marker
        // shows.
        tWrap.minIndex = -(tCount - 1);
        tWrap.maxIndex = 0;
        tWrap.onInitializeItem = (GameObject arg_Cell, int arg_WrapIndex, int arg_RealIndex) =>
        {
            int tIndex = -arg_RealIndex;
            // The count is read again, so cells past the end are hidden.
            arg_Cell.SetActive(tIndex < GetCount());
            if (tIndex < GetCount()) SetCell(arg_Cell, tIndex);
        };
        tWrap.SortAlphabetically();
        m_Rootview.m_scrv_This.ResetPosition();
    }

    void SetCell(GameObject arg_Cell, int arg_Index)
    {
        tag_Item tTag = arg_Cell.GetComponent<tag_Item>();
        tTag.m_Category = prop_Category;
        tTag.m_uid = GetUid(arg_Index);
        tTag.m_inventoryIndex = arg_Index;

        // Each cell holds one view per category, named "view_" plus the category.
        GameObject tView = arg_Cell.Seek("view_" + prop_Category);
        Undisposables.m_ResourcePool.SetSprite(tView.Seek("img_Object").GetComponent<UISprite>(), prop_AtlasType, tTag.m_uid, true);
        tView.Seek("lbl_name").GetComponent<UILabel>().text = GetName(tTag.m_uid);
        tView.Seek("lbl_count").GetComponent<UILabel>().text = GetItemCount(arg_Index).ToString();
    }

    // 꺼내서 맵에 설치 (맵 에디터의 인벤토리 설치)
    public void Purchase(GameObject arg_Cell)
    {
        tag_Item tTag = arg_Cell.GetComponent<tag_Item>();
        m_Rootview.Hide();
        rootview_MapEditor tEditor = GameObject.Find("UI").Seek("rootview_MapEditor").GetComponent<rootview_MapEditor>();
        tEditor.Show();
        // Installs from the inventory, the source that bh_deco_SearchingGround checks to choose
        // the inventory request.
        tEditor.InstallObject(prop_Category, tTag.m_uid, InstallType.FROM_INVENTORY);
    }

    // 잠긴 물건: 상점의 그 물건으로 간다.
    public void UnLock(GameObject arg_Cell)
    {
        tag_Item tTag = arg_Cell.GetComponent<tag_Item>();
        m_Rootview.Hide();
        rootview_Store tStore = GameObject.Find("UI").Seek("rootview_Store").GetComponent<rootview_Store>();
        tStore.Show();
        // The tab visual and the tab content switch before the item's detail is shown.
        tStore.ChangeTabVisual(prop_Category);
        tStore.ChangeTab(prop_Category);
        tStore.ShowDetail(prop_Category, tTag.m_uid);
    }
}
