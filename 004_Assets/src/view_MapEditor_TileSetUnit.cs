/*
 * Shows one tile set cell with its name, atlas sprite and held count. Clicking it opens the
 * inventory tile list for that set. The name is reloaded only when the uid changes; the sprite,
 * count and highlight are redone each time SetUid runs.
 */
using UnityEngine;

public class view_MapEditor_TileSetUnit : view_MapEditor_Unit
{
    /// <summary>
    /// Owning list, taken from the grandparent in Initialize, so the cell must sit two levels below
    /// the view_MapEditor_TileSetList.
    /// </summary>
    private view_MapEditor_TileSetList  m_List;

    public override void SetUid(int arg_Uid) {
        base.SetUid(arg_Uid);

        if (m_Uid != arg_Uid) {
            m_Uid = arg_Uid;
            SetName();
        }

        SetAni();
        SetCount();
        // A reused cell starts unselected; SelectUnit turns the highlight back on.
        Toggle(false);
    }

    public void Toggle(bool arg_Active) {
        ObjectFinder.Seek(gameObject, "img_toggle").SetActive(arg_Active);
    }

    protected override void Initialize() {
        base.Initialize();

        m_List = transform.parent.parent.GetComponent<view_MapEditor_TileSetList>();
    }

    protected override void Click() {
       
        // Opens the inventory tile list for this set, then highlights this cell and clears the
        // others.
        m_Contents.ShowTileList_Inven(m_Uid);
        m_List.SelectUnit(this);
    }

    private void SetName() {
        string tileSetName = dbwrapper_TileSet.GetTileSetName(m_Uid);
        GameObject group = ObjectFinder.Seek(gameObject, "[name]");
        UILabel name = ObjectFinder.Seek(group, "lbl_name").GetComponent<UILabel>();
        name.text = tileSetName;
    }

    private void SetCount() {
        // Uses the TILESET category count for this set uid.
        string count = InventoryManager.GetMaxCount(ItemCategory.TILESET, m_Uid).ToString();
        GameObject group = ObjectFinder.Seek(gameObject, "[count]");
        UILabel label = ObjectFinder.Seek(group, "lbl_value").GetComponent<UILabel>();
        label.text = count;
    }

    private void SetAni() {
        string tileSetName = dbwrapper_TileSet.GetTileSetName(m_Uid);
        UISprite tile = ObjectFinder.Seek(gameObject, "img_obj").GetComponent<UISprite>();
        
        m_ResourcePool.SetSprite(tile, AssetResourcePool.AtlasType.TILESET, m_Uid);
    }
}
