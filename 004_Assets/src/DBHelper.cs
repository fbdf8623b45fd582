/*
 * Reads game data from the local SQLite database through LocalDBManager.GetQueryResult, which
 * takes a statement style, a table name, a WHERE condition and a column list, and returns an
 * SQLiteQuery cursor. Each helper steps that cursor, reads columns by name and calls Release
 * before returning, so no cursor outlives the call that opened it. Tile serves the Tiles and
 * TileSets tables. QUEST serves QuestList and the two icon tables. Single-row lookups step once
 * without checking the result, while the count, list and dictionary methods step until Step
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class DBHelper
{
    //**********************************************************
    // Method

    //**********************************************************
    public DBHelper()
    {

    }



    /// <summary>
    /// Formats a name and value as plain "name=value" condition text using the value's ToString,
    /// with no quoting or escaping; for example ("uid", 7) gives "uid=7".
    /// </summary>
    public static string GetConditionString(string arg_Name, object arg_Value)
    {
        return string.Format("{0}={1}", arg_Name, arg_Value);

    }

    //**********************************************************
    // Tile table
    public class Tile
    {
        public Tile()
        {

        }

        /// <summary>
        /// Reads the setid column of the Tiles row whose uid matches; the result of Step is not
        /// checked before reading.
        /// </summary>
        public static int GetSetID(int arg_UID)
        {
            int ret = 0;

            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_UID), false,
                new string[] { "setid" });
            query.Step();
            ret = query.GetInteger("setid");
            query.Release();
            return ret;

        }


        /// <summary>
        /// Runs two queries: it first gets the tile's setid from Tiles, then reads the name of the
        /// TileSets row with that uid; for example, a tile whose setid is 3 yields the name stored
        /// on TileSets uid 3.
        /// </summary>
        public static string GetSetName(int arg_UID)
        {
            int setId = GetSetID(arg_UID);


            string ret = string.Empty;
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", setId), false,
                new string[] { "name" });
            query.Step();
            ret = query.GetString("name");
            query.Release();
            return ret;
        }

        public static string GetAniName(int arg_UID)
        {
            string ret = string.Empty;
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_UID), false,
                new string[] { "ani" });
            query.Step();
            ret = query.GetString("ani");
            query.Release();
            return ret;
        }

        /// <summary>
        /// Reads the same ani column as GetAniName and returns the second underscore-separated
        /// piece, so "a_b_c" gives "b"; an ani value without an underscore makes the index throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static string GetSpriteName(int arg_UID)
        {
            string ret = string.Empty;
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_UID), false,
               new string[] { "ani" });
            query.Step();
            ret = query.GetString("ani").Split('_')[1];
            query.Release();
            return ret;
        }





        /// <summary>
        /// Counts matching rows by stepping through them one at a time, leaving out any row whose
        /// uid is 0.
        /// </summary>
        public static int GetCountOfAllMerchandiseBySetID(int arg_SetID)
        {
            int ret = 0;
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("setid={0} and uid!=0", arg_SetID), false,
                 new string[] { "uid" });
            while (query.Step())
            {
                ret++;
            }
            query.Release();
            return ret;
        }

        /// <summary>
        /// Builds one TileInfo per Tiles row in the set, copying uid and cost into m_UID and
        /// m_Price; unlike the count above, a row with uid 0 is included if present, and an unknown
        /// set gives an empty list.
        /// </summary>
        public static List<TileInfo> GetTileInfoListBySetID(int arg_SetID)
        {
            List<TileInfo> ret = new List<TileInfo>();
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("setid={0}", arg_SetID), false,
                new string[] { "uid", "cost" });
            while (query.Step())
            {
                TileInfo tileData = new TileInfo();
                tileData.m_UID = query.GetInteger("uid");
                tileData.m_Price = query.GetInteger("cost");

                ret.Add(tileData);
            }
            query.Release();
            return ret;
        }



    }

    public class QUEST
    {
        public QUEST() { }

        // Get Novel scene key when start a quest.
        public static string GetNovelHeadKeyByQuestUID(int arg_QuestUID)
        {
            // Stays null when the scenekey column is NULL, so callers can tell a quest with no
            // start scene from one that has a key.
            string ret = null;

            SQLiteQuery eQuest = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid={0}", arg_QuestUID), false,
                 new string[] { "scenekey" });
            eQuest.Step();

            if (!eQuest.IsNULL("scenekey"))
            {
                ret = eQuest.GetString("scenekey");
            }

            eQuest.Release();
            return ret;
        }

        // Get Novel scene key when complete a quest.
        public static string GetNovelTaleKeyByQuestUID(int arg_QuestUID)
        {
            string ret = null;

            SQLiteQuery eQuest = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid={0}", arg_QuestUID), false,
                 new string[] { "scenekey_complete" });
            eQuest.Step();

            // Same NULL check as the head key, applied to scenekey_complete.
            if (!eQuest.IsNULL("scenekey_complete"))
            {
                ret = eQuest.GetString("scenekey_complete");
            }

            eQuest.Release();
            return ret;
        }

        public static Dictionary<string, string> GetRewardIconInfo()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();

            // An empty condition selects the whole table; Dictionary.Add throws ArgumentException
            // if two rows share a functionname.
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "RewardIconInfo", string.Empty, false,
                new string[] { "*" });
            while (query.Step())
            {
                ret.Add(query.GetString("functionname"), query.GetString("spritename"));
            }
            query.Release();
            return ret;
        }

        public static Dictionary<string, string> GetQuestConditionIconInfo()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();

            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestConditionIconInfo", string.Empty, false,
                new string[] { "*" });
            while (query.Step())
            {
                ret.Add(query.GetString("functionname"), query.GetString("spritename"));
            }
            query.Release();
            return ret;
        }
        // Analyze need to update this condition.
        public static bool IsNotUpdatingCondition(string arg_FunctionName)
        {
            bool ret = false;

            // The function name is escaped and quoted because it goes into the condition as a text
            // literal.
            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestConditionIconInfo",
                string.Format("functionname='{0}'", QueryBuilder.EscapeString(arg_FunctionName)), false,
                new string[] { "ignore_when_update" });
            if (query.Step())
            {
                // Any non-zero ignore_when_update counts as true, so 1 and 2 both do; a missing
                // row leaves false.
                ret = query.GetInteger("ignore_when_update") == 0 ? false : true;
            }
            query.Release();
            return ret;
        }

        // Analyze need to use Count up from condition value.
        public static bool IsCountableCondition(string arg_FunctionName)
        {
            bool ret = false;

            SQLiteQuery query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestConditionIconInfo",
                string.Format("functionname='{0}'", QueryBuilder.EscapeString(arg_FunctionName)), false,
                new string[] { "ignore_when_update" });
            if (query.Step())
            {
                // Only the value 2 counts, so a row holding 2 is reported true here and also by
                // IsNotUpdatingCondition; a missing row gives false.
                ret = query.GetInteger("ignore_when_update") == 2 ? true : false;
            }
            query.Release();
            return ret;
        }

        public static int GetHouseIDByQuestUID(int arg_QuestUID)
        {
            int ret = 0;

            SQLiteQuery eQuest = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid={0}", arg_QuestUID), false,
                 new string[] { "uid_house" });
            eQuest.Step();


            // A NULL uid_house maps to 0, the same value the method starts with.
            if (eQuest.IsNULL("uid_house"))
            {
                ret = 0;
            }
            else
            {
                ret = eQuest.GetInteger("uid_house");
            }


            eQuest.Release();
            return ret;
        }

    }


    public enum ReturnType
    {
        NO_RESULT,
    }
}
