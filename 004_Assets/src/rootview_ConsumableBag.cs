/*
 * Fills the consumable bag from InventoryManager.m_list_Consumable each time it opens. It
 * registers OnClick_Close with ESCWindowCloser so Escape closes the bag, and it shows the empty
 * image when the list has no items.
 */
using UnityEngine;
using VELROVIK.ShareDataFormat;

// 소모품 가방 : 가진 소모성 아이템 (InventoryManager.m_list_Consumable) 의 아이콘, 이름, 개수
public class rootview_ConsumableBag : View
{
    public void Open()
    {
        Show();
        ESCWindowCloser.Register(gameObject, OnClick_Close);

        GameObject go_Grid = ObjectFinder.Seek(gameObject, "Root", "grid_Items");
        ObjectFinder.Seek(gameObject, "Root", "img_Empty").SetActive(InventoryManager.m_list_Consumable.Count == 0);
        for (int i = 0; i < InventoryManager.m_list_Consumable.Count; i++)
        {
            UserItem item = InventoryManager.m_list_Consumable[i];
            // Cells are found by the name item_{i} for each list index, so the grid needs one such
            // cell for every consumable held.
            GameObject go_Cell = ObjectFinder.Seek(go_Grid, "item_" + i);
            Undisposables.m_ResourcePool.SetSprite(ObjectFinder.Seek(go_Cell, "img_icon").GetComponent<UISprite>(), AssetResourcePool.AtlasType.CONSUMABLE, item.Id);
            ObjectFinder.Seek(go_Cell, "lbl_name").GetComponent<UILabel>().text = DBWrapper.GetConsumableItemName(item.Id);
            ObjectFinder.Seek(go_Cell, "lbl_count").GetComponent<UILabel>().text = item.Count.ToString("#,##0");
        }
    }

    public void OnClick_Close()
    {
        // Unregisters the handler that Open added, so a later Escape press does not call it on a
        // closed bag.
        ESCWindowCloser.Remove(OnClick_Close);
        Hide();
    }
}
