// Activities, the 81 trials and wishes, and the rules they rest on: an activity opens only at its level; the
// new-activity entry shows with the HTTP flag data/Data/HD.txt set.
using System.Linq;
using UnityEngine;
using Xunit;

public class ActivityTests
{
	/// <summary>
	/// Root of the activity hub's grid; each entry is a child named with a number and an
	/// underscore, such as 2_pantaoyuan.
	/// </summary>
	const string Hub = "huodong(Clone)/UI Root (2D)/Camera/Anchor/PanelXMB/Grid/";
	/// <summary>
	/// Root of an activity's stage panel, holding its title and the difficulty icons.
	/// </summary>
	const string Stages = "huodong3(Clone)/UI Root (2D)/Camera/Anchor/PanelXMB/huodong2/huodongtiaozhan/TopPanel/Gridepanel/Grid/tiaozhanneirong/";

	/// <summary>
	/// Opens the hub from the main page and waits until the 2_pantaoyuan entry is active, then
	/// pauses briefly before callers click the other entries.
	/// </summary>
	static void OpenHub(GameRun run)
	{
		run.Do("click Btn_HuoDong");
		Assert.True(run.Until(() => run.Find(Hub + "2_pantaoyuan") != null && run.Find(Hub + "2_pantaoyuan").activeInHierarchy), "no activity hub");
		run.Wait(0.2f);
	}

	[Fact]
	public void ActivityOpensItsStagesAndADifficultyLeadsToTheStageFight()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			OpenHub(run);
			// The new-activity entry is present under the default replies.
			Assert.NotNull(run.Find(Hub + "1_xinhuodong"));
			run.Do("click " + Hub + "4_shenbing");
			Assert.True(run.Until(() => run.Label(Stages + "SceneTitle") == "仙家坐骑"), "no stages");
			// The stage list is requested with a type-701 message naming FBID 70012; the title and
			// the request are awaited separately.
			Assert.True(run.Until(() => run.Sent(701, "\"FBID\":70012")), "no stage request");
			run.Wait(0.5f);
			// The easy icon opens the levelInfo box, whose text names the easy difficulty.
			run.Do("click " + Stages + "easyIcon");
			Assert.Equal("神兵百炼·普通：击败守关的妖怪。", run.Label(GameRun.Box + "box(levelInfo)/Label"));
			run.Do("click " + GameRun.Box + "box(levelInfo)/Button_zhandou");
			Assert.True(run.Until(() => run.Find("EnterBattle") != null && run.Find("EnterBattle").activeInHierarchy), "no pre-fight screen");
			run.Do("click EnterBattle");
			// The fight request (type 100) names dungeon 70012 with Mission 0 for the easy
			// difficulty chosen above.
			Assert.True(run.Until(() => run.Sent(100, "\"FB\":70012", "\"Mission\":0")), "no stage fight");
		}
	}

	[Fact]
	public void ActivitiesBelowTheirLevelAreRefused()
	{
		using (var run = new GameRun("lowlevel.txt"))
		{
			run.LogIn();
			OpenHub(run);
			run.Do("click " + Hub + "4_shenbing");
			// Each refusal writes its level rule into the conNet box: 25 for 4_shenbing and 20 for
			// 5_wuzhong.
			Assert.Equal("等级小于25级无法进入！", run.Label(GameRun.Box + "box(conNet)/Label"));
			run.Do("click " + Hub + "5_wuzhong");
			Assert.Equal("等级小于20级无法进入！", run.Label(GameRun.Box + "box(conNet)/Label"));
			run.Wait(0.5f);
			// After the half-second wait, no type-701 message has gone out, so neither refused
			// activity asked for its stages.
			Assert.False(run.Sent(701));
			// The hub entry stays active, so the refusal leaves the hub open.
			Assert.True(run.Find(Hub + "4_shenbing").activeInHierarchy);
		}
	}

	[Fact]
	public void EightyOneTrialsShowTheStateAndAThrowItsEvent()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			OpenHub(run);
			run.Do("click " + Hub + "8_81nan");
			Assert.True(run.Until(() => Application.loadedLevelName == "81n" && run.Label("MessageMain/LbDescribe") == "黑风山上妖气冲天，前路凶险。"), "no state");
			// Loading the 81n level sends type 130, whose answer fills the description.
			Assert.True(run.Sent(130));
			run.Do("click MessageMain/Btn_Chuangguan");
			Assert.True(run.Until(() => run.Label("MessageMain/LbDescribe") == "八百里流沙，鹅毛飘不起。"), "no throw");
			// The throw sends type 132, and its answer replaces the description.
			Assert.True(run.Sent(132));
			EightyOneDiceData dice = LocatValue.instance.xEightyOneDiceData;
			// The answer's two dice and its event id land on LocatValue.instance, here 4, 2 and
			// event 1.
			Assert.Equal(new[] { 4, 2, 1 }, new[] { dice.nDiceOne, dice.nDiceTwo, dice.nEventID });
		}
	}

	[Fact]
	public void WishesEnterFromHomeAndHubAndPrayAndClaim()
	{
		// A running boss's answer (801) also raises the flag that the wish screen waits for, so its first draw could come
		// before its own data: with the boss not out, the screen draws from the wish data alone.
		using (var run = new GameRun("noboss.txt"))
		{
			run.LogIn();
			run.Wait(61f);   // the cooldown counts from the prayer's answer, not from the start of the game
			run.Do("click Btn_Xinyuan");
			// 900 wish points before praying, no prayers used out of 2, and the claim button
			// hidden.
			Assert.True(run.Until(() => run.Label("xinyuanMessageMain/XYPoints") == "900"), "no wishes");
			Assert.Equal("0/2", run.Label("xinyuanMessageMain/QDTimes"));
			Assert.False(run.Find("xinyuanMessageMain/btn_LingQu").activeSelf);

			run.Do("click xinyuanMessageMain/btn_QiFu");
			// One prayer raises the points from 900 to 1000 and sends type 1202 with QDType 0.
			Assert.True(run.Until(() => run.Label("xinyuanMessageMain/XYPoints") == "1000"), "no prayer");
			Assert.True(run.Sent(1202, "\"QDType\":0"));
			Assert.Equal("1/2", run.Label("xinyuanMessageMain/QDTimes"));
			Assert.False(run.Find("xinyuanMessageMain/btn_QiFu").activeSelf);
			// The cooldown reads 1:00:00 or 0:59:50 to 0:59:59, which leaves up to ten seconds
			// between the prayer's answer and this read.
			Assert.Matches("^(1:00:00|0:59:5[0-9])$", run.Label("xinyuanMessageMain/ColdTime"));

			run.Do("click xinyuanMessageMain/btn_LingQu");
			// The claim sends type 1204, empties the points to 0 and hides the claim button again.
			Assert.True(run.Until(() => run.Label("xinyuanMessageMain/XYPoints") == "0"), "no claim");
			Assert.True(run.Sent(1204));
			Assert.False(run.Find("xinyuanMessageMain/btn_LingQu").activeSelf);

			run.Do("click xinyuanMessageMain/Button_fanhui");
			Assert.True(run.Until(() => run.Find(Hub + "7_xinyuan") != null && run.Find(Hub + "7_xinyuan").activeInHierarchy), "no hub");
			run.Wait(0.2f);
			// Clearing the received list first means the type-1200 message below can only come
			// from the hub's entry, not from the home button.
			lock (run.Server.Received) run.Server.Received.Clear();
			run.Do("click " + Hub + "7_xinyuan");
			Assert.True(run.Until(() => run.Sent(1200) && run.Find("xinyuanMessageMain").activeInHierarchy), "not from the hub");
			Assert.True(run.Until(() => run.Label("xinyuanMessageMain/XYPoints") == "900"), "no wishes from the hub");
		}
	}
}
