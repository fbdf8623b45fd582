using System;
using System.IO;
using UnityEngine;
using VELROVIK;
using VELROVIK.ClientServerPacket.ToClient;
using VELROVIK.ShareDataFormat;
using Xunit;

// Building completion and the inventory window (rootview_Inventory), from Player's 4_GamePlay builder.
[Collection("UnityHost")]
public class BuildingTests : IDisposable
{
	/// <summary>
	/// xunit makes a new instance per test, so each test gets its own save folder; Dispose deletes
	/// it again.
	/// </summary>
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "BuildingTests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Strings passed to Play.Call read as an object path, a space and a method name, optionally
	/// followed by another object path as its argument, as in the purchase call below.
	/// </summary>
	const string OBJ = "Viewport/Objects/", OK = "UI/mbox_Window_Confirm OnClick_OK", INV = "UI/rootview_Inventory", CELL = INV + "/Root/view_SlotBase/view_SlotContainer/view_Contents/";

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	/// <summary>
	/// Wraps a typed edit into the object-typed entry for that response type; assigning the indexer
	/// replaces any earlier answer for the same type.
	/// </summary>
	static void Give<T>(Func<T, T> answer) { Play.Server.Given[typeof(T)] = r => answer((T)r); }
	/// <summary>
	/// Tests wait on this before asserting, so a step does not count as finished while the network
	/// manager's m_Block flag is still set.
	/// </summary>
	static bool Idle() { return !Undisposables.m_NetworkManager.m_Block; }

	// 6x6 tiles, 7 stars, and what the test gives
	void Town(Action given)
	{
		Play.SignIn(m_Data);
		Give<UserGameDataBasicResponseV2>(u => { u.Level = 2; u.Cash = 7; u.MapSize = new UserTileSize { Width = 6, Height = 6 }; return u; });
		given();
		// All answers are in place before OnClick_Start, and the call returns once the scene has
		// switched to 4_GamePlay.
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		// Waiting for the loading monitor to hide lets the map objects that later lookups rely on
		// be built first.
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
	}

	// the house completes when its time is up (HouseBuildComplete); the factory at once for stars, one a 10 minutes left (FactoryBuildCompleteWithCash)
	[Fact]
	public void BuildingsComplete()
	{
		Town(() =>	// a house (1) and a factory (1) under construction, the house's time up, the factory's in an hour
		{
			Give<UserGameDataMapPieceResponse>(m =>
			{
				m.MapPieces.Add(new UserMapPiece { MapPieceIndex = 7, BuildingType = BuildingTypes.MANDRAKE_HOUSE, BuildingId = 1 });
				m.MapPieces.Add(new UserMapPiece { MapPieceIndex = 21, BuildingType = BuildingTypes.FACTORY, BuildingId = 1 });
				return m;
			});
			Give<UserGameDataHouseOnMapResponse>(h => { h.HousesOnMap.Add(new UserHouseOnMap { HouseId = 1, Level = 1, IsBuildState = true }); return h; });
			Give<UserGameDataFactoryOnMapResponse>(f => { f.FactoriesOnMap.Add(new UserFactoryOnMap { FactoryId = 1, IsBuildState = true, BuildCompleteLeftTime = TimeSpan.FromHours(1) }); return f; });
			// The changed house copies the HouseId already on the response it is handed, so the
			// answer fits whichever house asked.
			Give<HouseBuildCompleteResponse>(c => { c.ChangedHouseOnMap = new UserHouseOnMap { HouseId = c.HouseId, Level = 1 }; return c; });
		});
		House house = Player.Lookup(OBJ + "Houses/1").GetComponent<House>();
		Play.Until(() => house.m_CurrentState == HouseState.NORMAL && Idle());
		Factory factory = Player.Lookup(OBJ + "Factories/1").GetComponent<Factory>();
		// The factory shares the HouseState enum; with an hour left it is still building.
		Assert.Equal(HouseState.GROWING_UP, factory.m_CurrentState);
		Play.Call(OBJ + "Factories/1 OnClick_MainCollider", () => Play.Active("UI/mbox_Window_Confirm"));
		// The price is one star per started 10 minutes left: 60 minutes / 10 = 6.
		Assert.Equal("6", Play.Text("UI/mbox_Window_Confirm/[cost]/lbl_value"));
		Give<FactoryBuildCompleteWithCashResponse>(c => { c.ChangedFactoryOnMap = new UserFactoryOnMap { FactoryId = 1 }; c.ChangedCurrency = new UserCost { CostType = CostTypes.CASH, Cost = 1 }; return c; });
		Play.Call(OK, () => factory.m_CurrentState == HouseState.NORMAL && Idle());
		// The star label follows the answer's ChangedCurrency of 1, which also matches 7 − 6.
		Assert.Equal("1", Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value"));
	}

	// the menu bar's inventory: a tab's cells show what is stored; a cell's install takes it out onto the map to place, OK builds it (HouseBuildOnMapFromInventory)
	[Fact]
	public void InventoryWindowPlacesAHouse()
	{
		Town(() => { });
		InventoryManager.AddItem(ItemCategory.HOUSE, 1, 1, new HouseInfo { HouseId = 1, Level = 1 });
		InventoryManager.AddItem(ItemCategory.FACTORY, 1, 1, new FactoryInfo { m_UID = 1 });
		Play.Call("UI/rootview_MenuBar OnClick_Inventory", () => Play.Active(CELL + "0/view_HOUSE"));
		Assert.Equal("Mandy's Field", Play.Text(CELL + "0/view_HOUSE/lbl_name"));
		// Only one house is stored, so no second cell is shown.
		Assert.False(Play.Active(CELL + "1"));
		Tab("Factory", () => Play.Text(CELL + "0/view_FACTORY/lbl_name") == "Bakery");
		Assert.False(Play.Active(CELL + "0/view_HOUSE"));
		Tab("House", () => Play.Active(CELL + "0/view_HOUSE"));
		// The cell's path is passed as the argument. The call returns when a Seed(Clone) house
		// shows on the map for placing, and the inventory window is closed by then.
		Play.Call(INV + " onclick_Purchase " + CELL + "0", () => Play.Active(OBJ + "Houses/Seed(Clone)"));
		Assert.False(Play.Active(INV));
		House house = Player.Lookup(OBJ + "Houses/Seed(Clone)").GetComponent<House>();
		Give<HouseBuildOnMapFromInventoryResponse>(b => { b.HouseOnMap = new UserHouseOnMap { HouseId = 1, Level = 1 }; return b; });
		// Drags by the difference between tile 7's position and the house's current one, so it
		// lands on tile 7.
		house.ondrag_handler_Move(house.GetPosition(7) - (Vector2)house.transform.localPosition);
		house.onpress_handler_Move(false);
		Player.Frames(2);
		house.onclick_handler_OK();
		// Once built, the placed house appears under its server id 1, and the house list in the
		// inventory is emptied.
		Play.Until(() => Play.Active(OBJ + "Houses/1") && Idle());
		Assert.Empty(InventoryManager.m_list_HouseInfo);
	}

	// a tab's toggle checked (onclick_ChangeTab)
	static void Tab(string name, Func<bool> done)
	{
		string toggle = INV + "/Root/view_Tabs/view_toggle_" + name + "/toggle_Normal";
		// The toggle's value is set directly, and then onclick_ChangeTab is called with the
		// toggle's path as its argument; done decides when the new tab has shown.
		Player.Lookup(toggle).GetComponent<UIToggle>().value = true;
		Play.Call(INV + " onclick_ChangeTab " + toggle, done);
	}
}
