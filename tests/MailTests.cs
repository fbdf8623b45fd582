/*
 * Checks the mail features from the town: the menu bar's new-mail badge, the mailbox's gift and
 * notice lists, claiming a gift, and the daily reward opened from the options. Each test signs in
 * with its own temp folder, sets stub server answers by response type, then calls Enter, which
 * loads the gameplay scene and waits until loading ends and no request is blocking. Gifts sets the
 * gift check answer and the gift list answer from the same array, so the badge and the mailbox
 * agree. Texts joins several labels with spaces so one assertion checks a whole row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// The new-mail badge, the mailbox's gifts and notices, the daily reward.
[Collection("UnityHost")]
public class MailTests : IDisposable
{
	const string BOX = "UI/rootview_Mailbox", CELL = BOX + "/Root/view_Mail/view_Scroll/List/Contents/", NOTICE = BOX + "/Root/view_Notice/view_Scroll/List/Contents/";
	/// <summary>
	/// A key beyond the int range, to check that gift keys stay whole in labels and in the seen-key
	/// preference.
	/// </summary>
	const long BIG = 1234567890123456789;
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "MailTests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	/// <summary>
	/// Every gift is 500 of a currency item from GM and expires; left is the remaining time shown,
	/// so TimeSpan.Zero gives the zero-minute label.
	/// </summary>
	static SystemGift Gift(long key, int id, TimeSpan left) => new SystemGift { GiftKey = key, SenderName = "GM", Message = "gift " + key, RewardType = RewardTypes.CURRENCY, ItemId = id, ItemCount = 500, IsExpire = true, ExpireDate = left };

	/// <summary>
	/// A reward unit of count coins, the shape both the gift claim and the daily reward answer
	/// with.
	/// </summary>
	static RewardNormalTypeResultUnit Coins(int count) => new RewardNormalTypeResultUnit { AcquireRewardSlot = new UserRewardSlot { RewardType = RewardTypes.CURRENCY, ItemId = (int)CostTypes.COIN, ItemCount = count } };

	static void Gifts(params SystemGift[] gifts)
	{
		// GiftCount is the array length and LastGiftKey the first gift's key, or 0 when there are
		// none.
		Play.Server.Given[typeof(SystemGiftCheckResponse)] = r => { SystemGiftCheckResponse c = (SystemGiftCheckResponse)r; c.GiftCount = gifts.Length; c.LastGiftKey = gifts.Length == 0 ? 0 : gifts[0].GiftKey; return c; };
		Play.Server.Given[typeof(SystemGiftResponse)] = r => { SystemGiftResponse g = (SystemGiftResponse)r; g.GiftList = new List<SystemGift>(gifts); return g; };
	}

	/// <summary>
	/// Reads each label under root and joins them with single spaces.
	/// </summary>
	static string Texts(string root, params string[] paths) => string.Join(" ", Array.ConvertAll(paths, p => Play.Text(root + p)));

	// (signed in) the server's gifts given, in the town with no request on the way
	static void Enter(params SystemGift[] gifts)
	{
		Gifts(gifts);
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		// Waiting for the network block as well means the test's first action is not dropped
		// behind a load request.
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor") && !Undisposables.m_NetworkManager.m_Block);
	}

	[Fact]
	public void NewMailBadgeFollowsGiftCheck()
	{
		const string BADGE = "UI/rootview_MenuBar/view_UserTown/[group_left]/[btn_mail]/lbl_Badge";
		Play.SignIn(m_Data);
		Enter();
		Assert.False(Play.Active(BADGE));
		// The answers change after entry, so the badge has to follow the background check, not the
		// entry load.
		Gifts(Gift(5, 1, TimeSpan.Zero));
		UnityHost.Frame(GameSettings.mail_background_update_interval);	// the looper's next check
		Play.Until(() => Play.Active(BADGE));
	}

	[Fact]
	public void MailboxListsAndClaimsGifts()
	{
		SystemGift cash = Gift(9, (int)CostTypes.CASH, TimeSpan.Zero);
		Play.SignIn(m_Data);
		// The big-key coin gift with two days left, then the cash gift already at zero.
		Enter(Gift(BIG, (int)CostTypes.COIN, TimeSpan.FromDays(2)), cash);
		Play.Call("UI/rootview_MenuBar OnClick_Mail", () => Play.Active(CELL + "1/view_Enabled"));
		// Row 0's message, sender, count and time, then row 1's time, in that order.
		Assert.Equal("gift " + BIG + " GM 500 보관시간 : 2일 보관시간 : 0분", Texts(CELL, "0/view_Enabled/view_Message/lbl_Normal", "0/view_Enabled/view_Message/view_Name/name_txt",
			"0/view_Enabled/view_Item/lbl_Background/lbl_Normal", "0/view_Enabled/view_Item/lbl_Time", "1/view_Enabled/view_Item/lbl_Time"));	// the second expired
		Assert.True(Play.Active(CELL + "0/view_Enabled/view_Message/img_New"));

		int coins = UserInfoManager.prop_Coin;
		// The claim answers with 500 coins; Gifts(cash) makes the refreshed list hold only the
		// cash gift, and the test waits for row 1 to show its disabled view.
		Play.Server.Given[typeof(SystemGiftGetItemResponse)] = r => { SystemGiftGetItemResponse g = (SystemGiftGetItemResponse)r; g.RewardNormalTypeResultUnit = Coins(500); return g; };
		Gifts(cash);
		Play.Call(CELL + "0 Onclick_Acquire", () => Play.Active(CELL + "1/view_Disabled"));
		// The coin label uses thousands separators, so 1234 coins plus 500 shows as 1,734.
		Assert.Equal((coins + 500).ToString("#,##0"), Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));
		Play.Call(BOX + " Onclick_Close", () => !Play.Active(BOX));
		Assert.True(PlayerPrefs.HasKey("isNew_Gift_" + BIG));	// seen: the key as the cell reads it
	}

	[Fact]
	public void NoticesInTheMailbox()
	{
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(SystemNoticeResponse)] = r =>
		{
			SystemNoticeResponse n = (SystemNoticeResponse)r;
			// A new-type notice with a start date and an open parameter, then a plain one whose
			// OpenType 1 opens its parameter as a link.
			n.NoticeList.Add(new SystemNotice { NoticeKey = 1, NoticeType = NoticeTypes.New, Message = "Festival", NoticeStartTime = new DateTime(2026, 12, 1), OpenParameter = "festival" });
			n.NoticeList.Add(new SystemNotice { NoticeKey = 2, Message = "Cafe", OpenType = 1, OpenParameter = "http://cafe.example" });
			return n;
		};
		Enter();
		NoticeTab();
		// The first row uses the new view with a year.month.day date; the second uses the old
		// view.
		Assert.Equal("Festival 2026.12.01 Cafe", Texts(NOTICE, "0/view_New/view_Message/lbl_Normal", "0/view_New/view_Message/date/name_txt", "1/view_Old/view_Message/lbl_Normal"));
		Play.Call(NOTICE + "1 Onclick_Show", () => UnityHost.OpenedUrls.Contains("http://cafe.example"));
	}

	/// <summary>
	/// Opens the mailbox, waits for its mail view, then switches to the notice tab through the
	/// toggle handler with the tab's normal toggle.
	/// </summary>
	static void NoticeTab()
	{
		Play.Call("UI/rootview_MenuBar OnClick_Mail", () => Play.Active(BOX + "/Root/view_Mail"));
		Player.Lookup(BOX).GetComponent<rootview_Mailbox>().Onchange_Toggle(Player.Lookup(BOX + "/Root/view_Tabs/view_toggle_Notice/toggle_Normal"));
	}

	[Fact]
	public void DailyRewardFromOptions()
	{
		const string DAILY = "UI/rootview_Daily/Root/";
		Play.SignIn(m_Data);
		Enter();
		// The check answer puts the reward on month 12, day 3.
		Play.Server.Given[typeof(DailyRewardEventCheckResponse)] = r => { DailyRewardEventCheckResponse c = (DailyRewardEventCheckResponse)r; c.DailyRewardMonth = 12; c.DailyRewardDay = 3; return c; };
		Play.Server.Given[typeof(DailyRewardEventGetItemResponse)] = r =>
		{
			DailyRewardEventGetItemResponse g = (DailyRewardEventGetItemResponse)r;	// month and day echoed
			g.DailyRewardNextTime = TimeSpan.FromHours(5);
			g.RewardUnitList.Add(Coins(100));
			return g;
		};
		int coins = UserInfoManager.prop_Coin;
		Play.Call("UI/rootview_Option OnClick_DailyOpen", () => Play.Text(DAILY + "lbl_time") == "05:00:00");	// today's reward taken
		Assert.Equal(coins + 100, UserInfoManager.prop_Coin);
		// The month label reads 12 and the next cell is day 4; only day 3 carries the check.
		Assert.Equal("12 4", Texts(DAILY, "lbl_month", "[group_list]/day_4/lbl_day"));
		Assert.True(Play.Active(DAILY + "[group_list]/day_3/icon_check") && !Play.Active(DAILY + "[group_list]/day_4/icon_check"));
	}

	[Fact]
	public void NoticeImageFromTheResourceServer()
	{
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(SystemNoticeResponse)] = r => { SystemNoticeResponse n = (SystemNoticeResponse)r; n.NoticeList.Add(new SystemNotice { NoticeKey = 3, OpenParameter = "notice_1" }); return n; };
		Enter();
		Play.Until(() => !Play.Active("UI/rootview_Notice"));	// the images fetched
		NoticeTab();
		// Null while the notice window's texture child is not found.
		Func<Texture> image = () => Player.Lookup("UI/rootview_Notice/view_Notice/texture_Content")?.GetComponent<UITexture>().mainTexture;
		Play.Call(NOTICE + "0 Onclick_Show", () => image() != null);
		Assert.Equal(8, image().width);	// the server's 8x4 placeholder, not a blank 700x400
	}

	// the server refuses the notices: the town's load chain goes on and the notice window goes away
	[Fact]
	public void RefusedNoticesLetTheTownLoad()
	{
		Play.SignIn(m_Data);
		// A nonzero result number refuses the notices.
		Play.Server.Given[typeof(SystemNoticeResponse)] = r => { SystemNoticeResponse n = (SystemNoticeResponse)r; n.ResultNumber = 1; return n; };
		Enter();
		Assert.False(Play.Active("UI/rootview_Notice"));
	}
}
