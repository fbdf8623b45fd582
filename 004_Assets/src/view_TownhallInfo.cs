/*
 * Fills a town hall info panel from the local database's TownHall table, using the row for the
 * given level and the row for the level after it. Show steps both queries once and computes the
 * differences between the two rows. It passes next-level values and those differences to the
 * private setters, which find labels by child path. It releases both queries before activating the
 * panel. Upgrade time and price are written only when arg_ShowUpgradeInfo is true.
 */
using System;
using UnityEngine;
using static QueryBuilder;

public class view_TownhallInfo : MonoBehaviour
{
	public void Show(int arg_Level, bool arg_ShowUpgradeInfo = true)
	{
		SQLiteQuery current = LocalDBManager.GetQueryResult(Style.SELECT, "TownHall", string.Format("lv={0}", arg_Level), false, new string[]
			{"make_coin_time", "make_coin_amount", "mapsize", "ani"});
		SQLiteQuery next = LocalDBManager.GetQueryResult(Style.SELECT, "TownHall", string.Format("lv={0}", (arg_Level + 1)), false, new string[]
		    {"make_coin_time", "make_coin_amount", "mapsize", "ani", "buildtime", "type_price", "price"});
		
		// Step moves each query onto its first matching row, and every getter below reads from
		// that row.
		current.Step();
		next.Step();
		
		int cur_Spd = TimeToString.StringToSec(current.GetString("make_coin_time"));
		int next_Spd = TimeToString.StringToSec(next.GetString("make_coin_time"));
		// The result label shows the next level's production time, while the added label receives
		// the signed difference; for example, 600s now and 540s next passes -60 to
		// SetCoinMakeTime.
		string add_Spd = TimeToString.SecToString(next_Spd);
		int time_UpTime = TimeToString.StringToSec(next.GetString("buildtime"));
		
		int cur_Cap = current.GetInteger("make_coin_amount");
		int next_Cap = next.GetInteger("make_coin_amount");
		
		string cur_Map = current.GetString("mapsize");
		string next_Map = next.GetString("mapsize");
		
		string new_Price = next.GetString("type_price");
		int up_Price = next.GetInteger("price");

		// The animation comes from the next level's row, so the panel previews the upgraded town
		// hall.
		SetAni(next.GetString("ani"));
		SetCoinMakeTime(add_Spd, next_Spd - cur_Spd);
		SetCoinAmount(next_Cap, next_Cap - cur_Cap);
		SetMapSize(cur_Map, next_Map);

		if (arg_ShowUpgradeInfo)
		{
			SetUpgradeTime(time_UpTime);
			// type_price is lower-cased and compared with "cash"; any other value, empty included,
			// is treated as coin.
			SetUpgradePrice(new_Price.ToLower().Equals("cash") ? CostType.CASH : CostType.COIN, up_Price);
		}

		// Release comes only after every getter call, because all values are read from the stepped
		// rows.
		current.Release();
		next.Release();

		gameObject.SetActive(true);
	}

	private void SetAni(string arg_Ani)
	{
		Spine.Unity.SkeletonAnimation img_Town = ObjectFinder.Seek(gameObject, "AniClip").GetComponent<Spine.Unity.SkeletonAnimation>();
		// Both the child lookup and the component fetch happen on every call; nothing is cached.
		img_Town.AnimationName = arg_Ani;
	}
	private void SetCoinMakeTime(string arg_Result, int arg_Sec)
	{
		UILabel lbl_Result = ObjectFinder.Seek(gameObject, "[group_product_time]", "lbl_value_result").GetComponent<UILabel>();
		lbl_Result.text = arg_Result;

		// A zero difference hides the added group instead of showing a zero.
		if (arg_Sec == 0)
		{
			ObjectFinder.Seek(gameObject, "[group_product_time]", "[group_value_added]").SetActive(false);
		}
		else
		{
			ObjectFinder.Seek(gameObject, "[group_product_time]", "[group_value_added]").SetActive(true);

			string inc_Time = TimeToString.SecToString(arg_Sec);
			UILabel lbl_Added = ObjectFinder.Seek(gameObject, "[group_product_time]", "[group_value_added]", "lbl_value").GetComponent<UILabel>();
			lbl_Added.text = inc_Time;
		}
	}
	private void SetCoinAmount(int arg_Result, int arg_Added)
	{
		UILabel lbl_Result = ObjectFinder.Seek(gameObject, "[group_product_value]", "lbl_value_result").GetComponent<UILabel>();
		// "#,##0" groups thousands, so 12500 shows as 12,500 under a culture using commas.
		lbl_Result.text = arg_Result.ToString("#,##0");

		if (arg_Added == 0)
		{
			ObjectFinder.Seek(gameObject, "[group_product_value]", "[group_value_added]").SetActive(false);
		}
		else
		{
			ObjectFinder.Seek(gameObject, "[group_product_value]", "[group_value_added]").SetActive(true);

			UILabel lbl_Added = ObjectFinder.Seek(gameObject, "[group_product_value]", "[group_value_added]", "lbl_value").GetComponent<UILabel>();
			lbl_Added.text = arg_Added.ToString("#,##0");
		}
	}
	private void SetMapSize(string arg_Current, string arg_Next)
	{
		UILabel lbl_Result = ObjectFinder.Seek(gameObject, "[group_town_size]", "lbl_value_result").GetComponent<UILabel>();
		lbl_Result.text = arg_Next;

		// mapsize is split on 'x' as width and height; "20x20" to "24x22" gives added text "4x2".
		// A value without 'x' or with non-integer parts throws here.
		string [] result_Cur = arg_Current.Split('x');
		string [] result_Next = arg_Next.Split('x');

		// The added group is hidden only when both dimensions are unchanged.
		if (int.Parse(result_Next[0]) - int.Parse(result_Cur[0]) == 0 &&
		    int.Parse(result_Next[1]) - int.Parse(result_Cur[1]) == 0)
		{
			ObjectFinder.Seek(gameObject, "[group_town_size]", "[group_value_added]").SetActive(false);
		}
		else
		{
			ObjectFinder.Seek(gameObject, "[group_town_size]", "[group_value_added]").SetActive(true);

			UILabel lbl_Added = ObjectFinder.Seek(gameObject, "[group_town_size]", "[group_value_added]", "lbl_value").GetComponent<UILabel>();
			lbl_Added.text = string.Format("{0}x{1}", (int.Parse(result_Next[0]) - int.Parse(result_Cur[0])), 
			                (int.Parse(result_Next[1]) - int.Parse(result_Cur[1])));
		}
	}

	private void SetUpgradeTime(int arg_Time)
	{
		UILabel lbl_Time = ObjectFinder.Seek(gameObject, "[group_upgrade_time]", "Label").GetComponent<UILabel>();
		// The text loaded by TextConvertor.Load(2010) is used as a format string, and the upgrade
		// duration fills its {0}.
		lbl_Time.text = string.Format(TextConvertor.Load(2010), TimeToString.SecToString(arg_Time));
	}
	private void SetUpgradePrice(CostType arg_Type, int arg_Cost)
	{
		UISprite img_Frame = ObjectFinder.Seek(gameObject, "[btn_upgrade]", "img_icon").GetComponent<UISprite>();
		AssetResourcePool AssetPool = Undisposables.m_ResourcePool;
		// Coin selects sprite 1 of the currency atlas and every other cost type selects sprite 2.
		AssetPool.SetSprite(img_Frame, AssetResourcePool.AtlasType.CURRENCY, (arg_Type == CostType.COIN) ? 1 : 2);

		UILabel lbl_Cost = ObjectFinder.Seek(gameObject, "[btn_upgrade]", "lbl").GetComponent<UILabel>();
		lbl_Cost.text = arg_Cost.ToString("#,##0");
	}
}
