// The bag (opened by the main page's Btn_BaoGuo): its card, item and equipment lists, lock, sell, use and
// exchange, and the rules that refuse a sale or a use.
using UnityEngine;
using Xunit;

public class BagTests
{
	/// <summary>
	/// Root of the bag page; the three lists below are its card, item and equipment grids, with
	/// rows named by index.
	/// </summary>
	const string Bag = "beibao(Clone)/UI Root (2D)/Camera/Anchor/PanelXMB/Bag/";
	const string Cards = Bag + "Card/Panel/Grid/", Items = Bag + "daoju/Panel/Grid/", Equips = Bag + "Equipment/Panel/Grid/";

	/// <summary>
	/// Logs in, opens the bag and waits until card row 4 exists, the sign that the card list is
	/// drawn.
	/// </summary>
	static void OpenBag(GameRun run)
	{
		run.LogIn();
		run.Do("click Btn_BaoGuo");
		Assert.True(run.Until(() => run.Find(Cards + "4") != null), "the bag never listed the cards");
	}


	[Fact]
	public void BagListsWhatIsHeldLocksAndSellsACard()
	{
		using (var run = new GameRun())
		{
			OpenBag(run);
			// The count held is read from LocatValue so the total label can be checked before and
			// after the sale without a fixed number.
			int held = LocatValue.instance.myCards.Count;
			Assert.Equal("哪吒", run.Label(Cards + "4/Label(name)"));
			Assert.Equal("20", run.Label(Cards + "4/Label(LV)"));
			Assert.Equal(held + "/50 页: 1/1", run.Label(Bag + "xiaobiaoqian/Sum"));
			run.Do("click " + Cards + "4/Button_suo");
			// The lock click changes the sprite at once; the lock message (type 215) follows.
			Assert.Equal("suo", run.Find(Cards + "4/Button_suo/Sprite (suo)").GetComponent<UISprite>().spriteName);
			Assert.True(run.Until(() => run.Sent(215)));
			run.Do("click " + Cards + "4/Button_suo");
			Assert.Equal("kaisuo", run.Find(Cards + "4/Button_suo/Sprite (suo)").GetComponent<UISprite>().spriteName);
			// The sale waits for the unlock answer, because a locked card is refused, as
			// LockedCardIsNotSold shows.
			Assert.True(run.Until(() => LocatValue.instance.myCards.Find(c => c.index == 4).locket == 0));   // the answer is in: the card may be sold
			run.Do("click " + Cards + "4/Checkbox");
			run.Do("click " + Bag + "Button_chushou");
			run.Do("click " + GameRun.Box + "box(sure)/Button_0");
			// The sold row disappears and the total falls by one, for example 12/50 to 11/50.
			Assert.True(run.Until(() => run.Find(Cards + "4") == null && run.Label(Bag + "xiaobiaoqian/Sum") == held - 1 + "/50 页: 1/1"));
			// The top buttons switch to the item and equipment lists.
			run.Do("click " + Bag + "TopPanel/Item_B_Button");
			Assert.Equal("除魔令", run.Label(Items + "1/Label_Name"));
			Assert.Equal("*10", run.Label(Items + "1/Count/Label_Count"));
			run.Do("click " + Bag + "TopPanel/Equip_Button");
			Assert.Equal("锁子甲", run.Label(Equips + "2/Label_Name"));
		}
	}

	[Fact]
	public void GiftBagListsWhatItGivesAndTokensAreExchanged()
	{
		using (var run = new GameRun())
		{
			OpenBag(run);
			run.Do("click " + Bag + "TopPanel/Item_B_Button");
			run.Do("click " + Items + "0/Button");
			// Using the gift bag in row 0 lists everything it gives in the error box; the item
			// list then redraws with 精气丹 in row 1.
			Assert.Equal("恭喜获得：金币x5000 ,元宝x100 ,精气丹x5 ,青锋剑 ,一星升星丹x2 ", run.Label(GameRun.Box + "box(error)/Label"));
			Assert.True(run.Until(() => run.Label(Items + "1/Label_Name") == "精气丹"));
			run.Do("click " + GameRun.Box + "box(error)/Button_0");
			run.Do("click " + Items + "0/Button_duihuan");
			run.Do("click " + GameRun.Box + "box(duihuan)/Button_0");
			Assert.Equal("恭喜您兑换成功", run.Label(GameRun.Box + "box(error)/Label"));
			LocatValue player = LocatValue.instance;
			// The exchange adds card 10009 and removes item 40005, checked on LocatValue rather
			// than on the screen.
			Assert.True(run.Until(() => player.myCards.Exists(c => c.id == 10009) && !player.myItems.Exists(i => i.id == 40005)));
		}
	}

	[Fact]
	public void LockedCardIsNotSold()
	{
		using (var run = new GameRun())
		{
			OpenBag(run);
			run.Do("click " + Cards + "4/Button_suo");
			Assert.True(run.Until(() => run.Sent(215)));
			run.Do("click " + Cards + "4/Checkbox");
			run.Do("click " + Bag + "Button_chushou");
			// A locked card in the selection is refused on the client with the LockItemCanntSale
			// text.
			Assert.Equal(GameRun.Info(MsgBoxInfo.LockItemCanntSale), run.Label(GameRun.Box + "box(error)/Label"));
			run.Wait(0.5f);
			// After the half-second wait, no sale message (type 203) has been sent.
			Assert.False(run.Sent(203));
		}
	}

	[Fact]
	public void ItemLockLocksThatItemAndNoCard()
	{
		using (var run = new GameRun())
		{
			OpenBag(run);
			run.Do("click " + Bag + "TopPanel/Item_B_Button");
			run.Do("click " + Items + "2/Button_suo");   // 洗髓丹, server ID 1, third in the list
			LocatValue player = LocatValue.instance;
			Assert.True(run.Until(() => run.Sent(217)));
			// The lock reaches only the item whose index is 1; the item at index 2 and the card at
			// index 1 stay unlocked, although the card shares that index.
			Assert.Equal(1, player.myItems.Find(i => i.index == 1).locket);
			Assert.Equal(0, player.myItems.Find(i => i.index == 2).locket);
			Assert.Equal(0, player.myCards.Find(c => c.index == 1).locket);
		}
	}

	[Fact]
	public void GiftBagIsRefusedWithTooFewFreeSlots()
	{
		// With bagfull.txt the free card slots are too few for the gift bag.
		using (var run = new GameRun("bagfull.txt"))
		{
			OpenBag(run);
			run.Do("click " + Bag + "TopPanel/Item_B_Button");
			run.Do("click " + Items + "0/Button");
			Assert.Equal("卡牌槽少于2个\n不能使用此物品", run.Label(GameRun.Box + "box(error)/Label"));
			run.Wait(0.5f);
			// The refusal comes before any use message (type 221) is sent.
			Assert.False(run.Sent(221));
		}
	}
}
