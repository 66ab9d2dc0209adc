// The arena and the formations, and the rules they rest on: yuanbao is asked for before it is spent,
// the arena opens at level 20, the honour shop sells only what the points pay for.
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
	/// <summary>
	/// Root of the arena page; its labels and the target grid sit under it.
	/// </summary>
	const string Pvp = "PVPInfoController/";
	/// <summary>
	/// Root of the formations page; the list is under zhenxing/ and the upgrade panel under
	/// jinjie/.
	/// </summary>
	const string Zx = "zhenxing(Clone)/UI Root (2D)/Camera/Anchor/PanelXMB/zhenxing/";

	/// <summary>
	/// Counts received messages whose text holds "Type": and the number followed by a comma or a
	/// closing brace, so 272 matches "Type":272, but not "Type":2720; the list is read under its
	/// lock, as every read of Received here is.
	/// </summary>
	static int Count(GameRun run, int type)
	{
		lock (run.Server.Received) return run.Server.Received.Count(m => m.Contains("\"Type\":" + type + ",") || m.Contains("\"Type\":" + type + "}"));
	}

	/// <summary>The arena, and a challenge of the first target (Rival) fought through to the arena again.</summary>
	static void EnterAndChallenge(GameRun run)
	{
		run.LogIn();
		run.Do("click Btn_PVP");
		// The arena is taken as loaded once the honour points read 120.
		Assert.True(run.Until(() => run.Label(Pvp + "labelHornourPoint") == "120"), "no arena");
		run.Wait(0.2f);
		run.Do("click PVPPlayerShow(Clone)/buttonChallenge");
		Assert.True(run.Until(() => run.Find("EnterBattle") != null && run.Find("EnterBattle").activeInHierarchy), "no pre-fight screen");
		run.Do("click EnterBattle");
		// Until gets a 30-second limit here, since the whole fight has to play before the rewards
		// box appears.
		Assert.True(run.Until(() => run.Label(GameRun.Box + "box(pvpRewards)/Label") == "钱币+10000   点卷+3", 30f), "never back in the arena");
		run.Do("click " + GameRun.Box + "box(pvpRewards)/Button_0");
		// Closing the rewards box takes effect at once, with no wait.
		Assert.False(run.Find(GameRun.Box + "box(pvpRewards)").activeInHierarchy);
	}

	[Fact]
	public void ArenaShowsTopAndTargetsFightsAChallengeAndClaimsAndBuys()
	{
		using (var run = new GameRun())
		{
			EnterAndChallenge(run);
			Assert.True(run.Sent(270));
			// The arena list (type 270) and the challenge (type 272) were both sent, the challenge
			// naming the first target, Rival.
			Assert.True(run.Sent(272, "\"TAR\":\"Rival\""));
			Assert.True(run.Find(Pvp + "gridPVP").activeInHierarchy);
			// Names are read from the grid's PVPPlayerShow children in hierarchy order, so this
			// also checks the order of the rows.
			Assert.Equal(new[] { "Champion", "Runner", "Rival", "Neighbour", "Tester" },
				run.Find(Pvp + "gridPVP").GetComponentsInChildren<PVPPlayerShow>().Select(p => p.labelName.text));
			Assert.Equal("6/16  (每日免费次数:10次)", run.Label(Pvp + "labelTimes"));

			run.Do("click LastRewardPanel/buttonGet");
			// The rank reward raises the honour points from 120 to 453, that is by 333, and sends
			// type 275.
			Assert.True(run.Until(() => run.Label(Pvp + "labelHornourPoint") == "453"), "no rank reward");
			Assert.True(run.Sent(275));

			// The checkBox switches the arena page between the target grid and the honour shop.
			run.Do("click " + Pvp + "checkBox");
			Assert.True(run.Until(() => run.Find(Pvp + "gridShop/49001") != null), "no honour shop");
			run.Wait(0.2f);
			run.Do("click 49001/buttonBuy");
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(error)/Label") == "购买成功"), "no purchase");
			// The purchase message carries GoodsID 1, not the row's name 49001.
			Assert.True(run.Sent(904, "\"GoodsID\":1"));
		}
	}

	[Fact]
	public void ShopWantsThePointsAndAChallengeAsksBeforeYuanbaoSkipsTheCooldownAndBuysATry()
	{
		using (var run = new GameRun())
		{
			EnterAndChallenge(run);
			run.Do("click " + Pvp + "checkBox");
			Assert.True(run.Until(() => run.Find(Pvp + "gridShop/30006") != null), "no honour shop");
			run.Wait(0.2f);
			run.Do("click 30006/buttonBuy");   // 1000 points, 120 held
			Assert.Equal("点卷不足!", run.Label(GameRun.Box + "box(error)/Label"));
			// The refused purchase sends no type-904 message.
			Assert.False(run.Sent(904));

			// Clicking the checkBox again brings back the target grid for the next challenge.
			run.Do("click " + Pvp + "checkBox");
			run.Do("click PVPPlayerShow(Clone)/buttonChallenge");
			Assert.Equal("挑战冷却中,用20元宝跳过冷却!", run.Label(GameRun.Box + "box(buy)/Label"));
			run.Do("click " + GameRun.Box + "box(buy)/Button_0");
			// Accepting the cooldown skip does not start a fight: it leads to a second question,
			// about buying a try.
			Assert.Equal("挑战次数已用完!用10元宝购买额外挑战次数？", run.Label(GameRun.Box + "box(buy)/Label"));
			// Between the two questions the pre-fight screen is still hidden.
			Assert.False(run.Find("battlebefore(Clone)").activeInHierarchy);
			run.Do("click " + GameRun.Box + "box(buy)/Button_0");
			Assert.True(run.Until(() => run.Find("battlebefore(Clone)").activeInHierarchy), "no pre-fight screen");
			// Only one type-272 message was ever sent, the first challenge's, so reaching the
			// pre-fight screen after paying sent no new challenge message.
			Assert.Equal(1, Count(run, 272));
		}
	}

	[Fact]
	public void ArenaIsRefusedBelowLevel20()
	{
		using (var run = new GameRun("lowlevel.txt"))
		{
			run.LogIn();
			run.Do("click Btn_PVP");
			// Below level 20 the conNet box refuses the arena before any arena list (type 270) is
			// requested.
			Assert.Equal("20级开启竞技场", run.Label(GameRun.Box + "box(conNet)/Label"));
			run.Wait(0.5f);
			Assert.False(run.Sent(270));
		}
	}

	[Fact]
	public void FormationsListUseUnlockAndUpgradeWithTheItemOrAskedYuanbao()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Btn_ZhenFa");
			// The list is taken as drawn once 80002's level label reads 1; the short pause after
			// it lets the rows' buttons start listening.
			Assert.True(run.Until(() => run.Label(Zx + "zhenxing/GridePanel/Grid/80002/lab_zxLev") == "1"), "no list");
			run.Wait(0.2f);
			Assert.Equal("100/100", run.Label("Grid/80000/lab_zxExp"));
			// 80000 starts at 100/100 experience and is the formation in use, shown by
			// spr_ChuZhan.
			Assert.True(run.Find("Grid/80000/spr_ChuZhan").activeSelf);
			Assert.Equal("阵法残卷  灵石  ", run.Label("Grid/80002/lab_zxNeed"));

			run.Do("click Grid/80001/btn_Active");
			// Activating sends type 114 with ZXId 80001, and the in-use mark moves from 80000 to
			// 80001.
			Assert.True(run.Until(() => run.Sent(114, "\"ZXId\":80001")), "not sent");
			Assert.True(run.Find("Grid/80001/spr_ChuZhan").activeSelf);
			Assert.False(run.Find("Grid/80000/spr_ChuZhan").activeSelf);

			run.Do("click Grid/80002/btn_Unlock");
			// Unlocking sends type 112 with ID 80002 and swaps the unlock button for the activate
			// button.
			Assert.True(run.Until(() => run.Find("Grid/80002/btn_Active").activeSelf), "not unlocked");
			Assert.False(run.Find("Grid/80002/btn_Unlock").activeSelf);
			Assert.True(run.Sent(112, "\"ID\":80002"));

			run.Do("click Grid/80000/btn_Upgrade");
			run.Do("click " + Zx + "jinjie/Button_shengji");
			Assert.True(run.Until(() => run.Label("zhenxingMessageMain/LV") == "2"), "not upgraded");
			// The item upgrade (IsGold 0) takes 80000 from 100/100 to level 2 with 0/200, so the
			// next level needs 200.
			Assert.True(run.Sent(115, "\"IsGold\":0"));
			Assert.Equal("0/200", run.Label("zhenxingMessageMain/zxRequre"));

			run.Do("click " + Zx + "jinjie/Button_fanhui");
			run.Wait(0.2f);
			run.Do("click Grid/80001/btn_Upgrade");
			Assert.Equal("雁行阵", run.Label("zhenxingMessageMain/Name"));
			run.Do("click " + Zx + "jinjie/Button_yuanbao");
			// Paying with yuanbao first asks in the sure box for 20 yuanbao, and nothing with
			// IsGold 1 is sent before the answer.
			Assert.Equal("确定要花费20元宝进阶阵形吗？", run.Label(GameRun.Box + "box(sure)/Label"));
			Assert.False(run.Sent(115, "\"IsGold\":1"));
			run.Do("click " + GameRun.Box + "box(sure)/Button_0");
			// The yuanbao upgrade names the formation as ZXID, while type 114 uses ZXId; the
			// fragments must match that spelling exactly.
			Assert.True(run.Until(() => run.Sent(115, "\"ZXID\":80001", "\"IsGold\":1")), "not sent");
			Assert.True(run.Until(() => run.Label("zhenxingMessageMain/LV") == "2"), "not upgraded with yuanbao");
		}
	}

	[Fact]
	public void OnTheFormationsGridACardMovesToAnEmptyCellOrSwapsAndTheOrderIsSent()
	{
		// Root of the pre-fight grid; each cell is a child named by its number, holding a card or
		// an empty Slot.
		const string Cell = "battlebefore(Clone)/battlebeforeMessageMain/BattleParent/";
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Btn_ZhenFa");
			Assert.True(run.Until(() => run.Find("Grid/80001/btn_Active") != null && run.Find("Grid/80001/btn_Active").activeInHierarchy), "no list");
			run.Wait(0.2f);   // the rows' buttons listen from ZhenXingShow.Start, a frame after they show
			run.Do("click Grid/80001/btn_Active");   // 雁行阵 shows cells 1, 7, 12, 13, 14
			// ZhenXing has nine places, one card index each, or -1 for empty: cards 0, 1 and 2
			// stand in places 1, 4 and 6.
			Assert.True(run.Until(() => run.Sent(114, "\"ZXId\":80001", "\"ZhenXing\":[-1,0,-1,-1,1,-1,2,-1,-1]")), "not sent");
			run.Do("click Grid/80001/btn_Embattle");
			Assert.True(run.Until(() => run.Find(Cell + "12/FightCardPre(Clone)") != null), "no grid");
			foreach (string cell in new[] { "1", "7", "12" }) Assert.True(run.Find(Cell + cell + "/FightCardPre(Clone)").activeInHierarchy, cell);
			run.Do("click " + Cell + "1/FightCardPre(Clone)");
			run.Do("click " + Cell + "13/Slot");   // to an empty cell
			// The pause between moves lets one move finish before the next pair of clicks.
			run.Wait(0.6f);
			run.Do("click " + Cell + "7/FightCardPre(Clone)");
			run.Do("click " + Cell + "12/FightCardPre(Clone)");   // onto another card: the two swap
			run.Wait(0.6f);
			run.Do("click battlebeforeMessageMain/Submit");
			// Card 0 went from place 1 to place 7 (cell 13), and cards 1 and 2 traded places 4 and
			// 6, which gives [-1,-1,-1,-1,2,-1,1,0,-1].
			Assert.True(run.Until(() => run.Sent(114, "\"ZhenXing\":[-1,-1,-1,-1,2,-1,1,0,-1]")), "the new order was not sent");
		}
	}
}
