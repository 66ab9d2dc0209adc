// The start (host/): does the host's part. This is its one table of the scenes and of the prefabs that the code
// instantiates: for each, the object paths and the project's own components on them, and what the inspector set
// on them that the code relies on. Widgets are made on demand by the engine stand-in.
//
// Key: "empty" (references left empty, below), "whole" (objects with all their children written), "persistent", "scene NAME" (Application.LoadLevel), "prefab NAME" (a GameObject field or Resources.Load of
// that name). Entry: "PATH: ITEM, ITEM, ..."; PATH starts with its root's name. ITEM is
//   Type                  a component (project, NGUI or UnityEngine type), added in the order written;
//   Type(field=VALUE, ..) the same, with fields set as the inspector set them (a.b reaches a [Serializable] member);
//   off                   the object starts inactive;   #Tag   the object's tag.
// VALUE: @PATH an object of the same list (~ is the entry's own path, .. goes up), or an existing one such as
// @UI_MessageBox; $NAME a prefab of this table; [n] an array or list of n empty slots; [V, V, ..] one of values;
// otherwise a number, flag, enum name or text.
using System.Collections.Generic;

namespace Host
{
	public static partial class SceneTable
	{
		const string MsgBox = "UI_MessageBox/Camera/Anchor/Panel/Messagebox/";
		const string Login = "UIRoot(2D)/Camera/Anchor/Panel/Start/";
		const string Home = "zhuye/UI Root (2D)/Camera/Anchor/";
		const string Role = "UI Root (2D)/Camera/Anchor/";
		const string Grid = Home + "PanelXMB/ZhuYe/GridePanel/Grid/";
		const string Zx = "zhenxing/UI Root (2D)/Camera/Anchor/PanelXMB/zhenxing/";
		const string Hub = "huodong/UI Root (2D)/Camera/Anchor/PanelXMB/";
		const string Bag = "beibao/UI Root (2D)/Camera/Anchor/PanelXMB/Bag/";
		const string Rl = "Ronglian/RonglianMessageMain/";
		const string Fj = "kapaifenjie/fenjieMessageMain/", Hc = "kapaihecheng/juhunMessageMain/";
		const string Jx = "Juexing/JuexingMessageMain/";

		// The home page's lockable buttons (ButtonOpenController.buttonList; names as in data/base/buttons.txt).
		static readonly string[] Lockable = { "Btn_HuoDong", "Btn_RongLing", "Btn_ZhenFa", "Btn_Xinyuan", "Button_chumo", "Btn_PVP" };

		public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
		{
			// "Type.field" references the inspector left empty: the code looks them up itself when they are null.
			["empty"] = new[] { "MsgReceipt.MessageMain", "CDTime.Label" },   // CDTime is added at run time; it takes its own label
			// Objects whose children are all written here: the code counts them by finding "1", "2", ... until one is missing.
			["whole"] = new[] { "Guanka" },

			// Made once at start. MainThread first: its Awake makes Manager.WebServer, which LoadData.Awake uses.
			// On DontDestory, LoadData..SendMsgToServer take each other by GetComponent only; CommonData.Awake must
			// come before CheckPackage.Awake (which reads msgBoxCtr). ButtonControl makes the bottom bar
			// "DontDestory/UI_Button" from the "botton" prefab. MessageBoxCtr's boxes are what its Awake closes.
			["persistent"] = Join(new[] {
				"MainThread: MainThread",
				"DontDestory: LoadData, CommonData(msgBox=@UI_MessageBox, msgBoxCtr=@UI_MessageBox), LocatValue, ComChainingDate,"
					+ " ConnectServer(myReceipt=@~), MsgReceipt, NotesPlayerInfo, CheckPackage(locakValue=@~, commonDate=@~),"
					+ " SendMsgToServer, XinShouYinDao, ButtonControl",
				"DontDestory/MainMusic: AudioSource",
				// The sweep overlay's controller wakes (SaoDangMoveController.my) before MessageBoxCtr.Awake hides the boxes.
				MsgBox + "box(levelInfo)/ShaoDangZhong: SaoDangMoveController",
				"UI_MessageBox: MessageBoxCtr(GameMainObj=@DontDestory,"
					+ Tips("BuyMsgBox", "buy", 2) + Tips("ErrorMsgBox", "error", 1) + Tips("HZMsgBox", "hz", 2)
					+ Tips("GiftMsgBox", "gift", 1) + Tips("UseMsgBox", "use", 2) + Tips("SureMsgBox", "sure", 2)
					+ Tips("ConnectNetMsgBox", "conNet", 1) + Tips("PVPRewardsMsgBox", "pvpRewards", 1)
					+ " ConnectNetMsgBox.But=@" + MsgBox + "box(conNet)/Button_0,"
					+ " DuiHuangMsgBox.MsgBoxMainObj=@" + MsgBox + "box(duihuan), DuiHuangMsgBox.Content=@" + MsgBox + "box(duihuan)/Label,"
					+ " DuiHuangMsgBox.Icon=@" + MsgBox + "box(duihuan)/Icon,"
					+ " DuiHuangMsgBox.Btn=[@" + MsgBox + "box(duihuan)/Button_0, @" + MsgBox + "box(duihuan)/Button_1],"
					+ " RewardMsgBox.MsgBoxMainObj=@" + MsgBox + "box(reward),"
					+ " RewardMsgBox.Icon=[" + Slots("box(reward)", "Icon", 4) + "], RewardMsgBox.IconNum=[" + Slots("box(reward)", "Num", 4) + "],"
					+ " HideLevelMsgBox.MsgBoxMainObj=@" + MsgBox + "box(hideLevel),"
					+ " HideLevelMsgBox.Icon=[" + Slots("box(hideLevel)", "Icon", 3) + "], HideLevelMsgBox.IconNum=[" + Slots("box(hideLevel)", "Num", 3) + "],"
					+ " HideLevelMsgBox.Time=@" + MsgBox + "box(hideLevel)/Label_time,"
					+ " HideLevelMsgBox.FightBtn=@" + MsgBox + "box(hideLevel)/Button_zhandou, HideLevelMsgBox.CloseBtn=@" + MsgBox + "box(hideLevel)/Button_close,"
					+ LevelInfo() + ")",
				MsgBox + "box(levelInfo)/Spritejiabut: UIButtonMessage(target=@UI_MessageBox, functionName=AddCiShu)",   // buys a stage's tries
			}),

			// Loading screen. LoadingSlider shows the download progress, then the start button; LoadingLogin.LoadLogin
			// is that button; TipsController shows LoadData.Tips.
			["scene LOGO2"] = new[] {
				"UI Root (2D)/Camera/Anchor/Panel/Loading: LoadingSlider(butgo=@~/Button_Start, slider=@~/Slider,"
					+ " label=@~/Slider/Label, box=@~/Button_Start), LoadingLogin(m_ugoTip=@~/Label_tip)",
				"UI Root (2D)/Camera/Anchor/Panel/Loading/Button_Start: off, UIButtonMessage(target=@~/.., functionName=LoadLogin)",
				"UI Root (2D)/Camera/Anchor/Panel/Tips: TipsController(labelTip=@~/Label)",
			},

			// Login. AllMessage on "MessageTaget"; its panels (tag GameStart) are swapped by ChangeUI; inputs tagged
			// LoginInfo are read on register. m_goServer are the server buttons (the list from data/ has one entry).
			["scene denglu"] = Join(new[] {
				"MessageTaget: AllMessage(start=@" + Login.TrimEnd('/') + ", accountInput=@" + Login + "Landing/Panel/Input_userName,"
					+ " passwordInput=@" + Login + "Landing/Panel/Input_passWord, login=@" + Login + "Login,"
					+ " m_goLoading=@" + Login + "Loading, m_ulServerName=@" + Login + "MainStart/Button_server/Label,"
					+ " m_goServer=[@" + Login + "Server/Grid/Server0, @" + Login + "Server/Grid/Server1, @" + Login + "Server/Grid/Server2, @" + Login + "Server/Grid/Server3])",
				"UIRoot(2D)/Camera/Anchor/Panel/Announcement: AnnouncementBox(questPrefebs=$Quest, uiTabel=@~/Table, buttonCancel=@~/Button_close)",
				Login + "MainStart: #GameStart",
				Login + "Landing: off, #GameStart",
				Login + "Login: off, #GameStart",
				Login + "Server: off, #GameStart",
				Login + "Landing/Panel/Input_userName: UIInput",
				Login + "Landing/Panel/Input_passWord: UIInput",
				Login + "Login/Input_userName: #LoginInfo, UIInput",
				Login + "Login/Input_passWord: #LoginInfo, UIInput",
				Login + "Login/Input_ensurePassWord: #LoginInfo, UIInput",
				Login + "Landing/Button_denglu/Background: UISlicedSprite", Login + "Landing/Button_denglu/Sprite: UISprite",
				Login + "Login/Button_zhuce/Background: UISlicedSprite", Login + "Login/Button_zhuce/Sprite: UISprite",
			}, Buttons("MessageTaget", Login,
				"LandingButton=Landing", "Button_ZhuCe=NormalLogin", "MainStart/Button_kuaisu=QuickLogin",
				"MainStart/Button_server=CancelInServer", "Landing/Button_denglu=StartSkip", "Landing/Button_fanhui=CancelInLogin",
				"Login/Button_zhuce=ButtonLoginOnClick", "Login/Button_fanhui=CancelInLogin",
				"Server/Grid/Server0=CancelInLanding", "Server/Grid/Server1=CancelInLanding",
				"Server/Grid/Server2=CancelInLanding", "Server/Grid/Server3=CancelInLanding")),

			// New role. SelectRole and AllMessage on "MessageTaget" (AllMessage.cs:152, SelectRole.cs:78). The avatar list
			// (anchor) shows nan01..03; its centred item gives the head code. ChoukaPanel offers the first cards, each named
			// by its card ID (CardClicked); Choudao is the draw that then shows the chosen card (CardShow).
			["scene SelectRole"] = Join(new[] {
				"MessageTaget: SelectRole(anchor=@" + Role + "Avatar, xuanzePanel=@" + Role + "xuanzePanel, ChoukaPanel=@" + Role + "ChoukaPanel,"
					+ " nan01=@" + Role + "Avatar/Grid/Item1/Background, nan02=@" + Role + "Avatar/Grid/Item2/Background,"
					+ " nan03=@" + Role + "Avatar/Grid/Item3/Background, draggablePanel=@" + Role + "Avatar, centerOnChold=@" + Role + "Avatar/Grid,"
					+ " spriteBoy=@" + Role + "xuanzePanel/btnSelBoy/Sprite, spriteGirl=@" + Role + "xuanzePanel/btnSelGirl/Sprite,"
					+ " Choudao=@" + Role + "Choudao, ChoudaoAnimaition=@" + Role + "Choudao, cardShow=@" + Role + "Choudao/CardShow),"
					+ " AllMessage(nameInput=@" + Role + "xuanzePanel/Input_name, CD_KeyInput=@" + Role + "xuanzePanel/Input_CDKey)",
				Role + "Avatar: UIDraggablePanel", Role + "Avatar/Grid: UICenterOnChild",
				Role + "Avatar/Grid/Item1/Background: UISprite(spriteName=nan01)", Role + "Avatar/Grid/Item2/Background: UISprite(spriteName=nan02)",
				Role + "Avatar/Grid/Item3/Background: UISprite(spriteName=nan03)",
				Role + "xuanzePanel/btnSelBoy/Sprite: UISprite", Role + "xuanzePanel/btnSelGirl/Sprite: UISprite",
				Role + "ChoukaPanel: off",
				Role + "Choudao: off, Animation",
				Role + "Choudao/CardShow: CardShow",
				Role + "Announcement: AnnouncementBox(questPrefebs=$Quest, uiTabel=@~/Table, buttonCancel=@~/Button_close)",
				Role + "xuanzePanel/Input_name: UIInput",
				Role + "xuanzePanel/Input_CDKey: UIInput",
			}, Buttons("MessageTaget", Role + "xuanzePanel/",
				"Button_Next=SelectSkip", "Button_fanhui=SelectSkip", "btnSelBoy=ChooseSex", "btnSelGirl=ChooseSex"),
				Buttons("MessageTaget", Role + "ChoukaPanel/", "10001=CardClicked", "10002=CardClicked", "10003=CardClicked")),

			// The game. ManagerController swaps the panel prefabs under zhuye's Anchor; "MessageMain" takes the bottom
			// bar's clicks (CommonButton) and carries the senders that panels fetch from it.
			["scene Game"] = Join(new[] {
				"ManagerController: ManagerController(zhuye=@" + Home + "PanelXMB, PrentAnchor=@" + Home.TrimEnd('/') + ","
					+ " UserMessage=@" + Home + "UserMessage, ditu=@" + Home + "ditu, ZhuYeController=@" + Home + "PanelXMB,"
					+ " LoadzhuyeController=@zhuye/zhuyeMessageMain, ButtonOpenContollers=@" + Home + "PanelXMB)",
				"MessageMain: CommonButton(msgCtr=@UI_MessageBox), MsgSendFriend, MsgSengSkillRest, MsgSendZhenXing",
				"zhuye/zhuyeMessageMain: Loadzhuye(BtnShowChumo=@" + Grid + "Button_chumo, Btn_Qiandao=@" + Grid + "Btn_Qiandao), SendMsgInZY(chatobj=@" + Home + "PanelXMB/Chat)",   // the world-boss button follows T801
				Home + "PanelXMB: InitZhuYe(Cards=[@~/ZhuYe/Team/Card0, @~/ZhuYe/Team/Card1, @~/ZhuYe/Team/Card2, @~/ZhuYe/Team/Card3,"
					+ " @~/ZhuYe/Team/Card4]), ButtonOpenController(buttonList=[" + OpenButtons() + "])",
				Home + "PanelXMB/ZhuYe/PlayerInfo: PlayerInfoShow",
				// The chat (opened by Btn_NiaoTian; lines in its UITextList) and the notice that scrolls the latest line.
				Home + "PanelXMB/Chat: ChatCtr(textlist=@~/TextList, uiinput=@~/Input, QuanBu=@~/Button_quanbu/Label, ShiJie=@~/Button_shijie/Label)",
				Home + "PanelXMB/Chat/TextList: UITextList", Home + "PanelXMB/Chat/Input: UIInput",
				Home + "PanelXMB/ZhuYe/Btn_NiaoTian: UIButtonMessage(target=@zhuye/zhuyeMessageMain, functionName=SetChatVisable)",
				Home + "PanelXMB/Chat/Button_fanhui: UIButtonMessage(target=@" + Home + "PanelXMB/Chat, functionName=SetBackClick)",
				Home + "PanelXMB/Chat/Button_huiche: UIButtonMessage(target=@" + Home + "PanelXMB/Chat, functionName=SetEnterClick)",
				Home + "PanelXMB/Chat/Button_quanbu: UIButtonMessage(target=@" + Home + "PanelXMB/Chat, functionName=SetChannelClick)",
				Home + "PanelXMB/Chat/Button_shijie: UIButtonMessage(target=@" + Home + "PanelXMB/Chat, functionName=SetChannelClick)",
				Home + "PanelXMB/Notice/Announcement: UILabel, NoticeCtr",
				Home + "UserMessage: PlayerInfo(notes=@DontDestory), ShowBattleChangeSprite",
				Grid + "Btn_Qiandao: off",   // sign-in: Loadzhuye shows it for finished, unclaimed sign-in tasks
			}, Buttons("zhuye/zhuyeMessageMain", Grid,
				"Btn_ChongZhi=SetzhuyeButtonChange", "Btn_GongDe=SetzhuyeButtonChange", "Btn_BaoGuo=SetzhuyeButtonChange",
				"Btn_ZhuanBei=SetzhuyeButtonChange", "Btn_XinJian=SetzhuyeButtonChange", "Button_chumo=SetzhuyeButtonChange",
				"Btn_ShengJiang=SetzhuyeButtonChange", "Btn_HuoDong=SetzhuyeButtonChange", "Btn_RongLing=SetzhuyeButtonChange",
				"Btn_Xinyuan=SetzhuyeButtonChange", "Btn_XiuLian=SetzhuyeButtonChange", "Btn_PaiHangBang=SetzhuyeButtonChange",
				"Btn_ZhenFa=SetzhuyeButtonChange", "Btn_PVP=SetzhuyeButtonChange", "Button_School=SetzhuyeButtonChange",
				"Btn_QiangDuo=SetzhuyeButtonChange", "Button_tujian=SetzhuyeButtonChange", "Btn_Qiandao=SendQiandaoMSG"), OpenButtonEntries(),
				Buttons(Home + "PanelXMB", Home + "PanelXMB/ZhuYe/Team/", "Card0=RefHinfo1", "Card1=RefHinfo2", "Card2=RefHinfo3",
					"Card3=RefHinfo4", "Card4=RefHinfo5")),

			// Legacy whole-screen scenes still loaded by name.
			["scene Gate"] = new[] { "MessageMain: GateControl, SendMsgInGK" },
			["scene 81n"] = new[] { "MessageMain: FightOneNanControl, SendMsgInGK, CommonButton(msgCtr=@UI_MessageBox)",
				"MessageMain/Btn_Chuangguan: UIButtonMessage(target=@MessageMain, functionName=EventEightOneBeat)",
				"UI Root (2D)/Camera/Anchor" },   // the throw button; CommonButton.Start looks for "UI Root (2D)"
			["scene qiangduo"] = new[] { "UI Root (2D)/Camera/Anchor" },    // its code (RobberySendMsg) is not in the sources
			["scene Vip"] = new[] { "UI Root (2D)/Camera/Anchor" },         // not in the sources
			["scene LOGO"] = new[] { "Main Camera" },                       // the splash's textures are art, not here
			["scene JSON"] = new[] { "Main Camera" },

			// The bottom bar; ButtonControl names its copy "UI_Button" and points the buttons at "MessageMain".
			["prefab botton"] = Join(new[] {
				"botton/Buttons_Camera/Anchor/Buttons/Jiemiantu/Essence",
				"botton/Buttons_Camera/Anchor/Buttons/Jiemiantu/Label_jingyan",
			}, Buttons(null, "botton/Buttons_Camera/Anchor/Buttons/", "Button_HomePage=SetButtonChange", "Button_FB=SetButtonChange",
				"Button_Shop=SetButtonChange", "Button_Friend=SetButtonChange", "Button_chouka=SetButtonChange", "Button_System=SetButtonChange")),

			// Panels that ManagerController instantiates (its GameObject fields of these names). The root's name is the
			// prefab's (clones are "<root>(Clone)"); the controller sits on "<panel>MessageMain" as Go looks it up.
			["prefab fb"] = Join(new[] { "fb/fbMessageMain: FBControl, SendMsgInFB" }, Buttons("fb/fbMessageMain", "fb/fbMessageMain/",
				"fbButton=TOFuben", "wzButton=TOWaizhuan", "easyButton=SetEasy", "diffuseButton=SetHard", "hellDiffuseButton=SetVeryHard")),
			["prefab FuBenPre"] = new[] { "FuBenPre: UIButtonMessage(functionName=SelectFB)" },   // a dungeon of the list; FBControl aims it at itself
			// The mall: goods rows (IngotGoodsItem) under IngotGoodsFather; the top-up panel's tiers are rows named 0..4.
			["prefab Mall"] = Join(new[] { "Mall/MallMessageMain: Mall(ReChargeItems=[@~/ReChargePanel/0, @~/ReChargePanel/1,"
					+ " @~/ReChargePanel/2, @~/ReChargePanel/3, @~/ReChargePanel/4]), SendMsgToServer",
				"Mall/MallMessageMain/ReChargePanel/0/Button_goumai: Press(functionName=OnClickBuyIngot)",
				"Mall/MallMessageMain/ReChargePanel/1/Button_goumai: Press(functionName=OnClickBuyIngot)",
				"Mall/MallMessageMain/ReChargePanel/2/Button_goumai: Press(functionName=OnClickBuyIngot)",
				"Mall/MallMessageMain/ReChargePanel/3/Button_goumai: Press(functionName=OnClickBuyIngot)",
				"Mall/MallMessageMain/ReChargePanel/4/Button_goumai: Press(functionName=OnClickBuyIngot)" },
				Buttons("Mall/MallMessageMain", "Mall/MallMessageMain/", "shangchengButton=Shangcheng", "chongzhiButton=Chongzhi")),
			["prefab IngotGoodsItem"] = new[] { "IngotGoodsItem/Button_goumai: Press(functionName=OnClickBuy)" },
			// Friends: the list, the requests and search (Addfriend), the recommended list and one friend's page (Controlfriend).
			// Row templates are the prefab fields' own children; their buttons' Press sends the row's button to the panel.
			["prefab friend"] = Join(new[] { "friend/friendMessageMain: Friend, MsgSendFriend",
				"friend/friendMessageMain/playerFriend/Button_guanli: Press(functionName=ClickControlFriend)",
				"friend/friendMessageMain/playerFriend/Sprite (biankuang): Press(functionName=ClickCardFace)" },
				Buttons("friend/friendMessageMain", "friend/friendMessageMain/", "LeftArrow=LeftArrow", "RightArrow=RightArrow",
				"Button_tianjia=ClickAddFriend", "Button_tuijian=ClickRecommendFriend")),
			["prefab Addfriend"] = Join(new[] { "Addfriend/AddfriendMessageMain: AddFriend, MsgSendFriend",
				"Addfriend/UI Root (2D)/Camera/Anchor/PanelXMB/Addfriend/TopPanel/Input: UIInput",
				"Addfriend/AddfriendMessageMain/playerFriendPrefab/Button_tongyi: Press(functionName=AgreeRequest)",
				"Addfriend/AddfriendMessageMain/playerFriendPrefab/Button_jujue: UIButton, Press(functionName=RefuseRequest)",
				"Addfriend/AddfriendMessageMain/playerFriendPrefab/Sprite (kuang): Press(functionName=ClickCardFace)" },
				Buttons("Addfriend/AddfriendMessageMain", "Addfriend/UI Root (2D)/Camera/Anchor/PanelXMB/Addfriend/TopPanel/",
				"Button_sousuo=SearchBtn", "Button_haoyou=ClickFriend", "Button_tuijian=ClickRecommendFriend")),
			["prefab Recommendfriend"] = Join(new[] { "Recommendfriend/RecommendfriendMessageMain: RecommendFriend, MsgSendFriend",
				"Recommendfriend/RecommendfriendMessageMain/playerFriendPrefab/Button_tianjia: Press(functionName=ClickAgreeAddFriend)",
				"Recommendfriend/RecommendfriendMessageMain/playerFriendPrefab/Sprite (biankuang): Press(functionName=ClickCardFace)" },
				Buttons("Recommendfriend/RecommendfriendMessageMain", "Recommendfriend/RecommendfriendMessageMain/",
				"Button_shuaxin=ClickRefreshBtn", "Button_haoyou=ClickFriend", "Button_tianjia=ClickAddFriend")),
			["prefab Controlfriend"] = Join(new[] { "Controlfriend/ControlfriendMessageMain: ControlFriend" },
				Buttons("Controlfriend/ControlfriendMessageMain", "Controlfriend/ControlfriendMessageMain/managerFace/",
				"Button_shanchu=GePaoDuanYiBtnBtn", "Button_juanzengjingqi=JuanZengJingQiBtn", "Button_xinajingqi=XiNaJingQiBtn",
				"Button_xiexin=QianLiChuanYinBtn", "Button_fanhui=ClickFriend")),
			// The draw: the regular pool (Pinjie: three cards, "view in turn", "draw all") and the 3★/4★ pool (Xiyou: its
			// draw buttons and cooldowns); a single draw shows in PanelXiyouThrOrFouShow, whose "again" goes back by that name.
			["prefab kaipaichoujiang"] = Join(new[] {
				"kaipaichoujiang/kaipaichoujiangMessageMain: PumpCard(m_cpCards=[@~/PumpCardOne/Pinjie/Card0, @~/PumpCardOne/Pinjie/Card1,"
					+ " @~/PumpCardOne/Pinjie/Card2], m_cpCardItem=@~/PumpCardTwo/Card, M_XiyouCardItem=@~/PanelXiyouThrOrFouShow/Card,"
					+ " PumpCardOne=@~/PumpCardOne, M_PanelPinjie=@~/PumpCardOne/Pinjie, M_PanelXiyou=@~/PumpCardOne/Xiyou,"
					+ " PumpCardThree=@~/Three, PumpThrOrFourCard=@~/PanelXiyouThrOrFouShow, m_goIBChanKan=@~/PumpCardOne/Pinjie/Button_chakan,"
					+ " m_goIBShuaXin=@~/PumpCardOne/Pinjie/Button_shuaxin, m_goIBQuanbuchouqu=@~/PumpCardOne/Pinjie/Button_quanbu,"
					+ " cd0go=@~/PumpCardOne/Xiyou/Btn_Four1/Label_cd, cd1go=@~/PumpCardOne/Xiyou/Btn_Threechouqu/Label_cd,"
					+ " cd2go=@~/PumpCardOne/Xiyou/Btn_Fourchouqu/Label_cd, m_Pinjie=[2], m_Xiyou=[2], m_goEffect=$EffectLottery, MessageBox=@UI_MessageBox)",
				// The deck's flip animation: its event (ShowSelect) lets the cards be tapped; a card's face or back starts it.
				"kaipaichoujiang/kaipaichoujiangMessageMain/PumpCardOne/Pinjie: Animation(eventName=ShowSelect), CardEvent(m_pumpCard=@kaipaichoujiang/kaipaichoujiangMessageMain)",
				"kaipaichoujiang/kaipaichoujiangMessageMain/PumpCardOne/Pinjie/Card0: Card_pump, BoxCollider",
				"kaipaichoujiang/kaipaichoujiangMessageMain/PumpCardOne/Pinjie/Card1: Card_pump, BoxCollider",
				"kaipaichoujiang/kaipaichoujiangMessageMain/PumpCardOne/Pinjie/Card2: Card_pump, BoxCollider",
				"kaipaichoujiang/kaipaichoujiangMessageMain/PumpCardOne/Pinjie/Button_quanbu: BoxCollider",
				"kaipaichoujiang/kaipaichoujiangMessageMain/PumpCardTwo/Card: Card_pump",
				"kaipaichoujiang/kaipaichoujiangMessageMain/PanelXiyouThrOrFouShow/Card: Card_pump",
			}, Buttons("kaipaichoujiang/kaipaichoujiangMessageMain", "kaipaichoujiang/kaipaichoujiangMessageMain/",
				"PumpCardOne/Btn_pinjie=EventBtnPinjieOrXiyou", "PumpCardOne/Btn_xiyou=EventBtnPinjieOrXiyou",
				"PumpCardOne/Pinjie/Card0=ClickGetOneCard", "PumpCardOne/Pinjie/Card1=ClickGetOneCard", "PumpCardOne/Pinjie/Card2=ClickGetOneCard",
				"PumpCardOne/Pinjie/Card0/m_utIcon=RequireGetOneCard", "PumpCardOne/Pinjie/Card1/m_utIcon=RequireGetOneCard",
				"PumpCardOne/Pinjie/Card2/m_utIcon=RequireGetOneCard", "PumpCardOne/Pinjie/Card0/m_goBack=RequireGetOneCard",
				"PumpCardOne/Pinjie/Card1/m_goBack=RequireGetOneCard", "PumpCardOne/Pinjie/Card2/m_goBack=RequireGetOneCard",
				"PumpCardOne/Pinjie/Button_chakan=ClickRequireAllCard", "PumpCardOne/Pinjie/Button_shuaxin=ClickRefCard",
				"PumpCardOne/Pinjie/Button_quanbu=ClickGetAllCard", "PumpCardOne/Xiyou/Btn_Threechouqu=EventBtnFourOrThreeXiyouChou",
				"PumpCardOne/Xiyou/Btn_Fourchouqu=EventBtnFourOrThreeXiyouChou", "PumpCardOne/Xiyou/Btn_Four1=EventBtnFourOrThreeXiyouChou",
				"Three/Button_again=LotteryAgain", "PanelXiyouThrOrFouShow/Button_again=LotteryAgain")),
			["prefab EffectLottery"] = new[] { "EffectLottery: EffectLottery" },   // the draw's flying effect
			// Settings: SystemSetting.MessageBox is its own account-change panel (not UI_MessageBox); the switches tell it their state.
			["prefab xitongshezhi"] = Join(new[] { "xitongshezhi/SystemSetting: SystemSetting(MusicBox=@~/SystemPanel/MusicBox,"
					+ " EffectBox=@~/SystemPanel/EffectBox, LeadBox=@~/SystemPanel/LeadBox, ReturnDenglu=@~/SystemPanel/ReturnDenglu,"
					+ " ChangeBtn=@~/AccountNumPanel/ChangeBtn, InputAccount=@~/MessageBox/InputAccount, InputPassWord=@~/MessageBox/InputPassWord)",
				"xitongshezhi/SystemSetting/SystemPanel/CDK: CDKController(ok=@~/Button_ok, input=@~/Input)",   // the gift code
				"xitongshezhi/SystemSetting/SystemPanel/CDK/Input: UIInput",
				"xitongshezhi/SystemSetting/SystemPanel/MusicBox: UICheckbox(eventReceiver=@xitongshezhi/SystemSetting, functionName=OnActivate)",
				"xitongshezhi/SystemSetting/SystemPanel/EffectBox: UICheckbox(eventReceiver=@xitongshezhi/SystemSetting, functionName=CloseEffect)",
				"xitongshezhi/SystemSetting/SystemPanel/LeadBox: UICheckbox(eventReceiver=@xitongshezhi/SystemSetting, functionName=OnLead)",
				"xitongshezhi/SystemSetting/MessageBox/InputAccount: UIInput", "xitongshezhi/SystemSetting/MessageBox/InputPassWord: UIInput" },
				Buttons("xitongshezhi/SystemSetting", "xitongshezhi/SystemSetting/",
				"xitongButton=OnClickSystem", "zhanghaoButton=OnClickAccountNum", "gonglueButton=OnClickGongLue",
				"AccountNumPanel/ChangeBtn=ChangeAccountNum", "MessageBox/Button_queding=EnsureChange", "MessageBox/Button_quxiao=CancelChange",
				"SystemPanel/ReturnDenglu=OnReturnDenglu", "SystemPanel/Button_tuichu=OnReturnQuit", "tujianButton=OnClickTuJian")),
			// The activity hub: its entries call CommonButton (xMessageMain) and DreamController; NewHuodongController adds
			// the new-activity entry (prefab xinhuodong, "Grid/1_xinhuodong") when data/Data/HD.txt is not 0.
			["prefab huodong"] = Join(new[] {
				"huodong/huodongMessageMain: NewHuodongController(HuoDongPerfab=$xinhuodong, NewHuodongFather=@" + Hub + "Grid,"
					+ " HuoDongGrid=@" + Hub + "Grid, xMessageMain=@~), CommonButton(msgCtr=@UI_MessageBox), DreamController(dreamButton=@" + Hub + "Grid/7_xinyuan)",
			}, Buttons("huodong/huodongMessageMain", Hub, "Grid/2_pantaoyuan=ToPantaoyuan", "Grid/3_wuzhuangguan=ToWuzhuangguan",
				"Grid/4_shenbing=ToShenbingBailian", "Grid/5_wuzhong=LoadWuZhong", "Grid/6_chumo=LoadChumo", "Grid/8_81nan=Load81Nan",
				"Button_fanhui=BtnReturnZhuye")),
			["prefab xinhuodong"] = new[] { "xinhuodong: Press" },
			// An activity's stages: the three difficulty buttons (ActiveButton's icons) open the stage box (HuoDong).
			["prefab huodong3"] = Join(new[] { "huodong3/huodong3MessageMain: HuoDong, SendMsgInGK, GateControl",
				"huodong3/UI Root (2D)/Camera/Anchor/PanelXMB/huodong2/huodongtiaozhan/TopPanel/Gridepanel/Grid/tiaozhanneirong: ActiveButton" },
				Buttons("huodong3/huodong3MessageMain", "huodong3/UI Root (2D)/Camera/Anchor/PanelXMB/huodong2/",
				"huodongtiaozhan/TopPanel/Gridepanel/Grid/tiaozhanneirong/easyIcon=ToPuTong", "huodongtiaozhan/TopPanel/Gridepanel/Grid/tiaozhanneirong/hardIcon=ToKunNan",
				"huodongtiaozhan/TopPanel/Gridepanel/Grid/tiaozhanneirong/hillIcon=ToDiYu", "Button_fanhui=BtnReturnHuoDong")),
			// Recharge rewards: the personal bonus (FirstAdd, btn_Get / btn_ToMall) and the tier rows (TotalAdd, under GridParent).
			["prefab AddFund"] = Join(new[] { "AddFund/AddFundMessageMain: AddFundController(AddFundPrefab=$AddFundShow, GridParent=@~/TotalAdd/Grid)" },
				Buttons("AddFund/AddFundMessageMain", "AddFund/AddFundMessageMain/", "btn_Get=OnGetClick", "btn_ToMall=OnChangeScence",
					"Button_geren=OnFirstClick", "Button_leiji=OnToTalClick", "Button_fanhui=OnBackClick")),
			["prefab AddFundShow"] = new[] { "AddFundShow: AddFundShow" },
			["prefab xinyuan"] = Join(new[] { "xinyuan/xinyuanMessageMain: Dream, MsgSendDream", "xinyuan/xinyuanMessageMain/TeXiao: off" },
				Buttons("xinyuan/xinyuanMessageMain", "xinyuan/xinyuanMessageMain/", "btn_QiFu=OnQiFu", "btn_LingQu=OnLingQu", "Button_fanhui=BtnReturnHuoDong")),
			// The world boss: its page (fight, instant revive, back) and the reward list and exchange it swaps in.
			["prefab shijieboss"] = Join(new[] { "shijieboss/shijiebossMessageMain: ShijiebossControl" }, Buttons("shijieboss/shijiebossMessageMain",
				"shijieboss/shijiebossMessageMain/BossPanelXMB/", "Button_zhandou=OnFightBottonClick", "Button_fuhuo=OnLiJiFuHuoClick",
				"Button_jiangli=OnJiangLiMingXiClick", "Button_duihuan=OnDuiHuanClick", "Button_fanhui=OnFanHuiBottonClick"),
				Buttons("shijieboss/shijiebossMessageMain", "shijieboss/shijiebossMessageMain/", "jiangli/Button_fanhui=OnJiangLiMingXiBackClick",
				"duihuan/Button_fanhui=OnJiangLiMingXiBackClick")),
			["prefab playerduihuan"] = new[] { "playerduihuan/Button_duihuan: Press(functionName=OnJiangLiLingQuClick)" },   // an exchange row
			// Mail: the list (objGetMail), a mail (objMailContent, its texts in mailContent) and the write/reply
			// panel (objReplyMail, its inputs in mailReply); rows are MailItem, whose clicks Press sends to mailMessageMain.
			["prefab mail"] = Join(new[] { "mail/mailMessageMain: Mail(mailPrefab=$MailItem, itemMailFather=@~/objGetMail/Grid), MsgSendMail" },
				Buttons("mail/mailMessageMain", "mail/mailMessageMain/",
				"objGetMail/Button_fanhui=FanhuiJiemia", "objGetMail/Button_xiexin=WriteMail",
				"objMailContent/Button_fanhui=MailContentReturn", "huifuButton=MailContentReply", "lingquButton=GetMailItem",
				"objReplyMail/Button_fasong=FaSongMail", "objReplyMail/Button_quxiao=QuXiaoSend"), new[] {
				"mail/mailMessageMain/mailReply/Input_shoujianren: UIInput", "mail/mailMessageMain/mailReply/Input_zhuti: UIInput",
				"mail/mailMessageMain/mailReply/Input_neirong: UIInput" }),
			["prefab MailItem"] = new[] { "MailItem: Press(functionName=ReadCurrMail), UIButton",
				"MailItem/Button_delete: Press(functionName=DelMailBtn)" },
			// The team: the leader list (ZhuJiang, a row picks the leader) or the member list (DuiYuan, a row's checkbox
			// puts the card in or takes it out; queding sends the team). Rows are HinfoZhuJiang/HinfoDuiYuan, whose face opens the card.
			["prefab Hinfo"] = Join(new[] { "Hinfo/HinfoMessageMain: hinfoControl(messagemain=@~, hinfoZhuJiangparent=@~/ZhuJiang,"
					+ " hinfoDuiYuanparent=@~/DuiYuan, HinfoZhuJiangPrefab=$HinfoZhuJiang, HinfoDuiYuanPrefab=$HinfoDuiYuan,"
					+ " HinfoZhuJiangPrefabFather=@~/ZhuJiang/Panel/Grid, HinfoDuiYuanPrefabFather=@~/DuiYuan/Panel/Grid, m_ucSelectCard=[5]), HinfoMsgCtoS" },
				Buttons("Hinfo/HinfoMessageMain", "Hinfo/HinfoMessageMain/", "DuiYuan/Button_queding=OnSureButtenClick")),
			["prefab HinfoZhuJiang"] = new[] { "HinfoZhuJiang: Press(functionName=SelectOneHinfo)",
				"HinfoZhuJiang/Sprite (biankuang): Press(functionName=ClickFaceZhuJiang)" },
			["prefab HinfoDuiYuan"] = new[] { "HinfoDuiYuan/Sprite (biankuang): Press(functionName=ClickFaceDuiYuan)", "HinfoDuiYuan/Checkbox: UICheckbox" },
			// The bag: its tabs Card/Equipment/daoju (lists in <tab>/Panel/Grid), their buttons, sale, page arrows and
			// the star/quality/kind filters (a checkbox under its slot number). Rows are CardPre/ItemPre/EquipPre.
			["prefab beibaocopy"] = Join(new[] { "beibao/beibaoMessageMain: BagControl(messageMain=@~, CardFather=@" + Bag + "Card/Panel/Grid,"
					+ " ItemFather=@" + Bag + "daoju/Panel/Grid, EquipFather=@" + Bag + "Equipment/Panel/Grid, CardPanel=@" + Bag + "Card/Panel,"
					+ " ItemPanel=@" + Bag + "daoju/Panel, EquipPanel=@" + Bag + "Equipment/Panel, BeiBaoPanel=@" + Bag.TrimEnd('/') + ","
					+ " TopPanel=@" + Bag + "TopPanel, m_goCardButton=@" + Bag + "TopPanel/Card_B_Button, m_goItemButton=@" + Bag + "TopPanel/Item_B_Button,"
					+ " m_goEquipButton=@" + Bag + "TopPanel/Equip_Button, btnSale=@" + Bag + "Button_chushou, m_goQueding=@" + Bag + "Button_queding,"
					+ " m_goArr_Left=@" + Bag + "Arr_Left, m_goArr_Right=@" + Bag + "Arr_Right, m_ucSelectCard=[" + Filters("Card", 5) + "],"
					+ " m_ucSelectEquip=[" + Filters("Equipment", 5) + "], m_ucSelectItem=[" + Filters("daoju", 2) + "]), MsgSendBag" },
				Buttons("beibao/beibaoMessageMain", Bag, "TopPanel/Card_B_Button=BagQiehuan", "TopPanel/Item_B_Button=BagQiehuan",
					"TopPanel/Equip_Button=BagQiehuan", "Button_chushou=ChuShou", "Button_queding=OnClickQueding",
					"Arr_Left=OnPageDown", "Arr_Right=OnPageUp")),
			["prefab CardPre"] = new[] { "carditem: Press(functionName=BtnKaPaiHorizontal), UIButton",
				"carditem/Checkbox: UICheckbox(functionName=CheckKaPai)", "carditem/ditu: Press(functionName=ClickCardFace)",
				"carditem/Button_suo: Press(functionName=KaPaiSuo), UIButton", "carditem/Button_suo/Sprite (suo): UISprite" },
			["prefab ItemPre"] = new[] { "daojuitem: Press(functionName=BtnDaoJuHorizontal), UIButton",
				"daojuitem/Checkbox: UICheckbox(functionName=CheckDaoJu)", "daojuitem/Button: Press(functionName=UseDaoJu)",
				"daojuitem/Button_duihuan: off, Press(functionName=OnDuiHuanClick)",
				"daojuitem/Button_suo: Press(functionName=DaoJuSuo), UIButton", "daojuitem/Button_suo/Sprite (suo): UISprite" },
			["prefab EquipPre"] = new[] { "equipitem: Press(functionName=BtnZhuangBeiHorizontal), UIButton",
				"equipitem/Checkbox: UICheckbox(functionName=CheckZhuangBei)",
				"equipitem/Button_suo: Press(functionName=ZhuangBeiSuo), UIButton", "equipitem/Button_suo/Sprite (suo): UISprite" },
			// Card level-up: the card (kapai; a click picks it in the team list), the six cards it eats (Eat0..5; a click picks
			// them in the bag), quick select (its label is its state), the level-up button and the preview's own labels.
			["prefab Hupgrade2"] = Join(new[] { "Hupgrade2/Hupgrade2MessageMain: HinfoLvUpControl(m_card=@~/kapai, m_HifoCards=[@~/Eat0, @~/Eat1,"
					+ " @~/Eat2, @~/Eat3, @~/Eat4, @~/Eat5], xObjKuaisuSJ=@~/Button_kuaisu), HinfoPreviewControl(m_ulLevel=@~/Preview/Level,"
					+ " m_ulExp=@~/Preview/Exp, m_ulHp=@~/Preview/Hp, m_ulAtk_w=@~/Preview/Atk_w, m_ulAtk_f=@~/Preview/Atk_f), HinfoMsgCtoS",
				"Hupgrade2/Hupgrade2MessageMain/kapai: Card", "Hupgrade2/Hupgrade2MessageMain/Button_kuaisu/Label: UILabel" },
				Buttons("Hupgrade2/Hupgrade2MessageMain", "Hupgrade2/Hupgrade2MessageMain/", "kapai=OnKapaiClick", "Eat0=OnClickCard",
					"Eat1=OnClickCard", "Eat2=OnClickCard", "Eat3=OnClickCard", "Eat4=OnClickCard", "Eat5=OnClickCard",
					"Button_kuaisu=OnSelectCardUpLevel", "Button_shengji=OnLvUpButtonClick"),
				new[] { "Hupgrade2/Hupgrade2MessageMain/Eat0: HifoCard", "Hupgrade2/Hupgrade2MessageMain/Eat1: HifoCard",
					"Hupgrade2/Hupgrade2MessageMain/Eat2: HifoCard", "Hupgrade2/Hupgrade2MessageMain/Eat3: HifoCard",
					"Hupgrade2/Hupgrade2MessageMain/Eat4: HifoCard", "Hupgrade2/Hupgrade2MessageMain/Eat5: HifoCard" }),
			// Achievements: rows (copies of the hidden playerAchievement) under AchievementFather; a row's claim button is
			// TaskID/Button_lingqu.
			["prefab chengjiu"] = Join(new[] { "chengjiu/chengjiuMessageMain: UIAchievement(GridPanel=@~/GridPanel,"
					+ " AchievementFather=@~/GridPanel/Grid, playerAchievement=@~/playerAchievement), AchievementCtoSMessage",
				"chengjiu/chengjiuMessageMain/playerAchievement: off, Press" },
				Buttons("chengjiu/chengjiuMessageMain", "chengjiu/chengjiuMessageMain/", "m_goArr_Left=OnPageDown", "m_goArr_Right=OnPageUp",
					"playerAchievement/TaskID/Button_lingqu=OnGetClick")),
			// The smelting hub: the hub's surface with its buttons (locked by data/base/buttons.txt, as the main page's),
			// the refine (炼化) surface with its six slots, result slot U7 and quick-refine grade boxes, and the star-up
			// (升星) surface with its card (picked in Hinfo) and six pill slots.
			["prefab Ronglian"] = Join(new[] { "Ronglian/RonglianMessageMain: RonglianControl(" + Slots6("LianHuaChildPos", "lianhuaChild/U{0}/Sprite1 (yxdiwen)")
					+ Slots6("ShengxingChildPos", "shengxingChild/U{0}/Button_hero{0}/Sprite") + " cardShow=@" + Rl + "ShengxingSurface/shengxingChild/kapai,"
					+ " CB_List_xindan=[@" + Rl + "QuicklyLianhuaObj/1, @" + Rl + "QuicklyLianhuaObj/2, @" + Rl + "QuicklyLianhuaObj/3, @" + Rl + "QuicklyLianhuaObj/4]),"
					+ " RonglianCtoSMsg, ButtonOpenController(buttonList=[@" + Rl + "buttonShengxing, @" + Rl + "buttonLianhua, @" + Rl + "buttonZhuangbei,"
					+ " @" + Rl + "buttonShenjiang, @" + Rl + "buttonFenjie])",
				Rl + "ShengxingSurface/shengxingChild/kapai: CardShow",
				Rl + "buttonShengxing: OpenButton", Rl + "buttonLianhua: OpenButton", Rl + "buttonZhuangbei: OpenButton",
				Rl + "buttonShenjiang: OpenButton", Rl + "buttonFenjie: OpenButton",
				Rl + "QuicklyLianhuaObj: off",
				Rl + "QuicklyLianhuaObj/1: UICheckbox(eventReceiver=@" + Rl.TrimEnd('/') + ", functionName=OnClickSingle_One_XingDan)",
				Rl + "QuicklyLianhuaObj/2: UICheckbox(eventReceiver=@" + Rl.TrimEnd('/') + ", functionName=OnClickSingle_OTwo_XingDan)",
				Rl + "QuicklyLianhuaObj/3: UICheckbox(eventReceiver=@" + Rl.TrimEnd('/') + ", functionName=OnClickSingle_Three_XingDan)",
				Rl + "QuicklyLianhuaObj/4: UICheckbox(eventReceiver=@" + Rl.TrimEnd('/') + ", functionName=OnClickSingle_Four_XingDan)",
				Rl + "Btn_QuicklyLianhua/Label: UILabel", Rl + "Btn_QuicklyShengxin/Label: UILabel",
			}, Buttons("Ronglian/RonglianMessageMain", Rl, "Btn_QuicklyLianhua=OnQuicklyLianHuaClick", "B_SureQuicklylianHua=SureQuicklyLianHuan",
				"B_CancelQuicklylianHua=CancelQuicklyLianHuan", "Btn_lianhuan=OnLianHuaClick", "Btn_LianHPanBack=OnBackControlClick",
				"Btn_QuicklyShengxin=OnQuicklyShengxing_Click", "ShengxingSurface/Button_shengxing=OnShengXingClick",
				"ShengxingSurface/shengxingChild/kapai/Button_kapai=OnShengXingKaPaiClick", "ShengxingSurface/Button_fanhui=OnBackControlClick")),
			// Equipment: the card (kapai; a click picks it in the bag) and its four slots (a click picks the equipment in
			// the bag, or offers to take it off).
			["prefab zhuangbei"] = Join(new[] { "zhuangbei/zhuangbeiMessageMain: Equip(card=@zhuangbei/UI Root (2D)/Camera/Anchor/Hdeploy/zhuangbei/kapai), MsgSendHdeploy",
				"zhuangbei/UI Root (2D)/Camera/Anchor/Hdeploy/zhuangbei/kapai: Card, UIButtonMessage(target=@zhuangbei/zhuangbeiMessageMain, functionName=SelectHero)" },
				Buttons("zhuangbei/zhuangbeiMessageMain", "zhuangbei/zhuangbeiMessageMain/", "Weapon=SelectWuQi", "Armor=SelectZhuangBei",
					"Horse=SelectZuoQi", "Treasure=SelectFaBao")),
			// A card's detail: the card (kapai), its 3 active and 5 talent skills; to its equipment, and back where it came from.
			["prefab Hdeploy"] = Join(new[] { "hdeploy/hdeployMessageMain: Hdeploy2(m_card=@~/kapai, goKapai=@~/kapai, m_utActSkills=[3],"
					+ " m_utTilSkills=[5], goActSkills=[3], goTilSkills=[5]), MsgSendHdeploy", "hdeploy/hdeployMessageMain/kapai: Card" },
				Buttons("hdeploy/hdeployMessageMain", "hdeploy/hdeployMessageMain/", "Btn_ChangeZhuangbei=OnClickToZhuangbei", "Button_fanhui=BtnReturn",
					"goActSkills0=OnClickSkill", "goActSkills1=OnClickSkill", "goActSkills2=OnClickSkill",   // a skill: awaken it (Juexing)
					"goTilSkills0=OnClickTalentReset", "goTilSkills1=OnClickTalentReset", "goTilSkills2=OnClickTalentReset",   // a talent: reset it
					"goTilSkills3=OnClickTalentReset", "goTilSkills4=OnClickTalentReset")),
			// Formation: the list (ZhenXingPanel, rows named by formation id) and the upgrade panel (JinJiePanel).
			["prefab zhenxing"] = Join(new[] {
				"zhenxing/zhenxingMessageMain: ZhenXing(zxPrefeb=$ZhenXingShow, GrideParent=@" + Zx + "zhenxing/GridePanel/Grid,"
					+ " Gride=@" + Zx + "zhenxing/GridePanel/Grid, ZhenXingPanel=@" + Zx + "zhenxing, JinJiePanel=@" + Zx + "jinjie,"
					+ " btn_Upgrade=@" + Zx + "jinjie/Button_shengji, AttributeFront=[4], AttributeMid=[4], AttributeBack=[4]), MsgSendZhenXing",
				Zx + "jinjie: off",
			}, Buttons("zhenxing/zhenxingMessageMain", Zx, "zhenxing/Button_fanhui=onBackClick", "jinjie/Button_fanhui=OnReturnClick",
				"jinjie/Button_shengji=UpgradeClick", "jinjie/Button_yuanbao=YbUpgradeClick")),
			["prefab ZhenXingShow"] = new[] { "ZhenXingShow: ZhenXingShow", "ZhenXingShow/btn_Embattle: off, Press", "ZhenXingShow/btn_Unlock: off, Press",
				"ZhenXingShow/btn_Active: Press", "ZhenXingShow/btn_Upgrade: Press", "ZhenXingShow/spr_ChuZhan: off" },
			// Ranking: the board menu (paiHangBang), the level/battle board (GeRenBang, its two tabs carry the lists' colliders),
			// the world-boss board (HuoDongBang) and the page arrows; row templates are the Prefab fields' own children.
			["prefab paihangbang"] = Join(new[] { "paihangbang/paihangbangMessageMain: PaiHangBang(LevelList=@~/GeRenBang/Tab_Level/LevelList,"
					+ " BattleList=@~/GeRenBang/Tab_Battle/BattleList, ItemParent=@~/GeRenBang/Grid, GridPanel=@~/GeRenBang/Grid,"
					+ " ActivityParent=@~/HuoDongBang/Grid, ActivityGridPanel=@~/HuoDongBang/Grid, m_goArr_Left=@~/Arrows/Left,"
					+ " m_goArr_Right=@~/Arrows/Right), MsgSendPaiHangBang",
				"paihangbang/paihangbangMessageMain/GeRenBang/Tab_Level: BoxCollider", "paihangbang/paihangbangMessageMain/GeRenBang/Tab_Battle: BoxCollider" },
				Buttons("paihangbang/paihangbangMessageMain", "paihangbang/paihangbangMessageMain/", "GeRenBang/Tab_Level=OnClickLevel",
				"GeRenBang/Tab_Battle=OnClickBattle", "paiHangBang/Button_geren=OnGeRenBangClick", "paiHangBang/Button_huodong=OnHuoDongBangClick",
				"Arrows/Left=OnPageUp", "Arrows/Right=OnPageDown", "Button_fanhui=OnBackClick")),
			["prefab PVPInfoScene"] = new[] { "PVPInfoScene/PVPInfoController: PVPInfoController(pvpPlayerShow=$PVPPlayerShow, pvpShopItem=$PVPShopItem,"
					+ " gridRank=@~/gridPVP, gridPVP=@~/gridPVP)",
				"PVPInfoScene/UI Root (2D)/Camera/Anchor/LastRewardPanel: LastRewardPanel",
				"PVPInfoScene/UI Root (2D)/Camera/Anchor/RewardPanel: RewardPanel",
				"PVPInfoScene/UI Root (2D)/Camera/Anchor/PlayerDetailPanel: PlayerDetailPanel" },
			["prefab PVPPlayerShow"] = new[] { "PVPPlayerShow: PVPPlayerShow" },
			["prefab PVPShopItem"] = new[] { "PVPShopItem: PVPShopItem" },
			["prefab battlebefore"] = Join(new[] { "battlebefore/battlebeforeMessageMain: BattleControl, ReciveFightMsg, SendMsgInBattle",
				"battlebefore/UI Root (2D)/Camera/Anchor/PanelXMB/Sort: Sort" }, Buttons("battlebefore/battlebeforeMessageMain",
				"battlebefore/battlebeforeMessageMain/", "EnterBattle=FightClick", "ChangeZX=OnChangeClick", "Submit=OnSubmit"), GridCells()),
			// A card on the pre-fight grid (its Press is aimed at Sort by BattleControl) and in the fight.
			["prefab FightCardPre"] = new[] { "FightCardPre: Press(functionName=PositonPress), CardScale, CardFight, #Card" },
			// The stage map. Btn_Jianli1..5 are the star chest's rewards; the talk box advances by a click.
			["prefab Gate"] = Join(new[] { "Gate/GateMessageMain: GateControl(TalkBox=@~/TalkBox, Btn_Jianlis=[@~/Btn_Jianli1, @~/Btn_Jianli2,"
					+ " @~/Btn_Jianli3, @~/Btn_Jianli4, @~/Btn_Jianli5]), SendMsgInGK",
				"Gate/GateMessageMain/TalkBox: off, UIButtonMessage(target=@Gate/GateMessageMain, functionName=SetSpeakShow)" },
				Buttons("Gate/GateMessageMain", "Gate/GateMessageMain/", "Btn_Jianli1=BtnRwdjiangli", "Btn_Jianli2=BtnRwdjiangli",
					"Btn_Jianli3=BtnRwdjiangli", "Btn_Jianli4=BtnRwdjiangli", "Btn_Jianli5=BtnRwdjiangli")),
			// A dungeon's map ("Prefabs/Copy/<FBID>"): its stages under Guanka/1, each named by its position in the dungeon.
			["prefab 60001"] = Buttons(null, "60001/Guanka/1/", "0=SetGkClick", "1=SetGkClick", "2=SetGkClick"),
			["prefab 60002"] = Buttons(null, "60002/Guanka/1/", "0=SetGkClick", "1=SetGkClick", "2=SetGkClick"),
			["prefab 61001"] = Buttons(null, "61001/Guanka/1/", "0=SetGkClick", "1=SetGkClick", "2=SetGkClick"),
			["prefab 65001"] = Buttons(null, "65001/Guanka/1/", "0=SetGkClick", "1=SetGkClick", "2=SetGkClick"),
			["prefab SatrMessage"] = new[] { "SatrMessage: SatrMeeage" },   // a cleared stage's stars
			// Awaken: the card's three skills (LVIcon, each a button), the four tiers of the chosen one, the card to eat
			// (kapai; its button opens the bag to pick it) and awaken.
			["prefab Juexing"] = Join(new[] { "Juexing/JuexingMessageMain: AwakeUpSkill(LVIcon=[@" + Jx + "LVIcon0, @" + Jx + "LVIcon1, @" + Jx + "LVIcon2],"
					+ " LevelSkillIcon=[4], m_card=@" + Jx + "kapai), MsgSendHdeploy", Jx + "kapai: Card" },
				Buttons("Juexing/JuexingMessageMain", Jx, "LVIcon0=BtnSkill1", "LVIcon1=BtnSkill2", "LVIcon2=BtnSkill3",
					"kapai/Button_kapai=SelectCard", "Button_juexing=OnClickAwake", "Button_fanhui=BtnReturn")),
			// The handbook: the race tabs (人, 仙, 佛, 妖) list data/'s cards as TuJianItem; a card opens its detail (Hdeploy).
			["prefab tujian"] = Join(new[] { "tujian/tujianMessageMain: TuJian(ItemCard=$TuJianItem, itemsGrid=@~/GridPanel/Grid, GridPanel=@~/GridPanel)" },
				Buttons("tujian/tujianMessageMain", "tujian/tujianMessageMain/", "Button_ren=RefreshRen", "Button_xian=RefreshXian",
					"Button_fo=RefreshFo", "Button_yao=RefreshYao", "Button_fanhui=OnBackControlClick")),
			["prefab TuJianItem"] = new[] { "TuJianItem: Press(functionName=OnCardClick)", "TuJianItem/card: UITexture" },
			// The fight: a fresh copy for every battle. FightWin/FightFail show at its end; goSpeedSprite changes the speed.
			["prefab CopyFight"] = new[] { "Fight/FightMessageMain: FightControl, FightIng", "Fight/FightMessageMain/FightWin: off",
				"Fight/FightMessageMain/FightFail: off",
				"Fight/FightMessageMain/goSpeedSprite: UIButtonMessage(target=@Fight/FightMessageMain, functionName=FightSpeedUp)" },
			// Its effects that the code instantiates unchecked: the formations' circles ("qitatexiao/fazhen/ZX<id>", also the
			// cards' "fazhenbuff/ZX<id>") and the counter marks.
			["prefab ZX80000"] = new[] { "ZX80000" }, ["prefab ZX80001"] = new[] { "ZX80001" }, ["prefab ZX80002"] = new[] { "ZX80002" },
			["prefab ZX80003"] = new[] { "ZX80003" }, ["prefab ZX80004"] = new[] { "ZX80004" }, ["prefab ZX80005"] = new[] { "ZX80005" },
			["prefab kezhiPrefeb"] = new[] { "kezhiPrefeb" }, ["prefab beikezhiPrefeb"] = new[] { "beikezhiPrefeb" },
			["prefab kzjiantou_lan"] = new[] { "kzjiantou_lan" }, ["prefab kzjiantou_hong"] = new[] { "kzjiantou_hong" },
			// The fight's result: its stars, the retry and return buttons (the others get their listeners from FightReward.Start).
			["prefab FightBalance"] = Join(new[] { "FightBalance/UI Root (2D)/Camera/Anchor/PanelXMB/zhandoujiesuan: FightReward(satrmansger=@~/Star), SendMsgInFB",
				"FightBalance/UI Root (2D)/Camera/Anchor/PanelXMB/zhandoujiesuan/Star: SatrMeeage" },
				Buttons("FightBalance/UI Root (2D)/Camera/Anchor/PanelXMB/zhandoujiesuan", "FightBalance/UI Root (2D)/Camera/Anchor/PanelXMB/zhandoujiesuan/",
				"FightAgain=OnAgainClick", "Button_fanhui=GoGKScene")),
			// Card decomposition: six slots (each opens the bag to pick cards), decompose and back.
			["prefab kapaifenjie"] = Join(new[] { "kapaifenjie/fenjieMessageMain: kapaiFenjieControl(m_HifoCards=[@" + Fj + "Card1, @" + Fj + "Card2,"
					+ " @" + Fj + "Card3, @" + Fj + "Card4, @" + Fj + "Card5, @" + Fj + "Card6]), kapaiFenjieMsgCtoS" },
				Buttons("kapaifenjie/fenjieMessageMain", Fj, "Card1=OnUiCardClick", "Card2=OnUiCardClick", "Card3=OnUiCardClick",
					"Card4=OnUiCardClick", "Card5=OnUiCardClick", "Card6=OnUiCardClick", "Button_fenjie=OnFenjieClick", "Button_fanhui=BtnReturn"),
				new[] { Fj + "Card1: HifoCard", Fj + "Card2: HifoCard", Fj + "Card3: HifoCard", Fj + "Card4: HifoCard", Fj + "Card5: HifoCard", Fj + "Card6: HifoCard" }),
			// Card synthesis: the list of cards by kind (juhunPanel; rows HechengCard, named by card id), the picked card
			// with its quality boxes (hechengpanel), synthesize and back.
			["prefab kapaihecheng"] = Join(new[] { "kapaihecheng/juhunMessageMain: kapaiHechengControl(ItemCard=$HechengCard, itemsGrid=@" + Hc + "juhunPanel/GridPanel/Grid,"
					+ " GridPanel=@" + Hc + "juhunPanel/GridPanel, juhunPanel=@" + Hc + "juhunPanel, hechengpanel=@" + Hc + "hechengpanel,"
					+ " xXingxingTextur=[5], xYXxuanze=[5], xCardSelectXuanze_Ck=[" + Quality() + "]), kapaiHechengMsgCtoS, SendMsgToServer",
				Hc + "hechengpanel/Quality/0: UICheckbox(eventReceiver=@" + Hc.TrimEnd('/') + ", functionName=OnClickSingle_Zero_XingDan)",
				Hc + "hechengpanel/Quality/1: UICheckbox(eventReceiver=@" + Hc.TrimEnd('/') + ", functionName=OnClickSingle_One_XingDan)",
				Hc + "hechengpanel/Quality/2: UICheckbox(eventReceiver=@" + Hc.TrimEnd('/') + ", functionName=OnClickSingle_OTwo_XingDan)",
				Hc + "hechengpanel/Quality/3: UICheckbox(eventReceiver=@" + Hc.TrimEnd('/') + ", functionName=OnClickSingle_Three_XingDan)",
				Hc + "hechengpanel/Quality/4: UICheckbox(eventReceiver=@" + Hc.TrimEnd('/') + ", functionName=OnClickSingle_Four_XingDan)" },
				Buttons("kapaihecheng/juhunMessageMain", Hc, "xBtn_juhun=OnJuhunClick", "xBtn_guanbi=OnBackControlClick",
					"juhunPanel/Button_ren=RefreshRen", "juhunPanel/Button_yao=RefreshYao", "juhunPanel/Button_xian=RefreshXian", "juhunPanel/Button_fo=RefreshFo")),
			["prefab HechengCard"] = new[] { "HechengCard: Press(functionName=OnCardClick)" },

			// Rows and templates that controllers instantiate.
			["prefab Quest"] = new[] { "Quest: Quest" },
			["prefab dengjitishi"] = new[] { "dengjitishi/Sprite_kaifang: UISprite" },   // the main page's "not yet open" popup
		};

		static string OpenButtons()
		{
			var refs = new List<string>();
			foreach (string b in Lockable) refs.Add("@" + Grid + b);
			return string.Join(", ", refs);
		}
		static string[] OpenButtonEntries()
		{
			var entries = new List<string>();
			foreach (string b in Lockable) entries.Add(Grid + b + ": OpenButton");
			return entries.ToArray();
		}

		/// <summary>Buttons "path=function" under dir whose UIButtonMessage sends function to target (null: set by the code).</summary>
		static string[] Buttons(string target, string dir, params string[] buttons)
		{
			var entries = new List<string>();
			foreach (string b in buttons)
			{
				string[] pf = b.Split('=');
				entries.Add(dir + pf[0] + ": UIButtonMessage(" + (target == null ? "" : "target=@" + target + ", ") + "functionName=" + pf[1] + ")");
			}
			return entries.ToArray();
		}

		/// <summary>The pre-fight grid's cells (BattleParent's children, named by cell): each has a slot that Sort moves a card to.</summary>
		static string[] GridCells()
		{
			var entries = new List<string>();
			foreach (int cell in new[] { 0, 1, 2, 6, 7, 8, 12, 13, 14 })
				entries.Add("battlebefore/battlebeforeMessageMain/BattleParent/" + cell
					+ "/Slot: Press(target=@battlebefore/UI Root (2D)/Camera/Anchor/PanelXMB/Sort, functionName=PositonPress), #Sort");
			return entries.ToArray();
		}

		/// <summary>Settings of a MessageBoxCtr text box "box(name)": its root, label, icon and buttons.</summary>
		static string Tips(string field, string name, int buttons)
		{
			string box = MsgBox + "box(" + name + ")";
			var btn = new List<string>();
			for (int i = 0; i < buttons; i++) btn.Add("@" + box + "/Button_" + i);
			return " " + field + ".MsgBoxMainObj=@" + box + ", " + field + ".Content=@" + box + "/Label, " + field + ".Icon=@" + box + "/Icon, "
				+ field + ".Btn=[" + string.Join(", ", btn) + "],";
		}

		static string Quality()
		{
			var refs = new List<string>();
			for (int i = 0; i < 5; i++) refs.Add("@" + Hc + "hechengpanel/Quality/" + i);
			return string.Join(", ", refs);
		}

		/// <summary>A RonglianControl array of its six slots: field=[@surface/slot 1, ..], the slot path a format of the slot number.</summary>
		static string Slots6(string field, string slot)
		{
			var refs = new List<string>();
			string surface = field.StartsWith("LianHua") ? "LianhuaSurface/" : "ShengxingSurface/";
			for (int i = 1; i <= 6; i++) refs.Add("@" + Rl + surface + string.Format(slot, i));
			return " " + field + "=[" + string.Join(", ", refs) + "],";
		}

		/// <summary>The bag's filter checkboxes of a tab, each under its slot number (1..n), as BagControl reads them.</summary>
		static string Filters(string tab, int n)
		{
			var refs = new List<string>();
			for (int i = 1; i <= n; i++) refs.Add("@" + Bag + tab + "/Select/" + i + "/Checkbox");
			return string.Join(", ", refs);
		}

		static string Slots(string box, string what, int n)
		{
			var refs = new List<string>();
			for (int i = 0; i < n; i++) refs.Add("@" + MsgBox + box + "/Slot" + i + "/" + what);
			return string.Join(", ", refs);
		}

		/// <summary>The stage box (MsgBoxC_LevelInfo) and the children the code finds in it by name.</summary>
		static string LevelInfo()
		{
			string b = "@" + MsgBox + "box(levelInfo)";
			return " LevelInfoMsgBox.MsgBoxMainObj=" + b + ", LevelInfoMsgBox.FightBtn=" + b + "/Button_zhandou,"
				+ " LevelInfoMsgBox.MopUpBtn=" + b + "/Button_saodang, LevelInfoMsgBox.ShaoDangZhong=" + b + "/ShaoDangZhong,"
				+ " LevelInfoMsgBox.UIShaoDangZhong=" + b + "/ShaoDangZhong/lv, LevelInfoMsgBox.JQ=" + b + "/Label_jingqi,"
				+ " LevelInfoMsgBox.ShaoDangNO=" + b + "/Label_saodangcishu, LevelInfoMsgBox.m_ulLeftTimes=" + b + "/Label_saodangzhi,"
				+ " LevelInfoMsgBox.Content=" + b + "/Label, LevelInfoMsgBox.GateIco=" + b + "/Texture_gate,"
				+ " LevelInfoMsgBox.lab_Exp=" + b + "/Label_exp, LevelInfoMsgBox.lab_Gold=" + b + "/Label_gold,"
				+ " LevelInfoMsgBox.Icon=[" + b + "/Drop0/Icon, " + b + "/Drop1/Icon, " + b + "/Drop2/Icon],"
				+ " LevelInfoMsgBox.background=[" + b + "/Drop0, " + b + "/Drop1, " + b + "/Drop2],"
				+ " LevelInfoMsgBox.m_SpWupingSprite=[" + b + "/Wuping/Texture], LevelInfoMsgBox.m_LbWupingShuzi=[" + b + "/Wuping/Label],"
				+ " LevelInfoMsgBox.needKey=" + b + "/Key/Label, LevelInfoMsgBox.NeedKey=" + b + "/Key,"
				+ " LevelInfoMsgBox.LbChongzhi=" + b + "/Label_chongzhi, LevelInfoMsgBox.SprCOngzhi=" + b + "/Spritejiabut";
		}

		static string[] Join(params string[][] lists)
		{
			var all = new List<string>();
			foreach (string[] list in lists) all.AddRange(list);
			return all.ToArray();
		}
	}
}
