// Mail: the list, reading, attachments, delete and writing, through the mail panel of the main page.
using UnityEngine;
using Xunit;

public class MailTests
{
	const string M = "mail(Clone)/mailMessageMain/";

	static void OpenMail(GameRun run)
	{
		run.LogIn();
		run.Do("click Btn_XinJian");
		Assert.True(run.Until(() => run.Find(M + "objGetMail/Grid/3") != null), "the mail list never showed");
	}


	[Fact]
	public void MailIsListedReadTakenDeletedAndWritten()
	{
		using (var run = new GameRun())
		{
			OpenMail(run);
			Assert.Equal("竞技场排名奖励", run.Label(M + "objGetMail/Grid/1/Label_neirong"));
			Assert.Equal("News", run.Label(M + "objGetMail/Grid/3/Label_neirong"));
			run.Do("click " + M + "objGetMail/Grid/1");
			// "X2" is the attachment count of mail 1. Taking it must raise the first item to 7 and
			// leave two mails.
			Assert.True(run.Until(() => run.Label(M + "GoodsNum1") == "X2"));
			Assert.Equal("这是您的竞技场排名奖励，请查收附件。", run.Label(M + "mailContent/Label(neirong)"));
			run.Do("click " + M + "lingquButton");
			LocatValue player = GameObject.Find("DontDestory").GetComponent<LocatValue>();
			Assert.True(run.Until(() => player.myItems[0].num == 7 && player.myMailValue.Count == 2));
			run.Do("click " + M + "objMailContent/Button_fanhui");
			run.Do("click " + M + "objGetMail/Grid/3/Button_delete");
			run.Do("click " + GameRun.Box + "box(sure)/Button_0");
			// After deleting row 3 and confirming, row 2 must remain while row 3 is gone.
			Assert.True(run.Until(() => run.Find(M + "objGetMail/Grid/3") == null && run.Find(M + "objGetMail/Grid/2") != null));
			run.Do("click " + M + "objGetMail/Button_xiexin");
			run.Do("type " + M + "mailReply/Input_shoujianren Friend");
			run.Do("type " + M + "mailReply/Input_zhuti Hi");
			run.Do("type " + M + "mailReply/Input_neirong See you");
			run.Do("click " + M + "objReplyMail/Button_fasong");
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(error)/Label") == GameRun.Info(MsgBoxInfo.MailSendOK)));
			Assert.True(run.Sent(508));
		}
	}

	[Fact]
	public void LongMailIsShownWhole()
	{
		using (var run = new GameRun("longmail.txt"))
		{
			OpenMail(run);
			run.Do("click " + M + "objGetMail/Grid/3");
			// The expected letter is one sentence repeated 68 times, and the label must match it
			// exactly, so any cut-off text fails.
			string letter = string.Concat(System.Linq.Enumerable.Repeat("明天一起去打世界首领，记得带上你的队伍。", 68));
			Assert.True(run.Until(() => run.Label(M + "mailContent/Label(neirong)") == letter), "the letter was not shown whole");
		}
	}

	[Fact]
	public void MailWithABannedWordIsRefused()
	{
		using (var run = new GameRun())
		{
			OpenMail(run);
			run.Do("click " + M + "objGetMail/Button_xiexin");
			run.Do("type " + M + "mailReply/Input_shoujianren Friend");
			run.Do("type " + M + "mailReply/Input_zhuti badword");
			run.Do("type " + M + "mailReply/Input_neirong See you");
			run.Do("click " + M + "objReplyMail/Button_fasong");
			// The refusal is read at once, and no Type 508 may have been sent.
			Assert.Equal("邮件主题含有敏感词!\n请重新输入", run.Label(GameRun.Box + "box(error)/Label"));
			Assert.False(run.Sent(508));
		}
	}

	[Fact]
	public void AttachmentIsRefusedWhenTheBagIsFull()
	{
		using (var run = new GameRun("itembagfull.txt"))
		{
			OpenMail(run);
			run.Do("click " + M + "objGetMail/Grid/1");
			Assert.True(run.Until(() => run.Label(M + "GoodsNum1") == "X2"));
			run.Do("click " + M + "lingquButton");
			// A full bag must show both the error box and box(buy) with the MoreItem2HourDelete
			// text, and no Type 510 may be sent.
			Assert.True(run.Until(() => run.Label(GameRun.Box + "box(error)/Label") == "背包已满,领取失败!"));
			Assert.Equal(GameRun.Info(MsgBoxInfo.MoreItem2HourDelete), run.Label(GameRun.Box + "box(buy)/Label"));
			Assert.False(run.Sent(510));
		}
	}
}
