// The fight (pre-fight screen, the rounds of the reply, the result screen) and the world boss
// (its state from 801, instant revive, the reward exchange, a result screen without retry); then the refusals: battle count full, level below 15.
using System.Linq;
using Xunit;

public class FightTests
{
	/// <summary>
	/// Root of the fight screen, with its round counter, battle cells and win panel.
	/// </summary>
	const string Fight = "Fight(Clone)/FightMessageMain/";
	/// <summary>
	/// Root of the result screen after a fight or a sweep.
	/// </summary>
	const string Result = "FightBalance(Clone)/UI Root (2D)/Camera/Anchor/PanelXMB/zhandoujiesuan/";
	/// <summary>
	/// Root of the world boss page, with its state labels and buttons.
	/// </summary>
	const string Boss = "shijieboss(Clone)/shijiebossMessageMain/";

	/// <summary>
	/// True only when the object exists and is active in the hierarchy, so a missing object counts
	/// as not shown.
	/// </summary>
	static bool Shown(GameRun run, string path) { return run.Find(path) != null && run.Find(path).activeInHierarchy; }

	/// <summary>The main page, the world boss's page and its fight button (the pre-fight screen, when allowed).</summary>
	static void FightBoss(GameRun run)
	{
		run.LogIn();
		Assert.True(run.Until(() => Shown(run, "Button_chumo")), "the boss is not on");   // shown once T801 says it runs
		run.Do("click Button_chumo");
		Assert.True(run.Until(() => Shown(run, Boss + "BossPanelXMB/Button_zhandou")), "the boss page never showed");
		run.Do("click " + Boss + "BossPanelXMB/Button_zhandou");
	}

	[Fact]
	public void StageFightPlaysItsRoundsToTheResultScreen()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_FB");
			Assert.True(run.Until(() => run.Find("FBFather/0") != null));
			run.Do("click FBFather/0");
			Assert.True(run.Until(() => run.Find("Guanka/1/0") != null));
			run.Do("click Guanka/1/0");
			run.Do("click " + GameRun.Box + "box(levelInfo)/Button_zhandou");
			// The pre-fight screen is ready once a card stands in cell 2.
			Assert.True(run.Until(() => Shown(run, "battlebefore(Clone)/battlebeforeMessageMain/BattleParent/2/FightCardPre(Clone)")));
			run.Do("click EnterBattle");
			Assert.True(run.Until(() => run.Sent(100)));
			string request;
			// The last type-100 message is read under the list's lock, and its formation,
			// formation id and dungeon are checked.
			lock (run.Server.Received) request = run.Server.Received.Last(m => m.Contains("\"Type\":100"));
			// Cards 0, 1 and 2 stand in the first three of the nine places, under default
			// formation 80000 and dungeon 60001.
			Assert.Contains("\"ZhenXing\":[0,1,2,-1,-1,-1,-1,-1,-1]", request);
			Assert.Contains("\"ZXId\":80000", request);
			Assert.Contains("\"FB\":60001", request);
			// The round counter reads the round played out of 30.
			Assert.True(run.Until(() => run.Label(Fight + "RoundCtrl") == "2 / 30"), "the second round never played");
			Assert.Null(run.Find(Fight + "BattleParent/3/FightCardPre(Clone)"));   // killed in the first round
			Assert.True(run.Until(() => Shown(run, Fight + "FightWin")));
			Assert.True(run.Until(() => Shown(run, Result + "panelWin")), "no result screen");
			Assert.Equal("50", run.Label(Result + "panelWin/Label_jingyan"));
			Assert.Equal("400", run.Label(Result + "panelWin/Label_jinbiOrGongxun"));   // 100 gold x 3 stars, 100 dropped
			Assert.Equal("zhuangbei_30001", run.Find(Result + "IconTex3").GetComponent<UITexture>().mainTexture.name);
			run.Wait(0.1f);   // the buttons listen from FightReward.Start, a frame after the screen shows
			run.Do("click " + Result + "buttonLunhui");
			// The lunhui button leads back to the dungeon list.
			Assert.True(run.Until(() => Shown(run, "fb(Clone)/fbMessageMain")));
		}
	}

	[Fact]
	public void WorldBossShowsItsStateRevivesAndExchanges()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			Assert.True(run.Until(() => Shown(run, "Button_chumo")), "the boss is not on");
			run.Do("click Button_chumo");
			// The boss page shows 60000 of 100000 health, rank 5, attack 1200 and a leave time
			// beginning 0:2.
			Assert.True(run.Until(() => run.Label(Boss + "BloodLab") == "60000/100000"), "the boss page never showed");
			Assert.Equal("5", run.Label(Boss + "CurrentRank"));
			Assert.Equal("1200", run.Label(Boss + "CurrentAttack"));
			Assert.StartsWith("0:2", run.Label(Boss + "LeaveTime"));
			// FuHuo shown means a revive wait is running.
			Assert.True(Shown(run, Boss + "FuHuo"));
			run.Do("click " + Boss + "BossPanelXMB/Button_fuhuo");
			// The instant revive first asks for 10 yuanbao in the sure box.
			Assert.Equal("立即复活需要10元宝", run.Label(GameRun.Box + "box(sure)/Label"));
			run.Do("click " + GameRun.Box + "box(sure)/Button_0");
			// After the revive (type 804) the wait reads 0:00 and FuHuo hides.
			Assert.True(run.Until(() => run.Label(Boss + "ReLiveTime") == "0:00 分" && !Shown(run, Boss + "FuHuo")), "no revive");
			Assert.True(run.Sent(804));
			run.Do("click " + Boss + "BossPanelXMB/Button_duihuan");
			run.Do("click " + Boss + "duihuanFather/10009/Button_duihuan");
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(error)/Label") == "兑换成功."), "no exchange result");
			// The exchange of 10009 sends type 806 and reports success in the error box.
			Assert.True(run.Sent(806));
		}
	}

	[Fact]
	public void WorldBossFightEndsWithoutRetry()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			Assert.True(run.Until(() => Shown(run, "Button_chumo")), "the boss is not on");
			run.Do("click Button_chumo");
			// The revive wait is cleared first, as above, before the fight button is used.
			Assert.True(run.Until(() => Shown(run, Boss + "FuHuo")), "the boss page never showed");
			run.Do("click " + Boss + "BossPanelXMB/Button_fuhuo");
			run.Do("click " + GameRun.Box + "box(sure)/Button_0");
			Assert.True(run.Until(() => !Shown(run, Boss + "FuHuo")), "no revive");
			run.Do("click " + Boss + "BossPanelXMB/Button_zhandou");
			Assert.True(run.Until(() => Shown(run, "EnterBattle")), "no pre-fight screen");
			run.Do("click EnterBattle");
			// Until gets 30 seconds here, as the whole boss fight plays before the result.
			Assert.True(run.Until(() => Shown(run, Result + "panelWin"), 30f), "no result screen");
			run.Wait(0.1f);
			// After the short pause, the boss result screen has no FightAgain button.
			Assert.False(Shown(run, Result + "FightAgain"));
		}
	}

	[Fact]
	public void BattleCountFullShowsItsBox()
	{
		// With spent.txt the boss fight is refused once EnterBattle is clicked.
		using (var run = new GameRun("spent.txt"))
		{
			FightBoss(run);
			Assert.True(run.Until(() => Shown(run, "EnterBattle")));
			run.Do("click EnterBattle");
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(error)/Label") == "战斗次数已满\n无法进入"));
			// No fight screen was made.
			Assert.Null(run.Find("Fight(Clone)"));
		}
	}

	[Fact]
	public void WorldBossIsRefusedBelowLevel15()
	{
		// With lowlevel.txt the boss's fight button is refused before the pre-fight screen.
		using (var run = new GameRun("lowlevel.txt"))
		{
			FightBoss(run);
			Assert.Equal("等级小于15级\n不能除魔", run.Label(GameRun.Box + "box(error)/Label"));
			// The refusal sends no fight request (type 100).
			Assert.False(run.Sent(100));
		}
	}
}
