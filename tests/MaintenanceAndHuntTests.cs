using System;
using System.IO;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// The scene parts Player's builders lacked: the logo scene and the maintenance window's button; the treasure hunt's cells.
[Collection("UnityHost")]
public class MaintenanceAndHuntTests : IDisposable
{
	const string W = "UI/rootview_Maintenence", TR = "UI/rootview_Treasure/Root/", MAP = TR + "view_Map/", AM = TR + "view_Area/[group_add_member]", NUM = AM + "/[window]/[selected_num]/lbl_value";
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "MaintenanceAndHuntTests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	static void Give<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }

	// the server under maintenance: the window with its texts; its button goes back to the logo scene, whose patch, the server passing now, reaches the lobby
	[Fact]
	public void MaintenanceWindowBringsThePatchBack()
	{
		// The state file's contents are read before it is overwritten, so the finally restores
		// them even when an assertion fails.
		string cfg = Path.Combine(UnityHost.ProjectRoot, "stubs/GameServer/www/Android/ServerState.cfg"), pass = File.ReadAllText(cfg);
		try
		{
			// The maintenance state, with the two messages the window shows.
			File.WriteAllText(cfg, "{\"State\":\"Maintenance_Normal\",\"msg_Normal\":\"Tidying the town.\",\"msg_DueTime\":\"until 14:00\"}");
			Play.Boot(m_Data);
			Play.Until(() => Play.Active(W) && Play.Text(W + "/lbl_desc") == "Tidying the town.");
			Assert.Equal("until 14:00", Play.Text(W + "/[group_time]/lbl_time"));
			// Restored before the button is pressed, so the logo scene's patch finds the server
			// passing.
			File.WriteAllText(cfg, pass);
			Play.Call(W + " onclick_Maintenance", () => Play.Scene() == "0_Logo");
			Play.Title();	// the local DB loads only once the patch is through
		}
		finally { File.WriteAllText(cfg, pass); }
	}

	// the tavern's treasure map: a spot, its detail, a mandrake chosen, the hunt started (a fifth of its time left: two of three check points passed), the working bar
	[Fact]
	public void TreasureHuntFromTheTavern()
	{
		Play.SignIn(m_Data);
		// The town hall and the treasure hall both get level 1 in one chained assignment.
		Give<UserGameDataBasicResponseV2>(u => { u.Level = 2; u.Coin = 900; u.TownHall.Level = u.TreasureHall.Level = 1; u.MapSize = new UserTileSize { Width = 4, Height = 4 }; return u; });
		Give<UserGameDataMapPieceResponse>(m => { m.MapPieces.Add(new UserMapPiece { MapPieceIndex = 5, BuildingType = BuildingTypes.MANDRAKE_HOUSE, BuildingId = 1 }); return m; });
		Give<UserGameDataHouseOnMapResponse>(h => { h.HousesOnMap.Add(new UserHouseOnMap { HouseId = 1, Level = 1 }); return h; });
		Give<UserGameDataResourceInventoryResponse>(b => { b.MaxItemTotalCount = 50; b.InvenoryLevel = 1; b.ResourceItems.Add(new UserItem(1, 1, 2)); return b; });
		Give<TreasureStartResponse>(t =>
		{
			// 2 minutes left of 10 is a fifth. With check points at thirds, 80% elapsed has passed
			// the first two, so stages 0 and 1 show and stage 2 does not.
			t.UserRunningTreasure = new UserRunningTreasure { TreasureUid = 1, CompleteLeftTime = TimeSpan.FromMinutes(2) };
			for (int i = 0; i < 3; i++)
				t.UserRunningTreasure.TreasureCheckPointList.Add(new UserRunningTreasure.UserTreasureCheckPoint { TreasureRewardSlot = new UserRewardSlot { RewardType = RewardTypes.RESOURCE, ItemId = 2, ItemCount = 10 } });
			return t;
		});
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		Play.Call("Viewport/Objects/Buildings/Tavern Onclick_MainCollider", () => Play.Text(TR + "ctl_Window_Request/lbl_Normal_Name") == "Kon");
		Play.Call("UI/rootview_Treasure Onclick_TreasureHunt", () => Play.Text(MAP + "[group_list]/[group_list]/0/[spot]/lbl_name") == "Old well");
		// No hunt is running yet, so the working list shows its empty state.
		Assert.True(Play.Active(MAP + "view_Working/[list_empty]") && !Play.Active(MAP + "view_Working/[list]/0"));
		Play.Call(MAP + "[group_list]/[group_list]/0 Onclick_Unit", () => Play.Text(TR + "view_Area/[group_map_desc]/[group_desc]/lbl_name") == "Old well");
		// One house means one mandrake can be chosen: 0/1 before the pick, 1/1 after it.
		Play.Call(TR + "view_Area Onclick_MandSelector", () => Play.Text(NUM) == "0/1");
		Play.Call(AM + " Onclick_Unit " + AM + "/[window]/scrview/view_List/row0/u0", () => Play.Text(NUM) == "1/1");
		Play.Call(AM + " Onclick_Select", () => Play.Active(TR + "view_Area/[group_set_member]/[group_set_member]/[type_0]/c0/icon_mand"));
		Play.Call(TR + "view_Area Onclick_StartExplore", () => Play.Active("UI/mbox_Window_Confirm"));
		Play.Call("UI/mbox_Window_Confirm OnClick_OK", () => Play.Text(TR + "view_Tamhum_Detail/[group_stage]/1/lbl_value") == "RESOURCE x 10");
		Assert.False(Play.Active(TR + "view_Tamhum_Detail/[group_stage]/2"));
		// The spot is marked as being explored, and the working list is no longer empty.
		Assert.True(Play.Active(MAP + "[group_list]/[group_list]/0/[spot]/[exploring]") && !Play.Active(MAP + "view_Working/[list_empty]"));
		Play.Until(() => Play.Text(MAP + "view_Working/[list]/0/[group_arrive_time]/lbl_value").StartsWith("00:01:"));	// its cell sets the time in Update, from the frame after it is shown
	}
}
