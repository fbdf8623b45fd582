/*
 * Shows one wandering-merchant quest. Initialize reads the quest row and fills the message, up to
 * four required-resource rows and the reward cell, then shrinks the window to the rows used. It
 * also works out whether every requirement is met. Onclick_Complete checks that flag before
 * handing the quest uid to the rootview_WanderingMerchant two levels up. Onclick_Close hides the
 * panel and calls OnClick_List on the rootview found under the UI object.
 */
using UnityEngine;

using VELROVIK;
using ShareLogic;


public class innerpopup_MerchantQuestDetail : MonoBehaviour
{
    AssetResourcePool   m_ResourcePool;     // 리소스 풀

    int                 m_Uid;
    /// <summary>
    /// True only when every shown resource row is met; it stays true for a quest with no rows.
    /// </summary>
    bool                m_Available = false;

    rootview_WanderingMerchant  m_Rootview;

    public innerpopup_MerchantQuestDetail()
    { 
    
    }

	public void Initialize(int arg_Uid)
    {
        m_Uid               = arg_Uid;

        m_ResourcePool      = Undisposables.m_ResourcePool;
        m_Rootview          = ObjectFinder.Seek(UnityEngine.GameObject.Find("UI"), "rootview_WanderingMerchant").GetComponent<rootview_WanderingMerchant>();;

        this.gameObject.SetActive(true);

        SQLiteQuery query   = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MerchantWandererQuestList", string.Format("uid={0}", m_Uid), false, "*");
        query.Step();
        ObjectFinder.Seek(this.gameObject, "Root", "Label").GetComponent<UILabel>().text = query.GetString("message");

        m_Available = true;
        // Rows Row_0 to Row_3 map to columns resource_1 to resource_4, and rows at or past
        // rescount are hidden. A met row gets a white count, a check mark and alternate frame and
        // count sprites. A short row gets a (1, 0.70, 0.70) tint.
        for (int i = 0; i < 4; ++i)
        {
            GameObject cell = ObjectFinder.Seek(this.gameObject, "Root", "view_List", "Row_" + (i));
            if (i < query.GetInteger("rescount"))
            {
                cell.SetActive(true);

                int uid         = query.GetInteger(string.Format("resource_{0}_uid", i + 1));
                int amount      = query.GetInteger(string.Format("resource_{0}_amount", i + 1));

                int currentCount= InventoryManager.GetResourceAmount(uid);
                string strCount = string.Format("{0}", amount);

                bool enough     = amount <= currentCount ? true : false;

                UISprite resource = ObjectFinder.Seek(cell, "spr_Resource").GetComponent<UISprite>();
                m_ResourcePool.SetSprite(resource, AssetResourcePool.AtlasType.RESOURCE, uid);

                ObjectFinder.Seek(cell, "lbl_Normal").GetComponent<UILabel>().text          = DBWrapper.GetResourceName(uid);
                ObjectFinder.Seek(cell, "lbl_Count").GetComponent<UILabel>().text           = string.Format("({0}/{1})", currentCount, amount);
                ObjectFinder.Seek(cell, "lbl_Count").GetComponent<UILabel>().color         = enough ? Color.white : new Color(255f / 255f, 179f / 255f, 179f / 255f);
                ObjectFinder.Seek(cell, "spr_Count_bg").GetComponent<UISprite>().spriteName = enough ? "rect_05_00" : "rect_05_04";
                ObjectFinder.Seek(cell, "frame_bg").GetComponent<UISprite>().spriteName     = enough ? "rect_03_01" : "rect_03_03";
                ObjectFinder.Seek(cell, "spr_Check").SetActive(enough);

                m_Available = m_Available && enough;
            }
            else
            {
                cell.SetActive(false);
            }
        }

        SetReward(query);
        SetPosition(query.GetInteger("rescount"));


        query.Release();
    }

    public void Onclick_Close()
    { 
        this.gameObject.SetActive(false);
        m_Rootview.OnClick_List();
    }

    public void Onclick_Complete()
    {
        // Completion goes through the component on the grandparent transform, not m_Rootview.
        // Without enough materials, only a toast message is shown.
        if (m_Available)
        {
            // 퀘스트 완료 시키기
            this.transform.parent.parent.GetComponent<rootview_WanderingMerchant>().OnClick_Complete(m_Uid);
        }
        else
        { 
            MessageBoxManager.ShowToastMessageBox("재료가 부족합니다.");
        }
    }

    /// <summary>
    /// Takes the first slot parsed from reward_item and shows its sprite by storage type and id,
    /// together with its count.
    /// </summary>
    private void SetReward(SQLiteQuery arg_Query)
    {
        VELROVIK.ShareDataFormat.UserStorageSlot reward = InventoryManager.GetUserStorageSlotList(arg_Query.GetString("reward_item"))[0];
        UISprite spriteImage    = ObjectFinder.Seek(this.gameObject, "Root", "view_Reward", "Cell_0", "spr_Resource").GetComponent<UISprite>();
        m_ResourcePool.SetSprite(spriteImage, reward.StorageType, reward.Id);
        ObjectFinder.Seek(this.gameObject, "Root", "view_Reward", "Cell_0", "lbl_Normal").GetComponent<UILabel>().text = reward.Count.ToString();
    }

    /// <summary>
    /// Receives rescount. Each row fewer than four removes 80 from the frame heights and shifts the
    /// reward, the button and the root. For 2 rows: targetHeight 160, frames 460/450/440, reward y
    /// -14, button y -124, root y -130.
    /// </summary>
    private void SetPosition(int arg_RewardCount)
    {
        
        GameObject window   = ObjectFinder.Seek(this.gameObject, "Root", "[window]");
        int targetHeight    = 80 * (4 - arg_RewardCount);

        ObjectFinder.Seek(window, "frame_Normal").GetComponent<UISprite>().height   = 620 - targetHeight;
        ObjectFinder.Seek(window, "frame_Normal_2").GetComponent<UISprite>().height = 610 - targetHeight;
        ObjectFinder.Seek(window, "frame_Normal_3").GetComponent<UISprite>().height = 600 - targetHeight;


        ObjectFinder.Seek(this.gameObject, "Root", "view_Reward").transform.localPosition      = new Vector2(400, -174 + targetHeight);
        ObjectFinder.Seek(this.gameObject, "Root", "btn_TextIcon").transform.localPosition     = new Vector2(400, -284 + targetHeight);


        ObjectFinder.Seek(this.gameObject, "Root").transform.localPosition                     = new Vector2(-400, (-targetHeight * 0.5f) - 50);
    }


}
