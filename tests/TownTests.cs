using System;
using System.IO;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

// Issue 7's jobs: the town's load chain from Player's 4_GamePlay builder through sschd_City, against the stand-in server.
[Collection("UnityHost")]
public class TownTests : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "TownTests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() { if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true); }

	[Fact]
	public void EnterMyTown()
	{
		Play.SignIn(m_Data);
		Play.Server.Given[typeof(UserGameDataBasicResponseV2)] = r =>
		{
			UserGameDataBasicResponseV2 user = (UserGameDataBasicResponseV2)r;
			user.Level = 2; user.Coin = 300; user.Cash = 7; user.NickName = "Mina";
			return user;
		};
		Play.Call(Play.SM + "OnClick_Start", () => Play.Scene() == "4_GamePlay");
		Play.Until(() => !Play.Active("Undisposables/LoadingMonitor"));
		Assert.Equal("2", Play.Text("UI/rootview_UserInfo/[group_user_info]/[level]/lbl_value"));
		Assert.Equal("300", Play.Text("UI/rootview_UserInfo/[group_coin]/lbl_value"));
		Assert.Equal("7", Play.Text("UI/rootview_UserInfo/[group_star]/lbl_value"));
		Assert.Equal("Mina", Play.Text("UI/rootview_UserInfo/[group_user_info]/lbl_name"));
	}
}
