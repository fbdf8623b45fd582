/*
 * Reads the local SQLite game data through LocalDBManager.GetQueryResult with SELECT queries. Most
 * methods filter on "uid={0}" for one column, step once, read the value and release the query
 * before returning it. Methods that return an SQLiteQuery neither step nor release it, so the
 * caller must do both. ConditionChecker uses several of them to name mandrakes, treasures,
 * resources and factories, and to find a mandrake's house.
 */
using System;
using UnityEngine;

public class DBWrapper
{
    /// <summary>
    /// Values for GetRecords; their names double as table names, except Decoes.
    /// </summary>
    public enum Tables
    {
        Houses,
        Factories,
        Decoes
    }

    public DBWrapper()
    {
    }

    #region GetQuery...
    /// <summary>
    /// Decoes is mapped to the table "Decos". The condition is raw WHERE text and is passed on as
    /// given, and the fields are the column list. The caller steps and releases the returned query.
    /// </summary>
    public static SQLiteQuery GetRecords(Tables arg_Table, string arg_Condition, params string[] arg_Fields )
    {
        string t_TableName = (arg_Table == Tables.Decoes) ? "Decos" : arg_Table.ToString();
        SQLiteQuery t_Cursor = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, t_TableName, arg_Condition, false, arg_Fields);        
        return t_Cursor;
    }
    #endregion

    #region Price
    /// <summary>
    /// Only DECO and TILE pick a table, and the value comes from the cost_sell column of that row.
    /// </summary>
    public static int GetAPrice(Category arg_CAT, int arg_UID)//Deco or Tile 
    {
        int t_ResultPrice = 0;
        string t_Table = string.Empty;
        switch (arg_CAT)
        {
            case Category.DECO: t_Table = "Decos"; break;
            case Category.TILE: t_Table = "Tiles"; break;
        }

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, t_Table, string.Format("uid={0}", arg_UID), false, new string[] {
                "cost_sell"
            });

        t_SQLiteQuery.Step();
        t_ResultPrice = t_SQLiteQuery.GetInteger("cost_sell");
        t_SQLiteQuery.Release();

        return t_ResultPrice;
    }
    #endregion

    #region Name
    /// <summary>
    /// Picks the table like GetAPrice, but reads the name column.
    /// </summary>
    public static string GetAName(Category arg_CAT, int arg_UID) //Deco or Tile 
    {
        string t_ResultName = string.Empty;
        string t_Table = string.Empty;
        switch (arg_CAT)
        {
            case Category.DECO: t_Table = "Decos"; break;
            case Category.TILE: t_Table = "Tiles"; break;
        }

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, t_Table, string.Format("uid={0}", arg_UID), false, new string[] {
                "name"
            });

        t_SQLiteQuery.Step();
        t_ResultName = t_SQLiteQuery.GetString("name");
        t_SQLiteQuery.Release();

        return t_ResultName;
    }
    #endregion

    #region TalkBox
    /// <summary>
    /// Splits dialogue over tables of 3000 uids each. Uids up to 3000 use the base table. Above
    /// that, the suffix is uid/3000 + 1 in integer division, so 3001 and 5999 give "_2" while 6000
    /// gives "_3".
    /// </summary>
    public static string GetMandTalkTableName(int arg_Uid)
    {
        string t_MandTalkBoxTable = null;

        if (arg_Uid <= 3000)
        {
            t_MandTalkBoxTable = "MandTalkBoxDialogue";
        }
        else
        {
            t_MandTalkBoxTable = "MandTalkBoxDialogue_" + (((int)(arg_Uid / 3000)) + 1);
        }
        return t_MandTalkBoxTable;
    }
    #endregion

    #region Sprite

    /// <summary>
    /// Reads the skinid column of the mandrake row.
    /// </summary>
    public static string GetMandrakeSkinName(int arg_UID)
    {
        string t_MandrakeSkinName = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_UID), false, new string[] {
                "skinid"
            });

        t_SQLiteQuery.Step();
        t_MandrakeSkinName = t_SQLiteQuery.GetString("skinid");
        t_SQLiteQuery.Release();

        return t_MandrakeSkinName;
    }

    /// <summary>
    /// Reads the illustid column of the same Mandrakes row.
    /// </summary>
    public static string GetIllustDefaultName(int arg_MandrakeUID)
    {
        string t_MandrakeIllustName = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_MandrakeUID), false, new string[] {
                "illustid"
            });

        t_SQLiteQuery.Step();
        t_MandrakeIllustName = t_SQLiteQuery.GetString("illustid");
        t_SQLiteQuery.Release();

        return t_MandrakeIllustName;
    }
    #endregion

    #region Mandrake

    /// <summary>
    /// Returns every column of the mandrake row; the caller steps and releases.
    /// </summary>
    public static SQLiteQuery GetMandrakeInfo(int arg_MandrakeUID)
    {
        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_MandrakeUID), false, new string[] {
                "*"
            });

        return t_SQLiteQuery;
    }
    #endregion

    #region Quest

    /// <summary>
    /// Returns the full quest row; the caller steps and releases.
    /// </summary>
    public static SQLiteQuery GetQuestInfo(int arg_QuestUID)
    {
        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid={0}", arg_QuestUID), false, new string[] {
                "*"
            });

        return t_SQLiteQuery;
    }

    /// <summary>
    /// Any casing of "yes" in the forced column gives FORCED; every other value gives NORMAL.
    /// </summary>
    public static QuestType GetQuestType(int arg_QuestUID)
    {
        QuestType t_Type = QuestType.NORMAL;
        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid={0}", arg_QuestUID), false, new string[] {
                "forced"
            });

        t_SQLiteQuery.Step();

        t_Type = (t_SQLiteQuery.GetString ("forced").ToLower().Equals ("yes")) ? QuestType.FORCED : QuestType.NORMAL;
        t_SQLiteQuery.Release();

        return t_Type;
    }

    /// <summary>
    /// Selects every quest whose uid_mandrake matches; the caller steps through the rows and
    /// releases.
    /// </summary>
    public static SQLiteQuery GetQuestList(int arg_MandrakeUID)
    {
        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid_mandrake={0}", arg_MandrakeUID), false, new string[] {
                "*"
            });

        return t_SQLiteQuery;
    }

    /// <summary>
    /// The filter matches only the spellings "Yes" and "yes", whereas GetQuestType lowercases
    /// before comparing.
    /// </summary>
    public static SQLiteQuery GetForcedQuestList()
    {
        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("forced='Yes' or forced = 'yes'"), false, new string[] {
                "*"
            });

        return t_SQLiteQuery;
    }

    /// <summary>
    /// Same query as GetQuestInfo. The full row carries the condition1 to condition3 columns that
    /// ConditionChecker.Check(SQLiteQuery) reads.
    /// </summary>
    public static SQLiteQuery GetRequiredQuestConditions(int arg_QuestUID)
    {
        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "QuestList", string.Format("uid={0}", arg_QuestUID), false, new string[] {
                "*"
            });

        return t_SQLiteQuery;
    }
    #endregion

    #region Resource

    public static string GetResourceName(int arg_ResourceUID)
    {
        string t_RetValue = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Resources", string.Format("uid={0}", arg_ResourceUID), false, new string[] {
                "name"
            });

        t_SQLiteQuery.Step();
        t_RetValue = t_SQLiteQuery.GetString("name");
        t_SQLiteQuery.Release();

        return t_RetValue;
    }

    public static string GetConsumableItemName(int arg_ResourceUID)
    {
        string t_RetValue = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "ConsumableItem", string.Format("uid={0}", arg_ResourceUID), false, new string[] {
                "name"
            });

        t_SQLiteQuery.Step();
        t_RetValue = t_SQLiteQuery.GetString("name");
        t_SQLiteQuery.Release();

        return t_RetValue;
    }
    #endregion
    #region Reward
    /// <summary>
    /// The Cash type with uid 1 loads text 14, and any other uid loads text 15. Both consumable
    /// kinds share ConsumableItem names, and any other type gives null.
    /// </summary>
    public static string GetRewardItemName( VELROVIK.RewardTypes arg_Type, int arg_Uid )
    {
        switch (arg_Type)
        {
            case VELROVIK.RewardTypes.Cash:
                if (arg_Uid == 1)
                    return TextConvertor.Load(14);// 코인

                return TextConvertor.Load(15);// 캐쉬

            case VELROVIK.RewardTypes.Resource:
                return GetResourceName(arg_Uid);

            case VELROVIK.RewardTypes.HousePoint:
                return dbwrapper_House.GetHouseName(arg_Uid);

            case VELROVIK.RewardTypes.FactoryPoint:
                return GetFactoryName(arg_Uid);

            case VELROVIK.RewardTypes.DecoPiece:
                return dbwrapper_DecoSet.GetDecoName(arg_Uid);

            case VELROVIK.RewardTypes.TilePiece:
                return dbwrapper_TileSet.GetTileName(arg_Uid);

            case VELROVIK.RewardTypes.ConsumablePiece:
                return GetConsumableItemName(arg_Uid);

            case VELROVIK.RewardTypes.ConsumableSingle:
                return GetConsumableItemName(arg_Uid);
        }

        return null;
    }
    #endregion

    #region Costume
    /// <summary>
    /// Matches the lowercased part name and the id against the type and image columns. Unlike the
    /// other single-value lookups here, it checks Step, returning null when no row matches, and it
    /// releases the query either way.
    /// </summary>
    public static string GetSkinNameByCostumeId(SpineHelper.AvatarPart arg_Part, int arg_Id)
    {
        string t_SkinName = null;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "CostumeItems", string.Format("type='{0}' and image='{1}'", arg_Part.ToString().ToLower(), arg_Id), false, new string[]{
            "skin"
        });

        if( t_SQLiteQuery.Step() == true )
        {
            t_SkinName = t_SQLiteQuery.GetString("skin");
        }

        t_SQLiteQuery.Release();

        return t_SkinName;

    }
    #endregion

    #region Treasure
    public static string GetTreasureName(int arg_TreasureUID)
    {
        string t_RetValue = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Treasures", string.Format("uid={0}", arg_TreasureUID), false, new string[] {
                "name"
            });

        t_SQLiteQuery.Step();
        t_RetValue = t_SQLiteQuery.GetString("name");
        t_SQLiteQuery.Release();

        return t_RetValue;
    }
    #endregion

    #region Ecopoint
    /// <summary>
    /// Reads the name column of the Eco row; GetEcopointSprite reads imgname from the same row.
    /// </summary>
    public static string GetEcopointName(int arg_EcopointUID)
    {
        string t_RetValue = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0}", arg_EcopointUID), false, new string[] {
                "name"
            });

        t_SQLiteQuery.Step();
        t_RetValue = t_SQLiteQuery.GetString("name");
        t_SQLiteQuery.Release();

        return t_RetValue;
    }

    public static string GetEcopointSprite(int arg_EcopointUID)
    {
        string t_RetValue = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Eco", string.Format("uid={0}", arg_EcopointUID), false, new string[] {
                "imgname"
            });

        t_SQLiteQuery.Step();
        t_RetValue = t_SQLiteQuery.GetString("imgname");
        t_SQLiteQuery.Release();

        return t_RetValue;
    }
    #endregion

    #region Factory
    public static string GetFactoryName(int arg_FactoryUID)
    {
        string t_RetValue = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_FactoryUID), false, new string[] {
                "name"
            });

        t_SQLiteQuery.Step();
        t_RetValue = t_SQLiteQuery.GetString("name");
        t_SQLiteQuery.Release();

        return t_RetValue;
    }

    /// <summary>
    /// Only the exact lowercase "coin" gives COIN; any other stored value gives CASH, so NONE is
    /// only the initial value.
    /// </summary>
    public static CostType GetFactoryPriceType(int arg_FactoryUID)
    {
        CostType t_CostType = CostType.NONE;
        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_FactoryUID), false, new string[] { "costtype" });

        t_SQLiteQuery.Step();
        t_CostType = (t_SQLiteQuery.GetString("costtype").Equals("coin")) ? CostType.COIN : CostType.CASH;
        t_SQLiteQuery.Release();

        return t_CostType;
    }

    public static int GetFactoryPrice(int arg_FactoryUID)
    {
        int t_RetValue = 0;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Factories", string.Format("uid={0}", arg_FactoryUID), false, new string[] {
                "cost"
            });

        t_SQLiteQuery.Step();
        t_RetValue = t_SQLiteQuery.GetInteger("cost");
        t_SQLiteQuery.Release();

        return t_RetValue;
    }
    #endregion

    #region BasicFactory
    /// <summary>
    /// Reads from BasicFactories, a separate table from the Factories table used by GetFactoryName.
    /// </summary>
    public static string GetBasicFactoryName(int arg_FactoryUID)
    {
        string t_RetValue = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "BasicFactories", string.Format("uid={0}", arg_FactoryUID), false, new string[] {
                "name"
            });

        t_SQLiteQuery.Step();
        t_RetValue = t_SQLiteQuery.GetString("name");
        t_SQLiteQuery.Release();

        return t_RetValue;
    }
    #endregion

    #region Mandrake...
    public static string GetMandrakeName(int arg_MandrakeID)
    {
        string t_RetValue = string.Empty;

        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_MandrakeID), false, new string[] {
                "name"
            });

        t_SQLiteQuery.Step();
        t_RetValue = t_SQLiteQuery.GetString("name");
        t_SQLiteQuery.Release();

        return t_RetValue;
    }

    /// <summary>
    /// Returns the uid of the first house row whose mandrakeid matches. ConditionChecker uses it to
    /// read a mandrake's grade from its house.
    /// </summary>
    public static int GetHouseUIDByMandrakeUID( int arg_MandrakeUID )
    {
        int t_Value;
        SQLiteQuery t_SQLiteQuery = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("mandrakeid={0}", arg_MandrakeUID), false, new string[] {"uid"});
        t_SQLiteQuery.Step();
        t_Value = t_SQLiteQuery.GetInteger("uid");
        t_SQLiteQuery.Release();

        return t_Value;
    }
    #endregion
}
