// reads of the Houses table (one row per house uid)
public class dbwrapper_House
{
	public static SQLiteQuery GetQR_HouseInfo(int arg_HouseId, params string[] arg_Fields)
	{
		return LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Houses", string.Format("uid={0}", arg_HouseId), false, arg_Fields);
	}

	/// <summary>
	/// Returns the query already stepped onto its first row; the caller reads the field and must
	/// Release it.
	/// </summary>
	static SQLiteQuery GetRow(int arg_HouseId, string arg_Field)
	{
		SQLiteQuery t_Query = GetQR_HouseInfo(arg_HouseId, arg_Field);
		t_Query.Step();
		return t_Query;
	}

	public static int GetMandrakeId(int arg_HouseId)
	{
		SQLiteQuery t_Query = GetRow(arg_HouseId, "mandrakeid");
		int t_Value = t_Query.GetInteger("mandrakeid");
		t_Query.Release();
		return t_Value;
	}

	public static string GetHouseName(int arg_HouseId)
	{
		SQLiteQuery t_Query = GetRow(arg_HouseId, "name");
		string t_Value = t_Query.GetString("name");
		t_Query.Release();
		return t_Value;
	}

	public static int GetHouseClass(int arg_HouseId)
	{
		SQLiteQuery t_Query = GetQR_HouseInfo(arg_HouseId, "mandrake_class");
		// This getter checks Step, so a uid with no row returns 0 instead of reading a field.
		int t_Value = t_Query.Step() ? t_Query.GetInteger("mandrake_class") : 0;	// 0: no house (a dessert for every house)
		t_Query.Release();
		return t_Value;
	}

	public static int GetHouseSetsPrice(int arg_HouseId)
	{
		// The cost column is read as an integer from the stepped row.
		SQLiteQuery t_Query = GetRow(arg_HouseId, "cost");
		int t_Value = t_Query.GetInteger("cost");
		t_Query.Release();
		return t_Value;
	}
}
