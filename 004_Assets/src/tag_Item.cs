/*
 * A component holding an item's ids, inventory slot, category and timeout flag.
 */
using UnityEngine;

public class tag_Item : MonoBehaviour {

    public int  m_uid;
    public int  m_setid;
    public int m_inventoryIndex;

    public bool m_Timeout = false;

    public Category m_Category;

    void start()
    {
        m_Timeout = false;
    }
}
