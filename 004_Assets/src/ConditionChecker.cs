/*
 * Evaluates and describes quest conditions that are written as short text. Comparison conditions
 * such as "HOUSE3>=2" are first uppercased. SetInstruction then splits each one into a keyword, an
 * optional numeric suffix, an operator and a right operand, and stores them in the shared static
 * m_CurrentInstruction. IsItTrue compares that instruction against a live value from
 * UserInfoManager or InventoryManager. Function-style conditions such as "Quest(Resource(12),30)"
 * are instead cut at parentheses and commas to fill database description templates, report
 * progress or fetch a current value. The string-array and query overloads fan out to the
 * single-condition methods for three conditions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ConditionChecker
{
    /// <summary>
    /// One parsed comparison condition; for "HOUSE3&gt;=2" it holds left "HOUSE", type 3, operator
    /// "&gt;=" and right "2".
    /// </summary>
    private struct Instruction
    {
        public string m_argLeft;
        /// <summary>
        /// Numeric suffix cut off the keyword, or 0 when the keyword has none.
        /// </summary>
        public int    m_argType;
        public string m_Op;
        public string m_argRight;
    }

    /// <summary>
    /// Holds only the most recently parsed condition. Check and GetDescription(string) each
    /// overwrite it through SetInstruction and then read it back, so IsItTrue and the description
    /// switches must run after SetInstruction within the same call.
    /// </summary>
    private static Instruction m_CurrentInstruction;
    /// <summary>
    /// Maps each keyword to its case in Check's switch. The keyword list in SetInstruction must
    /// hold the same names so that a numeric suffix can be split off. A keyword missing here makes
    /// Check return false.
    /// </summary>
    private static Dictionary<string, int> m_ConditionLeftValueMap = new Dictionary<string, int>
    {
        {"LV", 0},{"COIN", 1},
        {"CASH", 2},{"HOUSE", 3},
        {"FACTORY", 4},{"DECO", 5},
        {"TILE", 6},{"MAND", 7}
    };

    public ConditionChecker()
    {

    }

    /// <summary>
    /// Needs at least three entries and evaluates them in order, stopping at the first false. Each
    /// entry must be a full comparison, because SetInstruction indexes both sides of its split, and
    /// a null entry throws from ToUpper.
    /// </summary>
    public static bool Check(string[] arg_Strings)
    {
        if( Check(arg_Strings[0]) == false )
            return false;

        if( Check(arg_Strings[1]) == false )
            return false;

        if( Check(arg_Strings[2]) == false )
            return false;

        return true;
    }

    /// <summary>
    /// Same as the array overload, but reads columns condition1 to condition3 from the query, such
    /// as the row returned by DBWrapper.GetRequiredQuestConditions.
    /// </summary>
    public static bool Check(SQLiteQuery arg_Query)
    {
        if( Check(arg_Query.GetString("condition1")) == false )
            return false;

        if( Check(arg_Query.GetString("condition2")) == false )
            return false;

        if( Check(arg_Query.GetString("condition3")) == false )
            return false;

        return true;
    }

    public static bool Check(string arg_Condition)
    {
        // Uppercasing lets "lv>=5" match the uppercase keys of m_ConditionLeftValueMap and the
        // keywords SetInstruction splits on.
        arg_Condition = arg_Condition.ToUpper();
        SetInstruction(arg_Condition);
        string t_LeftValue;
        int type = 0;

        // Unknown keywords fail the condition rather than throw.
        if( m_ConditionLeftValueMap.TryGetValue(m_CurrentInstruction.m_argLeft, out type) == false )
            return false;

        // Each case turns the current value into a string, because IsItTrue compares "=" and "!"
        // as text and parses the other operators back to int.
        switch( type )
        {
            case 0: // LV 
                {
                    t_LeftValue = UserInfoManager.prop_Level.ToString();
                    return IsItTrue(t_LeftValue);

                }

            case 1: // Coin
                {
                    t_LeftValue = UserInfoManager.m_Coin.ToString();
                    return IsItTrue(t_LeftValue);
                }

            case 2: // Cash
                {
                    t_LeftValue = UserInfoManager.m_Cash.ToString();
                    return IsItTrue(t_LeftValue);
                }

            case 3: // HOUSE
                {
                    // A zero or negative suffix is passed as 0, so a bare "HOUSE>=2" queries the
                    // category with 0 instead of an object uid such as the 3 in "HOUSE3>=2".
                    if (m_CurrentInstruction.m_argType > 0)
                    {
                        return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.HOUSE, m_CurrentInstruction.m_argType).ToString());
                    }
                    else
                    {
                        return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.HOUSE, 0).ToString());
                    }
                }

            case 4: // FACTORY
                {
                    if (m_CurrentInstruction.m_argType > 0)
                    {
                        return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.FACTORY, m_CurrentInstruction.m_argType).ToString());
                    }
                    else
                    {
                        return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.FACTORY, 0).ToString());
                    }
                }

            case 5: // DECO
                {
                    if ( m_CurrentInstruction.m_argType > 0)
                    {
                        return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.DECO, m_CurrentInstruction.m_argType).ToString());
                    }
                    else
                    {
                        return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.DECO, 0).ToString());
                    }
                }

            case 6: // TILESET
                {
                    if ( m_CurrentInstruction.m_argType > 0)
                    {
                        return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.TILE, m_CurrentInstruction.m_argType).ToString());
                    }
                    else
                    {
                        return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.TILE, 0).ToString());
                    }
                }

            case 7: // MANDRAKE
                {
                    // MAND reads the HOUSE category with the suffix as parsed, including 0 when
                    // there is none, without the greater-than-zero branch of the cases above.
                    return IsItTrue(InventoryManager.GetObjectAmount(ItemCategory.HOUSE, m_CurrentInstruction.m_argType).ToString());
                }
        }

        // Reached only for a map value with no case here. The map's values 0 to 7 all have cases,
        // so a new keyword needs both a map entry and a case.
        return false;
    }

    /// <summary>
    /// Parses a nested call such as "Check(Lv(0),5)". Dropping the outer name and the last
    /// character leaves "Lv(0),5". The first comma part, "Lv(0)", gives the inner name "Lv" and its
    /// argument "0", so the result is {"Lv","0"}. The inner call may hold only one argument,
    /// because the outer split on commas would cut through "Res(3,4)".
    /// </summary>
    public static string[] GetLeftRightValueName(string arg_Condition)
    {
        string[] result = new string[2] { string.Empty, string.Empty };

        // 조건을 ( 을 기준으로 자른다.
        // 여기서 자르면 첫 번째 단어가 함수 이름이 된다.
        string t_FunctionName = arg_Condition.Split('(')[0];
        // The length subtracts the prefix through '(' plus one trailing character, so the string
        // must end with ')' for only the arguments to remain.
        string t_Tempgarbage = arg_Condition.Substring(arg_Condition.IndexOf('(') + 1, arg_Condition.Length - arg_Condition.IndexOf('(') - 2);
        string[] t_Arguments = t_Tempgarbage.Split(',');

        string t_SubFunctionName = t_Arguments[0].Split('(')[0];
        string t_SubTempGarbage = t_Arguments[0].Substring(t_Arguments[0].IndexOf('(') + 1, t_Arguments[0].Length - t_Arguments[0].IndexOf('(') - 2);
        string[] t_SubArguments = t_SubTempGarbage.Split(',');
        string t_SubValue = t_SubArguments[0];

        result[0] = t_SubFunctionName;
        result[1] = t_SubValue;

        return result;
    }

    /// <summary>
    /// Copies the three condition columns into an array for the string-array overloads of Check and
    /// GetDescription.
    /// </summary>
    public static string[] GetConditionStrings(SQLiteQuery arg_Query)
    {
        string[] t_Result = new string[3];

        t_Result[0] = arg_Query.GetString("condition1");
        t_Result[1] = arg_Query.GetString("condition2");
        t_Result[2] = arg_Query.GetString("condition3");

        return t_Result;
    }

    /// <summary>
    /// Joins descriptions of only the conditions that currently fail, one per line. Passing
    /// conditions add nothing, and if all three pass the result stays null. The += concatenation
    /// treats the initial null as empty.
    /// </summary>
    public static string GetDescription(string[] arg_Strings)
    {
        string t_StringCombine = null;
        int t_Counter = 0;

        if( Check(arg_Strings[0]) == false )
        {
            t_StringCombine = GetDescription(arg_Strings[0]) + "\n";
            ++t_Counter;
        }

        if( Check(arg_Strings[1]) == false )
        {
            t_StringCombine += GetDescription(arg_Strings[1]) + "\n";
            ++t_Counter;
        }

        if( Check(arg_Strings[2]) == false )
        {
            t_StringCombine += GetDescription(arg_Strings[2]);
            ++t_Counter;
        }

        // 완성된 조건식이 하나일 경우 맨 마지막 new line을 잘라낸다.
        if( t_Counter == 1)
        {
            // Trim also drops leading newlines. With two failures, such as the first and second,
            // the second's trailing newline is kept.
            t_StringCombine = t_StringCombine.Trim('\n');
        }

        return t_StringCombine;
    }

    /// <summary>
    /// Builds the same text as the array overload, reading condition1 to condition3 straight from
    /// the query, each failing column twice.
    /// </summary>
    public static string GetDescription(SQLiteQuery arg_Query)
    {
        string t_StringCombine = null;
        int t_Counter = 0;

        if( Check(arg_Query.GetString("condition1")) == false )
        {
            t_StringCombine = GetDescription(arg_Query.GetString("condition1")) + "\n";
            ++t_Counter;
        }

        if( ConditionChecker.Check(arg_Query.GetString("condition2")) == false )
        {
            t_StringCombine += GetDescription(arg_Query.GetString("condition2")) + "\n";
            ++t_Counter;
        }

        if( ConditionChecker.Check(arg_Query.GetString("condition3")) == false )
        {
            t_StringCombine += GetDescription(arg_Query.GetString("condition3"));
            ++t_Counter;
        }

        // 완성된 조건식이 하나일 경우 맨 마지막 new line을 잘라낸다.
        if( t_Counter == 1)
        {
            t_StringCombine = t_StringCombine.Trim('\n');
        }

        return t_StringCombine;
    }

    /// <summary>
    /// Builds display text for one comparison condition, and the operator is never shown. Without a
    /// suffix, the right operand is printed as the target, so "LV&gt;=5" gives "Lv 5" followed by
    /// the LV ending. With a suffix, the label is followed by the quoted name of the object with
    /// that uid. For example, "DECO7&gt;=1" prints the DecoSets name of uid 7, and the amount is
    /// left out.
    /// </summary>
    public static string GetDescription(string arg_Condition)
    {
        arg_Condition = arg_Condition.ToUpper();
        SetInstruction(arg_Condition);
        string t_ResultCondition = null;
        string t_argRight = m_CurrentInstruction.m_argRight;
        string t_NickName = null;
        string t_LastWord = null;

        if( m_CurrentInstruction.m_argType < 1 )
        {
            // For COIN, CASH and FACTORY no case matches, so the label and ending stay null and
            // string.Format prints them as empty.
            switch(m_CurrentInstruction.m_argLeft)
            {
                case "LV":
                {
                    t_NickName = "Lv";
                    t_LastWord = " 달성";
                }
                break;

                case "HOUSE":
                {
                    t_NickName = "밭";
                    t_LastWord = "개 구입";
                }
                break;

                case "MAND":
                {
                    t_NickName = "맨드레이크";
                    t_LastWord = "개 수집";
                }
                break;

                case "DECO":
                {
                    t_NickName = "장식";
                    t_LastWord = "개 구입";
                }
                break;

                case "TILE":
                {
                    t_NickName = "타일";
                    t_LastWord = "개 구입";
                }
                break;
            }

            t_ResultCondition = string.Format("{0} {1}{2}", t_NickName, t_argRight, t_LastWord);
        }
        else
        {
            switch(m_CurrentInstruction.m_argLeft)
            {
                case "LV":
                {
                    t_NickName = "Lv";
                    t_LastWord = "달성";
                }
                break;

                case "HOUSE":
                {
                    t_NickName = "밭";
                    t_argRight = GetObjectName("Houses", m_CurrentInstruction.m_argType);
                    t_LastWord = "설치";
                }
                break;

                case "MAND":
                {
                    t_NickName = "맨드레이크";
                    // MAND names come from the Houses table, matching Check, which counts MAND in
                    // the HOUSE category.
                    t_argRight = GetObjectName("Houses", m_CurrentInstruction.m_argType);
                    t_LastWord = "수집";
                }
                break;

                case "DECO":
                {
                    t_NickName = "장식";
                    t_argRight = GetObjectName("DecoSets", m_CurrentInstruction.m_argType);
                    t_LastWord = "설치";
                }
                break;

                case "TILE":
                {
                    t_NickName = "타일";
                    t_argRight = GetObjectName("TileSets", m_CurrentInstruction.m_argType);
                    t_LastWord = "설치";
                }
                break;
            }

            t_ResultCondition = string.Format("{0} '{1}' {2}", t_NickName, t_argRight, t_LastWord);
        }

        return t_ResultCondition;
    }

    /// <summary>
    /// Fills a database template for a nested condition such as "Quest(Resource(12),30)". The inner
    /// name "Resource" selects the QuestConditionIconInfo row, "$RefVal" becomes "30" and
    /// "$ResName" becomes the name of resource 12. Names here are case-sensitive, unlike in Check.
    /// For the SpecificMand cases, arg_Objects[0] must be a boxed int mandrake uid.
    /// </summary>
    public static string GetDescription2(string arg_Condition, params object[] arg_Objects)
    {
        string t_FunctionName = arg_Condition.Split('(')[0];
        string t_TempGarbage = arg_Condition.Substring(arg_Condition.IndexOf('(') + 1, arg_Condition.Length - arg_Condition.IndexOf('(') - 2);
        string[] t_Arguments = t_TempGarbage.Split(',');

        string t_SubFunctionName = t_Arguments[0].Split('(')[0];
        string t_SubTempGarbage = t_Arguments[0].Substring(t_Arguments[0].IndexOf('(') + 1, t_Arguments[0].Length - t_Arguments[0].IndexOf('(') - 2);
        string[] t_SubArguments = t_SubTempGarbage.Split(',');

        string t_Description = string.Empty;

        // Single quotes are doubled so the name can sit inside the quoted SQL literal.
        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestConditionIconInfo", string.Format("functionname='{0}'", t_SubFunctionName.Replace("'", "''")), false, new string[] {
                "description"
            });

        // Only the first matching row is read, and the query is released before the placeholders
        // are replaced.
        t_SQLiteQuery.Step();
        t_Description = t_SQLiteQuery.GetString("description");
        t_SQLiteQuery.Release();

        // The second top-level argument is the reference value; a condition without a comma after
        // the inner call makes this index throw.
        t_Description = t_Description.Replace("$RefVal", t_Arguments[1]);

        switch (t_SubFunctionName)
        {
            case "Lv":
                break;

            case "Coin":
                break;

            case "Resource":
                t_Description = t_Description.Replace("$ResName", DBWrapper.GetResourceName(int.Parse(t_SubArguments[0])));
                break;

            case "HouseLevelOnMap":
                SQLiteQuery t_SQLiteQuery3 = dbwrapper_House.GetQR_HouseInfo(int.Parse(t_SubArguments[0]), new string[] { "*" });
                t_SQLiteQuery3.Step();
                // Shown as the house name followed by a star and its mandrake grade.
                string t_HouseName = t_SQLiteQuery3.GetString("name") + " ★" + t_SQLiteQuery3.GetInteger("mandrake_grade");
                t_SQLiteQuery3.Release();

                t_Description = t_Description.Replace("$MandName", t_HouseName);
                break;

            case "SpecificMandTreasure":
                {
                    // The mandrake's grade is read from its house row, found through
                    // DBWrapper.GetHouseUIDByMandrakeUID.
                    SQLiteQuery query = dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID((int)arg_Objects[0]), new string[] { "mandrake_grade" });
                    query.Step();
                    int Grade = query.GetInteger("mandrake_grade");
                    query.Release();

                    string MandrakeName = DBWrapper.GetMandrakeName((int)arg_Objects[0]);
                    MandrakeName = string.Format("{0} ★{1}", MandrakeName, Grade);

                    t_Description = t_Description.Replace("$MandName", MandrakeName);
                    t_Description = t_Description.Replace("$TrsName", DBWrapper.GetTreasureName(int.Parse(t_SubArguments[0])));
                }
                break;

            case "SpecificMandAnyTreasure":
                {
                    SQLiteQuery query = dbwrapper_House.GetQR_HouseInfo(DBWrapper.GetHouseUIDByMandrakeUID((int)arg_Objects[0]), new string[] { "mandrake_grade" });
                    query.Step();
                    int Grade = query.GetInteger("mandrake_grade");
                    query.Release();

                    string MandrakeName = DBWrapper.GetMandrakeName((int)arg_Objects[0]);
                    MandrakeName = string.Format("{0} ★{1}", MandrakeName, Grade);

                    t_Description = t_Description.Replace("$MandName", MandrakeName);
                }
                break;

            case "SpecificDecoOnMapCount":
                t_Description = t_Description.Replace("$DecoName", dbwrapper_DecoSet.GetDecoName(int.Parse(t_SubArguments[0])));
                break;

            case "TileOnMapCount":
                break;

            case "SpecificTileSetOnMapCount":
                t_Description = t_Description.Replace("$TileName", dbwrapper_TileSet.GetTileSetName(int.Parse(t_SubArguments[0])));
                break;

            case "SpecificEcoPoint":
                t_Description = t_Description.Replace("$EcoName", DBWrapper.GetEcopointName(int.Parse(t_SubArguments[0])));
                break;

            case "SpecificHouseHave":
                t_Description = t_Description.Replace("$HouseName", dbwrapper_House.GetHouseName(int.Parse(t_SubArguments[0])));
                break;

            case "SpecificFactoryHave":
                t_Description = t_Description.Replace("$FacName", DBWrapper.GetFactoryName(int.Parse(t_SubArguments[0])));
                break;

            case "SpecificBasicFactoryLv":
                t_Description = t_Description.Replace("$FacName", DBWrapper.GetBasicFactoryName(int.Parse(t_SubArguments[0])));
                break;
        }

        return t_Description;
    }

    /// <summary>
    /// Returns "current/target" progress for Coin and Resource conditions only; other inner names
    /// give an empty string. For "Quest(Resource(12),30)" with 7 of resource 12 held, the result is
    /// "7/30". A resource missing from the list counts as 0.
    /// </summary>
    public static string GetCompletionDescription(string arg_Condition)
    {
        string t_CompletionDescription = string.Empty;

        string t_FunctionName = arg_Condition.Split('(')[0];
        string t_TempGarbage = arg_Condition.Substring(arg_Condition.IndexOf('(') + 1, arg_Condition.Length - arg_Condition.IndexOf('(') - 2);
        string[] t_Arguments = t_TempGarbage.Split(',');

        string t_SubFunctionName = t_Arguments[0].Split('(')[0];
        string t_SubTempGarbage = t_Arguments[0].Substring(t_Arguments[0].IndexOf('(') + 1, t_Arguments[0].Length - t_Arguments[0].IndexOf('(') - 2);
        string[] t_SubArguments = t_SubTempGarbage.Split(',');

        switch(t_SubFunctionName)
        {
            case "Coin":
                t_CompletionDescription = string.Format("{0}/{1}", UserInfoManager.prop_Coin, t_Arguments[1]);
                break;

            case "Resource":
                ResourceInfo t_ResourceInfo = InventoryManager.m_list_ResourceInfo.Find(x => x.m_UID == int.Parse(t_SubArguments[0]));
                if (t_ResourceInfo != null)
                    t_CompletionDescription = string.Format("{0}/{1}", t_ResourceInfo.m_Count, t_Arguments[1]);
                else
                    t_CompletionDescription = string.Format("{0}/{1}", 0, t_Arguments[1]);
                break;
        }

        return t_CompletionDescription;
    }

    /// <summary>
    /// Takes an inner call such as "Resource(12)" directly, not the outer wrapper, and returns its
    /// current value boxed. Unknown or differently cased names give null.
    /// </summary>
    public static object GetLeftValue(string arg_ArgumentName)
    {
        // 조건을 ( 을 기준으로 자른다.
        // 여기서 자르면 첫 번째 단어가 함수 이름이 된다.
        string t_FunctionName = arg_ArgumentName.Split('(')[0];
        // The start uses the first '(' and the length uses the last one. With a single pair of
        // parentheses both agree, so "Resource(12)" yields "12".
        string t_TempGarbage = arg_ArgumentName.Substring(arg_ArgumentName.IndexOf('(') + 1, arg_ArgumentName.Length - arg_ArgumentName.LastIndexOf('(') - 2);
        string[] t_Arguments = t_TempGarbage.Split(',');

        DebugHelper.Log("Sub FunctionName = {0}, Temp = {1}", t_FunctionName, t_TempGarbage);

        switch(t_FunctionName)
        {
            case "Lv":
                return UserInfoManager.prop_Level;

            case "Coin":
                return UserInfoManager.prop_Coin;

            case "HouseLevelOnMap":
                {
                    int houseUID = int.Parse(t_Arguments[0]);
                    House house = HouseManager.GetHouseInfo(houseUID);
                    
                    // A missing house or one still growing up reports level 0.
                    if (house == null || house.m_CurrentState == HouseState.GROWING_UP )
                        return 0;

                    int Level = house.m_Info.Level;

                    return Level;
                }

            case "Resource":
                {
                    ResourceInfo t_ResourceInfo = InventoryManager.m_list_ResourceInfo.Find(x => x.m_UID == int.Parse(t_Arguments[0]) );

                    if( t_ResourceInfo != null )
                        return t_ResourceInfo.m_Count;

                    return 0;
                }

            case "SuddenTalk":
                return 1;

            case "DecoOnMapCount":
                // Finds the scene object named "Map" on each call and counts through its Map
                // component. The plain variants pass 0 where the Specific variants pass the parsed
                // uid.
                return (GameObject.Find("Map")).GetComponent<Map>().GetObjectCountOnMap(ItemCategory.DECO, 0);

            case "SpecificDecoOnMapCount":
                return (GameObject.Find("Map")).GetComponent<Map>().GetObjectCountOnMap(ItemCategory.DECO, int.Parse(t_Arguments[0]));

            case "TileOnMapCount":
                return (GameObject.Find("Map")).GetComponent<Map>().GetObjectCountOnMap(ItemCategory.TILESET , 0);

            case "SpecificTileSetOnMapCount":
                return (GameObject.Find("Map")).GetComponent<Map>().GetObjectCountOnMap(ItemCategory.TILESET, int.Parse(t_Arguments[0]));
        }

        return null;
    }

    #region Privates
    /// <summary>
    /// Splits on the operator list and drops empty parts. For "HOUSE3&gt;=2" the parts are "HOUSE3"
    /// and "2". The operator is the 2 characters left between lengths 6 and 1 of the 9-character
    /// string, which is "&gt;=". Splitting "HOUSE3" on the keywords then leaves "3", which becomes
    /// the type. A bare keyword leaves no parts and keeps type 0.
    /// </summary>
    private static void SetInstruction(string arg_Condition)
    {
        string[] t_OpResult = arg_Condition.Split(new string[] {"=", ">=", "<=", "!", ">", "<"}, System.StringSplitOptions.RemoveEmptyEntries);

        int t_BareLeftLength = t_OpResult[0].Length;
        int t_BareRightLength = t_OpResult[1].Length;

        // The operator is whatever text lies between the operands, so both characters of a form
        // like "!=" are kept. IsItTrue returns false for any operator it does not list.
        string t_Op = arg_Condition.Substring(t_BareLeftLength, arg_Condition.Length - t_BareLeftLength - t_BareRightLength);

        m_CurrentInstruction.m_argLeft = t_OpResult[0];
        // Reset because the struct is shared and would otherwise keep the previous call's suffix.
        m_CurrentInstruction.m_argType = 0;
        m_CurrentInstruction.m_argRight = t_OpResult[1];
        m_CurrentInstruction.m_Op = t_Op;


        string[] t_ConditionResult = m_CurrentInstruction.m_argLeft.Split(new string[] { "LV", "COIN", "CASH", "HOUSE", "FACTORY", "MAND", "DECO", "TILE" }, System.StringSplitOptions.RemoveEmptyEntries);
        int t_ConditionLength = t_ConditionResult.Length;

        // Exactly one leftover part is read as the suffix. Non-numeric leftover text, as in
        // "XHOUSE", makes int.Parse throw.
        if ( t_ConditionLength == 1 )
        {
            m_CurrentInstruction.m_argLeft = m_CurrentInstruction.m_argLeft.Substring( 0, m_CurrentInstruction.m_argLeft.IndexOf(t_ConditionResult[0]) );
            m_CurrentInstruction.m_argType = int.Parse(t_ConditionResult[0]);
        }
    }

    /// <summary>
    /// "=" and "!" compare text, so "05" and "5" differ. The other operators parse both sides as
    /// int and throw FormatException on non-numeric text.
    /// </summary>
    private static bool IsItTrue(string arg_LeftValue)
    {
        switch(m_CurrentInstruction.m_Op)
        {
            case "=":
                return arg_LeftValue.Equals(m_CurrentInstruction.m_argRight);

            case "!":
                return !arg_LeftValue.Equals(m_CurrentInstruction.m_argRight);

            case ">":
                return int.Parse(arg_LeftValue) > int.Parse(m_CurrentInstruction.m_argRight);                
            
            case "<":
                return int.Parse(arg_LeftValue) < int.Parse(m_CurrentInstruction.m_argRight);

            case ">=":
                return int.Parse(arg_LeftValue) >= int.Parse(m_CurrentInstruction.m_argRight);

            case "<=":
                return int.Parse(arg_LeftValue) <= int.Parse(m_CurrentInstruction.m_argRight);

            default:
                return false;
        }
    }

    /// <summary>
    /// Reads the name column of the row with this uid. The result stays null if
    /// QueryBuilder.ConvinientBlock never runs the callback.
    /// </summary>
    private static string GetObjectName(string arg_TableName, int arg_Uid)
    {
        string t_ObjectResultName = null;
        SQLiteQuery t_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, arg_TableName, string.Format("uid={0}", arg_Uid), false, new string[] { "name" });
        QueryBuilder.ConvinientBlock(t_Query,
            () =>
            {
                t_ObjectResultName = t_Query.GetString("name");
            });
        return t_ObjectResultName;
    }
    #endregion
}
