// reads of the Tiles table (one row per tile uid, "setid" = its tile set) and the TileSets table
public class dbwrapper_TileSet
{
	public static SQLiteQuery GetSingleRecord(int arg_Uid, params string[] arg_Fields)
	{
		return LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Tiles", string.Format("uid={0}", arg_Uid), false, arg_Fields);
	}

	/// <summary>
	/// Runs the same query as GetSingleRecord.
	/// </summary>
	public static SQLiteQuery GetInfo(int arg_Uid, params string[] arg_Fields)
	{
		return GetSingleRecord(arg_Uid, arg_Fields);
	}

	/// <summary>
	/// Both GetSetID and GetTileSetID return the set of a tile uid through DBHelper.Tile.
	/// </summary>
	public static int GetSetID(int arg_Uid)
	{
		return DBHelper.Tile.GetSetID(arg_Uid);
	}

	public static int GetTileSetID(int arg_Uid)
	{
		return DBHelper.Tile.GetSetID(arg_Uid);
	}

	/// <summary>
	/// Reads the Tiles table, keyed by tile uid. GetTileSetName reads TileSets, keyed by set id.
	/// </summary>
	public static string GetTileName(int arg_Uid)
	{
		SQLiteQuery t_Query = GetSingleRecord(arg_Uid, "name");
		t_Query.Step();
		string t_Value = t_Query.GetString("name");
		t_Query.Release();
		return t_Value;
	}

	public static int GetPrice(int arg_Uid)
	{
		SQLiteQuery t_Query = GetSingleRecord(arg_Uid, "cost");
		t_Query.Step();
		int t_Value = t_Query.GetInteger("cost");
		t_Query.Release();
		return t_Value;
	}

	public static string GetTileSetName(int arg_SetId)
	{
		SQLiteQuery t_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", arg_SetId), false, "name");
		t_Query.Step();
		string t_Value = t_Query.GetString("name");
		t_Query.Release();
		return t_Value;
	}

	// the conditions of the set of this tile (the store's and the inventory's install buttons carry a tile uid)
	public static string[] GetConditionString(int arg_Uid)
	{
		// Finds the tile's set first, then reads that set's three condition columns.
		SQLiteQuery t_Query = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "TileSets", string.Format("uid={0}", GetSetID(arg_Uid)), false, "condition1", "condition2", "condition3");
		t_Query.Step();
		string[] t_Result = ConditionChecker.GetConditionStrings(t_Query);
		t_Query.Release();
		return t_Result;
	}
}
