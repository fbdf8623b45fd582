/*
 * Shows a small panel listing the resources a factory item needs. It reads the item's row from the
 * FactoryResources table and fills up to three cells, each with a resource icon and an
 * owned/needed count. Initialize must run first, because it caches the resource pool and the Root
 * and [list] objects that the other methods search from. Show then sizes the background, fills
 * each cell by index and activates the panel.
 */
using UnityEngine;

using VELROVIK;
using ShareLogic;


public class innerpopup_FactoryItemDetail : MonoBehaviour
{
    AssetResourcePool   m_ResourcePool;     // 리소스 풀
    GameObject          m_Root;             // 루트

    GameObject          m_List;

    
    public innerpopup_FactoryItemDetail() 
    { 
    
    }  

    public void Initialize()
    {
        m_ResourcePool      = Undisposables.m_ResourcePool;
        m_Root              = ObjectFinder.Seek(this.gameObject, "Root");
        m_List              = ObjectFinder.Seek(m_Root, "[list]");
    }

    public void Show(int arg_Uid)
    {
        // Reads rescount and then the numbered columns resource_N_uid and resource_N_amount.
        // Resource index i maps to column number i + 1 and to the i-th child of the list.
        SQLiteQuery query   = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "FactoryResources", string.Format("uid='{0}'", arg_Uid), false, "*");
        query.Step();
        //start
        int resCount        = query.GetInteger("rescount");
        SetSize(resCount);

        for (int i = 0; i < resCount; ++i)
        {
            int resUid      = query.GetInteger(string.Format("resource_{0}_uid", i + 1));
            int resAmount   = query.GetInteger(string.Format("resource_{0}_amount", i + 1));
            SetUid(i, resUid);
            SetEnough(i, resUid, resAmount);
        }
        //end
        query.Release();

        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Widens the background by 80 per cell and lays out the first three list children 80 apart,
    /// hiding those at or past arg_Size. For arg_Size 2: width 210, start x 0, cells at 0 and 80,
    /// and the third (at 160) hidden. For arg_Size 3: width 290, cells at -80, 0 and 80.
    /// </summary>
    private void SetSize(int arg_Size)
    {
        ObjectFinder.Seek(m_Root, "img_bg").GetComponent<UISprite>().width = (arg_Size * 80) + 50;
        int x = 80 - (80 * (arg_Size - 1));
        for (int i = 0; i < 3; ++i)
        {
            m_List.transform.GetChild(i).localPosition = new Vector2((x + (80 * i)), 0);
            m_List.transform.GetChild(i).gameObject.SetActive(i < arg_Size);
        }
    }

    private void SetUid(int arg_Index, int arg_Uid)
    {
        GameObject cell = m_List.transform.GetChild(arg_Index).gameObject;
        UISprite spriteResources = ObjectFinder.Seek(cell, "img_resource").GetComponent<UISprite>();

        m_ResourcePool.SetSprite(spriteResources, AssetResourcePool.AtlasType.RESOURCE, arg_Uid);
    }

    /// <summary>
    /// Labels the cell with the inventory amount over the required amount, e.g. 3/5. When the
    /// player holds less, it shows the alert icon, tints the label (1, 0.70, 0.70) and swaps the
    /// background sprite. Holding exactly the required amount counts as enough.
    /// </summary>
    private void SetEnough(int arg_Index, int arg_Uid, int arg_Amount)
    {
        GameObject cell     = m_List.transform.GetChild(arg_Index).gameObject;
        string value        = string.Format("{0}/{1}", InventoryManager.GetResourceAmount(arg_Uid), arg_Amount);

        ObjectFinder.Seek(cell, "lbl_value").GetComponent<UILabel>().text = value;

        bool enough         = InventoryManager.GetResourceAmount(arg_Uid) >= arg_Amount ? true : false;
        ObjectFinder.Seek(cell, "img_alert").SetActive(!enough);
        ObjectFinder.Seek(cell, "lbl_value").GetComponent<UILabel>().color  = enough ? Color.white : new Color(255f / 255f, 179f / 255f, 179f / 255f);
        ObjectFinder.Seek(cell, "img_bg").GetComponent<UISprite>().spriteName = enough ? "rect_05_00" : "rect_05_04";
    }

}
