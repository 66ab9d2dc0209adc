// The CDK gift code, achievements and the daily sign-in, and the rules they rest on.
using Xunit;

public class RewardTests
{

	/// <summary>
	/// Callers open the system panel with Button_System first. Typing and clicking are separate
	/// commands, and each runs a frame, so the code is in the input before OK is pressed.
	/// </summary>
	static void Redeem(GameRun run, string code)
	{
		run.Do("type CDK/Input " + code);
		run.Do("click CDK/Button_ok");
	}

	[Fact]
	public void GiftCodeIsSentAndItsGiftShown()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_System");
			// A 17-character code, the length that is let through. The refused codes below have 16
			// and 20 characters.
			Redeem(run, "00000000000000001");
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(error)/Label") == "礼包领取成功!"), "no gift box");
			// Sent matches the Type up to its closing comma or brace, so 1710 cannot be confused
			// with a shorter type such as 1. The message must also carry the code as its KEY.
			Assert.True(run.Sent(1710, "\"KEY\":\"00000000000000001\""));
		}
	}

	[Fact]
	public void GiftCodeOfWrongLengthIsRefusedBeforeSendingAndEachRetShowsItsBox()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_System");
			// Both lengths are refused on the client, so the error box text is there right after
			// the click, with no Until.
			foreach (string code in new[] { "0000000000000001", "00000000000000000001" })   // 16 and 20 characters
			{
				Redeem(run, code);
				Assert.Equal("输入CDK无效!", run.Label(GameRun.Box + "box(error)/Label"));
			}
			run.Wait(0.5f);
			Assert.False(run.Sent(1710));
			// Each entry is code=box text. Split('=') gives the 17-character code as part 0 and
			// the text expected for the answer to it as part 1.
			string[] rets = { "00000000000000000=请求失败,请重试!", "-0000000000000001=输入CDK无效!", "-0000000000000002=此CDK已被领取!",
				"-0000000000000003=不能反复领取同类型礼包!", "-0000000000000009=礼包领取失败,请重试!" };
			foreach (string ret in rets)
			{
				// The previous box is closed first, so the Until below can only succeed once a new
				// box has opened, not on the text left from the last round.
				run.Do("click " + GameRun.Box + "box(error)/Button_0");
				Redeem(run, ret.Split('=')[0]);
				Assert.True(run.Until(() => run.Find(GameRun.Box + "box(error)").activeSelf && run.Label(GameRun.Box + "box(error)/Label") == ret.Split('=')[1]), ret);
			}
		}
	}

	[Fact]
	public void AchievementsListTheTasksAndClaimingAFinishedOneMarksItClaimed()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Btn_GongDe");
			Assert.True(run.Until(() => run.Find("chengjiuMessageMain/GridPanel/Grid/playerAchievement(Clone)") != null), "no list");
			// Find of a task ID reaches a child of its row, so parent.FindChild gets the row's
			// finish sprite. yilingqu is the sprite expected for a claimed task.
			Assert.Equal("yilingqu", run.Find("50003").transform.parent.FindChild("Sprite (Finish)").GetComponent<UISprite>().spriteName);
			Assert.Equal("3/9", run.Find("55000").transform.parent.FindChild("Label_chengjiujindu").GetComponent<UILabel>().text);   // T602
			Assert.True(run.Find("50018/Button_lingqu").activeSelf);   // T600
			Assert.Null(run.Find("50001"));   // T601
			Assert.True(run.Find("50002/Button_lingqu").activeSelf);
			run.Do("click 50002/Button_lingqu");
			// Claiming goes out as type 603 with the TaskID, and the row is checked only after
			// that send.
			Assert.True(run.Until(() => run.Sent(603, "\"TaskID\":50002")));
			Assert.Equal("yilingqu", run.Find("50002").transform.parent.FindChild("Sprite (Finish)").GetComponent<UISprite>().spriteName);
			Assert.False(run.Find("50002/Button_lingqu").activeSelf);
		}
	}

	[Fact]
	public void SignInButtonShowsForAFinishedSignInTaskAndSigningInShowsTheSuccessBox()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			Assert.True(run.Find(GameRun.Home + "GridePanel/Grid/Btn_Qiandao").activeSelf);
			run.Do("click Btn_Qiandao");
			// The label holds a newline between the success line and the gold reward.
			Assert.True(run.Until(() => run.Find(GameRun.Box + "box(sure)").activeSelf && run.Label(GameRun.Box + "box(sure)/Label") == "签到成功\n金币2000,"), "no success box");
			// Sign-in is sent as the same type-603 task claim the achievements use, here for task
			// 58000.
			Assert.True(run.Sent(603, "\"TaskID\":58000"));
			Assert.False(run.Find(GameRun.Home + "GridePanel/Grid/Btn_Qiandao").activeSelf);
		}
	}

	[Fact]
	public void SignInIsRefusedWithAFullItemBag()
	{
		using (var run = new GameRun("itembagfull.txt"))
		{
			run.LogIn();
			run.Do("click Btn_Qiandao");
			// The refusal is local: the box shows right after the click, and no 603 follows in the
			// half second of frames.
			Assert.Equal("背包已满不能签到", run.Label(GameRun.Box + "box(error)/Label"));
			run.Wait(0.5f);
			Assert.False(run.Sent(603));
		}
	}
}
