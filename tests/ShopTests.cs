// Drawing cards, the mall, top-up and the recharge rewards, and the rules they rest on.
using UnityEngine;
using Xunit;

/// <summary>
/// Draw, Goods and Fund are path prefixes of the card draw, mall and recharge-reward panels.
/// Texture gives a UITexture's texture name, or null while it has none.
/// </summary>
public class ShopTests
{
	const string Draw = "kaipaichoujiangMessageMain/";
	const string Goods = "MallMessageMain/IngotGoodsFather/";
	const string Fund = "AddFundMessageMain/";

	static string Texture(GameRun run, string path)
	{
		Texture texture = run.Find(path).GetComponent<UITexture>().mainTexture;
		// Returning null for a missing texture lets Until conditions poll before a card image is
		// set.
		return texture == null ? null : texture.name;
	}

	[Fact]
	public void DrawShowsTimesAndCooldownsAndEachDrawRevealsTheRepliedCard()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_chouka");
			// The lottery counter reads 10 once the draw panel has its data. The checks below wait
			// for that first.
			Assert.True(run.Until(() => run.Label(Draw + "m_ulLotteryTimes") == "10"), "no draw times");
			// The Xiyou free-draw buttons show either a ready text or a countdown. Btn_Fourchouqu
			// is expected ready, and Btn_Four1 still cooling with 0:9:59 left.
			Assert.True(run.Until(() => run.Label(Draw + "PumpCardOne/Xiyou/Btn_Fourchouqu/Label_cd") == "[00FFFF]可免费抽取[-]"), "no cooldown");
			Assert.True(run.Until(() => run.Label(Draw + "PumpCardOne/Xiyou/Btn_Four1/Label_cd") == "[00FFFF]免费抽取剩余时间:[-]0:9:59"), "no countdown");
			// Btn_pinjie opens the Pinjie deck. Button_chakan views the cards in turn once the
			// box(sure) OK confirms it.
			run.Do("click " + Draw + "PumpCardOne/Btn_pinjie");
			run.Do("click " + Draw + "PumpCardOne/Pinjie/Button_chakan");
			run.Do("click " + GameRun.Box + "box(sure)/Button_0");
			// Card2's name texture mingzi_10005 shows the cards have been laid out, each with its
			// picture in m_utIcon.
			Assert.True(run.Until(() => Texture(run, Draw + "PumpCardOne/Pinjie/Card2/textureName") == "mingzi_10005"), "view in turn");
			Assert.Equal("kapai_10001", Texture(run, Draw + "PumpCardOne/Pinjie/Card0/m_utIcon"));
			run.Do("click " + Draw + "PumpCardOne/Pinjie/Card0");   // not yet: the deck has not been flipped
			Assert.False(run.Find(GameRun.Box + "box(sure)").activeSelf);
			run.Do("click " + Draw + "PumpCardOne/Pinjie/Card0/m_utIcon");   // flips the deck; its animation's end lets the cards be tapped
			// After the flip, tapping Card0 opens a confirm box whose OK sends the draw.
			run.Do("click " + Draw + "PumpCardOne/Pinjie/Card0");
			run.Do("click " + GameRun.Box + "box(sure)/Button_0");
			// PanelXiyouThrOrFouShow opening marks a finished draw, and m_ulGetCardTips names the
			// card drawn.
			Assert.True(run.Until(() => run.Find(Draw + "PanelXiyouThrOrFouShow").activeSelf), "one draw");
			Assert.Equal("本次抽取到4星:哪吒·莲花身", run.Label(Draw + "m_ulGetCardTips"));
			// The deck draw goes out as type 1302 with CT 0.
			Assert.True(run.Sent(1302, "\"CT\":0"));
			// Each entry is button=CT. Button_again closes the result panel, then the pool button
			// is pressed and its 1302 message must carry that CT, e.g. 300 for Btn_Threechouqu.
			foreach (string pool in new[] { "Btn_Threechouqu=300", "Btn_Fourchouqu=400" })
			{
				run.Do("click " + Draw + "PanelXiyouThrOrFouShow/Button_again");
				Assert.False(run.Find(Draw + "PanelXiyouThrOrFouShow").activeSelf);
				run.Do("click " + Draw + "PumpCardOne/Xiyou/" + pool.Split('=')[0]);
				Assert.True(run.Until(() => run.Find(Draw + "PanelXiyouThrOrFouShow").activeSelf), pool);
				Assert.True(run.Sent(1302, "\"CT\":" + pool.Split('=')[1]));
				Assert.Equal("kapai_10004", Texture(run, Draw + "PanelXiyouThrOrFouShow/Card/m_utIcon"));
			}
		}
	}

	[Fact]
	public void DrawAllRevealsTheThreeRepliedCards()
	{
		// Runs with the rich.txt replies. The next test shows the default player cannot afford
		// Button_quanbu.
		using (var run = new GameRun("rich.txt"))
		{
			run.LogIn();
			run.Do("click Button_chouka");
			Assert.True(run.Until(() => run.Label(Draw + "m_ulLotteryTimes") == "10"));
			run.Do("click " + Draw + "PumpCardOne/Btn_pinjie");
			run.Do("click " + Draw + "PumpCardOne/Pinjie/Button_quanbu");
			run.Do("click " + GameRun.Box + "box(sure)/Button_0");
			// Card1's name and Card2's picture show the replied cards once the answer is in.
			Assert.True(run.Until(() => Texture(run, Draw + "PumpCardOne/Pinjie/Card1/textureName") == "mingzi_10004"), "no cards");
			Assert.Equal("kapai_10005", Texture(run, Draw + "PumpCardOne/Pinjie/Card2/m_utIcon"));
			// The draw-all message carries LOTTERY 1, and the counter drops from 10 to 9.
			Assert.True(run.Sent(1302, "\"LOTTERY\":1"));
			Assert.Equal("9", run.Label(Draw + "m_ulLotteryTimes"));
		}
	}

	[Fact]
	public void DrawRefusesTooFewYuanbaoAndACoolingFreeDrawBeforeSending()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_chouka");
			Assert.True(run.Until(() => run.Label(Draw + "m_ulLotteryTimes") == "10"));
			// Btn_Four1 is still cooling, so pressing it only shows the cooldown box.
			run.Do("click " + Draw + "PumpCardOne/Xiyou/Btn_Four1");
			Assert.Equal("冷却时间未到,不能抽取!", run.Label(GameRun.Box + "box(error)/Label"));
			run.Do("click " + Draw + "PumpCardOne/Btn_pinjie");
			run.Do("click " + Draw + "PumpCardOne/Pinjie/Button_quanbu");   // 1000 yuanbao, the player has 100
			// The error box opens straight away instead of the confirm box a draw would need.
			Assert.True(run.Find(GameRun.Box + "box(error)").activeSelf);
			Assert.Equal("元宝不足", run.Label(GameRun.Box + "box(error)/Label"));
			// One second of frames passes before the check that no 1302 was sent for either
			// refusal.
			run.Wait(1f);
			Assert.False(run.Sent(1302));
		}
	}

	[Fact]
	public void MallListsGoodsWithTodaysPriceAndBuyingSendsTheGoodsID()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_Shop");
			// The first row's price is read after Until shows the list is filled. Per the comment,
			// it depends on how often the item was bought today.
			Assert.True(run.Until(() => run.Label(Goods + "0/Label(money)") == "30"), "no goods");   // 精气丹 bought twice today: its third price
			Assert.Equal("新手礼包", run.Label(Goods + "7/Label(name)"));
			Assert.Equal("10", run.Label(Goods + "7/Label(money)"));
			// Buying needs the box(buy) OK. The 902 message then carries row 7's goods ID 71040.
			run.Do("click " + Goods + "7/Button_goumai");
			run.Do("click " + GameRun.Box + "box(buy)/Button_0");
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(error)/Label") == "购买成功"), "no result");
			Assert.True(run.Sent(902, "\"GoodsID\":71040"));
		}
	}

	[Fact]
	public void MallRefusesTooFewYuanbaoOrGoldBeforeSendingAndShowsEachBuyResult()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_Shop");
			Assert.True(run.Until(() => run.Label(Goods + "6/Label(name)") == "洗髓丹"));
			run.Do("click " + Goods + "6/Button_goumai");   // 150 yuanbao, the player has 100
			run.Do("click " + GameRun.Box + "box(buy)/Button_0");
			Assert.Equal("元宝不足", run.Label(GameRun.Box + "box(error)/Label"));
			run.Do("click " + Goods + "8/Button_goumai");   // 猪八戒: 100 yuanbao and 10000 gold, the player has 5000
			run.Do("click " + GameRun.Box + "box(buy)/Button_0");
			// The gold shortfall text comes from the MsgBoxInfo table, entry NoGold.
			Assert.Equal(GameRun.Info(MsgBoxInfo.NoGold), run.Label(GameRun.Box + "box(error)/Label"));
			run.Wait(1f);
			Assert.False(run.Sent(902));
		}
		// Each entry is reply file=box text. The same purchase of row 1 is expected to show that
		// file's refusal once the server answers.
		foreach (string replies in new[] { "itembagfull.txt=背包空间不足", "nopoints.txt=购买失败" })
			using (var run = new GameRun(replies.Split('=')[0]))
			{
				run.LogIn();
				run.Do("click Button_Shop");
				Assert.True(run.Until(() => run.Label(Goods + "1/Label(name)") == "精气"));
				run.Do("click " + Goods + "1/Button_goumai");
				run.Do("click " + GameRun.Box + "box(buy)/Button_0");
				Assert.True(run.Until(() => run.Label(GameRun.Box + "box(error)/Label") == replies.Split('=')[1]), replies);
			}
	}

	[Fact]
	public void TopUpTiersReachTheChannelsPaymentAndOnlyThePayCallbackRefreshesGold()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_Shop");
			run.Wait(0.5f);
			run.Do("click MallMessageMain/chongzhiButton");
			Assert.True(run.Until(() => run.Label("MallMessageMain/Tittle") == "充值"));
			// Printed captures the console while the five tier buttons are clicked, because the
			// payment call shows only as a "java: Pay(...)" line there.
			string log = GameRun.Printed(() =>
			{
				for (int tier = 0; tier < 5; tier++) run.Do("click MallMessageMain/ReChargePanel/" + tier + "/Button_goumai");
			});
			// Button 0 prints tier 1 with amount 6, up to button 4 with tier 5 and 998. Every line
			// ends with the same 1001, 1-1001-9.
			foreach (string tier in new[] { "1, 6", "2, 30", "3, 98", "4, 488", "5, 998" })
				Assert.Contains("java: Pay(" + tier + ", 1001, 1-1001-9)", log);
			// Starting a payment asks nothing of the server: no type 18 goes out, and jewel stays
			// at 100.
			run.Wait(1f);
			Assert.False(run.Sent(18));
			Assert.Equal(100, LocatValue.instance.jewel);
			MsgReceipt receipt = GameObject.Find("DontDestory").GetComponent<MsgReceipt>();
			// A callback with "0" still sends nothing. Only "1" leads to the type-18 refresh.
			receipt.On91PayCallback("0");
			run.Wait(0.5f);
			Assert.False(run.Sent(18));
			receipt.On91PayCallback("1");
			Assert.True(run.Until(() => run.Sent(18)), "no gold refresh");
		}
	}

	[Fact]
	public void RechargeRewardsShowEachRewardsStateAndClaimingHidesItsButton()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Btn_ChongZhi");
			// Opening the panel sends type 20. btn_ToMall hiding is the sign that the total
			// recharged has been taken in.
			Assert.True(run.Until(() => run.Sent(20) && !run.Find(Fund + "btn_ToMall").activeSelf), "no total recharged");
			Assert.True(run.Find(Fund + "btn_Get").activeSelf);
			run.Do("click " + Fund + "Button_leiji");
			// Row 2 of the cumulative list is already claimed, so its claim button is hidden.
			Assert.Equal("100元宝", run.Label(Fund + "TotalAdd/Grid/2/lab_Value"));
			Assert.False(run.Find(Fund + "TotalAdd/Grid/2/btn_Get").activeSelf);   // claimed
			run.Do("click " + Fund + "TotalAdd/Grid/4/btn_Get");   // 1000 not reached: the button is disabled
			// Claiming row 3 hides its button right after the click.
			run.Do("click " + Fund + "TotalAdd/Grid/3/btn_Get");
			Assert.False(run.Find(Fund + "TotalAdd/Grid/3/btn_Get").activeSelf);
			// Button_geren switches to the personal tab, whose btn_Get claims the bonus and hides
			// once the claim is done.
			run.Do("click " + Fund + "Button_geren");
			run.Do("click " + Fund + "btn_Get");
			Assert.True(run.Until(() => !run.Find(Fund + "btn_Get").activeSelf), "bonus button stays");
			// Claims go out as type 22 with the reward Id. Ids 3 and 1 were sent, but not Id 4
			// from the disabled row.
			Assert.True(run.Sent(22, "\"Id\":3") && run.Sent(22, "\"Id\":1"));
			Assert.False(run.Sent(22, "\"Id\":4"));
		}
	}
}
