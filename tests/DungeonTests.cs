// Dungeons (the bottom bar's Button_FB): the story and side-story lists by difficulty, a dungeon's stages
// (701 -> 700), a stage's box, sweep, the star chest, extra tries, and the stamina a stage needs.
using Xunit;

public class DungeonTests
{
	/// <summary>
	/// Root of the dungeon list; its rows sit under FBFather, named 0, 1 and so on.
	/// </summary>
	const string Fb = "fb(Clone)/fbMessageMain/";
	/// <summary>
	/// Root of a dungeon's page; stages sit under FBParent by dungeon id, Guanka, then a group and
	/// a stage.
	/// </summary>
	const string Gate = "Gate(Clone)/GateMessageMain/";
	/// <summary>
	/// Root of the result screen, which the sweep shares with the fight.
	/// </summary>
	const string Result = "FightBalance(Clone)/UI Root (2D)/Camera/Anchor/PanelXMB/zhandoujiesuan/";

	/// <summary>
	/// Reads a UISprite's sprite name, which these checks use to tell which list and which stars
	/// are drawn.
	/// </summary>
	static string Sprite(GameRun run, string path) { return run.Find(path).GetComponent<UISprite>().spriteName; }

	/// <summary>The main page, the dungeon list, the first dungeon (花果山) and its stage 0's box.</summary>
	static void OpenStage(GameRun run)
	{
		run.LogIn();
		run.Do("click Button_FB");
		Assert.True(run.Until(() => run.Find(Fb + "FBFather/0") != null));
		run.Do("click " + Fb + "FBFather/0");
		Assert.True(run.Until(() => run.Label(Gate + "m_usCopyName") == "花果山"), "the dungeon never opened");
		// Stage 0 of dungeon 60001 opens its levelInfo box, which the callers go on to read.
		run.Do("click " + Gate + "FBParent/60001/Guanka/1/0");
	}

	[Fact]
	public void ListsByStoryAndDifficultyOpenADungeonAndAStageBox()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_FB");
			// The list is ready once row 0 exists and shows the huaguoshan sprite.
			Assert.True(run.Until(() => run.Find(Fb + "FBFather/0") != null && Sprite(run, Fb + "FBFather/0/Sprite (tianting)") == "huaguoshan"));
			run.Do("click " + Fb + "diffuseButton");
			// The difficulty button redraws row 0 with sprite 1 for the hard list.
			Assert.True(run.Until(() => Sprite(run, Fb + "FBFather/0/Sprite (2)") == "1"), "no hard list (花果山·困难, level 10)");
			run.Do("click " + Fb + "wzButton");
			run.Do("click " + Fb + "easyButton");
			// The side-story list shows nezha on row 0's longwang sprite.
			Assert.True(run.Until(() => Sprite(run, Fb + "FBFather/0/Sprite (longwang)") == "nezha"), "no side story (哪吒闹海)");
			run.Do("click " + Fb + "fbButton");
			Assert.True(run.Until(() => Sprite(run, Fb + "FBFather/0/Sprite (tianting)") == "huaguoshan"));
			run.Do("click " + Fb + "wzButton");
			run.Do("click " + Fb + "diffuseButton");
			// The short pauses between switches let each list redraw before the next click.
			run.Wait(0.1f);
			run.Do("click " + Fb + "fbButton");   // the hard main story: one item
			run.Wait(0.1f);
			run.Do("click " + Fb + "easyButton");   // the easy one has two stages
			Assert.True(run.Until(() => run.Find(Fb + "FBFather/1") != null), "the second easy stage never showed");
			Assert.True(run.Until(() => Sprite(run, Fb + "FBFather/0/Sprite (tianting)") == "huaguoshan"));
			run.Do("click " + Fb + "FBFather/0");
			Assert.True(run.Until(() => run.Label(Gate + "m_usCopyName") == "花果山"));
			// Opening a dungeon sends type 701.
			Assert.True(run.Sent(701));
			Assert.Equal("33%", run.Label(Gate + "jindu"));
			Assert.Equal("3", run.Label(Gate + "LbStarbili"));
			// The page shows 33% progress and 3 stars, and stage 0's third star uses the star2
			// sprite.
			Assert.Equal("star2", Sprite(run, Gate + "FBParent/60001/Guanka/1/0/OB/SatrMessage(Clone)/sp3"));
			run.Do("click " + Gate + "FBParent/60001/Guanka/1/0");
			Assert.Equal("水帘洞口：击败守关的妖怪。", run.Label(GameRun.Box + "box(levelInfo)/Label"));
			Assert.Equal("9", run.Label(GameRun.Box + "box(levelInfo)/Label_saodangzhi"));
			Assert.Equal("10", run.Label(GameRun.Box + "box(levelInfo)/Label_saodangcishu"));
			Assert.Equal("50", run.Label(GameRun.Box + "box(levelInfo)/Label_exp"));
			// The box shows the stage's sweep values, experience and gold range from the default
			// replies.
			Assert.Equal("100-500", run.Label(GameRun.Box + "box(levelInfo)/Label_gold"));
			run.Do("click " + GameRun.Box + "box(levelInfo)/Spritejiabut");   // tries are left: the buy button is disabled
			Assert.False(run.Find(GameRun.Box + "box(buy)").activeSelf);
		}
	}

	[Fact]
	public void SweepShowsItsDropsTheStarChestIsClaimedOnceAndTriesAreBought()
	{
		using (var run = new GameRun("notries.txt"))
		{
			OpenStage(run);
			// With notries.txt the stage starts with no sweep tries left.
			Assert.Equal("0", run.Label(GameRun.Box + "box(levelInfo)/Label_saodangzhi"));
			run.Do("click " + GameRun.Box + "box(levelInfo)/Spritejiabut");
			run.Do("click " + GameRun.Box + "box(buy)/Button_0");
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(levelInfo)/Label_saodangzhi") == "10"), "the tries were not bought");
			// Buying tries sends type 107 and fills the count to 10.
			Assert.True(run.Sent(107));
			run.Do("click " + Gate + "FBParent/60001/Guanka/1/0");
			// Reopening the box keeps the bought count of 10.
			Assert.Equal("10", run.Label(GameRun.Box + "box(levelInfo)/Label_saodangzhi"));
			run.Do("click " + GameRun.Box + "box(levelInfo)/Button_saodang");
			Assert.True(run.Until(() => run.Find(Result + "IconTex0") != null && run.Find(Result + "IconTex0").activeInHierarchy), "no sweep result");
			// The sweep sends type 103 and shows its result on the fight's result screen.
			Assert.True(run.Sent(103));
			Assert.Equal("200", run.Label(Result + "panelWin/Label_jinbiOrGongxun"));
			Assert.Equal("2", run.Label(Result + "CountLable0/lblnumber"));   // the stage's 精气丹 and the swept one
			run.Do("click " + Result + "Button_fanhui");
			Assert.True(run.Until(() => run.Find(Gate + "Btn_Jianli1") != null && run.Find(Gate + "Btn_Jianli1").activeInHierarchy));
			run.Do("click " + Gate + "Btn_Jianli1");
			Assert.Equal("恭喜获取金币x2000", run.Label(GameRun.Box + "box(error)/Label"));
			// The star chest sends type 703, and chest 1 joins ListStarRwd.
			Assert.True(run.Until(() => run.Sent(703) && LocatValue.instance.xResultStarRwd.ListStarRwd.Contains(1)));
			run.Do("click " + Gate + "Btn_Jianli1");
			// A second claim is refused without a new request.
			Assert.Equal("您已经领取过奖励了", run.Label(GameRun.Box + "box(error)/Label"));
		}
	}

	[Fact]
	public void TooLittleStaminaIsRefusedWithItsBox()
	{
		// With spent.txt the stamina is too low for the stage.
		using (var run = new GameRun("spent.txt"))
		{
			OpenStage(run);
			run.Do("click " + GameRun.Box + "box(levelInfo)/Button_zhandou");
			Assert.Equal("您的精气不足\n要用10元宝购买吗？", run.Label(GameRun.Box + "box(buy)/Label"));
			// The box offers to buy stamina for 10 yuanbao, and no fight request (type 100) goes
			// out.
			Assert.False(run.Sent(100));
		}
	}
}
