/*
 * Loads the public static fields from the local GameSettings table once, by reflection. Each
 * field's name is looked up as a row name, and the row's value text is converted to that field's
 * type. For bool fields, "1", "true" or "y" in any case give true. Other types go through
 * Convert.ChangeType. A field with no row or a NULL value keeps its initial value.
 */
using System;
using System.Reflection;

// tuning values of the local DB table GameSettings(name, value); each field is named after its row
public static class GameSettings
{
	public static bool Initialized = false;

	public static int contents_version;
	public static string ask_link = "";
	public static bool beg_grade;
	public static bool free_star;
	public static bool point_star;
	public static bool sound_BGM = true;
	public static bool sound_FX = true;
	public static string change_user_name_with_cash = "";
	public static string change_town_name_with_cash = "";
	public static string change_gender_with_cash = "";
	public static string change_personality_with_cash = "";
	public static int firend_add_plus_count;
	public static int firend_add_plus_with_cash;
	public static int friend_list_limit_count;
	public static int event_treasure_update_interval;
	public static int mail_action_update_interval;
	public static int mail_background_update_interval;
	public static int merchant_update_interval;
	public static float shop_setimg_change_time;
	public static int dessert_normal_percent;
	public static int dessert_rare_percent;
	public static string resource_item_sell_now_time_per_cash = "00:00:00";
	public static string build_now_time_per_cash = "00:00:00";

	public static void Initialize()
	{
		// After one full run, any later call returns here and does nothing.
		if (Initialized)
			return;

		foreach (FieldInfo field in typeof(GameSettings).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			// Initialized and the sound_ fields are never read from the table, so the two sound
			// settings stay at their true defaults.
			if (field.Name == "Initialized" || field.Name.StartsWith("sound_"))
				continue;

			// The filter is built from the field name, so a row must be named exactly like the
			// field, e.g. merchant_update_interval.
			SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "GameSettings", string.Format("name = '{0}'", field.Name), false, "value");
			if (qr.Step() && !qr.IsNULL("value"))
			{
				// A text that can't be converted to the field's type throws, and Initialized stays
				// false.
				string value = qr.GetString("value");
				// For example, "Y" or "TRUE" gives true, while "0" or "no" gives false.
				if (field.FieldType == typeof(bool))
					field.SetValue(null, value == "1" || value.ToLower() == "true" || value.ToLower() == "y");
				else
					field.SetValue(null, Convert.ChangeType(value, field.FieldType));
			}
			// The query is released for each field, whether or not a row was found.
			qr.Release();
		}
		// This is set only after every field has been read.
		Initialized = true;
	}
}
