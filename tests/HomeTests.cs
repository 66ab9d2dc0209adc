// The main page, the team, equipment, card level-up and the handbook, and the refusals of the level-up.
using UnityEngine;
using Xunit;

public class HomeTests
{
	/// <summary>
	/// Path prefixes for Find and click commands; names ending in (Clone) are instantiated panels,
	/// so they resolve only while that panel exists.
	/// </summary>
	const string Anchor = "zhuye/UI Root (2D)/Camera/Anchor/";
	const string Bag = "beibao(Clone)/UI Root (2D)/Camera/Anchor/PanelXMB/Bag/";
	const string Hinfo = "Hinfo(Clone)/HinfoMessageMain/";
	const string Equip = "zhuangbei(Clone)/zhuangbeiMessageMain/";
	const string LvUp = "Hupgrade2(Clone)/Hupgrade2MessageMain/";

	/// <summary>
	/// A panel that is present but inactive counts as not shown, which is how the main page's
	/// PanelXMB is checked as hidden.
	/// </summary>
	static bool Shown(GameRun run, string path)
	{
		GameObject go = run.Find(path);
		return go != null && go.activeInHierarchy;
	}

	[Fact]
	public void MainPageButtonsOpenTheirPanelsAndComeBack()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			// With the default replies the second team slot holds the card whose texture is
			// kapai_10003.
			Assert.Equal("kapai_10003", run.Find(GameRun.Home + "Team/Card2/Texture_card").GetComponent<UITexture>().mainTexture.name);
			Assert.True(Shown(run, GameRun.Home + "GridePanel/Grid/Button_chumo"));   // T801: the boss is out
			// Each entry is button=panel. The button must bring up Anchor + panel + "(Clone)" and
			// hide PanelXMB, and Button_HomePage must undo both. For example, Btn_BaoGuo=beibao
			// waits for beibao(Clone). Btn_BaoGuo and Btn_ShengJiang both lead to beibao.
			string[] buttons = { "Btn_ChongZhi=AddFund", "Btn_GongDe=chengjiu", "Btn_BaoGuo=beibao", "Btn_ZhuanBei=zhuangbei",
				"Btn_XinJian=mail", "Button_chumo=shijieboss", "Btn_ShengJiang=beibao", "Btn_HuoDong=huodong", "Btn_RongLing=Ronglian",
				"Btn_Xinyuan=xinyuan", "Btn_XiuLian=Hupgrade2", "Btn_PaiHangBang=paihangbang", "Btn_ZhenFa=zhenxing", "Btn_PVP=PVPInfoScene",
				"Button_FB=fb", "Button_Shop=Mall", "Button_Friend=friend", "Button_chouka=kaipaichoujiang", "Button_System=xitongshezhi" };
			foreach (string b in buttons)
			{
				string[] bp = b.Split('=');
				run.Do("click " + bp[0]);
				Assert.True(run.Until(() => Shown(run, Anchor + bp[1] + "(Clone)") && !Shown(run, Anchor + "PanelXMB")), bp[0] + " opened nothing");
				run.Do("click Button_HomePage");
				Assert.True(run.Until(() => Shown(run, Anchor + "PanelXMB") && !Shown(run, Anchor + bp[1] + "(Clone)")), bp[0] + ": no way back");
			}
			// These three buttons open no panel; each shows a dengjitishi(Clone) notice with the
			// zanweikaifang sprite, which must go away by itself before the next click.
			foreach (string b in new[] { "Button_School", "Btn_QiangDuo", "Button_tujian" })
			{
				run.Do("click " + b);
				Assert.Equal("zanweikaifang", run.Find("dengjitishi(Clone)/Sprite_kaifang").GetComponent<UISprite>().spriteName);
				Assert.True(run.Until(() => run.Find("dengjitishi(Clone)") == null));
			}
		}
	}

	[Fact]
	public void WorldBossButtonHidesWhileTheBossIsNotOut()
	{
		using (var run = new GameRun("cardcap.txt"))
		{
			run.LogIn();
			// Waits for a message of Type 800 and then half a second of frames, so the button is
			// checked after that exchange rather than right after login.
			Assert.True(run.Until(() => run.Sent(800)));
			run.Wait(0.5f);
			Assert.False(Shown(run, GameRun.Home + "GridePanel/Grid/Button_chumo"));
		}
	}

	[Fact]
	public void CardGoesIntoTheTeamAndOutAgain()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			// The first pass picks the card with server ID 5 into slot 3 and expects texture
			// kapai_10032. The second pass finds its checkbox already ticked, unticks it and
			// expects the slot to be empty again.
			run.Do("click Card3");
			Assert.True(run.Until(() => run.Find(Hinfo + "DuiYuan/Panel/Grid/5") != null && !Shown(run, Anchor + "PanelXMB")));
			run.Do("click " + Hinfo + "DuiYuan/Panel/Grid/5/Checkbox");
			run.Do("click " + Hinfo + "DuiYuan/Button_queding");
			Assert.True(run.Until(() => Shown(run, GameRun.Home + "Team/Card3/Texture_card")));
			Assert.Equal("kapai_10032", run.Find(GameRun.Home + "Team/Card3/Texture_card").GetComponent<UITexture>().mainTexture.name);
			run.Do("click Card3");
			Assert.True(run.Until(() => run.Find(Hinfo + "DuiYuan/Panel/Grid/5/Checkbox").GetComponent<UICheckbox>().isChecked && !Shown(run, Anchor + "PanelXMB")));
			run.Do("click " + Hinfo + "DuiYuan/Panel/Grid/5/Checkbox");
			run.Do("click " + Hinfo + "DuiYuan/Button_queding");
			Assert.True(run.Until(() => Shown(run, Anchor + "PanelXMB") && !Shown(run, GameRun.Home + "Team/Card3/Texture_card")));
		}
	}

	[Fact]
	public void CardWearsAndTakesOffEachKindOfEquipment()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Btn_ZhuanBei");
			// Card 1 is chosen from the bag; PhysicsDefend 166 is its value before any of the
			// equipment below is worn.
			run.Do("click kapai");
			Assert.True(run.Until(() => run.Find(Bag + "Card/Panel/Grid/1") != null));
			run.Do("click " + Bag + "Card/Panel/Grid/1");
			Assert.True(run.Until(() => run.Label(Equip + "PhysicsDefend") == "166"));
			// Each entry is slot=bag row=label=value. For example, Weapon wears Equipment row 1,
			// PhysicsAttack must read 391 and the slot texture becomes zhuangbei_30001. Taking it
			// off via box(hz) must send Type 229 and zero equips[0] of card 1.
			string[] slots = { "Weapon=1=PhysicsAttack=391", "Armor=2=PhysicsDefend=196", "Horse=3=MagicDefend=176", "Treasure=4=MagicAttack=50" };
			foreach (string s in slots)
			{
				string[] p = s.Split('=');
				run.Do("click " + Equip + p[0]);
				Assert.True(run.Until(() => run.Find(Bag + "Equipment/Panel/Grid/" + p[1]) != null));
				run.Do("click " + Bag + "Equipment/Panel/Grid/" + p[1]);
				Assert.True(run.Until(() => run.Label(Equip + p[2]) == p[3]), p[0] + ": the attributes did not change");
				Assert.Equal("zhuangbei_3000" + p[1], run.Find(Equip + p[0]).GetComponent<UITexture>().mainTexture.name);
				run.Do("click " + Equip + p[0]);
				run.Do("click " + GameRun.Box + "box(hz)/Button_0");
				Assert.True(run.Until(() => run.Sent(229) && LocatValue.instance.myCards.Find(c => c.index == 1).equips[int.Parse(p[1]) - 1] == 0));
				Assert.NotEqual("zhuangbei_3000" + p[1], run.Find(Equip + p[0]).GetComponent<UITexture>().mainTexture.name);
			}
		}
	}

	[Fact]
	public void CardDetailFromTheTeamOpensItsEquipment()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Card0");
			Assert.True(run.Until(() => run.Find(Hinfo + "ZhuJiang/Panel/Grid/1") != null));
			// Reaches the same equipment screen from the team detail instead of the bag; wearing
			// here must send Type 213 for CardID 1.
			run.Do("click " + Hinfo + "ZhuJiang/Panel/Grid/1/Sprite (biankuang)");
			run.Do("click hdeploy(Clone)/hdeployMessageMain/Btn_ChangeZhuangbei");
			Assert.True(run.Until(() => run.Label(Equip + "PhysicsDefend") == "166"));
			run.Do("click " + Equip + "Weapon");
			Assert.True(run.Until(() => run.Find(Bag + "Equipment/Panel/Grid/1") != null));
			run.Do("click " + Bag + "Equipment/Panel/Grid/1");
			Assert.True(run.Until(() => run.Label(Equip + "PhysicsAttack") == "391" && run.Sent(213, "\"CardID\":1")));
		}
	}

	/// <summary>The level-up screen with the card of that server ID, and the bag's list of cards it can eat.</summary>
	static void OpenEatList(GameRun run, int card)
	{
		// Logs in itself, so callers must not call LogIn first. The card is picked from a list
		// whose rows are named by server ID, and Eat0 opens the bag's list of cards to eat.
		run.LogIn();
		run.Do("click Btn_XiuLian");
		run.Do("click " + LvUp + "kapai");
		Assert.True(run.Until(() => run.Find(Hinfo + "ZhuJiang/Panel/Grid/" + card) != null));
		run.Do("click " + Hinfo + "ZhuJiang/Panel/Grid/" + card);
		run.Do("click " + LvUp + "Eat0");
	}

	/// <summary>The level-up screen with the card of that server ID, eating the 蟠桃 (SID 5).</summary>
	static void PickLevelUp(GameRun run, int card)
	{
		// Row 5 of the bag is the card with server ID 5. Button_shengji is clicked only once the
		// Eat0 icon shows the pick was taken.
		OpenEatList(run, card);
		Assert.True(run.Until(() => run.Find(Bag + "Card/Panel/Grid/5") != null));
		run.Do("click " + Bag + "Card/Panel/Grid/5/Checkbox");
		run.Do("click " + Bag + "Button_queding");
		Assert.True(run.Until(() => Shown(run, LvUp + "Eat0/m_usIcon")));
		run.Do("click " + LvUp + "Button_shengji");
	}

	[Fact]
	public void CardEatsACardAndLevelsUp()
	{
		using (var run = new GameRun())
		{
			// Card 3 eating card 5 must reach level 6 with 50 experience and attack 243. Gold must
			// end at 1800, and card 5 must leave myCards.
			PickLevelUp(run, 3);
			Assert.True(run.Until(() => run.Label(LvUp + "m_ulLevel") == "6"));
			Assert.Equal("50", run.Label(LvUp + "m_ulExp"));
			Assert.Equal("243", run.Label(LvUp + "m_ulAtk_w"));
			Assert.True(run.Until(() => LocatValue.instance.gold == 1800 && LocatValue.instance.myCards.Find(c => c.index == 5) == null));
		}
	}

	[Fact]
	public void SixPickedCardsUnderAStarFilterCanBeUnpicked()
	{
		using (var run = new GameRun("manycards.txt"))
		{
			// Picks the six cards 4 to 9, then turns on the Select/5 filter. Card 4 must still be
			// unpickable while filtered. The five cards left fill the Eat slots from Eat0, with
			// touxiang_10032 first, so Eat5 stays empty.
			OpenEatList(run, 3);
			Assert.True(run.Until(() => run.Find(Bag + "Card/Panel/Grid/9") != null));
			for (int card = 4; card <= 9; card++)
				run.Do("click " + Bag + "Card/Panel/Grid/" + card + "/Checkbox");
			run.Do("click " + Bag + "Card/Select/5/Checkbox");   // hides the 1-star 蟠桃: two rows and two empty ones are left
			Assert.True(run.Until(() => run.Find(Bag + "Card/Panel/Grid/9") == null));
			run.Do("click " + Bag + "Card/Panel/Grid/4/Checkbox");
			run.Do("click " + Bag + "Button_queding");
			Assert.True(run.Until(() => Shown(run, LvUp + "Eat0/m_usIcon")));
			Assert.Equal("touxiang_10032", run.Find(LvUp + "Eat0/m_usIcon").GetComponent<UITexture>().mainTexture.name);
			Assert.False(Shown(run, LvUp + "Eat5/m_usIcon"));
		}
	}

	[Fact]
	public void LevelUpIsRefusedWithTooLittleMoneyOrAtTheLevelCap()
	{
		using (var run = new GameRun())
		{
			// The label is read right after the click with no Until, so the refusal must already
			// be on screen within that one frame.
			PickLevelUp(run, 2);   // 4 x (800 + 500) = 5200 > 5000
			Assert.Equal("没有足够的金钱!", run.Label(GameRun.Box + "box(error)/Label"));
		}
		// A separate using block gives a fresh GameRun with the cardcap.txt replies. No message of
		// Type 207 may follow the refusal within half a second.
		using (var run = new GameRun("cardcap.txt"))
		{
			PickLevelUp(run, 1);   // level 30 of 30
			Assert.Equal("等级已经达到满级!", run.Label(GameRun.Box + "box(error)/Label"));
			run.Wait(0.5f);
			Assert.False(run.Sent(207));
		}
	}

	[Fact]
	public void HandbookListsEachRaceAndOpensACard()
	{
		using (var run = new GameRun())
		{
			// Handbook rows are named by card ID. Button_yao switches the list, so 10002 must
			// appear and 10006 go. Opening 10002 shows its detail at level 1.
			run.LogIn();
			run.Do("click Button_System");
			run.Do("click tujianButton");
			const string Grid = "tujian(Clone)/tujianMessageMain/GridPanel/Grid/";
			Assert.True(run.Until(() => run.Find(Grid + "10006") != null));
			Assert.Equal("touxiang_10032", run.Find(Grid + "10032/card").GetComponent<UITexture>().mainTexture.name);
			run.Do("click tujian(Clone)/tujianMessageMain/Button_yao");
			Assert.True(run.Until(() => run.Find(Grid + "10002") != null && run.Find(Grid + "10006") == null));
			run.Do("click " + Grid + "10002");
			Assert.True(run.Until(() => Shown(run, "hdeploy(Clone)")));
			Assert.Equal("kapai_10002", run.Find("hdeploy(Clone)/hdeployMessageMain/kapai/m_utIcon").GetComponent<UITexture>().mainTexture.name);
			Assert.Equal("1", run.Label("hdeploy(Clone)/hdeployMessageMain/m_ulLv"));
		}
	}
}
