// reads of the Decos table (one row per deco uid; "ani" is "{set}_{type}")
public class dbwrapper_DecoSet
{
	/// <summary>
	/// Selects the given fields from the Decos row whose uid matches. The caller steps and releases
	/// the returned query.
	/// </summary>
	public static SQLiteQuery GetSingleRecord(int arg_Uid, params string[] arg_Fields)
	{
		return LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Decos", string.Format("uid={0}", arg_Uid), false, arg_Fields);
	}

	static string GetString(int arg_Uid, string arg_Field)
	{
		SQLiteQuery t_Query = GetSingleRecord(arg_Uid, arg_Field);
		// A uid with no row gives an empty string.
		string t_Value = t_Query.Step() ? t_Query.GetString(arg_Field) : string.Empty;
		t_Query.Release();
		return t_Value;
	}

	public static string GetDecoName(int arg_Uid)
	{
		return GetString(arg_Uid, "name");
	}

	public static CostType GetDecoCostType(int arg_Uid)
	{
		// Any value other than exactly "coin", including the empty string of a missing row, counts
		// as CASH.
		return GetString(arg_Uid, "costtype").Equals("coin") ? CostType.COIN : CostType.CASH;
	}

	public static int GetDecoPrice(CostType arg_CostType, int arg_Uid)
	{
		// The price is the cost column parsed as an int, so an empty value from a missing row
		// makes int.Parse throw.
		return int.Parse(GetString(arg_Uid, "cost"));
	}

	// how many one may own, -1 = no limit
	public static int GetDecoLimitCount(int arg_Uid)
	{
		string t_Value = GetString(arg_Uid, "limitcount");
		// An empty or missing value gives -1; for example "3" gives 3.
		return string.IsNullOrEmpty(t_Value) ? -1 : int.Parse(t_Value);
	}

	public static string[] GetConditionString(int arg_Uid)
	{
		SQLiteQuery t_Query = GetSingleRecord(arg_Uid, "condition1", "condition2", "condition3");
		// The query is stepped once onto its row before ConditionChecker reads condition1 to
		// condition3 from it.
		t_Query.Step();
		string[] t_Result = ConditionChecker.GetConditionStrings(t_Query);
		t_Query.Release();
		return t_Result;
	}
}
