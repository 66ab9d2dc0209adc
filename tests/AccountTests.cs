// Registering, quick login, role creation and the login screen's announcements, and the login's refusals: a new account
// (replies newaccount.txt) registers or logs in quickly and creates its role; a wrong password and a too-short account
// name are refused.
using UnityEngine;
using Xunit;

public class AccountTests
{
	/// <summary>
	/// Path of the error message box under GameRun.Box; the refusals read its "/Label" child, and
	/// each check tests for null before activeInHierarchy because the box may not exist yet.
	/// </summary>
	const string Box = GameRun.Box + "box(error)";


	[Fact]
	public void QuickLoginLogsInWithTheAccountTheServerMakes()
	{
		// The replies in newaccount.txt answer this run's server; no name is typed here, so any
		// account name sent must come from those replies.
		using (var run = new GameRun("newaccount.txt"))
		{
			run.ToLoginScreen();
			run.Do("click Button_kuaisu");
			Assert.True(run.Until(() => Application.loadedLevelName == "SelectRole"), "no role to create");
			// Type 8 must reach the server, and a type-1 message must carry the name quick0001
			// that the replies supply.
			Assert.True(run.Sent(8));
			Assert.True(run.Sent(1, "\"Name\":\"quick0001\""));
		}
	}

	[Fact]
	public void RegisteredAccountCreatesItsRoleAndReachesTheMainPage()
	{
		using (var run = new GameRun("newaccount.txt"))
		{
			run.ToLoginScreen();
			run.Do("click Button_ZhuCe");
			run.Do("type Login/Input_userName newuser01");
			run.Do("type Login/Input_passWord abc123");
			// The confirming field gets the same password as the first, so only the name decides
			// whether registration goes through.
			run.Do("type Login/Input_ensurePassWord abc123");
			run.Do("click Login/Button_zhuce");
			Assert.True(run.Until(() => Application.loadedLevelName == "SelectRole"), "no role to create");
			// The registration message (type 6) carries the typed name as AccName.
			Assert.True(run.Sent(6, "\"AccName\":\"newuser01\""));

			run.Do("click btnSelGirl");
			run.Do("type Input_name 小明");
			run.Do("click Button_Next");
			// Card 10002 is the one the later checks expect in the sent message and on the first
			// team slot.
			run.Do("click ChoukaPanel/10002");
			// Both conditions sit in one Until so the check waits past the level load until the
			// home page has drawn the typed role name.
			Assert.True(run.Until(() => Application.loadedLevelName == "Game" && run.Label(GameRun.Home + "PlayerInfo/labelName") == "小明"));
			// The role message (type 4) carries head 201 for the girl chosen above and the clicked
			// card 10002.
			Assert.True(run.Sent(4, "\"PlyHead\":201", "\"SelectCardID\":10002"));
			// The short wait gives the team slot time to get its texture, whose name kapai_10002
			// is built from the chosen card's id.
			run.Wait(0.5f);
			Assert.Equal("kapai_10002", run.Find(GameRun.Home + "Team/Card0/Texture_card").GetComponent<UITexture>().mainTexture.name);
		}
	}

	[Fact]
	public void WrongPasswordShowsItsBox()
	{
		using (var run = new GameRun("wrongpassword.txt"))
		{
			run.ToLoginScreen();
			run.Do("click LandingButton");
			run.Do("type Landing/Panel/Input_userName someone01");
			run.Do("type Landing/Panel/Input_passWord badpass");
			run.Do("click Button_denglu");
			Assert.True(run.Until(() => run.Find(Box) != null && run.Find(Box).activeInHierarchy));
			Assert.Equal(GameRun.Info(MsgBoxInfo.NameOrMiMaWrong), run.Label(Box + "/Label"));
			// The run stays on the denglu level, so a refused login does not leave the login
			// screen.
			Assert.Equal("denglu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TooShortAccountNameIsRefusedBeforeAnythingIsSent()
	{
		using (var run = new GameRun("newaccount.txt"))
		{
			run.ToLoginScreen();
			run.Do("click Button_ZhuCe");
			// The three-letter name is refused on the client, with the NameDaYu6 text below.
			run.Do("type Login/Input_userName abc");
			run.Do("type Login/Input_passWord abc123");
			run.Do("type Login/Input_ensurePassWord abc123");
			run.Do("click Login/Button_zhuce");
			Assert.True(run.Until(() => run.Find(Box) != null && run.Find(Box).activeInHierarchy));
			Assert.Equal(GameRun.Info(MsgBoxInfo.NameDaYu6), run.Label(Box + "/Label"));
			// The one-second wait lets any late send arrive, so the empty list below shows that
			// nothing was sent at all.
			run.Wait(1f);
			lock (run.Server.Received) Assert.Empty(run.Server.Received);
		}
	}

	[Fact]
	public void LoginScreenListsTheAnnouncementsInIdOrder()
	{
		// With no reply file named, the run uses its default replies.
		using (var run = new GameRun())
		{
			run.ToLoginScreen();
			const string Table = "UIRoot(2D)/Camera/Anchor/Panel/Announcement/Table/";
			// Titles carry NGUI colour markup around the id in brackets; Quest0 holds id 1 and
			// Quest1 id 2, so rows follow the ids.
			Assert.Equal("[66FA33][1][-]欢迎", run.Label(Table + "Quest0/labelTitle"));
			Assert.Equal("欢迎来到本地测试服。", run.Label(Table + "Quest0/labelDescript"));
			Assert.Equal("[66FA33][2][-]开服活动", run.Label(Table + "Quest1/labelTitle"));
		}
	}
}
