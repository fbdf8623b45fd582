using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// Issue 12's jobs: the new-mail badge, the mailbox and its gifts, notices, the daily reward; against the stand-in server.
[Collection("UnityHost")]
public class Issue12Tests : IDisposable
{
	const string CELL = "UI/rootview_Mailbox/Root/view_Mail/view_Scroll/List/Contents/", BADGE = "UI/rootview_MenuBar/view_UserTown/[group_left]/[btn_mail]/lbl_Badge";
	const long BIG = 1234567890123456789;
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "Issue12Tests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static SystemGift Gift(long key, int id, int count, bool expire, TimeSpan left)
	{
		return new SystemGift { GiftKey = key, SenderName = "GM", Message = "gift " + key, RewardType = RewardTypes.CURRENCY, ItemId = id, ItemCount = count, IsExpire = expire, ExpireDate = left };
	}

	static void Gifts(params SystemGift[] gifts)
	{
		Play.Server.Given[typeof(SystemGiftCheckResponse)] = r => { SystemGiftCheckResponse c = (SystemGiftCheckResponse)r; c.GiftCount = gifts.Length; c.LastGiftKey = gifts.Length == 0 ? 0 : gifts[0].GiftKey; return c; };
		Play.Server.Given[typeof(SystemGiftResponse)] = r => { SystemGiftResponse g = (SystemGiftResponse)r; g.GiftList = new List<SystemGift>(gifts); return g; };
	}

	// signed in, the server's gifts given, in the town with no request on the way
	void Town(params SystemGift[] gifts)
	{
		Play.SignIn(m_Data);
		Gifts(gifts);
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor") && !Undisposables.m_NetworkManager.m_Block);
	}

	[Fact]
	public void NewMailBadgeFollowsGiftCheck()
	{
		Town();
		Assert.False(Play.Active(BADGE));
		Gifts(Gift(5, 1, 10, false, TimeSpan.Zero));
		UnityHost.Frame(GameSettings.mail_background_update_interval);	// the looper's next check
		Play.Until(() => Play.Active(BADGE));
	}

	[Fact]
	public void MailboxListsAndClaimsGifts()
	{
		SystemGift coin = Gift(BIG, (int)CostTypes.COIN, 500, true, TimeSpan.FromDays(2)), cash = Gift(9, (int)CostTypes.CASH, 3, true, TimeSpan.Zero);
		Town(coin, cash);
		Play.Call("UI/rootview_MenuBar OnClick_Mail", () => Play.Active(CELL + "1/view_Enabled"));
		Assert.Equal("gift " + BIG, Play.Text(CELL + "0/view_Enabled/view_Message/lbl_Normal"));
		Assert.Equal("GM", Play.Text(CELL + "0/view_Enabled/view_Message/view_Name/name_txt"));
		Assert.Equal("500", Play.Text(CELL + "0/view_Enabled/view_Item/lbl_Background/lbl_Normal"));
		Assert.Equal("보관시간 : 2일", Play.Text(CELL + "0/view_Enabled/view_Item/lbl_Time"));
		Assert.Equal("보관시간 : 0분", Play.Text(CELL + "1/view_Enabled/view_Item/lbl_Time"));	// expired
		Assert.True(Play.Active(CELL + "0/view_Enabled/view_Message/img_New") && Play.Active(CELL + "2/view_Disabled"));

		int coins = UserInfoManager.prop_Coin;
		Play.Server.Given[typeof(SystemGiftGetItemResponse)] = r =>
		{
			SystemGiftGetItemResponse g = (SystemGiftGetItemResponse)r;
			g.RewardNormalTypeResultUnit = new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot { RewardType = RewardTypes.CURRENCY, ItemId = (int)CostTypes.COIN, ItemCount = 500 } };
			return g;
		};
		Gifts(cash);
		Play.Call(CELL + "0 Onclick_Acquire", () => Play.Active(CELL + "1/view_Disabled"));
		Assert.Equal(coins + 500, UserInfoManager.prop_Coin);
		Assert.Equal((coins + 500).ToString(), Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));
		Assert.Equal("gift 9", Play.Text(CELL + "0/view_Enabled/view_Message/lbl_Normal"));

		Play.Call("UI/rootview_Mailbox Onclick_Close", () => !Play.Active("UI/rootview_Mailbox"));
		Assert.True(PlayerPrefs.HasKey("isNew_Gift_" + BIG));	// seen: the key as the cell reads it
	}

	[Fact]
	public void DailyRewardFromOptions()
	{
		const string DAYS = "UI/rootview_Daily/Root/[group_list]/day_";
		Town();
		Play.Server.Given[typeof(DailyRewardEventCheckResponse)] = r => { DailyRewardEventCheckResponse c = (DailyRewardEventCheckResponse)r; c.DailyRewardMonth = 12; c.DailyRewardDay = 3; return c; };
		Play.Server.Given[typeof(DailyRewardEventGetItemResponse)] = r =>
		{
			DailyRewardEventGetItemResponse g = (DailyRewardEventGetItemResponse)r;	// month and day echoed
			g.DailyRewardNextTime = TimeSpan.FromHours(5);
			g.RewardUnitList.Add(new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot { RewardType = RewardTypes.CURRENCY, ItemId = (int)CostTypes.COIN, ItemCount = 100 } });
			return g;
		};
		int coins = UserInfoManager.prop_Coin;
		Play.Call("UI/rootview_Option OnClick_DailyOpen", () => Play.Text("UI/rootview_Daily/Root/lbl_time") == "05:00:00");	// today's reward taken
		Assert.Equal(coins + 100, UserInfoManager.prop_Coin);
		Assert.Equal("12", Play.Text("UI/rootview_Daily/Root/lbl_month"));
		Assert.True(Play.Active(DAYS + "3/icon_check") && !Play.Active(DAYS + "4/icon_check"));
		Assert.Equal("4", Play.Text(DAYS + "4/lbl_day"));
	}
}
