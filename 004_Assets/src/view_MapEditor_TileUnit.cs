/*
 * Shows one tile cell that works in either inventory or store mode, chosen by SetFromInven or
 * SetFromStore before SetUid. In inventory mode the cell shows the held count and a click
 * generates the tile; in store mode it shows the price and a click buys it. Either way the click
 * highlights the cell in its owning list, found two levels up.
 */
using UnityEngine;

public class view_MapEditor_TileUnit : view_MapEditor_Unit
{
    /// <summary>
    /// True for inventory mode; SetInfo and Click read it, so it must be set before SetUid.
    /// </summary>
    private bool                        m_FromInven;

    public override void SetUid(int arg_Uid) {
        base.SetUid(arg_Uid);

        if (m_Uid != arg_Uid) {
            m_Uid = arg_Uid;
        }

        // The sprite, value and highlight are refreshed on every call, even when the uid is
        // unchanged.
        SetAni();
        SetInfo();
        Toggle(false);
    }

    protected override void ShowTooltip() {
        m_Contents.ShowTooltip(BuildingType.TILE, m_Uid);
    }

    protected override void HideTooltip() {
        m_Contents.HideTooltip();
    }

    protected override void Click() {
        if (m_FromInven) {
            m_Contents.GenerateItem(BuildingType.TILE, m_Uid);
            // In this mode the grandparent must be the inventory list; in the other mode it must
            // be the store list.
            transform.parent.parent.GetComponent<view_MapEditor_TileList_Inven>().SelectUnit(this);
        }
        else {
            m_Contents.BuyItem(BuildingType.TILE, m_Uid);
            transform.parent.parent.GetComponent<view_MapEditor_TileList_Store>().SelectUnit(this);
        }
    }

    private void SetAni() {
        UISprite arrow = ObjectFinder.Seek(gameObject, "img_obj").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(
            arrow, 
            AssetResourcePool.AtlasType.TILE, 
            m_Uid);
    }

    private void SetInfo() {
        if (m_FromInven) {
            // Inventory mode writes into [value]/[inven], which SetFromInven made visible; store
            // mode uses [value]/[store].
            UILabel lbl_value = ObjectFinder.Seek(gameObject, "[value]", "[inven]", "lbl_value").GetComponent<UILabel>();
            lbl_value.text = InventoryManager.GetMaxCount(ItemCategory.TILE, m_Uid).ToString();
        }
        else {
            UILabel lbl_value = ObjectFinder.Seek(gameObject, "[value]", "[store]", "lbl_value").GetComponent<UILabel>();
            lbl_value.text = dbwrapper_TileSet.GetPrice(m_Uid).ToString();
        }
    }

    public void SetFromInven() {
        m_FromInven = true;
        // Shows only the inventory value group so that its label is the visible one.
        ObjectFinder.Seek(gameObject, "[value]", "[inven]").SetActive(true);
		ObjectFinder.Seek(gameObject, "[value]", "[store]").SetActive(false);
    }

    public void SetFromStore() {
        m_FromInven = false;
        ObjectFinder.Seek(gameObject, "[value]", "[inven]").SetActive(false);
		ObjectFinder.Seek(gameObject, "[value]", "[store]").SetActive(true);
    }

    public void Toggle(bool arg_Active) {
        ObjectFinder.Seek(gameObject, "img_toggle").SetActive(arg_Active);
    }
}
