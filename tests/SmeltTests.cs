// The smelting hub (refine, star-up and its buttons), card decomposition and synthesis and skill awakening, and the
// rules that refuse them.
using UnityEngine;
using Xunit;

/// <summary>
/// The path constants reach the smelting hub, decomposition, synthesis, awakening and bag-card
/// screens. OpenHub and AwakenFirstSkill lead a test from login to its screen.
/// </summary>
public class SmeltTests
{
	const string Hub = "Ronglian(Clone)/RonglianMessageMain/";
	const string Fenjie = "kapaifenjie(Clone)/fenjieMessageMain/", Hecheng = "kapaihecheng(Clone)/juhunMessageMain/";
	const string Juexing = "Juexing(Clone)/JuexingMessageMain/";
	const string Cards = "beibao(Clone)/UI Root (2D)/Camera/Anchor/PanelXMB/Bag/Card/Panel/Grid/";

	static void OpenHub(GameRun run)
	{
		run.LogIn();
		run.Do("click Btn_RongLing");
		// The hub counts as ready only once buttonLianhua exists and the Fenjie OpenButton reports
		// isOpen.
		Assert.True(run.Until(() => run.Find(Hub + "buttonLianhua") != null && run.Find(Hub + "buttonFenjie").GetComponent<OpenButton>().isOpen));
	}

	/// <summary>The card's detail (from its face in the bag), then its skill: the awaken screen, skill 1, the card to eat.</summary>
	static void AwakenFirstSkill(GameRun run, int card, int eaten)
	{
		run.LogIn();
		run.Do("click Btn_BaoGuo");
		// Bag cards are found by index under Cards. The card's ditu opens its detail, and
		// goActSkills0 opens its first skill.
		Assert.True(run.Until(() => run.Find(Cards + card) != null));
		run.Do("click " + Cards + card + "/ditu");
		Assert.True(run.Until(() => run.Find("hdeploy(Clone)/hdeployMessageMain/goActSkills0") != null));
		run.Do("click hdeploy(Clone)/hdeployMessageMain/goActSkills0");
		Assert.True(run.Until(() => run.Find(Juexing + "LVIcon0") != null));
		run.Do("click " + Juexing + "LVIcon0");
		run.Do("click " + Juexing + "kapai/Button_kapai");
		// The bag opens again so the card to eat can be picked by index.
		Assert.True(run.Until(() => run.Find(Cards + eaten) != null));
		run.Do("click " + Cards + eaten);
		// Waiting for the cost label of 2000 makes sure the eaten card is in place before
		// Button_juexing. Callers then check the result or the refusal box.
		Assert.True(run.Until(() => run.Label(Juexing + "m_ulCost") == "2000"));
		run.Do("click " + Juexing + "Button_juexing");
	}

	[Fact]
	public void HubRefinesAndStarsUpAndReachesItsScreens()
	{
		using (var run = new GameRun())
		{
			OpenHub(run);
			run.Do("click " + Hub + "buttonLianhua");
			run.Do("click " + Hub + "Btn_QuicklyLianhua");
			run.Do("click " + Hub + "QuicklyLianhuaObj/1");
			run.Do("click " + Hub + "B_SureQuicklylianHua");   // the grade-1 fragments (49114, SID 23) fill the slots
			run.Do("click " + Hub + "Btn_lianhuan");
			// The U7 texture shows the refined pill. The test waits until it becomes daoju_49101.
			UITexture made = run.Find(Hub + "LianhuaSurface/lianhuaChild/U7/Sprite6 (yxdiwen)").GetComponent<UITexture>();
			Assert.True(run.Until(() => made.mainTexture.name == "daoju_49101"), "the refine never showed its pill");
			// The refine is sent as type 222 with SXDChips 23, the SID the quick-fill comment
			// names.
			Assert.True(run.Sent(222, "\"SXDChips\":23"));
			run.Do("click " + Hub + "Btn_LianHPanBack");
			run.Do("click " + Hub + "buttonShengxing");
			// The star-up card slot opens the Hinfo card list, where entry 4 is chosen and the
			// star-up surface comes back.
			run.Do("click " + Hub + "ShengxingSurface/shengxingChild/kapai/Button_kapai");
			Assert.True(run.Until(() => run.Find("Hinfo(Clone)/HinfoMessageMain/ZhuJiang/Panel/Grid/4") != null));
			run.Do("click Hinfo(Clone)/HinfoMessageMain/ZhuJiang/Panel/Grid/4");
			Assert.True(run.Until(() => run.Find(Hub + "ShengxingSurface") != null && run.Find(Hub + "ShengxingSurface").activeInHierarchy));
			// Btn_QuicklyShengxin is pressed twice before the star-up card kapai_10004 shows.
			run.Do("click " + Hub + "Btn_QuicklyShengxin");
			run.Do("click " + Hub + "Btn_QuicklyShengxin");
			UITexture card = run.Find(Hub + "ShengxingSurface/shengxingChild/kapai/Card").GetComponent<UITexture>();
			Assert.True(run.Until(() => card.mainTexture.name == "kapai_10004"), "the star-up never showed its card");
			run.Do("click " + Hub + "ShengxingSurface/Button_fanhui");
			run.Do("click " + Hub + "buttonZhuangbei");
			Assert.True(run.Until(() => run.Find("zhuangbei(Clone)") != null && run.Find("zhuangbei(Clone)").activeInHierarchy));
			// The test goes home and reopens the hub between the equipment screen and hdeploy,
			// which buttonShenjiang opens.
			run.Do("click Button_HomePage");
			run.Do("click Btn_RongLing");
			run.Do("click " + Hub + "buttonShenjiang");
			Assert.True(run.Until(() => run.Find("hdeploy(Clone)") != null && run.Find("hdeploy(Clone)").activeInHierarchy));
		}
	}

	[Fact]
	public void PickedCardsAreDecomposedForSoulPoints()
	{
		using (var run = new GameRun())
		{
			OpenHub(run);
			run.Do("click " + Hub + "buttonFenjie");
			Assert.True(run.Until(() => run.Find(Fenjie + "Card1") != null));
			// The Card1 slot opens the bag with checkboxes. Card index 4 is ticked, and
			// Button_queding confirms the pick.
			run.Do("click " + Fenjie + "Card1");
			Assert.True(run.Until(() => run.Find(Cards + "4/Checkbox") != null));
			run.Do("click " + Cards + "4/Checkbox");
			run.Do("click Button_queding");
			// The preview shows 30 soul points. After decomposing, the held total reads 60, and
			// card 4 is gone from myCards.
			Assert.True(run.Until(() => run.Label(Fenjie + "Lb_GetHunpo") == "可获得魂魄: 30"));
			run.Do("click " + Fenjie + "Button_fenjie");
			Assert.True(run.Until(() => run.Label(Fenjie + "Lb_HaveGetHunpo") == "60"));
			Assert.False(LocatValue.instance.myCards.Exists(c => c.index == 4));
		}
	}

	[Fact]
	public void CardIsMadeFromSoulPoints()
	{
		using (var run = new GameRun())
		{
			OpenHub(run);
			run.Do("click " + Hub + "buttonhHecheng");
			Assert.True(run.Until(() => run.Find(Hecheng + "juhunPanel/GridPanel/Grid/10032") != null));
			run.Do("click " + Hecheng + "juhunPanel/GridPanel/Grid/10032");
			run.Do("click " + Hecheng + "hechengpanel/Quality/1");   // 10033 has no data: the card shown stays
			run.Do("click " + Hecheng + "xBtn_juhun");
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(sure)/Label") == "合成卡牌成功"));
			// Synthesis goes out as type 236 with the CardID. The soul point label falls to 0, and
			// a card with index 26 and id 10032 appears.
			Assert.True(run.Sent(236, "\"CardID\":10032"));
			Assert.Equal("0", run.Label(Hecheng + "xLabel_cysh"));
			Assert.True(LocatValue.instance.myCards.Exists(c => c.index == 26 && c.id == 10032));
		}
	}

	[Fact]
	public void SkillIsAwakened()
	{
		using (var run = new GameRun())
		{
			AwakenFirstSkill(run, 4, 6);
			// SkillAwakeUpList[4][0] is card 4's first skill slot, expected to become 2101. Its
			// icon turns white, and the eaten card 6 is gone.
			Assert.True(run.Until(() => LocatValue.instance.SkillAwakeUpList[4][0] == 2101));
			Assert.True(run.Until(() => run.Find(Juexing + "LVIcon0").GetComponent<UITexture>().color.Equals(Color.white)));
			Assert.False(LocatValue.instance.myCards.Exists(c => c.index == 6));
		}
	}

	// The refusals: each stops before its message is sent.

	[Fact]
	public void TooFewSoulPointsMakeNoCard()
	{
		using (var run = new GameRun())
		{
			OpenHub(run);
			run.Do("click " + Hub + "buttonhHecheng");
			Assert.True(run.Until(() => run.Find(Hecheng + "juhunPanel/GridPanel/Grid/10006") != null));
			run.Do("click " + Hecheng + "juhunPanel/GridPanel/Grid/10006");   // 唐僧 needs 60, the account holds 30
			run.Do("click " + Hecheng + "xBtn_juhun");
			Assert.Equal("魂魄值不足", run.Label(GameRun.Box + "box(error)/Label"));
			// The refusal is immediate, so the box and the absence of a 236 message are checked
			// without waiting.
			Assert.False(run.Sent(236));
		}
	}

	[Fact]
	public void CardBelowTheLevelIsNotAwakened()
	{
		using (var run = new GameRun())
		{
			AwakenFirstSkill(run, 6, 4);   // level 1; a first awakening needs 5
			Assert.Equal("卡牌等级不够\n无法觉醒", run.Label(GameRun.Box + "box(error)/Label"));
			run.Wait(0.3f);
			// Type 232 is the awakening send. It is checked absent after 0.3 s of frames.
			Assert.False(run.Sent(232));
		}
	}

	[Fact]
	public void AwakeningWithTooLittleMoneyIsRefused()
	{
		// With the poor.txt replies the 2000 cost shown cannot be paid, so the money box shows
		// instead of a send.
		using (var run = new GameRun("poor.txt"))
		{
			AwakenFirstSkill(run, 4, 6);
			Assert.Equal("没有足够的金钱", run.Label(GameRun.Box + "box(error)/Label"));
			run.Wait(0.3f);
			Assert.False(run.Sent(232));
		}
	}
}
