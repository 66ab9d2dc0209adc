// The start (host/): does the host's part. This is its one table of the scenes and of the prefabs that the code
// instantiates: for each, the object paths and the project's own components on them, and what the inspector set
// on them that the code relies on. Widgets are made on demand by the engine stand-in.
//
// Key: "empty" (references left empty, below), "persistent", "scene NAME" (Application.LoadLevel), "prefab NAME" (a GameObject field or Resources.Load of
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
		const string Grid = Home + "PanelXMB/ZhuYe/GridePanel/Grid/";

		// The home page's lockable buttons (ButtonOpenController.buttonList; names as in data/base/buttons.txt).
		static readonly string[] Lockable = { "Btn_HuoDong", "Btn_RongLing", "Btn_ZhenFa", "Btn_Xinyuan", "Button_chumo", "Btn_PVP" };

		public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
		{
			// "Type.field" references the inspector left empty: the code looks them up itself when they are null.
			["empty"] = new[] { "MsgReceipt.MessageMain" },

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
				MsgBox + "box(levelInfo)/ShaoDangZhong: SaoDangMoveController",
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

			// New role. SelectRole and AllMessage on "MessageTaget" (AllMessage.cs:152, SelectRole.cs:78).
			["scene SelectRole"] = Join(new[] {
				"MessageTaget: SelectRole(cardShow=@UI Root (2D)/Camera/Anchor/ChoukaPanel/CardShow,"
					+ " xuanzePanel=@UI Root (2D)/Camera/Anchor/xuanzePanel, ChoukaPanel=@UI Root (2D)/Camera/Anchor/ChoukaPanel),"
					+ " AllMessage(nameInput=@UI Root (2D)/Camera/Anchor/xuanzePanel/Input_name,"
					+ " CD_KeyInput=@UI Root (2D)/Camera/Anchor/xuanzePanel/Input_CDKey)",
				"UI Root (2D)/Camera/Anchor/ChoukaPanel/CardShow: CardShow",
				"UI Root (2D)/Camera/Anchor/Announcement: AnnouncementBox(questPrefebs=$Quest, uiTabel=@~/Table, buttonCancel=@~/Button_close)",
				"UI Root (2D)/Camera/Anchor/xuanzePanel/Input_name: UIInput",
				"UI Root (2D)/Camera/Anchor/xuanzePanel/Input_CDKey: UIInput",
			}, Buttons("MessageTaget", "UI Root (2D)/Camera/Anchor/xuanzePanel/",
				"Button_Next=SelectSkip", "Button_fanhui=SelectSkip", "btnSelBoy=ChooseSex", "btnSelGirl=ChooseSex")),

			// The game. ManagerController swaps the panel prefabs under zhuye's Anchor; "MessageMain" takes the bottom
			// bar's clicks (CommonButton) and carries the senders that panels fetch from it.
			["scene Game"] = Join(new[] {
				"ManagerController: ManagerController(zhuye=@" + Home + "PanelXMB, PrentAnchor=@" + Home.TrimEnd('/') + ","
					+ " UserMessage=@" + Home + "UserMessage, ditu=@" + Home + "ditu, ZhuYeController=@" + Home + "PanelXMB,"
					+ " LoadzhuyeController=@zhuye/zhuyeMessageMain, ButtonOpenContollers=@" + Home + "PanelXMB)",
				"MessageMain: CommonButton(msgCtr=@UI_MessageBox), MsgSendFriend, MsgSengSkillRest, MsgSendZhenXing",
				"zhuye/zhuyeMessageMain: Loadzhuye, SendMsgInZY",
				Home + "PanelXMB: InitZhuYe(Cards=[@~/ZhuYe/Team/Card0, @~/ZhuYe/Team/Card1, @~/ZhuYe/Team/Card2, @~/ZhuYe/Team/Card3,"
					+ " @~/ZhuYe/Team/Card4]), ButtonOpenController(buttonList=[" + OpenButtons() + "])",
				Home + "PanelXMB/ZhuYe/PlayerInfo: PlayerInfoShow",
				Home + "PanelXMB/Chat: ChatCtr",
				Home + "PanelXMB/Notice/Announcement: UILabel, NoticeCtr",
				Home + "UserMessage: PlayerInfo(notes=@DontDestory), ShowBattleChangeSprite",
			}, Buttons("zhuye/zhuyeMessageMain", Grid,
				"Btn_ChongZhi=SetzhuyeButtonChange", "Btn_GongDe=SetzhuyeButtonChange", "Btn_BaoGuo=SetzhuyeButtonChange",
				"Btn_ZhuanBei=SetzhuyeButtonChange", "Btn_XinJian=SetzhuyeButtonChange", "Button_chumo=SetzhuyeButtonChange",
				"Btn_ShengJiang=SetzhuyeButtonChange", "Btn_HuoDong=SetzhuyeButtonChange", "Btn_RongLing=SetzhuyeButtonChange",
				"Btn_Xinyuan=SetzhuyeButtonChange", "Btn_XiuLian=SetzhuyeButtonChange", "Btn_PaiHangBang=SetzhuyeButtonChange",
				"Btn_ZhenFa=SetzhuyeButtonChange", "Btn_PVP=SetzhuyeButtonChange", "Button_School=SetzhuyeButtonChange",
				"Btn_QiangDuo=SetzhuyeButtonChange", "Button_tujian=SetzhuyeButtonChange"), OpenButtonEntries()),

			// Legacy whole-screen scenes still loaded by name.
			["scene Gate"] = new[] { "MessageMain: GateControl, SendMsgInGK" },
			["scene 81n"] = new[] { "MessageMain: FightOneNanControl, SendMsgInGK, CommonButton(msgCtr=@UI_MessageBox)" },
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
			["prefab fb"] = new[] { "fb/fbMessageMain: FBControl, SendMsgInFB" },
			["prefab Mall"] = new[] { "Mall/MallMessageMain: Mall, SendMsgToServer" },
			["prefab friend"] = new[] { "friend/friendMessageMain: Friend, MsgSendFriend" },
			["prefab Addfriend"] = new[] { "Addfriend/AddfriendMessageMain: AddFriend, MsgSendFriend",
				"Addfriend/UI Root (2D)/Camera/Anchor/PanelXMB/Addfriend/TopPanel/Input: UIInput" },
			["prefab Recommendfriend"] = new[] { "Recommendfriend/RecommendfriendMessageMain: RecommendFriend, MsgSendFriend" },
			["prefab Controlfriend"] = new[] { "Controlfriend/ControlfriendMessageMain: ControlFriend" },
			["prefab kaipaichoujiang"] = new[] { "kaipaichoujiang/kaipaichoujiangMessageMain: PumpCard(m_cpCards=[3], MessageBox=@UI_MessageBox)" },
			["prefab xitongshezhi"] = new[] { "xitongshezhi/SystemSetting: SystemSetting(MessageBox=@UI_MessageBox)" },
			["prefab huodong"] = new[] { "huodong/huodongMessageMain: NewHuodongController",
				"huodong/UI Root (2D)/Camera/Anchor/PanelXMB/Grid/1_xinhuodong: Press" },
			["prefab huodong3"] = new[] { "huodong3/huodong3MessageMain: HuoDong, SendMsgInGK, GateControl",
				"huodong3/UI Root (2D)/Camera/Anchor/PanelXMB/huodong2/huodongtiaozhan/TopPanel/Gridepanel/Grid/tiaozhanneirong: ActiveButton" },
			["prefab AddFund"] = new[] { "AddFund/AddFundMessageMain: AddFundController(AddFundPrefab=$AddFundShow)" },
			["prefab AddFundShow"] = new[] { "AddFundShow: AddFundShow" },
			["prefab xinyuan"] = new[] { "xinyuan/xinyuanMessageMain: Dream, MsgSendDream" },
			["prefab shijieboss"] = new[] { "shijieboss/shijiebossMessageMain: ShijiebossControl" },
			["prefab mail"] = new[] { "mail/mailMessageMain: Mail, MsgSendMail" },
			["prefab Hinfo"] = new[] { "Hinfo/HinfoMessageMain: hinfoControl(messagemain=@~), HinfoMsgCtoS" },
			["prefab beibaocopy"] = new[] { "beibao/beibaoMessageMain: BagControl(messageMain=@~), MsgSendBag",
				"beibao/UI Root (2D)/Camera/Anchor/PanelXMB/Bag" },
			["prefab Hupgrade2"] = new[] { "Hupgrade2/Hupgrade2MessageMain: HinfoLvUpControl, HinfoPreviewControl, HinfoMsgCtoS" },
			["prefab chengjiu"] = new[] { "chengjiu/chengjiuMessageMain: UIAchievement, AchievementCtoSMessage" },
			["prefab Ronglian"] = new[] { "Ronglian/RonglianMessageMain: RonglianControl, RonglianCtoSMsg, ButtonOpenController" },
			["prefab zhuangbei"] = new[] { "zhuangbei/zhuangbeiMessageMain: Equip, MsgSendHdeploy",
				"zhuangbei/UI Root (2D)/Camera/Anchor/Hdeploy/zhuangbei/kapai: Card" },
			["prefab Hdeploy"] = new[] { "hdeploy/hdeployMessageMain: Hdeploy2, MsgSendHdeploy" },
			["prefab zhenxing"] = new[] { "zhenxing/zhenxingMessageMain: ZhenXing(zxPrefeb=$ZhenXingShow), MsgSendZhenXing" },
			["prefab ZhenXingShow"] = new[] { "ZhenXingShow: ZhenXingShow" },
			["prefab paihangbang"] = new[] { "paihangbang/paihangbangMessageMain: PaiHangBang, MsgSendPaiHangBang" },
			["prefab PVPInfoScene"] = new[] { "PVPInfoScene/PVPInfoController: PVPInfoController(pvpPlayerShow=$PVPPlayerShow, pvpShopItem=$PVPShopItem)",
				"PVPInfoScene/UI Root (2D)/Camera/Anchor/LastRewardPanel: LastRewardPanel",
				"PVPInfoScene/UI Root (2D)/Camera/Anchor/RewardPanel: RewardPanel",
				"PVPInfoScene/UI Root (2D)/Camera/Anchor/PlayerDetailPanel: PlayerDetailPanel" },
			["prefab PVPPlayerShow"] = new[] { "PVPPlayerShow: PVPPlayerShow" },
			["prefab PVPShopItem"] = new[] { "PVPShopItem: PVPShopItem" },
			["prefab battlebefore"] = new[] { "battlebefore/battlebeforeMessageMain: BattleControl, ReciveFightMsg, SendMsgInBattle",
				"battlebefore/UI Root (2D)/Camera/Anchor/PanelXMB/Sort: Sort" },
			["prefab Gate"] = new[] { "Gate/GateMessageMain: GateControl, SendMsgInGK" },
			["prefab Juexing"] = new[] { "Juexing/JuexingMessageMain: AwakeUpSkill, MsgSendHdeploy" },
			["prefab SkillReset"] = new[] { "SkillReset/SkillResetMessageMain: SkillRest" },
			["prefab tujian"] = new[] { "tujian/tujianMessageMain: TuJian" },
			["prefab CopyFight"] = new[] { "Fight/FightMessageMain: FightControl, FightIng" },
			["prefab FightBalance"] = new[] { "FightBalance/UI Root (2D)/Camera/Anchor/PanelXMB/zhandoujiesuan: FightReward, SendMsgInFB" },
			["prefab kapaifenjie"] = new[] { "kapaifenjie/fenjieMessageMain: kapaiFenjieControl, kapaiFenjieMsgCtoS" },
			["prefab kapaihecheng"] = new[] { "kapaihecheng/juhunMessageMain: kapaiHechengControl, kapaiHechengMsgCtoS, SendMsgToServer" },

			// Rows and templates that controllers instantiate.
			["prefab Quest"] = new[] { "Quest: Quest" },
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

		/// <summary>Settings of a MessageBoxCtr text box "box(name)": its root, label, icon and buttons.</summary>
		static string Tips(string field, string name, int buttons)
		{
			string box = MsgBox + "box(" + name + ")";
			var btn = new List<string>();
			for (int i = 0; i < buttons; i++) btn.Add("@" + box + "/Button_" + i);
			return " " + field + ".MsgBoxMainObj=@" + box + ", " + field + ".Content=@" + box + "/Label, " + field + ".Icon=@" + box + "/Icon, "
				+ field + ".Btn=[" + string.Join(", ", btn) + "],";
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
