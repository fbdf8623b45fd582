/*
 * Evaluates quest completion conditions stored as strings of the form
 * Operator(FunctionName(Arg..),Value..) in a quest row's condition_complete_N columns. Check
 * splits off the operator and looks it up in the static table that Initialize fills. The matching
 * comparison method then calls GetLeftValue to read a live game value, such as level, coins, or
 * map and inventory counts, and compares it with the parsed numbers. Countable conditions are
 * routed instead to a plain >= check whose left value carries the quest and mandrake ids, and
 * RegistCountableCondition seeds those counters. GetConditionFormat_Slot_Single turns a condition
 * into storage slot records. Initialize must run before any check.
 */
using System.Collections.Generic;
using UnityEngine;

/*
*
*     퀘스트 완료 조건 검증
*     Dispatcher
*
*/

public class QuestConditionValidator
{
    //함수 선언
    private delegate bool Function(params string[] arg_Params);
    //함수리스트
    private static Dictionary<string, Function> m_dic_FunctionList = new Dictionary<string, Function>();

    //초기화
    public static void Initialize()
    {
        // Clearing first lets Initialize run more than once, since Add throws on a key that is
        // already present.
        m_dic_FunctionList.Clear();

        // The keys are the operator names written at the start of a condition string; Check
        // indexes this table by that name, so an operator missing here throws
        // KeyNotFoundException.
        m_dic_FunctionList.Add("Equal", Equal);
        m_dic_FunctionList.Add("LessThan", LessThan);
        m_dic_FunctionList.Add("GreaterThan", GreaterThan);
        m_dic_FunctionList.Add("LessEqualThan", LessEqualThan);
        m_dic_FunctionList.Add("GreaterEqualThan", GreaterEqualThan);
        m_dic_FunctionList.Add("Range", Range);
       
    }

    /* =====================================================================
     *		FUNCTION NAME:   CheckQuestCondition
     *		FUNCTION DESC:  퀘스트의 조건을 체크함
     * =====================================================================
     * 	@Parameter 1		:	SQLQuery ( 퀘스트 쿼리 )
     * 	@Parameter 2		:	int ( 조건 index 0~4 )
     */
    public static bool CheckQuestCondition(SQLiteQuery arg_Query, int arg_Index)
    {
        // Stays false when the condition column is NULL, so an unused condition slot reports as
        // not met.
        bool check = false;
        // The column suffix is one-based while the index is zero-based, so index 0 reads
        // condition_complete_1.
        string conditionFieldString = string.Format("condition_complete_{0}", arg_Index + 1);

        if(!arg_Query.IsNULL(conditionFieldString))
        {
            string conditionString = arg_Query.GetString(conditionFieldString);   // Operator(FunctionName(Arg,Arg,Arg..), Value)
            // Splitting on '(' yields the inner function name as the second piece; for
            // GreaterEqualThan(SpecificMandTreasure(7),3) the pieces are GreaterEqualThan,
            // SpecificMandTreasure and 7),3), so this holds SpecificMandTreasure.
            string seekedFunctionString = conditionString.Split('(')[1];

            if (DBHelper.QUEST.IsCountableCondition(seekedFunctionString))
            {
                // Countable conditions are judged as left >= right whatever operator the string
                // names, using the ids read from the query row.
                check = CheckCountableConditionValid(arg_Query, arg_Index);
            }
            else
            {
                // Non-countable conditions go through the operator table, and their left value is
                // read without quest or mandrake ids.
                check = Check(conditionString);
            }
        }

        return check;
    }

    /// <summary>
    /// Evaluates a condition from any named column, with no countable branch, so every condition
    /// read here goes through the operator table.
    /// </summary>
    public static bool CheckQuestCondition(SQLiteQuery arg_Query, string arg_FieldName)
    {
        bool check = false;
        string conditionFieldString = arg_FieldName;

        if (!arg_Query.IsNULL(conditionFieldString))
        {
            string conditionString = arg_Query.GetString(conditionFieldString);   // Operator(FunctionName(Arg,Arg,Arg..), Value)

            check = Check(conditionString);
        }

        return check;
    }

    /// <summary>
    /// Loads the quest's row and, for each mandrake treasure condition among the four condition
    /// columns, hands MandrakeManager the quest's stored progress for that slot.
    /// </summary>
    public static void RegistCountableCondition(Quest arg_Quest)
    {
        SQLiteQuery query = DBWrapper.GetQuestInfo(arg_Quest.m_uid);
        // Moves the query to its first row before any column is read.
        query.Step();

        for (int i = 0; i < 4; ++i)
        {
            string conditionFieldString = string.Format("condition_complete_{0}", i + 1);

            if (!query.IsNULL(conditionFieldString))
            {
                string conditionString = query.GetString(conditionFieldString);   // Operator(FunctionName(Arg,Arg,Arg..), Value)
                // Strips the operator name and the final ')'; for
                // GreaterEqualThan(SpecificMandTreasure(7),3) this gives
                // SpecificMandTreasure(7),3.
                string argumentString = conditionString.Substring(conditionString.IndexOf('(') + 1, conditionString.Length - conditionString.IndexOf('(') - 2);
                string[] argumentList = argumentString.Split(',');
                string functionString = argumentList[0].Split('(')[0];
                // Takes what lies between the inner parentheses, so SpecificMandTreasure(7) yields
                // 7, the treasure id.
                string argumentString2 = argumentList[0].Substring(argumentList[0].IndexOf('(') + 1, argumentList[0].Length - argumentList[0].IndexOf('(') - 2);
                string[] argumentList2 = argumentString2.Split(',');

                switch (functionString)
                {
                    case "SpecificMandTreasure":
                        // m_Conditionstate[i] is the saved progress of condition slot i, so the
                        // counter resumes from it.
                        MandrakeManager.SetTreasureCount(arg_Quest.m_uid, arg_Quest.m_uid_Mandrake, int.Parse(argumentList2[0]), arg_Quest.m_Conditionstate[i]);
                        break;
                    case "SpecificMandAnyTreasure":
                        // Treasure id 0 is what the Any variant uses, matching the 0 that
                        // GetLeftValue passes for SpecificMandAnyTreasure.
                        MandrakeManager.SetTreasureCount(arg_Quest.m_uid, arg_Quest.m_uid_Mandrake, 0, arg_Quest.m_Conditionstate[i]);
                        break;
                }
            }
        }

        // The query is released after the loop, once all condition columns have been read.
        query.Release();
    }

    /// <summary>
    /// Computes the current value of a condition's inner function, with the quest uid and mandrake
    /// uid from the same row so that treasure counters resolve to this quest.
    /// </summary>
    public static int GetLeftValue(SQLiteQuery arg_Query, int arg_Index)
    {
        int uid = arg_Query.GetInteger("uid");

        int uid_mand = arg_Query.GetInteger("uid_mandrake");

        string conditionFieldString = string.Format("condition_complete_{0}", arg_Index + 1);
        string conditionString = arg_Query.GetString(conditionFieldString);   // Operator(FunctionName(Arg,Arg,Arg..), Value)
        string argumentString = conditionString.Substring(conditionString.IndexOf('(') + 1, conditionString.Length - conditionString.IndexOf('(') - 2);
        string[] argumentList = argumentString.Split(',');
        // The (int) cast unboxes the object; an unrecognised function name leaves the result null
        // and this cast then throws.
        return (int)GetLeftValue(argumentList[0], uid, uid_mand);
    }

    /// <summary>
    /// Returns the number after the inner function; for GreaterEqualThan(Lv(),5) the split gives
    /// Lv() and 5, so 5.
    /// </summary>
    public static int GetRightValue(SQLiteQuery arg_Query, int arg_Index)
    {
        string conditionFieldString = string.Format("condition_complete_{0}", arg_Index + 1);
        string conditionString = arg_Query.GetString(conditionFieldString);   // Operator(FunctionName(Arg,Arg,Arg..), Value)
        string argumentString = conditionString.Substring(conditionString.IndexOf('(') + 1, conditionString.Length - conditionString.IndexOf('(') - 2);
        string[] argumentList = argumentString.Split(',');
        return int.Parse(argumentList[1]);
    }

    /* =====================================================================
     *		FUNCTION NAME:   GetLeftValue
     *		FUNCTION DESC:  퀘스트의 인자를 받아서 계산해줌.
     * =====================================================================
     * 	@Parameter 1		:	string ( 조건 문자열 )
     */
    private static object GetLeftValue(string arg_ArgumentName, int arg_QuestId = 0, int arg_MandId = 0)
    {
        // Requires a scene object named Map with a Map component; the lookup runs on every call,
        // even for cases that do not use the map.
        Map map = GameObject.Find("Map").GetComponent<Map>();
        string function = arg_ArgumentName.Split('(')[0];
        // Extracts the inner arguments; for Resource(3) the length is 11 and the last '(' is at 8,
        // so Substring(9, 1) gives 3, and Lv() gives an empty string.
        string argument = arg_ArgumentName.Substring(arg_ArgumentName.IndexOf('(') + 1, arg_ArgumentName.Length - arg_ArgumentName.LastIndexOf('(') - 2);
        string[] argumentList = argument.Split(',');

        object val = null;

        switch (function)
        {
            case "HouseLevelOnMap":
                int tmpUid = int.Parse(argumentList[0]);
                House house = HouseManager.GetHouseInfo(tmpUid);

                // A missing house or one still growing counts as level 0, so it never satisfies a
                // level requirement.
                if (house == null || house.m_CurrentState == HouseState.GROWING_UP)
                {
                    val = 0;
                }
                else
                {
                    val = house.m_Info.Level;
                }

                break;
            case "Lv":                       
                val = (int)UserInfoManager.prop_Level;
                break;
            case "Resource":
                val = (int)InventoryManager.GetResourceAmount(int.Parse(argumentList[0]));
                break;
            case "Coin":
                val = (int)UserInfoManager.prop_Coin;
                break;
            case "DecoOnMapCount":
                val = (int)map.GetObjectCountOnMap(ItemCategory.DECO, 0);
                break;
            case "SpecificDecoOnMapCount":
                val = (int)map.GetObjectCountOnMap(ItemCategory.DECO, int.Parse(argumentList[0]));
                break;
            case "TileOnMapCount":
                val = (int)map.GetObjectCountOnMap(ItemCategory.TILE, 0);
                break;
            case "SpecificTileSetOnMapCount":
            val = (int)map.GetObjectCountOnMap(ItemCategory.TILESET, int.Parse(argumentList[0]));
                break;
            case "SpecificMandTreasure":
                // Only calls arriving through the public GetLeftValue carry real quest and
                // mandrake ids; the comparison methods pass the default 0 for both.
                val = MandrakeManager.GetTreasureCount(arg_QuestId, arg_MandId,int.Parse(argumentList[0]));
                break;
            case "SpecificMandAnyTreasure":
                val = MandrakeManager.GetTreasureCount(arg_QuestId, arg_MandId, 0);
                break;
            case "SpecificEcoPoint":
                val = EcoPointManager.GetEcoPointByUid(int.Parse(argumentList[0])).m_Amount;
                break;
            case "SpecificHouseHave":
                // Owned count is placed-on-map plus stored-in-inventory for that item id.
                val = (int)(map.GetObjectCountOnMap(ItemCategory.HOUSE, int.Parse(argumentList[0])) + InventoryManager.GetObjectInventoryAmount(ItemCategory.HOUSE, int.Parse(argumentList[0])));
                break;
            case "SpecificFactoryHave":
                val = (int)(map.GetObjectCountOnMap(ItemCategory.FACTORY, int.Parse(argumentList[0])) + InventoryManager.GetObjectInventoryAmount(ItemCategory.FACTORY, int.Parse(argumentList[0])));
                break;
            case "EcoPoint":
                val = (int)EcoPointManager.GetTotalEcoPointSum();
                break;
            case "TownHallLv":
                val = (int)TownHallManager.prop_Level;
                break;
            case "HouseOnMapCount":
                val = (int)map.GetObjectCountOnMap(ItemCategory.HOUSE, 0);
                break;
            case "HouseHaveCount":
                val = (int)(map.GetObjectCountOnMap(ItemCategory.HOUSE, 0) + InventoryManager.GetObjectInventoryAmount(ItemCategory.HOUSE, 0));
                break;
            case "FactoryHaveCount":
                val = (int)(map.GetObjectCountOnMap(ItemCategory.FACTORY, 0) + InventoryManager.GetObjectInventoryAmount(ItemCategory.FACTORY, 0));
                break;
            case "SpecificBasicFactoryLv":
                GameObject basicFacCategory = GameObject.Find("BasicFactories");
                // Locates the child named BasicFactory_ followed by the id under the
                // BasicFactories object.
                GameObject factoryObj = ObjectFinder.Seek(basicFacCategory, new string[] { "BasicFactory_" + argumentList[0] });
                BasicFactory bf = factoryObj.GetComponent<BasicFactory>();
                val = bf.m_BasicFactory.Level;
                break;
            case "MerchantWandererHouseLv":
                GameObject buildingCatagory = GameObject.Find("Buildings");
                GameObject wm = ObjectFinder.Seek(buildingCatagory, new string[] { "WanderingMerchant" });
                val = wm.GetComponent<WanderingMerchant>().prop_Level;
                break;
            case "SuddenTalk":
                // The flag is turned into 1 or 0 so the numeric operators can compare it.
                val = MandTalkManager.GetSuddenEventOpened(int.Parse(argumentList[0])) ? 1 : 0;
                break;
        }

        return val;
    }

    /// <summary>
    /// Converts a full condition string into a group of storage slots that describe which owned
    /// objects fulfil it, each slot with an id, a count, a storage type and a slot key.
    /// </summary>
    public static VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> GetConditionFormat_Slot_Single(string arg_ConditionString)
    {
        VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot> retVal = new VELROVIK.ShareDataFormat.UserStorageSlotGroup<VELROVIK.ShareDataFormat.UserStorageSlot>();
        string conditionString = arg_ConditionString;
        string op = conditionString.Split('(')[0];
        string argument = conditionString.Substring(conditionString.IndexOf('(') + 1, conditionString.Length - conditionString.IndexOf('(') - 2);
        string[] argumentList = argument.Split(',');
        string arg_functionstring = argumentList[0].Split('(')[0];
        // The compare value is the number after the inner function, for example 3 in
        // DecoOnMapCount(),3.
        string arg_compareValueString = argumentList[1];

        // From here on argumentList holds the inner function's own arguments rather than the outer
        // pair.
        argument = argumentList[0].Substring(argumentList[0].IndexOf('(') + 1, argumentList[0].Length - argumentList[0].LastIndexOf('(') - 2);
        argumentList = argument.Split(',');   //OperFunction's Arguments.
        DebugHelper.Log("[Veltalor] Operator ={0}, FunctionName = {1}, Argument = {2}, CompareValue = {3}", op, arg_functionstring, argumentList[0], arg_compareValueString != null ? arg_compareValueString : "null");

        Map map = GameObject.Find("Map").GetComponent<Map>();

        switch (arg_functionstring)
        {
            case "HouseLevelOnMap":
                VELROVIK.ShareDataFormat.UserStorageSlot tmp_info8 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                tmp_info8.Id = int.Parse(argumentList[0]);
                tmp_info8.Count = 1;

                // A single-object slot points at a copy on the map when one is placed there,
                // otherwise at the inventory copy.
                if (map.GetObjectCountOnMap(ItemCategory.HOUSE, int.Parse(argumentList[0])) > 0)
                {
                    tmp_info8.StorageType = VELROVIK.StorageTypes.HERE_MAP;
                    // Only the first map slot key is used even when several copies are placed.
                    tmp_info8.StorageSlotKey = map.GetObjectMapStorageSlotKey(ItemCategory.HOUSE, int.Parse(argumentList[0]))[0];
                }
                else
                {
                    tmp_info8.StorageType = VELROVIK.StorageTypes.HERE_INVENTORY;
                    tmp_info8.StorageSlotKey = InventoryManager.GetObjectStorageSlotKey(ItemCategory.HOUSE, int.Parse(argumentList[0]));
                }

                retVal.UserStorageSlots.Add(tmp_info8);

                break;
            case "SpecificHouseHave":                
                VELROVIK.ShareDataFormat.UserStorageSlot tmp_info = new VELROVIK.ShareDataFormat.UserStorageSlot();
                tmp_info.Id = int.Parse(argumentList[0]);
                tmp_info.Count = 1;

                if (map.GetObjectCountOnMap(ItemCategory.HOUSE, int.Parse(argumentList[0])) > 0)
                {
                    tmp_info.StorageType = VELROVIK.StorageTypes.HERE_MAP;
                    tmp_info.StorageSlotKey = map.GetObjectMapStorageSlotKey(ItemCategory.HOUSE, int.Parse(argumentList[0]))[0];
                }
                else
                {
                    tmp_info.StorageType = VELROVIK.StorageTypes.HERE_INVENTORY;                   
                    tmp_info.StorageSlotKey = InventoryManager.GetObjectStorageSlotKey(ItemCategory.HOUSE, int.Parse(argumentList[0]));
                }

                retVal.UserStorageSlots.Add(tmp_info);

                break;
            case "SpecificFactoryHave":
                VELROVIK.ShareDataFormat.UserStorageSlot tmp_info2 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                tmp_info2.Id = int.Parse(argumentList[0]);
                tmp_info2.Count = 1;

                if (map.GetObjectCountOnMap(ItemCategory.FACTORY, int.Parse(argumentList[0])) > 0)
                {
                    tmp_info2.StorageType = VELROVIK.StorageTypes.HERE_MAP_SJV_SET;
                    tmp_info2.StorageSlotKey = map.GetObjectMapStorageSlotKey(ItemCategory.FACTORY, int.Parse(argumentList[0]))[0];
                }
                else
                {
                    tmp_info2.StorageType = VELROVIK.StorageTypes.HERE_INVENTORY_SJV_SET;
                    tmp_info2.StorageSlotKey = InventoryManager.GetObjectStorageSlotKey(ItemCategory.FACTORY, int.Parse(argumentList[0]));
                }

                retVal.UserStorageSlots.Add(tmp_info2);
                break;
            case "Resource":
                VELROVIK.ShareDataFormat.UserStorageSlot tmp_info3 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                tmp_info3.Id = int.Parse(argumentList[0]);
                // Unlike the object cases, the slot count here is the whole current resource
                // amount rather than 1.
                tmp_info3.Count = InventoryManager.GetResourceAmount(int.Parse(argumentList[0]));
                tmp_info3.StorageType = VELROVIK.StorageTypes.HERE_INVENTORY_SJV_RES;
                tmp_info3.StorageSlotKey = InventoryManager.GetStorageSlotKey(int.Parse(argumentList[0]));
                retVal.UserStorageSlots.Add(tmp_info3);
                break;
            case "DecoOnMapCount":
                List<int> storageSlotKeyList = map.GetObjectMapStorageSlotKey(ItemCategory.DECO);

                // Exactly compare-value slots are produced; with a compare value of 3 and two
                // decos on the map the keys are the two map keys followed by -1.
                for (int i = 0; i < int.Parse(arg_compareValueString); i++)
                {
                    VELROVIK.ShareDataFormat.UserStorageSlot tmp_info4 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                    // An empty argument, as in DecoOnMapCount(), gives id 0.
                    tmp_info4.Id = string.IsNullOrEmpty(argumentList[0]) ? 0 : int.Parse(argumentList[0]);
                    tmp_info4.Count = 1;
                    tmp_info4.StorageType = VELROVIK.StorageTypes.HERE_MAP_SJV_CATEGORY;
                    tmp_info4.StorageSlotKey = storageSlotKeyList.Count > i ? storageSlotKeyList[i] : -1;
                    retVal.UserStorageSlots.Add(tmp_info4);
                }

                break;
            case "SpecificDecoOnMapCount":
                List<int> Specific_DecoOnMapCountlist = map.GetObjectMapStorageSlotKey(ItemCategory.DECO, int.Parse(argumentList[0]));

                for (int i = 0; i < int.Parse(arg_compareValueString); i++)
                {
                    VELROVIK.ShareDataFormat.UserStorageSlot tmp_info5 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                    tmp_info5.Id = int.Parse(argumentList[0]);
                    tmp_info5.Count = 1;
                    tmp_info5.StorageType = VELROVIK.StorageTypes.HERE_MAP_SJV_CATEGORY;
                    tmp_info5.StorageSlotKey = Specific_DecoOnMapCountlist.Count > i ? Specific_DecoOnMapCountlist[i] : -1;
                    retVal.UserStorageSlots.Add(tmp_info5);
                }

                break;
            case "TileOnMapCount":
                List<int> storage_TileOnMapCount_SlotKeyList = map.GetObjectMapStorageSlotKey(ItemCategory.TILE);

                for (int i = 0; i < int.Parse(arg_compareValueString); i++)
                {
                    VELROVIK.ShareDataFormat.UserStorageSlot tmp_info6 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                    tmp_info6.Id = string.IsNullOrEmpty(argumentList[0]) ? 0 : int.Parse(argumentList[0]);
                    tmp_info6.Count = 1;
                    tmp_info6.StorageType = VELROVIK.StorageTypes.HERE_MAP_SJV_TILE;
                    tmp_info6.StorageSlotKey = storage_TileOnMapCount_SlotKeyList.Count > i ? storage_TileOnMapCount_SlotKeyList[i] : -1;
                    retVal.UserStorageSlots.Add(tmp_info6);
                }
                break;
            case "SpecificTileSetOnMapCount":
                List<int> storage_SpecificTileSetOnMapCountList = map.GetObjectMapStorageSlotKey(ItemCategory.TILESET, int.Parse(argumentList[0]));

                for (int i = 0; i < int.Parse(arg_compareValueString); i++)
                {
                    VELROVIK.ShareDataFormat.UserStorageSlot tmp_info7 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                    tmp_info7.Id = int.Parse(argumentList[0]);
                    tmp_info7.Count = 1;
                    tmp_info7.StorageType = VELROVIK.StorageTypes.HERE_MAP_SJV_TILE;
                    tmp_info7.StorageSlotKey = storage_SpecificTileSetOnMapCountList.Count > i ? storage_SpecificTileSetOnMapCountList[i] : -1;
                    retVal.UserStorageSlots.Add(tmp_info7);
                }
                break;
            case "HouseOnMapCount":
                List<int> storage_houseOnMapCountSlotList = map.GetObjectMapStorageSlotKey(ItemCategory.HOUSE);

                for (int i = 0; i < int.Parse(arg_compareValueString); i++)
                {
                    VELROVIK.ShareDataFormat.UserStorageSlot tmp_info9 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                    tmp_info9.Id = string.IsNullOrEmpty(argumentList[0]) ? 0 : int.Parse(argumentList[0]);
                    tmp_info9.Count = 1;
                    tmp_info9.StorageType = VELROVIK.StorageTypes.HERE_MAP;
                    tmp_info9.StorageSlotKey = storage_houseOnMapCountSlotList.Count > i ? storage_houseOnMapCountSlotList[i] : -1;
                    retVal.UserStorageSlots.Add(tmp_info9);
                }

                break;
            case "HouseHaveCount":
                List<int> storage_houseHaveCountSlotList = map.GetObjectMapStorageSlotKey(ItemCategory.HOUSE);
                List<int> storage_houseHaveCountSlotList2 = InventoryManager.GetObjectStorageSlotKeyList(ItemCategory.HOUSE);

                // Map copies are taken first and inventory copies afterwards, stopping once the
                // group holds compare-value slots; when fewer are owned the group is shorter and
                // is not padded with -1.
                for (int i = 0; i < storage_houseHaveCountSlotList.Count; i++)
                {
                    if(retVal.UserStorageSlots.Count >= int.Parse(arg_compareValueString))
                    {
                        break;
                    }
                    VELROVIK.ShareDataFormat.UserStorageSlot tmp_info10 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                    tmp_info10.Id = string.IsNullOrEmpty(argumentList[0]) ? 0 : int.Parse(argumentList[0]);
                    tmp_info10.Count = 1;
                    tmp_info10.StorageType = VELROVIK.StorageTypes.HERE_MAP;
                    tmp_info10.StorageSlotKey = storage_houseHaveCountSlotList[i];
                    retVal.UserStorageSlots.Add(tmp_info10);
                }

                for (int i = 0; i < storage_houseHaveCountSlotList2.Count; i++)
                {
                    if (retVal.UserStorageSlots.Count >= int.Parse(arg_compareValueString))
                    {
                        break;
                    }
                    VELROVIK.ShareDataFormat.UserStorageSlot tmp_info11 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                    tmp_info11.Id = string.IsNullOrEmpty(argumentList[0]) ? 0 : int.Parse(argumentList[0]);
                    tmp_info11.Count = 1;
                    tmp_info11.StorageType = VELROVIK.StorageTypes.HERE_INVENTORY;
                    tmp_info11.StorageSlotKey = storage_houseHaveCountSlotList2[i];
                    retVal.UserStorageSlots.Add(tmp_info11);
                }
                break;
            case "FactoryHaveCount":
                List<int> storage_FactoryHaveCountSlotList = map.GetObjectMapStorageSlotKey(ItemCategory.FACTORY);
                List<int> storage_FactoryHaveCountSlotList2 = InventoryManager.GetObjectStorageSlotKeyList(ItemCategory.FACTORY);

                for (int i = 0; i < storage_FactoryHaveCountSlotList.Count; i++)
                {
                    if (retVal.UserStorageSlots.Count >= int.Parse(arg_compareValueString))
                    {
                        break;
                    }
                    VELROVIK.ShareDataFormat.UserStorageSlot tmp_info12 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                    tmp_info12.Id = string.IsNullOrEmpty(argumentList[0]) ? 0 : int.Parse(argumentList[0]);
                    tmp_info12.Count = 1;
                    tmp_info12.StorageType = VELROVIK.StorageTypes.HERE_MAP_SJV_SET;
                    tmp_info12.StorageSlotKey = storage_FactoryHaveCountSlotList[i];
                    retVal.UserStorageSlots.Add(tmp_info12);
                }

                for (int i = 0; i < storage_FactoryHaveCountSlotList2.Count; i++)
                {
                    if (retVal.UserStorageSlots.Count >= int.Parse(arg_compareValueString))
                    {
                        break;
                    }
                    VELROVIK.ShareDataFormat.UserStorageSlot tmp_info13 = new VELROVIK.ShareDataFormat.UserStorageSlot();
                    tmp_info13.Id = string.IsNullOrEmpty(argumentList[0]) ? 0 : int.Parse(argumentList[0]);
                    tmp_info13.Count = 1;
                    tmp_info13.StorageType = VELROVIK.StorageTypes.HERE_INVENTORY_SJV_SET;
                    tmp_info13.StorageSlotKey = storage_FactoryHaveCountSlotList2[i];
                    retVal.UserStorageSlots.Add(tmp_info13);
                }
                break;
        }

        return retVal;
    }

    /// <summary>
    /// For GreaterEqualThan(Lv(),5) the argument list becomes Lv() and 5, and the GreaterEqualThan
    /// entry receives both.
    /// </summary>
    private static bool Check(string arg_Condition)
    {
        string op = arg_Condition.Split('(')[0];
        string argument = arg_Condition.Substring(arg_Condition.IndexOf('(') + 1, arg_Condition.Length - arg_Condition.IndexOf('(') - 2);
        string[] argumentList = argument.Split(',');

        // The whole array is passed as the params argument, so each operator reads the inner
        // function at index 0 and its bounds from index 1 onward.
        bool result = m_dic_FunctionList[op](argumentList);

        return result;
    }

    private static bool CheckCountableConditionValid(SQLiteQuery arg_Query, int arg_Index)
    {
        // The >= test is fixed here, so a countable condition is met once the counter reaches the
        // required number.
        return GetLeftValue(arg_Query, arg_Index) >= GetRightValue(arg_Query, arg_Index);
    }

    /* =====================================================================
     *		FUNCTION NAME:   두번째 파라미터 같을때
     * =====================================================================
     */
    private static bool Equal(params string[] arg_Params)
    {
        // No ids are passed, so treasure-counter functions evaluated here use quest and mandrake
        // id 0.
        int leftValue = (int)GetLeftValue(arg_Params[0]);

        if (leftValue == int.Parse(arg_Params[1]))
        {
            return true;
        }

        return false;
    }

    /* =====================================================================
     *		FUNCTION NAME:   두번째 파라미터보다 작을때
     * =====================================================================
     */
    private static bool LessThan(params string[] arg_Params)
    {
        int leftValue = (int)GetLeftValue(arg_Params[0]);

        if (leftValue < int.Parse(arg_Params[1]))
        {
            return true;
        }

        return false;
    }

    /* =====================================================================
     *		FUNCTION NAME:   두번째 파라미터보다 클때
     * =====================================================================
     */
    private static bool GreaterThan(params string[] arg_Params)
    {
        int leftValue = (int)GetLeftValue(arg_Params[0]);

        if (leftValue > int.Parse(arg_Params[1]))
        {
            return true;
        }

        return false;
    }

    /* =====================================================================
     *		FUNCTION NAME:   두번째 파라미터보다 작거나 같을때
     * =====================================================================
     */
    private static bool LessEqualThan(params string[] arg_Params)
    {
        int leftValue = (int)GetLeftValue(arg_Params[0]);

        if (leftValue <= int.Parse(arg_Params[1]))
        {
            return true;
        }

        return false;
    }

    /* =====================================================================
     *		FUNCTION NAME:    두번째 파라미터보다 크거나 같을때
     * =====================================================================
     */
    private static bool GreaterEqualThan(params string[] arg_Params)
    {
        int leftValue = (int)GetLeftValue(arg_Params[0]);

        if (leftValue >= int.Parse(arg_Params[1]))
        {
            return true;
        }

        return false;
    }

    /* =====================================================================
     *		FUNCTION NAME:   두 파라미터 사이일때
     * =====================================================================
     */
    private static bool Range(params string[] arg_Params)
    {
       
        // Range(Lv(),5,10) holds for levels 5 through 9, since the lower bound is inclusive and
        // the upper bound is exclusive.
        int leftValue = (int)GetLeftValue(arg_Params[0]);

        if (leftValue >= int.Parse(arg_Params[1]) && leftValue < int.Parse(arg_Params[2]))
        {
            return true;
        }

        return false;
    }    
}
