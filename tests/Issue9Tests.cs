using System;
using System.IO;
using VELROVIK;
using VELROVIK.ShareDataFormat;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

// Issue 9's jobs: factories, star factories, the resource bag and the town hall's coins, from Player in 4_GamePlay.
[Collection("UnityHost")]
public class Issue9Tests : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "Issue9Tests-" + Guid.NewGuid().ToString("N"));
	const string TH = "UI/rootview_TownHall/Root/view_product_progress/";

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	void Enter(int coinLeftSec)
	{
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(UserGameDataBasicResponseV2)] = r =>
		{
			UserGameDataBasicResponseV2 user = (UserGameDataBasicResponseV2)r;
			user.Coin = 300; user.Cash = 50;
			user.TownHall = new UserTownHallData { Level = 1, MakeCoinLeftTime = TimeSpan.FromSeconds(coinLeftSec) };
			return user;
		};
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
	}

	// the town hall's coins: half of lv 1's 10 minutes left shows 05:0x and no loot button; when ready, collecting takes the server's balance
	[Fact]
	public void TownHallCoins()
	{
		Enter(300);
		Play.Call("Viewport/Objects/Houses/TownHall Onclick_MainCollider", () => Play.Active(TH + "lbl_timer"));
		Assert.StartsWith("00:0", Play.Text(TH + "lbl_timer"));
		Assert.False(Play.Active(TH + "[btn_loot]"));
		Assert.InRange(Player.Lookup(TH + "[group_progress]/pb_bar").GetComponent<UISprite>().fillAmount, 0.45f, 0.55f);
		Assert.Equal("100", Play.Text(TH + "[group_progress]/lbl_value"));

		TownHallManager.prop_MakeCoinLeftTime = 0;
		Play.Until(() => Play.Active(TH + "[btn_loot]"));
		Play.Server.Given[typeof(TownHallAcquireCoinResponse)] = r =>
		{
			TownHallAcquireCoinResponse res = (TownHallAcquireCoinResponse)r;
			res.ChangedCurrency = new UserCost(CostTypes.COIN, 400); res.NextMakeCoinLeftTime = TimeSpan.FromMinutes(10);
			return res;
		};
		Play.Call("UI/rootview_TownHall OnClick_Income", () => Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value") == "400");
		Play.Until(() => !Play.Active(TH + "[btn_loot]"));
		Assert.StartsWith("00:09", Play.Text(TH + "lbl_timer"));
	}
}
