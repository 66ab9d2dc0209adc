// Friends, chat (and the scrolling notice) and ranking, through the main page's panels.
using UnityEngine;
using Xunit;

public class SocialTests
{
	const string P = "paihangbang(Clone)/paihangbangMessageMain/";

	[Fact]
	public void RankingTabsListTheRowsAndPagingAsksForTheNextOnes()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Btn_PaiHangBang");
			run.Do("click " + P + "paiHangBang/Button_geren");
			// On the personal tab, grid row 2 is expected to be the logged-in player.
			Assert.True(run.Until(() => run.Label(P + "GeRenBang/Grid/2/Label_Name") == "Tester"));
			// The right arrow asks for the next page: a message with Rank 1, Upper 21 and Under
			// 40, after which row 1 reads rank 21.
			run.Do("click " + P + "Arrows/Right");
			Assert.True(run.Until(() => run.Label(P + "GeRenBang/Grid/1/Label_Rank") == "21"));
			Assert.Contains(run.Server.Received, m => m.Contains("\"Rank\":1") && m.Contains("\"Upper\":21") && m.Contains("\"Under\":40"));
			run.Do("click " + P + "GeRenBang/Tab_Battle");
			Assert.True(run.Until(() => run.Label(P + "GeRenBang/Grid/1/Label_LV") == "21"));
			run.Do("click " + P + "Button_fanhui");
			// The activity tab asks with Rank 3 and lists merit values such as 5000.
			run.Do("click " + P + "paiHangBang/Button_huodong");
			Assert.True(run.Until(() => run.Label(P + "HuoDongBang/Grid/1/Label_GongXun") == "5000"));
			Assert.Contains(run.Server.Received, m => m.Contains("\"Rank\":3"));
		}
	}

	const string C = "zhuye/UI Root (2D)/Camera/Anchor/PanelXMB/Chat/";

	[Fact]
	public void ChatOpensSendsAFilteredLineShowsReceivedOnesAndTheNoticeAndCloses()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Btn_NiaoTian");
			// Show prints the TextList's content, and Until polls it until the system line is in.
			// The same text is expected in the scrolling notice.
			Assert.True(run.Until(() => run.Show(C + "TextList").Contains("【系统】：Welcome to the world chat")), "no system line");
			Assert.True(run.Until(() => run.Label("Notice/Announcement") == "Welcome to the world chat"));
			// The path is quoted because it holds spaces. What follows the path is the text typed.
			run.Do("type \"" + C + "Input\" hello all");
			run.Do("click " + C + "Button_huiche");
			Assert.True(run.Until(() => run.Show(C + "TextList").Contains("【世界】Tester：hello all")), "no own line");
			string shown = run.Show(C + "TextList");
			// Splitting on a line gives one more piece than its count, so Length - 1 is how often
			// it is shown, here exactly once.
			Assert.Equal(1, shown.Split("【世界】Friend：Anyone up for the boss?").Length - 1);   // each line once
			Assert.Equal(1, shown.Split("Welcome to the world chat").Length - 1);
			run.Do("click " + C + "Button_fanhui");
			// Closing the chat sends 1003. 1002 is expected to have gone out before it.
			Assert.True(run.Until(() => run.Sent(1003)));
			Assert.True(run.Sent(1002));
		}
	}

	[Fact]
	public void ChatLineWithABannedWordIsRefused()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Btn_NiaoTian");
			run.Do("type \"" + C + "Input\" you badword");
			run.Do("click " + C + "Button_huiche");
			Assert.Equal("输入字符含有敏感词!\n请重新输入", run.Label("UI_MessageBox/Camera/Anchor/Panel/Messagebox/box(error)/Label"));
			// The banned word is caught on the client, so the box shows at once and no type-1000
			// message is sent.
			Assert.False(run.Sent(1000));
		}
	}

	/// <summary>
	/// Prefixes of the friend list, friend management, add-friend and recommended-friend panels.
	/// </summary>
	const string F = "friend(Clone)/friendMessageMain/";
	const string CF = "Controlfriend(Clone)/ControlfriendMessageMain/managerFace/";
	const string AF = "Addfriend(Clone)/AddfriendMessageMain/";
	const string RF = "Recommendfriend(Clone)/RecommendfriendMessageMain/";

	[Fact]
	public void FriendsAreListedManagedAddedAndRecommendedWithTheirMessageTypes()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_Friend");
			// Friend rows are named by player ID, here 1002. One friend makes page 1/1.
			Assert.True(run.Until(() => run.Label(F + "itemFriendFather/1002/Name") == "Friend"));
			Assert.Equal("1/1", run.Label(F + "lblShowPage"));
			run.Do("click " + F + "itemFriendFather/1002/Button_guanli");
			run.Do("click " + CF + "Button_juanzengjingqi");
			run.Do("click " + CF + "Button_xinajingqi");
			Assert.True(run.Until(() => run.Sent(412) && run.Sent(413)));   // give, collect stamina
			run.Do("click " + CF + "Button_fanhui");
			run.Do("click " + F + "Button_tianjia");
			Assert.True(run.Until(() => run.Label(AF + "itemFriendFather/0/Name") == "Applicant"));
			run.Do("click " + AF + "itemFriendFather/0/Button_tongyi");
			LocatValue player = GameObject.Find("DontDestory").GetComponent<LocatValue>();
			Assert.True(run.Until(() => player.myFriends.Count == 2 && player.myApplyFriends.Count == 0));   // agreed: 406 -> 400, 405
			// The path is quoted for its spaces. Someone is the name searched for.
			run.Do("type \"Addfriend(Clone)/UI Root (2D)/Camera/Anchor/PanelXMB/Addfriend/TopPanel/Input\" Someone");
			run.Do("click Button_sousuo");
			Assert.True(run.Until(() => run.Label("UI_MessageBox/Camera/Anchor/Panel/Messagebox/box(sure)/Label") == "找到玩家Someone，是否加为好友？"));
			run.Do("click UI_MessageBox/Camera/Anchor/Panel/Messagebox/box(sure)/Button_0");
			Assert.True(run.Until(() => run.Sent(402)));   // 415 search, then 402 ask to add
			run.Do("click Button_tuijian");
			// Refreshing the recommended list sends 408 and lists Stranger.
			run.Do("click " + RF + "Button_shuaxin");
			Assert.True(run.Until(() => run.Label(RF + "itemFriendFather/0/Label_name") == "Stranger"));
			Assert.True(run.Sent(408));
			run.Do("click Button_Friend");
			run.Do("click " + F + "itemFriendFather/1002/Button_guanli");
			// Deleting sends 414 and brings the friend count back to 1.
			run.Do("click " + CF + "Button_shanchu");
			Assert.True(run.Until(() => player.myFriends.Count == 1 && run.Sent(414)));
		}
	}

	[Fact]
	public void RefusedRequestIsGone()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			run.Do("click Button_Friend");
			run.Do("click " + F + "Button_tianjia");
			Assert.True(run.Until(() => run.Label(AF + "itemFriendFather/0/Name") == "Applicant"));
			run.Do("click " + AF + "itemFriendFather/0/Button_jujue");
			LocatValue player = GameObject.Find("DontDestory").GetComponent<LocatValue>();
			// Refusing sends 407 and empties the request list. The one existing friend stays the
			// only one.
			Assert.True(run.Until(() => player.myApplyFriends.Count == 0 && run.Sent(407)));
			Assert.Single(player.myFriends);
		}
	}

	[Fact]
	public void ElevenFriendsMakeTwoPagesOfTen()
	{
		// With the friends.txt replies, page 1 shows 1/2 and holds 2009. The right arrow moves to
		// 2/2, where 2010 is shown and 2009 is gone.
		using (var run = new GameRun("friends.txt"))
		{
			run.LogIn();
			run.Do("click Button_Friend");
			Assert.True(run.Until(() => run.Label(F + "lblShowPage") == "1/2"));
			Assert.NotNull(run.Find(F + "itemFriendFather/2009"));
			run.Do("click " + F + "RightArrow");
			Assert.Equal("2/2", run.Label(F + "lblShowPage"));
			Assert.Equal("F2010", run.Label(F + "itemFriendFather/2010/Name"));
			Assert.Null(run.Find(F + "itemFriendFather/2009"));
		}
	}
}
