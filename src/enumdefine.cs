/*
 * Gathers the shared delegate types, interfaces, small structs and integer enums, with no
 * executable logic. Most enums rely on implicit numbering, so inserting a member moves every later
 * value up to the next explicit assignment. Several enums borrow values from others through casts:
 * MsgTypeEnum follows MessageAll, and BagReturnStateEnum follows BagStateEnum and scentype.
 * Renumbering a source member therefore silently changes the borrowed value. MessageAll and
 * MsgBoxInfo jump to explicit bases such as 100, 200 or 500 between runs of implicit values.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using JsonFx.Json;

#region UI影响的事件
/// <summary>
/// SimpleDelegate and PauseMenuDelegate have the same parameterless void signature but are distinct
/// types. A method group or lambda converts to either one, but an instance of one cannot be
/// assigned to the other without wrapping it.
/// </summary>
public delegate void SimpleDelegate();
public delegate void PauseMenuDelegate();
#endregion

/// <summary>
/// Another parameterless void delegate type. A value of it is not a SimpleDelegate, even though the
/// shapes match.
/// </summary>
public delegate void LoadingLevelDelegate();

/// <summary>
/// Internal, so it is visible only inside its own assembly, unlike the public interfaces below it.
/// </summary>
internal interface IInvoke
{
    void Invoke();
}

public interface IMainThread
{
    /// <summary>
    /// Overload that takes a callback plus the object to hand it. A one-parameter lambda binds
    /// here, while a parameterless lambda can only bind to the SimpleDelegate overload.
    /// </summary>
    void Invoke(Action<object> handler, object data);
    void Invoke(SimpleDelegate handler);
    /// <summary>
    /// Returns a UnityEngine.Coroutine for a non-generic System.Collections IEnumerator, the form
    /// Unity coroutines use.
    /// </summary>
    Coroutine StartCoroutine(IEnumerator routine);
    void Destroy();
}

public interface IWebServer
{
    /// <summary>
    /// The result comes back through the Action&lt;string&gt; callback, not a return value, so any
    /// work that needs the result has to go inside that callback.
    /// </summary>
    void LoadDBCode(string page, string method, Hashtable postvalue, Action<string> result);
    /// <summary>
    /// The constraint limits T to JsonFx's JsonReader or a subclass, so the handler is typed as a
    /// reader of that kind.
    /// </summary>
    void LoadResourcesJson<T>(string reletivePath, bool showProccess, Action<T> handler) where T : JsonReader;
    /// <summary>
    /// Get-only here; the interface fixes no range or unit for the value.
    /// </summary>
    float LoadObjectProcess { get; }
    void SetAddressAssetsUrl(string url);
    bool IsUpdate { get; set; }
    /// <summary>
    /// Takes the same Hashtable type that LoadDBCode receives as postvalue, and returns a string.
    /// </summary>
    string Json(Hashtable postvalue);
}

//临时自定义数据结构
public struct BufferInfo
{
    /// <summary>
    /// BufferInfo is a struct, so assigning it or storing it in a collection copies both fields.
    /// Editing a copy leaves the source unchanged.
    /// </summary>
    public int nId;
    public int nLV;
}
//图片品质
public enum Quality
{
    /// <summary>
    /// No member has the value 0, so default(Quality) and an unset field hold an unnamed value, for
    /// which Enum.IsDefined returns false.
    /// </summary>
    Quality_One = 1,
    Quality_Two = 2,
    Quality_Three = 3,
    Quality_four = 4,
    Quality_five = 5,
}

public enum ResultState
{
    /// <summary>
    /// Numbered 1 to 16 in order. Login_Return is 13 here but 10 in MessageAll, so members with the
    /// same name in different enums do not share numbers.
    /// </summary>
    loginR = 1,
    havePlayer,
    noPlayer,
    sameName,
    CD_KeyError,
    Login_Succes,
    Login_Fail,
    Login_Same,
    Buy_Succes,
    Buy_Fail,
    Buy_Fail_For_Bag,
    QuickLogin_Ack,
    Login_Return,
    NewPlayer,
    NoPoint,
    NoGood,
};

public enum SceneEnum
{
    /// <summary>
    /// ZhuYe is 0, and the rest follow in order up to Hinfo at 7.
    /// </summary>
    ZhuYe = 0,
    Battle,
    BeiBao,
    ChengJiu,
    RongLian,
    LianHua,
    ShengXing,
    Hinfo,
};

public enum AttributeStyle
{
    /// <summary>
    /// Fix is 0, which is also what an unset field holds; Per is 1.
    /// </summary>
    Fix = 0,
    Per = 1,
}

//阵法增益方向枚举
public enum AttributeType
{
    /// <summary>
    /// HP is 0 and the list runs to Speed at 9, ten members in all, so a loop from 0 to 9 visits
    /// each one.
    /// </summary>
    HP = 0,             //增加生命
    PhysicsAttack,      //攻击力
    MagicAttack,        //魔法攻击力
    PhysicsDefine,      //物理防御
    MagicDefine,        //魔法防御
    Hit,                //命中
    Dodge,              //闪避
    CritDamage,         //暴击伤害
    Crit,               //暴击
    Speed,              //速度
}

//物品类型
public enum AllCardType
{
    /// <summary>
    /// Numbered 1 to 3, with no member at 0.
    /// </summary>
    CardType = 1,
    EquipType,
    PropsType,
}

public enum PropsType
{
    /// <summary>
    /// SkillRest is 1, and the values run on without gaps to LianHuaChip at 10.
    /// </summary>
    SkillRest = 1,
    FreeBattle,
    UpgradeStar,
    LuckBag,
    LockCard,
    OpenHide,
    Gift,
    JingQi,
    SelectAward,
    LianHuaChip,
}

public enum PumpCardType
{
    /// <summary>
    /// The explicit values leave gaps, so casting any number other than 0, 200, 300 or 400 gives an
    /// unnamed value. Adding 1 to a member does not reach the next one.
    /// </summary>
    eLOTTERY_CARD_TYPE_NOR = 0, //普通等级卡
    eLOTTERY_CARD_TYPE_NOR_STAR = 200, //2星卡
    eLOTTERY_CARD_TYPE_THREE_STAR = 300, //3星卡
    eLOTTERY_CARD_TYPE_FOUR_STAR = 400, //4星卡
}

public enum EquipType
{
    Weapon = 1,
    Arm = 2,
    Horse = 3,
    FaBao = 4,
}


public enum HeroZhiYeEnum
{
    /// <summary>
    /// Declared out of numeric order: FaShi is 3 and YaoShi is 2. Enum.GetValues therefore returns
    /// ZhanShi, YaoShi, FaShi, sorted by value.
    /// </summary>
    Profession_ZhanShi = 1,
    Profession_FaShi = 3,
    Profession_YaoShi = 2,
}
public enum HeroZhuangBeiEnum
{
    /// <summary>
    /// Implicit values 0 and 1, so an unset field reads as Equip_WuQi.
    /// </summary>
    Equip_WuQi,					///< 武器
    Equip_FangJu,				///< 防具
}

public enum BagStateEnum
{
    /// <summary>
    /// These values, 0 to 3, are reused by BagReturnStateEnum's Card, Equip and GemOnEquip through
    /// casts.
    /// </summary>
    BagState = 0,
    BagCardState = 1,
    BagEquipState = 2,
    BagPropsState = 3
};

public enum HdeployStateEnum
{
    HdeployState = 0,
    ZhuYeEnterState = 1,
    BagEnterState = 2,
    HIfoState = 3,
    TuJian = 4,
};

public enum BagReturnStateEnum
{
    /// <summary>
    /// BagReturnState through FenjieReturnState take 0 to 9. The later members are aliases of
    /// existing numbers, not new ones.
    /// </summary>
    BagReturnState = 0,
    HdeployReturnState = 1,
    LianHuaReturnState = 2,
    ShengXingReturnState = 3,
    SkillRestReturnState = 4,
    SkillAwakeUpState = 5,
    CardLevelup = 6,
    EquipReturnState = 7,
    Ronglian = 8,
    FenjieReturnState = 9,
    //背包(BagControl)里的叫法 LoadLocalBag
    BagNone = BagReturnState,
    /// <summary>
    /// Each alias equals the member it names; for example, JueXing is 5 and KaIPaiFenJie is 9.
    /// </summary>
    Hdeploy = HdeployReturnState,
    ShengXing = ShengXingReturnState,
    SkillReset = SkillRestReturnState,
    JueXing = SkillAwakeUpState,
    ShengHun = CardLevelup,
    /// <summary>
    /// scentype starts zhuye at 1, which makes scentype.Ronglian 17. Zhuangbei is therefore 17, a
    /// number no other member here uses, and it changes if scentype is renumbered.
    /// </summary>
    Zhuangbei = (int)scentype.Ronglian,   //Equip.cs 传的是 (int)scentype.Ronglian
    KaIPaiFenJie = FenjieReturnState,
    //gCurrBagState 用的背包状态
    Card = (int)BagStateEnum.BagCardState,
    Equip = (int)BagStateEnum.BagEquipState,
    GemOnEquip = (int)BagStateEnum.BagPropsState,
};

public enum HdeployReturnStateEnum
{
    /// <summary>
    /// ZhuYe is 0, and the values run on through Ronglian at 8.
    /// </summary>
    ZhuYe = 0,
    Hinfo,
    Bag,
    SelectSoldier,
    Friend,
    AddFri,
    RecommendFri,
    TuJian,
    Ronglian,
};

public enum Achievementstate
{
    /// <summary>
    /// Starts at 1, so an unset field matches no member; Achievement_Fb is 4.
    /// </summary>
    Achievement_All = 1,
    Achievement_Login = 2,
    Achievement_Level = 3,
	Achievement_Fb	= 4,
        
};

public enum SchoolState
{
    /// <summary>
    /// CreatSchoolSuccess is 0, and the values run on through ApplySchoolFail at 5.
    /// </summary>
    CreatSchoolSuccess = 0,
    CreatSchoolFail,
    SearchSchoolSuccess,
    SearchSchoolFail,
    ApplySchoolSuccess,
    ApplySchoolFail,
}
public enum SchoolJobEnum 
{
    /// <summary>
    /// MenZhu is 0, so an unset field reads as MenZhu; ChengYuan is 3.
    /// </summary>
    MenZhu = 0,
    FuMenZhu,
    ZhangLao,
    ChengYuan,
}
public enum GoodsType
{
    /// <summary>
    /// None is 0, so it is the value of any unset field.
    /// </summary>
    None = 0,
    IngotGoods = 1,
    MoneyGoods = 2,
}
//装备属性改动
public enum ChangeAtt
{
    /// <summary>
    /// Att_Lv is 0 and each member adds one, ending with Att_AvoidTime at 18.
    /// </summary>
    Att_Lv,
    Att_Exp,
    Att_FullExp,
    Att_Money,
    Att_Jewel,
    Att_NowStr,
    Att_FullStr,
    Att_CardMax,
    Att_ItemMax,
    Att_Power,
    Att_Leader,
    Att_FullLeader,
    Att_FriendMax,
    Att_EquipMax,
    Att_VipLv,
    Att_JQEnrowNum,	//军情 可请求协助次数
    Att_JQEnrolNum,	//领取军情奖励次数
    Att_AvoidFight, //战斗免战状态 0没有免战  1有免战
    Att_AvoidTime,  //免战时间
};

public enum MailEnum
{
    GetMail = 0,
    MailContent,
    ReplyMail,
}

public enum ZhanDouBefore
{
	/// <summary>
	/// Chumo starts at 1, so PVP is 5.
	/// </summary>
	Chumo = 1,
	FubenGuanka,
	HuoDong,
	ZhenXing,
	PVP,
	
}

public enum scentype
{
    /// <summary>
    /// zhuye is 1, which makes Ronglian 17 and kapaihecheng 34. BagReturnStateEnum.Zhuangbei copies
    /// Ronglian's number, so inserting a member above Ronglian moves both values.
    /// </summary>
    zhuye = 1,
    fb,
    Mall,
    friend,
    kaipaichoujiang,
    xitongshezhi,
    huodong,
    AddFund,
    xinyuan,
    shijieboss,
    huodong3,
    mail,
    Hinfo,
    beibao,
    Hupgrade2,
    chengjiu,
    Ronglian,
    zhuangbei,
    Hdeploy,
    zhenxing,
    paihangbang,
    PVPInfoScene,
    battlebefore,
    Gate,
    Addfriend,
    Recommendfriend,
    Controlfriend,
    Juexing,
    SkillReset,
    tujian,
    Fight,
    FightBalance, 
    kapaifenjie,
    kapaihecheng,
}

public enum ButtonPosition
{
	/// <summary>
	/// The values are set by hand and not in declaration order (ZhenFa 5 comes before RongLing 4
	/// and GongDe 3), yet together they cover 1 to 7 exactly once each.
	/// </summary>
	Btn_BaoGuo = 1,
	Btn_XiuLian = 2,
	Btn_ZhenFa = 5,
	Btn_RongLing = 4,
	Btn_GongDe = 3,
	Btn_PVP = 6,
	Btn_PaiHangBang = 7

}
/// <summary>
/// A struct, so each copy is independent. rankmin and rankmax are plain ints, and no order between
/// them is enforced.
/// </summary>
public struct ChuMoRewardData
{
	public int rankmin;
	public int rankmax;
	public int ItemId;
	public int ItemQuantity;
}
public enum PVPInType
{
    /// <summary>
    /// Nothing is 0, the value an unset field holds; Fail is 1 and Sucess is 2.
    /// </summary>
    Nothing = 0,
    Fail = 1,
    Sucess,
}

public enum MessageBoxEnum
{
    /// <summary>
    /// Type_Buy is 0 and Type_PVPRewards is 11, so _count is 12 and Type_DuiHuang after it is 13. A
    /// loop from 0 up to _count therefore stops before Type_DuiHuang.
    /// </summary>
    Type_Buy,                //购买消息框提示
    Type_Error,              //错误消息框提示
    Type_Sure,               //确定的消息框提示
    Type_Use,                //使用物品消息框提示
    Type_HZ,                 //tips系统提示框
    Type_HideLevel,			 //密地信息
	Type_Achievement,		 //领取成就
	Type_Reward,			//奖励领取提示弹框
	Type_LevelInfo,			//关卡奖励信息提示弹框
    Type_ConNet,            //重连信息框,带2个按钮
    Type_ConNetNoBut,       //重连信息框,不带按钮
    Type_PVPRewards,        //PVP奖励领取
	_count,
    Type_DuiHuang,			//兑换奖励领取
    /// <summary>
    /// Shares the value 1 with Type_Error, so ToString on 1 may give either name, and a switch can
    /// list only one of them.
    /// </summary>
    Type_Sucess = Type_Error,   //成功提示, 用单按钮提示框
}

public enum MsgBoxInfo
{
    /// <summary>
    /// NULL is 0, and the implicit run reaches AddFriendWithoutMySelf at 110.
    /// </summary>
    NULL = 0,
    QuitGame,
    CardBagFull,
    ItemBagFull,
    EquipBagFull,
    FinishCurLevel,
    SetZhenXing,
    NoLeader,
    NoJingLi,
    NoFinishLevel,
    MianZhan,
    QuitMianZhan_1,
    CanntGet,
    GetOne_1,
    FeiFaChar,
    CanntNet,
    SelectEquip,
    SelectItem,
    ItemLock,
    SelectCard,
    PleaseUnlock,
    LockItemCanntSale,
    HeroFightingCanntSale,
    SelectSaledItem,
    ReliveToTenGold,
    PlayerLevel10CanntFightBoss,
    YouDeadWaitRelive,
    NotGetTime,
    NoYuanBao,
    Card20GridHaveToXXGold,
    Item20GridHaveToXXGold,
    Equip20GridHaveToXXGold,
    CardGridOK,
    ItemGridOK,
    EquipGridOK,
    MoreHero2HourDelete,
    MoreItem2HourDelete,
    MoreEquip2HourDelete,
    DreamOK,
    DreamFail,
    DreamNoPoint,
    PutFriendID,
    NotID,
    NoPlayer,
    AlreadyYourFriend,
    GetPlayerAddFriend_1,
    NoPlayerWrongID,
    MaxJuanZengTimes,
    MaxXiNaTimes,
    AddHeroCard,
    TeamFull,
    NoGoldToUpLevel,
    SelectEatCard,
    MailSendFail,
    MailSendOK,
    NoZhangHao,
    TitleEmpty,
    ContentEmpty,
    ReceiverEmpty,
    MaxBuy,
    NoGold,
    BuyOK,
    BuyFail,
    BagNoGrid,
    ThisChouJiangUseOne,
    ThisChouJiangUse50YuanBao,
    MianZhanStatusCanntQiangDuo,
    QiangDuoThisPlayer2Times,
    NoQiangDuoStatus,
    PlayerNoOnlineCanntQiangDuo,
    UpStarOK,
    UpStarFail,
    SelectUpStarCard,
    NoPowerToDo,
    SearchSchoolFail,
    QuitSchoolToSchoolDown,
    QuitSchool,
    NoSchool,
    CreateSchoolOK,
    CreateSchoolFail,
    SendOKWaitSchoolInfo,
    PartnerFull,
    SelectResetSkill,
    AddResetSkillItem,
    ZhangHaoMiMaWrongCanntBind,
    ZhangHaoFrame,
    NameWrong,
    NameDaYu6,
    NameXiaoYu16,
    MiMaFrame,
    MiMaWrong,
    MiMaDaYu6,
    MiMaXiaoYu12,
    TwoTimesNotSame,
    CreateOk_2,
    NameOrMiMaWrong,
    PlayerNameIsHave,
    YQMWrong,
    CreateFail,
    NameIsHave,
    PlayerNameDaYu2,
    PutPlayerName,
    SpaceNoInPlayerName,
    PlayerNameFrame,
    YQMXiaoYu7,
    PutRightYQM,
    Connecting,
    ExpansionOK,
    ExpansionFail,
    OtherLogin,
    AddFriendWithoutMySelf,
    /// <summary>
    /// The explicit 120 leaves 111 to 119 without names. TipCard is 121, and the run ends with
    /// MoreYuanbao at 133.
    /// </summary>
    MoreJingLi = 120,
    TipCard,
    TipItem,
    TipEquip,
    TipJingqi,
    ConfirmLookCard,
    ConfirmRefCard,
    TipNoTimes,
    TipNoEnoughMoney,
    LotteryCost1,
    LotteryCost2,
    LotteryCost3,
    LotteryCost4,
    MoreYuanbao,
    /// <summary>
    /// Restarts at 500, so step n maps to 500 + n: XinShouYinDao7 is 507 and XinShouYinDao100 is
    /// 600.
    /// </summary>
    XinShouYinDao0 = 500,
    XinShouYinDao1,
    XinShouYinDao2,
    XinShouYinDao3,
    XinShouYinDao4,
    XinShouYinDao5,
    XinShouYinDao6,
    XinShouYinDao7,
    XinShouYinDao8,
    XinShouYinDao9,
    XinShouYinDao10,
    XinShouYinDao11,
    XinShouYinDao12,
    XinShouYinDao13,
    XinShouYinDao14,
    XinShouYinDao15,
    XinShouYinDao16,
    XinShouYinDao17,
    XinShouYinDao18,
    XinShouYinDao19,
    XinShouYinDao20,
    XinShouYinDao21,
    XinShouYinDao22,
    XinShouYinDao23,
    XinShouYinDao24,
    XinShouYinDao25,
    XinShouYinDao26,
    XinShouYinDao27,
    XinShouYinDao28,
    XinShouYinDao29,
    XinShouYinDao30,
    XinShouYinDao31,
    XinShouYinDao32,
    XinShouYinDao33,
    XinShouYinDao34,
    XinShouYinDao35,
    XinShouYinDao36,
    XinShouYinDao37,
    XinShouYinDao38,
    XinShouYinDao39,
    XinShouYinDao40,
    XinShouYinDao41,
    XinShouYinDao42,
    XinShouYinDao43,
    XinShouYinDao44,
    XinShouYinDao45,
    XinShouYinDao46,
    XinShouYinDao47,
    XinShouYinDao48,
    XinShouYinDao49,
    XinShouYinDao50,
    XinShouYinDao51,
    XinShouYinDao52,
    XinShouYinDao53,
    XinShouYinDao54,
    XinShouYinDao55,
    XinShouYinDao56,
    XinShouYinDao57,
    XinShouYinDao58,
    XinShouYinDao59,
    XinShouYinDao60,
    XinShouYinDao61,
    XinShouYinDao62,
    XinShouYinDao63,
    XinShouYinDao64,
    XinShouYinDao65,
    XinShouYinDao66,
    XinShouYinDao67,
    XinShouYinDao68,
    XinShouYinDao69,
    XinShouYinDao70,
    XinShouYinDao71,
    XinShouYinDao72,
    XinShouYinDao73,
    XinShouYinDao74,
    XinShouYinDao75,
    XinShouYinDao76,
    XinShouYinDao77,
    XinShouYinDao78,
    XinShouYinDao79,
    XinShouYinDao80,
    XinShouYinDao81,
    XinShouYinDao82,
    XinShouYinDao83,
    XinShouYinDao84,
    XinShouYinDao85,
    XinShouYinDao86,
    XinShouYinDao87,
    XinShouYinDao88,
    XinShouYinDao89,
    XinShouYinDao90,
    XinShouYinDao91,
    XinShouYinDao92,
    XinShouYinDao93,
    XinShouYinDao94,
    XinShouYinDao95,
    XinShouYinDao96,
    XinShouYinDao97,
    XinShouYinDao98,
    XinShouYinDao99,
    XinShouYinDao100,
    /// <summary>
    /// _count lands at 601, and the four entries after it continue from there, giving 602 to 605.
    /// </summary>
    _count,
    TipSureSingle100,       //602 抽卡确认
    TipSureSingle50,        //603
    TipSureAll200,          //604
    TipSureAll100,          //605
}

public enum RewardType
{
    /// <summary>
    /// Starts at 1, so an unset field of 0 matches no member.
    /// </summary>
    eCard = 1,
    eIngot = 2,
    eGold = 3,
    eItem = 4,
    eEquip = 5,
}

//战斗类型 (CommonData.SetFightType)
public enum EFightType
{
    /// <summary>
    /// Values 1, 3, 4 and 5 are set by hand; 2 has no member.
    /// </summary>
    EFIGHT_GK = 1,          //关卡
    EFIGHT_FB = 3,
    EFIGHT_BOSS = 4,        //除魔
    EFIGHT_CHALLENGE = 5,   //扫荡/竞技场
}

//战斗掉落类型 (0经验 1金币 2卡牌 3道具)
public enum EDropType
{
    /// <summary>
    /// Only 4 and 5 are named, so casting 0 to 3 gives unnamed values for which Enum.IsDefined
    /// returns false.
    /// </summary>
    EDT_EQUIP = 4,
    EDT_MAT = 5,
}

public enum EGuanQiaType
{
    EGQ_TYPE_VIP = 1,       //需要道具才能进的关卡
}

public enum EGFBID
{
    EGFBID_NORMAL_MAX = 70000,  //大于70000的是活动副本
}

public enum ConstValue
{
    CONST_DROP_COUNT = 5,   //战斗结算奖励格子数
}

//副本难度
public enum Difficulty
{
    /// <summary>
    /// easy is 1, middle is 2 and hard is 3; 0 has no member.
    /// </summary>
    easy = 1,
    middle,
    hard,
}

//正传/外传
public enum FBStory
{
    normalFB = 1,
    outStory,
}

//除魔界面刷新 (gChuMoUpDate)
public enum ChuMoUpDate
{
    /// <summary>
    /// Reflesh is 0, and the values run on through DuiHuanJiangLiSucess at 3.
    /// </summary>
    Reflesh = 0,
    LiJiFuHuo,
    DuiHuanJiangLiNotItem,
    DuiHuanJiangLiSucess,
}

//职业范围: 1~11 物攻, 12~22 法攻 (Card.cs)
public enum E_Profession
{
    /// <summary>
    /// Doctor (11) and Abirthrone (22) are the top values of the two ranges named above. Comparing
    /// a profession against Doctor therefore separates the first range from the second.
    /// </summary>
    Doctor = 11,
    Abirthrone = 22,
}

//道具ID
public enum PROP
{
    JingQi_dan = 49001,
    JingQi_dan_hp = 49002,
}

public enum enumObjectType
{
    /// <summary>
    /// The only member is -1, so an unset field, which holds 0, never equals it.
    /// </summary>
    Object_Type_Invalid = -1,
}

public enum enumWhereToShengXing
{
    ENUM_TO_DEFAULT = 4,
}

//背包满提示 (gBagFullTips, 1~3 为 BagType)
public enum BagFullTipsStat
{
    /// <summary>
    /// BFTS_NONE is -1, distinct both from 0 and from the 1 to 3 range the comment names.
    /// </summary>
    BFTS_NONE = -1,
}

public enum MessageAll
{
    /// <summary>
    /// Login_C2S is 1, and the implicit run reaches Login_Repeat_S2C at 12.
    /// </summary>
    Login_C2S = 1,
    Login_R_S2C,
    CheckPlayer_S2C,
    CreatePlayer_C2S,
    CreatePlayer_R_S2C,
    Login_Normal_Req,
    Login_Normal_Ack,
    Login_Quick_Req,
    Login_Quick_Ack,
    Login_Return,
    Login_ACK_Return,
    Login_Repeat_S2C,
    /// <summary>
    /// Set to 15, so 13 and 14 are skipped.
    /// </summary>
    Login_Platform_C2S = 15,
    /// <summary>
    /// 17 and 18 are set explicitly, leaving 16 and 19 without members.
    /// </summary>
    Login_NewPlayer = 17,
    C2S_UpdateGold = 18,//更新男女主角
	/// <summary>
	/// The AddFund entries run 20 to 23, and QiandaoGongde_S2C takes 24.
	/// </summary>
	AddFund_Enter_C2S = 20,
	AddFund_Response_S2C,
	AddFund_GetRequest_C2S,
	AddFund_GetResponse_S2C,
    QiandaoGongde_S2C,

    /// <summary>
    /// Battle_C2S through Battle_Ack_Teamer run 100 to 106. The next two are set by hand to 108 and
    /// 107 in swapped order, so no number repeats.
    /// </summary>
    Battle_C2S = 100,//请求进行战斗	
    Battle_R_S2C,//返回战斗
    Battle_Reward_S2C,//战斗奖励	
    Battle_ShaoDang,//请求扫荡
    Battle_Result_ShaoDang,//扫荡结果
    Battle_Req_Teamer,//购买同伴的三级编队条件的请求
    Battle_Ack_Teamer,//购买同伴的三级编队条件的返回
    Battle_Ack_ReRet = 108,//复活三星同伴的计算返回
    Battle_Req_ReRet = 107,//复活三星同伴的请求
    /// <summary>
    /// 109 is set explicitly, and the ZhenXing run climbs to ZhenXing_LevelUpRes_S2C at 116.
    /// </summary>
    ZhenXing_ReWard_S2C = 109,   //阵型激活奖励
    ZhenXing_GetInfo_C2S,   //请求镇星阵法数据
    ZhenXing_Response_S2C,  //响应镇星阵法数据
    ZhenXing_UnlockReq_C2S,  //阵型解锁请求
    ZhenXing_UnlockRes_S2C, //阵型解锁响应
    ZhenXing_ChangeReq_C2S, //阵型切换
    ZhenXing_LevelUpReq_C2S,    //阵法升级请求
    ZhenXing_LevelUpRes_S2C,    //阵型升级响应
    /// <summary>
    /// The four EightyOne entries take 130 to 133.
    /// </summary>
    EightyOne_DifCrisisCrisisInfoReqC2S = 130,//81难请求难易度请求
	EightyOne_DifCrisisCrisisInfoResS2C,//81难行动力
	EightyOne_DifCrisisThrowDiceReqC2S,//81难掷骰子
	EightyOne_DifCrisisThrowDiceResS2C,//81难掷骰子返回 

    /// <summary>
    /// Card_Add_S2C is 200, and the implicit run reaches Bag_UseDaoJu_C2S at 221. The explicit 222
    /// below matches the count, so removing a member above it would open a gap instead of shifting
    /// the later values.
    /// </summary>
    Card_Add_S2C = 200,//发送卡牌
    Bag_DelCard_S2C,
    Player_Value_Change_S2C,//男主和女主属性改变
    Bag_SellCard_C2S,
    Bag_AddItem_S2C,
    Bag_DelItem_S2C,
    Bag_SellItem_C2S,
    Card_LvUp_C2S,
    Card_Update_S2C,
    Team_Hinfo_Change_C2S,
    Bag_AddEquip_S2C,//添加装备
    Bag_DelEquip_S2C,//移除装备
    Bag_SellEquip_C2S,//出售装备
    Card_AddEquip_C2S,//向卡牌添加装备
    Team_HInfo_Change_S2C,//请求主英雄卡牌信息
    Bag_KaPaiSetLock_C2S,//设置卡牌锁定
    Bag_KaPaiSetLockResult_S2C,//返回锁定失败
    Bag_DaoJuSetLock_C2S,//设置道具锁定
    Bag_DaoJuSetLockResult_S2C,//返回锁定道具失败
    Bag_ZhuangBeiSetLock_C2S,//设置装备锁定
    Bag_ZhuangBeiSetLockResult_S2C,//返回装备锁定失败
    Bag_UseDaoJu_C2S,//使用道具
    /// <summary>
    /// From 222 the run continues up to CardHecheng_S2C at 237.
    /// </summary>
    Ronglian_LianHua_C2S = 222,//卡牌技能熔炼
    Ronglian_LianHua_S2C,
    Ronglian_ShengXing_C2S,//卡牌品质升华
    Ronglian_ShengXing_S2C,
    Skill_Rest_C2S,//卡牌技能重置
    Skill_RestResult_S2C,
    Bag_FullTips_S2C,//物品栏满提示信息
    Card_UnsnatchEquip_C2S,//卸下装备
    Skill_NeedCardToLevelUp_C2S,//需要评价
    Skill_NeedCardToLevelUp_S2C,
    Skill_EatCard_C2S,//技能吃卡
    Skill_EatCard_S2C,
    CardSmelting_C2S,//卡牌熔炼请求
    CardSmelting_S2C,//卡牌熔炼请求响应
    CardHecheng_C2S,	//卡牌合成
    CardHecheng_S2C,
	/// <summary>
	/// The arena entries take 270 to 277, then S2CPVPLeftTime jumps to 280.
	/// </summary>
	C2S_ArenaInfoReq = 270,//PVP场景加载请求
	S2C_ArenaInfoRes,	//PVP场景加载回应
    C2S_ArenaFightReq,  //PVP请求战斗
    S2C_ArenaFightRes,  //PVP请求战斗返回
    S2C_ArenaTargetRes,
    C2S_ArenaGetRewardReq,
    S2C_ArenaGetRewardRes,
    S2C_ArenaHornourSyn,
    S2CPVPLeftTime=280,      //PVP神秘商店更新时间
    /// <summary>
    /// The friend entries run 400 to 416. MsgTypeEnum copies several of them; for example,
    /// Friend_RefreshRecBtn_C2S is 408.
    /// </summary>
    Friend_ShowAddFri_S2C = 400,//显示好友
    Friend_RefrushDelFri_S2C,//删除好友
    Friend_RecAddFri_C2S,//推荐好友列表中添加好友
    Friend_RecAddResult_S2C,//推荐好友列表中添加好友结果
    Friend_AddShowApply_S2C,//显示好友申请
    Friend_AddDelApply_S2C,//删除好友申请
    Friend_AddAgreeFri_C2S,//同意添加好友
    Friend_AddRefuseFri_C2S,//拒绝添加好友
    Friend_RefreshRecBtn_C2S,//刷新推荐好友
    Friend_Recommend_S2C,//推荐好友列表
    Friend_DelRecFriend_S2C,//推荐好友列表中删除好友
    Friend_RefurshFriInfo_S2C,//刷新好友信息
    Friend_JuanZengJingQi_C2S,//捐赠战友
    Friend_XiNaJingQi_C2S,//吸纳战友
    Friend_ControlDel_C2S,//删除好友
    Friend_SearchId_C2S,//通过ID搜索好友
    Friend_SearchId_S2C, //通过ID搜索好友
    /// <summary>
    /// The mail entries run 500 to 513.
    /// </summary>
    Mail_OnLineReceive_S2C = 500,//收到邮件
    Mail_Send_C2S,//发送邮件
    Mail_SendResult_S2C,//发送邮件返回
    Mail_AddNewMail_S2C,//添加邮件
    Mail_DelMail_C2S,//删除邮件
    Mail_DelMail_S2C,//删除邮件成功
    Mail_ReadMail_C2S,//阅读邮件
    Mail_ReadMailResult_S2C,//阅读邮件结果
    Mail_WriteMail_C2S,//写邮件
    Mail_SendMailResult_S2C,//发送邮件
    Mail_GetMailItem_C2S,//获得邮件附件
    Mail_GetMailItemResult_C2S,//获得邮件附件返回
    Mail_SendMailFailure_C2S,//发送邮件失败
    Mail_GetMailFailure_S2C,//获得邮件附件失败
    /// <summary>
    /// The achievement entries run 600 to 604, and the FB entries below run 700 to 704.
    /// </summary>
    Achievement_Add_S2C = 600, //添加成就
    Achievement_Delete_S2C, //删除成就
    Achievement_Updata_S2C, //更新成就
    Achievement_Reward_C2S, //领取奖励
    Achievement_Result_S2C, //领取返回
    FB_Update = 700,		//更新副本状态
    FB_Load,				//请求加载副本状态
    FB_Refresh,				//刷新副本
    StarRewards_C2S,		//星级宝箱
    StarRewards_R_S2C,		//星级宝箱
    /// <summary>
    /// Boss_C2S is 800 and Boss_S2C is 801. Boss_JiangLiLiangQu_C2S is set to 803, so 802 has no
    /// member, and the run ends at Boss_DuiHuanJiangLiAll_C2S, 808.
    /// </summary>
    Boss_C2S = 800,            //世界boss信息
    Boss_S2C,
    Boss_JiangLiLiangQu_C2S = 803,    //奖励领取
    Boss_LiJiFuHuo_C2S,       //立即复活请求
    Boss_LiJiFuHuoResult_S2C,  //客户端发请求遇到钱币不足的情况下的返回
    Boss_DuiHuanJiangLi_C2S,    //兑换奖励请求
    Boss_DuiHuanJiangLiResult_S2C,  //兑换奖励返回
    Boss_DuiHuanJiangLiAll_C2S,     //兑换累计总伤害奖励请求
    /// <summary>
    /// 900 to 903, then C2S_BuyHornourGoods takes 904.
    /// </summary>
    LoadShop_C2S = 900,		/// 装备商店物品
    Shop_Update_S2C,			///< 刷新商店
    Shop_Buy_C2S,				///< 购买物品请求
    Shop_Buy_R_S2C,				///< 购买物品返回
    C2S_BuyHornourGoods,        //购买荣誉商品
	/// <summary>
	/// The chat entries take 1000 to 1003.
	/// </summary>
	Chat_Send = 1000, //发送聊天信息
	Chat_Recive, //接受聊天信息
	Chat_Begin, //聊天开始（进入主城）
	Chat_End, //聊天结束，（进入发出请求，登录发出，退出发出）

	/// <summary>
	/// The Rob entries and Exit_Avoid take 1100 to 1106.
	/// </summary>
	Rob_Send = 1100,//客户端发送请求打劫帮会
	Rob_R_Send,//客户端接受请求打劫帮会
	Rob_Begin,//服务器通知开始打劫帮会
	Rob_R_Begin,//接受打劫请求
	Rob_Result,//打劫结果通知
	Rob_Fail,//打劫失败后泉水返回
	Exit_Avoid,//退出打劫时候免战状态

    /// <summary>
    /// 1200 to 1205 come before the explicit 1208 below.
    /// </summary>
    Dream_Enter_C2S = 1200,			//请求兑奖进入界面
    Dream_Data_S2C,					//兑奖界面数据
    Dream_QiFu_C2S,                 //发请求祈福兑奖
    Dream_ReQiFu_S2C,				//服务器收到祈福兑奖请求后返回
    Dream_LingQu_C2S,                 //发请求领取兑奖
    Dream_ReLingQu_S2C,				//服务器收到领取兑奖请求后返回
    /// <summary>
    /// Set to 1208, so 1206 and 1207 are skipped.
    /// </summary>
    Dream_CanLingQu_S2C = 1208,             //服务器推送可领取兑奖

    /// <summary>
    /// The pump-card and lottery entries take 1300 to 1305.
    /// </summary>
    LoadPumpCard_C2S = 1300,     //加载扭蛋界面
    LoadPumpCard_S2C,
    PumpCard_C2S,//请求抽卡
    PumpCard_S2C,//抽卡响应
    EnterLottery_C2S,    //进入抽卡界面请求
    EnterLottery_S2c,    //进入抽卡界面响应

    /// <summary>
    /// The school entries run 1400 to 1423.
    /// </summary>
    LoadSchoolApply_C2S = 1400,  //公会申请界面请求
    AllSchoolInfo_S2C, //公会申请界面响应
    CreatSchool_C2S,  //创建帮会请求
    CreatSchool_R_S2C,//创建帮会响应
    SearchSchool_C2S,  //搜索帮会请求
    SearchSchool_R_S2C,//搜索帮会响应
    ApplyToAddSchool_C2S, //申请加入帮会请求
    ApplyToAddSchool_R_S2C, //申请加入帮会响应
    LoadSchoolMain_C2S, //帮会主界面请求
    LoadSchoolMain_R_S2C, //帮会主界面响应
    ExitSchool_C2S, //退出帮会
    LoadSchoolMgr_C2S, //帮会管理界面请求
    LoadSchoolMgr_R_S2C, //帮会管理界面响应
    KickOutSchool_C2S,  //踢出帮会
    ChangeBoss_C2S,  //转让帮主
    SetJob_C2S,  //设置职位
    LoadMembersActive_C2S,//加载成员活跃度请求
    LoadMembersActive_R_S2C,//加载成员活跃度响应
    LoadApplyMemebers_C2S,//申请入帮会成员请求
    LoadApplyMemebers_R_C2S,//申请入帮会成员响应
    AgreeApply_C2S, //同意申请入帮会
    RefuseApply_C2S,//拒绝申请入帮会
    LoadFightInfo_C2S,//帮会战请求
    LoadFightInfo_R_S2C,//帮会战响应

    /// <summary>
    /// 1500 to 1502.
    /// </summary>
    GetReward_C2S=1500,//领取星钻奖品请求
    GetReward_R_S2C,//领取星钻奖品响应
    CanGetReward,

    Check_AccountPassword_C2S = 1600,//登陆账号密码检测
    Check_AccountPassword_S2C,//检测响应

    /// <summary>
    /// 1700 to 1702.
    /// </summary>
    PaiHangBang_Require_C2S = 1700,//请求排行榜
    PaiHangBang_GetInfo_S2C,//获取排行
    PaiHangBang_Refresh_S2C,//刷新

    UseItem_Respond_S2C = 1800,//客户端发送道具就回复,若失败显示在这里

    /// <summary>
    /// Declared after the 1800 entry but set to 1710, so it falls between the 1700 block and 1800;
    /// CDK_S2C takes 1711.
    /// </summary>
    CDK_C2S = 1710,
    CDK_S2C,
};

//好友/卡牌消息的 Type, 即所在 case 的 MessageAll 编号
public enum MsgTypeEnum
{
    /// <summary>
    /// Each member casts a MessageAll member, so the values follow it: RECKMEND is 408, ASK_ADD is
    /// 402, CARD_TAKEOFF_EQUIPMENT is 229 and CARD_EAT_CARD is 232.
    /// </summary>
    MSG_LOGIC_FRIENDS_RECKMEND = (int)MessageAll.Friend_RefreshRecBtn_C2S,
    MSG_LOGIC_FRIENDS_ASK_ADD = (int)MessageAll.Friend_RecAddFri_C2S,
    MSG_LOGIC_FRIENDS_AGREE_ADD = (int)MessageAll.Friend_AddAgreeFri_C2S,
    MSG_LOGIC_FRIENDS_REFUSE_ADD = (int)MessageAll.Friend_AddRefuseFri_C2S,
    MSG_LOGIC_FRIENDS_DELETE = (int)MessageAll.Friend_ControlDel_C2S,
    MSG_LOGIC_FRIENDS_DONATE_POWER = (int)MessageAll.Friend_JuanZengJingQi_C2S,
    MSG_LOGIC_FRIENDS_COLLET_POWER = (int)MessageAll.Friend_XiNaJingQi_C2S,
    MSG_LOGIC_FRIENDS_SEARCH_FRIEND_BY_NAME = (int)MessageAll.Friend_SearchId_C2S,
    MSG_LOGIC_CARD_TAKEOFF_EQUIPMENT = (int)MessageAll.Card_UnsnatchEquip_C2S,
    MSG_LOGIC_SKILL_AWAKE = (int)MessageAll.Skill_NeedCardToLevelUp_C2S,
    MSG_LOGIC_CARD_EAT_CARD = (int)MessageAll.Skill_EatCard_C2S,
}
