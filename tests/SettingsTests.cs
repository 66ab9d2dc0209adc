// Settings (account, return to login) and reconnecting: through the settings panel and the server stand-in.
using GameServer;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// S is the path prefix of the settings panel. Checked reads whether one of its SystemPanel
/// checkboxes is ticked.
/// </summary>
public class SettingsTests
{
	const string S = "xitongshezhi(Clone)/SystemSetting/";

	static bool Checked(GameRun run, string box) { return run.Find(S + "SystemPanel/" + box).GetComponent<UICheckbox>().isChecked; }

	[Fact]
	public void SwitchesAreKeptAcrossStartsTheTutorialSwitchWorksAndReturnReachesTheLogin()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_System");
			run.Do("click " + S + "SystemPanel/MusicBox");
			run.Do("click " + S + "SystemPanel/EffectBox");
			run.Do("click " + S + "SystemPanel/LeadBox");
			// Ticking LeadBox sets the static tutorial state back to sequence 1.
			Assert.Equal(1, XinShouYinDao.my.sequence);

			EngineLoop.Reset();                 // a new start with the same save
			SceneTable.Install();
			SceneTable.Start("LOGO2");
			run.LogIn();
			run.Do("click Button_System");
			// Music and effects are still off after the restart, so their switches were kept.
			// LeadBox is still ticked and the tutorial still runs.
			Assert.False(Checked(run, "MusicBox"));
			Assert.False(Checked(run, "EffectBox"));
			Assert.True(Checked(run, "LeadBox"));
			Assert.True(XinShouYinDao.my.sequence < XinShouYinDao.END_SEQUENCE);   // the tutorial still runs
			// Unticking LeadBox ends the tutorial at once: its sequence jumps to END_SEQUENCE.
			run.Do("click " + S + "SystemPanel/LeadBox");
			Assert.Equal(XinShouYinDao.END_SEQUENCE, XinShouYinDao.my.sequence);

			run.Do("click " + S + "SystemPanel/ReturnDenglu");
			Assert.True(run.Until(() => Application.loadedLevelName == "denglu" && run.Find("LandingButton") != null));
		}
	}

	[Fact]
	public void AccountChangeSavesTheAccountAndQuitsOrShowsItsWrongBox()
	{
		// Runs the same steps with a fresh GameRun per reply file. The default replies accept the
		// change, and the test expects wrongaccount.txt to refuse it.
		foreach (string replies in new[] { "default.txt", "wrongaccount.txt" })
			using (var run = new GameRun(replies))
			{
				run.LogIn();
				run.Do("click Button_System");
				run.Do("click " + S + "zhanghaoButton");
				run.Do("click " + S + "AccountNumPanel/ChangeBtn");
				run.Do("type " + S + "MessageBox/InputAccount newname");
				run.Do("type " + S + "MessageBox/InputPassWord newpass");
				run.Do("click " + S + "MessageBox/Button_queding");
				// In both cases the change is sent as type 1600 with the new AccName before the
				// outcome is checked.
				Assert.True(run.Until(() => run.Sent(1600, "\"AccName\":\"newname\"")));
				if (replies == "default.txt")
				{
					// On success the game quits and the new name is saved under the username key.
					// continue skips the refusal checks.
					Assert.True(run.Until(() => EngineLoop.quit));
					Assert.Equal("newname", PlayerPrefs.GetString("username"));
					continue;
				}
				// The expected text is read from the MsgBoxInfo table through GameRun.Info, so the
				// test follows the data file's wording.
				Assert.True(run.Until(() => run.Label(GameRun.Box + "box(error)/Label") == GameRun.Info(MsgBoxInfo.ZhangHaoMiMaWrongCanntBind)));
				Assert.False(EngineLoop.quit);
				// A refused change leaves the saved username as it was, and the game keeps
				// running.
				Assert.NotEqual("newname", PlayerPrefs.GetString("username"));
			}
	}

	[Fact]
	public void StoppedServerShowsTheDisconnectBoxWhoseButtonLeadsToALoginThatWorksOnceItRunsAgain()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Server.Dispose();
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(conNet)/Label") == "您已掉线，请重新登录!"), "no disconnect box");
			run.Do("click " + GameRun.Box + "box(conNet)/Button_0");
			Assert.True(run.Until(() => Application.loadedLevelName == "denglu" && run.Find("LandingButton") != null));
			using (var again = new GameServerStandIn(GameRun.Repo("data"), GameRun.Repo("stubs/GameServer/replies/default.txt")))
			{
				again.Start();
				run.Do("click LandingButton");
				Assert.True(run.Until(() => GameObject.Find("DontDestory").GetComponent<ConnectServer>().IsConnected), "no new link");
				run.Do("click Button_denglu");
				Assert.True(run.Until(() => Application.loadedLevelName == "Game" && run.Label(GameRun.Home + "PlayerInfo/labelName") == "Tester"), "no login");
			}
		}
	}
}
