/*
 * Builds a house's level-reward timeline. Up to four unlock kinds (dress, master, costume, reward)
 * each get an unlock level from the database, and the nonzero ones are sorted into cells along a
 * gauge. Initialize does all lookups and layout and records which preview renderers it turned on.
 * Show hides the mandrake and house previews while the popup is open, and Onclick_Close puts them
 * back. m_NextLevel and m_NextDesc expose the upcoming unlock; they stay 0 and null when nothing
 * is left.
 */
using UnityEngine;
using System.Collections.Generic;

using VELROVIK;
using ShareLogic;


public class innerpopup_MandrakeLevelContents : MonoBehaviour
{
    public int m_NextLevel = 0;
    public string m_NextDesc;
    public Spine.Unity.SkeletonAnimation mandRenderer;
    public Spine.Unity.SkeletonAnimation houseRenderer;
    public UISprite avatarRenderer;

    public UISprite rewardRenderer;
        
    private bool m_MandRendererActive;    
    private bool m_HouseRendererActive;
    /// <summary>
    /// Unlock level of the entry before the upcoming one, or 0 when the upcoming one is first. The
    /// gauge scales progress between this level and m_NextLevel.
    /// </summary>
    private int m_BeforeLevel;

    private HouseInfo m_Info;
    /// <summary>
    /// First storage slot parsed from the house's reward_item1, shown by the REWARD cell.
    /// </summary>
    private VELROVIK.ShareDataFormat.UserStorageSlot m_Reward;

    public enum Type
    {
        DRESS,
        MASTER,
        REWARD,
        COSTUME

    }

    public innerpopup_MandrakeLevelContents()
    { 
    
    }

    public void Initialize(HouseInfo arg_Info)
    {
        m_NextLevel = 0;
        m_NextDesc = null;

        m_Info = arg_Info;

        Transform list = ObjectFinder.Seek(this.gameObject, "scrview", "view_Cells").transform;
        // Every cell starts hidden; SetCell activates only the cells that a nonzero level uses.
        foreach (Transform child in list)
        {
            child.gameObject.SetActive(false);
        }
        
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MandrakeLevelReward", string.Format("uid={0}", arg_Info.HouseId), false, "*");
        query.Step();
            int dressType = query.GetInteger("dress_level");
            int masterType = query.GetInteger("master_level");

        query.Release();

        query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", arg_Info.HouseId), false, "*");
        query.Step();
            int rewardType = query.GetInteger("level_reward1");
            string rewardItem = query.GetString("reward_item1");
            List<VELROVIK.ShareDataFormat.UserStorageSlot> astr_Item = InventoryManager.GetUserStorageSlotList(rewardItem);
            m_Reward = astr_Item[0];
        query.Release();

        query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("itemtype = 'reward' and house_id = {0}", arg_Info.HouseId), false, "*");
        query.Step();
            int costumeType = query.GetInteger("reward_level");
        query.Release();

       

        // Levels of 0 are left out of the list. IndexOf then returns -1 for those kinds and
        // SetCell skips them.
        int unLockIndex = -1;
        List<int> levels = new List<int>();
        if (dressType > 0) levels.Add(dressType); 
        if (masterType > 0) levels.Add(masterType); 
        if (costumeType > 0) levels.Add(costumeType);
        if (rewardType > 0) levels.Add(rewardType);

        levels.Sort();

        // Each kind whose state is 0 overwrites unLockIndex, m_NextLevel and m_NextDesc. With
        // several such kinds, the last one checked wins, in the order dress, master, costume,
        // reward.
        int dressState = GetState(levels, dressType, arg_Info.Level);
        string dressDesc = TextConvertor.Load(1021);
        if (dressState == 0)
        {
            unLockIndex = levels.IndexOf(dressType);
            m_NextLevel = dressType;
            m_NextDesc = dressDesc;
        }

        int masterState = GetState(levels, masterType, arg_Info.Level);
        string masterDesc = TextConvertor.Load(1024);
        if (masterState == 0)
        {
            unLockIndex = levels.IndexOf(masterType);
            m_NextLevel = masterType;
            m_NextDesc = masterDesc;
        }

        int costumeState = GetState(levels, costumeType, arg_Info.Level);
        string costumeDesc = TextConvertor.Load(1076);
        if (costumeState == 0)
        {
            unLockIndex = levels.IndexOf(costumeType);
            m_NextLevel = costumeType;
            m_NextDesc = costumeDesc;
        }
        
        int rewardState = GetState(levels, rewardType, arg_Info.Level);
        string rewardDesc = TextConvertor.Load(1064);
        if (rewardState == 0)
        {
            unLockIndex = levels.IndexOf(rewardType);
            m_NextLevel = rewardType;
            m_NextDesc = rewardDesc;
        }

        // Previews show only for the upcoming unlock; the mandrake renderer serves both dress and
        // costume.
        mandRenderer.gameObject.SetActive(dressState == 0 || costumeState == 0);
        avatarRenderer.gameObject.SetActive(costumeState == 0);
        houseRenderer.gameObject.SetActive(masterState == 0);
        rewardRenderer.gameObject.SetActive(rewardState == 0);
        
        SetCell(levels.IndexOf(dressType), dressType, dressState, dressDesc, Type.DRESS); 
        SetCell(levels.IndexOf(masterType), masterType, masterState, masterDesc, Type.MASTER);
        SetCell(levels.IndexOf(costumeType), costumeType, costumeState, costumeDesc, Type.COSTUME); 
        SetCell(levels.IndexOf(rewardType), rewardType, rewardState, rewardDesc, Type.REWARD); 

        GameObject gauge            = ObjectFinder.Seek(this.gameObject, "scrview", "view_Gauge");
        UISprite barMiddle          = ObjectFinder.Seek(gauge, "gauge_Middle").GetComponent<UISprite>();
        UISprite barFront           = ObjectFinder.Seek(gauge, "gauge_Front").GetComponent<UISprite>();
        UISprite barIndicator       = ObjectFinder.Seek(gauge, "indicator", "gauge_Indicator").GetComponent<UISprite>();

        // With no upcoming unlock, the gauge is drawn full and the indicator is parked at the end.
        if (unLockIndex == -1)
        {
            m_NextLevel = 0;

            barFront.gameObject.SetActive(true);
            barFront.width = 225;
            barMiddle.width = 225; // equal to front
            barIndicator.transform.localPosition = new Vector3(740, 0);
        }
        else
        {
            // Worked case: levels [3, 5, 8], house level 4, upcoming index 1. Before = 3, next =
            // 5, and front = 225 * 1 + 10 = 235, shown. The per-level step is 225 / 2 = 112 in
            // integer math, so middle = 235 + 112 * (4 - 3) + (int)(112 * rate). A rate of 0.5
            // gives 403 and puts the indicator at 385.
            m_BeforeLevel = unLockIndex == 0 ? 0 : levels[unLockIndex - 1];
            barFront.gameObject.SetActive(unLockIndex != 0);
            barFront.width = 225 * unLockIndex + 10;
            barMiddle.width = (unLockIndex == 0 ? 0 : barFront.width) + (225 / (m_NextLevel - m_BeforeLevel) * (m_Info.Level - m_BeforeLevel)) + (int)((225 / (m_NextLevel - m_BeforeLevel)) * GetProgressRate());
            barIndicator.transform.localPosition    = new Vector3(barMiddle.width - 18, 0);
        }
        
        // Captured after the state-based toggles so Onclick_Close can restore what Show hides;
        // Initialize therefore has to run before Show.
        m_MandRendererActive    = mandRenderer.gameObject.activeSelf;
        m_HouseRendererActive   = houseRenderer.gameObject.activeSelf;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        mandRenderer.gameObject.SetActive(false);
        houseRenderer.gameObject.SetActive(false);
    }

    public void Onclick_Close()
    {
        this.gameObject.SetActive(false);
        mandRenderer.gameObject.SetActive(m_MandRendererActive);
        houseRenderer.gameObject.SetActive(m_HouseRendererActive);
    }


    /// <summary>
    /// Places a kind in the cell at its sorted position and sets its level, state and text, then
    /// the kind-specific preview. An arg_Index of -1 means the kind has no level.
    /// </summary>
    private void SetCell(int arg_Index, int arg_Level, int arg_State, string arg_Desc, Type arg_Type)
    {
        if (arg_Index < 0) return;

        Transform list      = ObjectFinder.Seek(this.gameObject, "scrview", "view_Cells").transform;
        view_MandrakeCell cell  = list.GetChild(arg_Index).GetComponent<view_MandrakeCell>();
        cell.gameObject.SetActive(true);
        cell.SetLevel(arg_Level);
        cell.SetState(arg_State);
        cell.SetDescription(arg_Desc);

        switch (arg_Type)
        {
            case Type.DRESS:
                cell.SetMandrake(dbwrapper_House.GetMandrakeId(m_Info.HouseId), mandRenderer, arg_State);
                break;
            case Type.MASTER:
                cell.SetHouse(m_Info.HouseId, houseRenderer);
                break;
            case Type.REWARD:
                cell.SetDeco(m_Reward, rewardRenderer);
                break;
            case Type.COSTUME:
                cell.SetCostume(m_Info.HouseId, mandRenderer, arg_State);
                break;
        }

    }


    /// <summary>
    /// Returns -1 when the house has reached the level and 0 when it is the next unlock (first in
    /// the sorted list, or the previous entry already reached). Returns 1 for later ones. For
    /// levels [3, 5, 8] at house level 4: 3 gives -1, 5 gives 0, 8 gives 1.
    /// </summary>
    private int GetState(List<int> arg_Levels, int arg_Level, int arg_HouseLevel)
    { 
        if (arg_Level <= arg_HouseLevel)
        {   // 하우스 레벨이 컨텐츠 레벨보다 높다면.
            return -1;
        }
        else
        {
            int index = arg_Levels.FindIndex(delegate(int i) { return i == arg_Level; });
            if (index == 0)
            { 
                return 0;
            }

            if (arg_Levels[index - 1] <= arg_HouseLevel)
            { 
                return 0;
            }
        }

        return 1;
    }

    /// <summary>
    /// Fraction of desirability gathered toward the next house level, measured against
    /// required_desirability on the next level's row in the house's level group. When that row does
    /// not exist, the current level's row is used instead.
    /// </summary>
    private float GetProgressRate()
    {
        float required = 0;
        SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables", string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level ={1}", m_Info.HouseId, m_Info.Level + 1), false, "*");
        if (query.Step())
        {
            required = query.GetInteger("required_desirability");
            query.Release();
        }
        else
        {
            query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "HouseLevelTables", string.Format("house_level_group_id = (select house_level_group_id from houses where uid = {0}) and level ={1}", m_Info.HouseId, m_Info.Level), false, "*");
            query.Step();
            required = query.GetInteger("required_desirability");
            query.Release();
        }

        return m_Info.m_Desirability / required;
    }
}
