/*
 * Keeps the client's in-memory player state on one Unity component: profile numbers, owned cards,
 * equipment and items, friends, mail, shop goods, robbery targets, school data and PVP lists.
 * Awake caches a child AudioSource and two sibling components, then publishes the component
 * through the static instance field. Lookup methods scan a list from the front and copy the first
 * match into a ref parameter, returning true; on a miss they return false and leave the argument
 * as passed. The stat formulas build a base attack from level, star, profession and rarity, and
 * derive life and both defences from that truncated attack. ResetValue empties most collections in
 * place but leaves scalar values alone; the classes after LocatValue are plain data holders for
 * these lists and for loaded tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Needs a child named MainMusic that carries an AudioSource, and reads LoadData and
/// ComChainingDate from its own GameObject.
/// </summary>
public class LocatValue : MonoBehaviour
{

    //玩家数据
    public string strSearchName = string.Empty;
    public List<int> m_liID = new List<int>();
    public List<int> m_liTHLeftTimes = new List<int>();
    public List<int> m_liTSLeftTimes = new List<int>();
    public DreamValue gDreamValue = new DreamValue();   //远航数值
    //阵型信息
    public ZhenXingValue zxValue = new ZhenXingValue();
    /// <summary>
    /// Six flags, all false on creation; ResetValue does not touch them, so they keep their values
    /// across a reset.
    /// </summary>
    public bool[] bZhenXingUnlock = new bool[6];
    public string sencename = string.Empty;

    //当前豆子数值
    public int nAddFundNum;
    //8 1数值
    public EightyOneDiceData xEightyOneDiceData = new EightyOneDiceData();
    public EightyOneNanData xEightyOneNanData = new EightyOneNanData();
    //最终获得的星级额外奖励
    public StarRewards xResultStarRwd = new StarRewards();
    //玩家的阵型数据
    public memberData[] Formation = new memberData[9];
    //玩家的Boss信息
    public BoosValue BossLocalValue = new BoosValue();
    // 玩家自己的门派数据
    public SchoolMainData school_data = new SchoolMainData();

    //===========================================================    
    public string PId;  //玩家ID
    public short level;	//玩家等级
    public int gold;		//铜币
    public int jewel;	//钻石
    public int fullExp;	//满经验
    public int nowExp;	//当前经验值
    public string myName;		//玩家名字

    /// <summary>
    /// GetCardBySeverID matches entries on index and GetCardValueByID matches on id; both return
    /// the first match in list order.
    /// </summary>
    public List<CardValue> myCards = new List<CardValue>();	//拥有的卡牌
    public int nowStrength;	//拥有的体力

    public int fullStrength;	//满的体力
    public int cardBagMax;      //卡背包满
    public int ItemBagMax;      //道具背包满
    public int equipBagMax;     //装备背包满
    public List<CardData> card_data = new List<CardData>();			//卡牌背包中所有卡牌数据
    public int IPlayerHunpoNum = 0;         //魂魄计数

    public int lead;			//队长的id
    public int nowlead;			//队长当前等级

    public int Power;			//战斗力
    public int gFriendMax;//玩家最大好友上限
    public int gVipLv;			//玩家vip等级

    //门派排位
    public int gJQEnrowNum; //门派排名挑战次数     
    public int gJQEnrolNum;//门派挑战次数

    //**********************免战瓜*************************
    public int gAvoidFight;	//免战次数
    public string strNotice;    //公告
    public int PlyHead = 0;   //玩家头像
    public int gCanGetGift;		//可领取奖品
    public int gAvoidTime;
    public int EndTime;			//结束时间
    public int gReceiveTime;	//领取时间

    public List<FriendsValue> myFriends = new List<FriendsValue>();	//拥有的好友
    public List<ApplyFriendsInf> myApplyFriends = new List<ApplyFriendsInf>();	//拥有的申请好友
    public List<RecommendFriendsValue> myRecommendFriends = new List<RecommendFriendsValue>();//为您推荐的好友
    public List<MailValue> myMailValue = new List<MailValue>();  //拥有的邮件
    public List<MailContentValue> myMailContent = new List<MailContentValue>(); //邮件内容

    public List<equip> myEquips = new List<equip>();//拥有的装备
    public List<item> myItems = new List<item>(); //拥有的道具
    public List<int> ItemsIDs = new List<int>();//背包中道具ID
    /// <summary>
    /// Kept alongside ItemsIDs; ResetValue clears myItems but neither of these two.
    /// </summary>
    public Dictionary<int, item> ItemsList = new Dictionary<int, item>(); //背包中道具
    public Dictionary<int, AchievementValue> myAchievement = new Dictionary<int, AchievementValue>();  //拥有的成就

    //副本数据
    public SortedList FBList = new SortedList();
    /// <summary>
    /// Assigned as the last step of Awake, so it stays null until a LocatValue has awoken, and a
    /// later Awake on another LocatValue replaces it.
    /// </summary>
    public static LocatValue instance;
    public int hornourPoint = 0;
    public int pvpTimes;
    public int pvpRank = 0;
    public int yesterdayRank = 0;
    public string hinfoFilter;
    public string bagFilter;
    //商城数据
    public List<ShopData> shop_data = new List<ShopData>();
    public Dictionary<int, int> Goods_data = new Dictionary<int, int>();
    public List<int> GoodsIDs = new List<int>();

    public bool isShaDang = false;
    public bool isChuMo = false;
    public bool isJinjieItemBuy = false;
    //掠夺数据
    public List<RobberyData> RobDataList = new List<RobberyData>();
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so a repeated long key must be replaced through
    /// the indexer or removed first.
    /// </summary>
    public Dictionary<long, RobberyData> RobList = new Dictionary<long, RobberyData>();
    public List<int> EnemyData = new List<int>();
    //一键装备卡牌记录
    public List<int> PumpCardDate = new List<int>();


    //门派数据
    public List<AllSchoolData> all_schooldata = new List<AllSchoolData>();
    //门派成员列表
    public List<SchoolMemberData> school_member = new List<SchoolMemberData>();
    //绝学数据
    public List<int> skill_list = new List<int>();
    /// <summary>
    /// Not cleared by ResetValue.
    /// </summary>
    public Dictionary<int, int[]> SkillAwakeUpList = new Dictionary<int, int[]>();
    public List<RankListData> RankListDatas = new List<RankListData>();

    public List<ZhenXingValue> ZhenXinList = new List<ZhenXingValue>();

    public List<PVPData> PVPData = new List<PVPData>();
    public List<GetGiftRecord> GetGiftRecordData = new List<GetGiftRecord>();

    public string AccessToken360;
    public string ID360;

    public bool IsRefPlayerInfoShow = false;
    public bool IsCongmingming = false;    //隐射
    public bool IsNoCongmingming = false; //反隐射
    /// <summary>
    /// Unity Color channels run from 0 to 1, so the byte values 232, 169 and 57 are divided by 255
    /// (about 0.91, 0.66 and 0.22); the three-argument constructor sets alpha to 1.
    /// </summary>
    public Color CollorSelect = new Color(232.0f / 255.0f, 169.0f / 255.0f, 57.0f / 255.0f);
    /// <summary>
    /// Same conversion: three equal channels of 219/255, about 0.86, give an opaque light grey.
    /// </summary>
    public Color CollorNorm = new Color(219.0f / 255.0f, 219.0f / 255.0f, 219.0f / 255.0f);
    /// <summary>
    /// Filled in Awake from the child named MainMusic.
    /// </summary>
    public AudioSource audio;//主场景的背景音乐

    //pvp进入类型
    public PVPInType pvpInType;
    /// <summary>
    /// Fetched from the same GameObject in Awake; GetCardLeaderBySeverID and GetLvExpByAttr read
    /// card, leadership and experience tables through it.
    /// </summary>
    private LoadData myData;//数据库脚本数据加载
    /// <summary>
    /// Also fetched in Awake from the same GameObject.
    /// </summary>
    private ComChainingDate ComData;//联网数据处理

    /// <summary>
    /// The child lookup runs first: if MainMusic is absent, FindChild yields null, GetComponent on
    /// it throws, and instance is never assigned. instance is set last, so it is published only
    /// after the component references are in place.
    /// </summary>
    void Awake()
    {
        audio = transform.FindChild("MainMusic").GetComponent<AudioSource>();
        myData = this.gameObject.GetComponent<LoadData>();
        ComData = this.gameObject.GetComponent<ComChainingDate>();
        instance = this;
    }

    /// <summary>
    /// Clears each collection in place rather than replacing it, so any code holding one of these
    /// list objects sees it emptied. Scalars such as gold, level and strength keep their values. So
    /// do the gDreamValue, school_data, BossLocalValue and Formation objects. ItemsIDs, ItemsList,
    /// skill_list, SkillAwakeUpList, FBList, GetGiftRecordData and the three m_li lists also keep
    /// their contents.
    /// </summary>
    public void ResetValue()
    {
        //大玩家信息

        //拥有的卡牌
        myCards.Clear();//拥有的卡牌
        //卡牌背包中所有卡牌数据
        card_data.Clear();//卡牌背包中所有卡牌数据

        //拥有的好友
        myFriends.Clear();
        //拥有的好友
        myApplyFriends.Clear();
        //为您推荐的好友
        myRecommendFriends.Clear();

        //拥有的邮件
        myMailValue.Clear();
        //拥有的邮件内容
        myMailContent.Clear();

        //拥有的装备
        myEquips.Clear();
        //拥有的道具
        myItems.Clear();
        //拥有的成就
        myAchievement.Clear();

        //商城数据
        shop_data.Clear();
        Goods_data.Clear();
        GoodsIDs.Clear();

        //掠夺数据
        RobDataList.Clear();
        RobList.Clear();
        EnemyData.Clear();

        //一键上阵数据
        PumpCardDate.Clear();

        //门派数据
        all_schooldata.Clear();

        school_member.Clear();

        //排行榜
        RankListDatas.Clear();
        ZhenXinList.Clear();

        // The field has the same name as its element type, so this. marks the list field
        // explicitly.
        this.PVPData.Clear();
    }


    /// <summary>
    /// Picks a coefficient row by level band and a field by _xishu. Levels 1-30 give row 0, 31-60
    /// row 1 and 61-100 row 2; zero, negative or above-100 levels keep row 0. For example, _lv 45
    /// with _xishu 2 returns m_lJobCoefData[1].m_fPdxishu. Levels above 60 need at least three rows
    /// in the list, or the indexer throws.
    /// </summary>
    public float GetProfession(int _lv, CardJobCoefData _cardJobCoefData, int _xishu)
    {
        int lv = 0;
        if (_lv > 0 && _lv <= 30)
        {
            lv = 0;
        }
        else if (_lv > 30 && _lv <= 60)
        {
            lv = 1;
        }
        else if (_lv > 60 && _lv <= 100)
        {
            lv = 2;
        }

        // A _xishu outside 0-4 falls out of the switch and returns 0f.
        switch (_xishu)
        {
            case 0:
                return _cardJobCoefData.m_lJobCoefData[lv].m_fHpxihu;
            case 1:
                return _cardJobCoefData.m_lJobCoefData[lv].m_fMdxishu;
            case 2:
                return _cardJobCoefData.m_lJobCoefData[lv].m_fPdxishu;
            case 3:
                return _cardJobCoefData.m_lJobCoefData[lv].m_fMaxxishu;
            case 4:
                return _cardJobCoefData.m_lJobCoefData[lv].m_fPaxishu;
            default:
                break;
        }

        return 0f;
    }

    /// <summary>
    /// Finds an owned card by its server index and loads its catalogue entry by id through myData.
    /// When a level is given, it reads that level's leadership row at position nStar - 1. Returns
    /// -1 when no owned card has that index and 0 when nLevel is left at -1. Example: nLevel 10 and
    /// a 3-star card return CrdLeaderShip[2] from the level-10 row.
    /// </summary>
    public int GetCardLeaderBySeverID(int nSeverID, int nLevel = -1)
    {

        // Placeholder only; on success GetCardBySeverID replaces it with the list's own object.
        CardValue _cardValue = new CardValue();
        if (!GetCardBySeverID(nSeverID, ref _cardValue))
        {
            return -1;
        }

        CardData Data = new CardData();
        // Without myData, Data stays a freshly constructed CardData with default fields.
        if (myData != null)
        {
            myData.GetCard(_cardValue.id, out Data);
        }

        CrdLeaderShipData CrdData = new CrdLeaderShipData();

        int nCrdLeader = 0;

        if (nLevel != -1)
        {
            myData.GetCrdLeaderShipData(nLevel, out CrdData);
            // The star comes from the catalogue entry, not from the owned CardValue.
            nCrdLeader = CrdData.CrdLeaderShip[Data.nStar - 1];
        }


        return nCrdLeader;
    }

    /// <summary>
    /// Compares each card's short index with nID. CardValue is a class, so on success Data refers
    /// to the same object held in myCards, and edits made through it change the owned card. On a
    /// miss, Data is left as passed in.
    /// </summary>
    public bool GetCardBySeverID(int nID, ref CardValue Data)
    {
        for (int i = 0; i < myCards.Count; ++i)
        {
            if (nID == myCards[i].index)
            {
                Data = myCards[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan keyed on id; when several owned copies share an id, the earliest in myCards wins.
    /// </summary>
    public bool GetCardValueByID(int nID, ref CardValue Data)
    {
        for (int i = 0; i < myCards.Count; ++i)
        {
            if (nID == myCards[i].id)
            {
                Data = myCards[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same first-match scan over myEquips by index; equip is a class, so Data shares the object
    /// stored in the list.
    /// </summary>
    public bool GetZhuangBeiBySeverID(int nID, ref equip Data)
    {
        for (int i = 0; i < myEquips.Count; ++i)
        {
            if (nID == myEquips[i].index)
            {
                Data = myEquips[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches on id instead of index; if several entries share an id, the first in myEquips is
    /// returned.
    /// </summary>
    public bool GetZhuangBeiByID(int nID, ref equip Data)
    {
        for (int i = 0; i < myEquips.Count; ++i)
        {
            if (nID == myEquips[i].id)
            {
                Data = myEquips[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans myItems by index; item is a class, so changes to num or locket made through Data show
    /// up in myItems.
    /// </summary>
    public bool GetDaoJuBySeverID(int nID, ref item Data)
    {
        for (int i = 0; i < myItems.Count; ++i)
        {
            if (nID == myItems[i].index)
            {
                Data = myItems[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches on id; the first entry with that id in myItems is returned.
    /// </summary>
    public bool GetDaoJuByID(int nID, ref item Data)
    {
        for (int i = 0; i < myItems.Count; ++i)
        {
            if (nID == myItems[i].id)
            {
                Data = myItems[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Exact comparison of the long pid; the first friend found is returned.
    /// </summary>
    public bool GetFriendsValueById(long id, ref FriendsValue friendsValue)
    {
        for (int i = 0; i < myFriends.Count; ++i)
        {
            if (id == myFriends[i].pid)
            {
                friendsValue = myFriends[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// String == compares ordinally and case-sensitively, so names must match exactly; a null name
    /// matches only an entry whose friendName is null.
    /// </summary>
    public bool GetFriendsValueByName(string name, ref FriendsValue friendsValue)
    {
        for (int i = 0; i < myFriends.Count; ++i)
        {
            if (name == myFriends[i].friendName)
            {
                friendsValue = myFriends[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same pid search, over the recommendation list.
    /// </summary>
    public bool GetRecommendFriendsValueById(long id, ref RecommendFriendsValue recValue)
    {
        for (int i = 0; i < myRecommendFriends.Count; ++i)
        {
            if (id == myRecommendFriends[i].pid)
            {
                recValue = myRecommendFriends[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Exact, case-sensitive name match over the recommendations.
    /// </summary>
    public bool GetRecommendFriendsValueByName(string name, ref RecommendFriendsValue recValue)
    {
        for (int i = 0; i < myRecommendFriends.Count; ++i)
        {
            if (name == myRecommendFriends[i].friendName)
            {
                recValue = myRecommendFriends[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Pid search over the pending applications.
    /// </summary>
    public bool GetApplyFriendsValueById(long id, ref ApplyFriendsInf recValue)
    {
        for (int i = 0; i < myApplyFriends.Count; ++i)
        {
            if (id == myApplyFriends[i].pid)
            {
                recValue = myApplyFriends[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Exact name match over the pending applications.
    /// </summary>
    public bool GetApplyFriendsValueByName(string name, ref ApplyFriendsInf recValue)
    {
        for (int i = 0; i < myApplyFriends.Count; ++i)
        {
            if (name == myApplyFriends[i].friendName)
            {
                recValue = myApplyFriends[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Searches shop_data by GoodsName with the same exact string comparison; Goods_data and
    /// GoodsIDs are not consulted.
    /// </summary>
    public bool GetGoodsValueByName(string name, ref ShopData recValue)
    {
        for (int i = 0; i < shop_data.Count; ++i)
        {
            if (name == shop_data[i].GoodsName)
            {
                recValue = shop_data[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the base attack that the life and defence formulas below scale. Profession 1, 2 and
    /// 3 give factors 0.7, 1 and 1.2, and rarity 1, 2 and 3 give 1, 1.2 and 1.5. Any other
    /// profession or rarity leaves its factor at 0, which makes the result 0. A star outside 1-5 or
    /// a level of 0 or below also returns 0.
    /// </summary>
    public int GetATKByAttr(int nlv, int nstar, int nPro, int nRare)
    {
        float nResult = 0f;
        float nBili = 0f;
        if (nPro == 1)
        {
            nBili = 0.7f;
        }
        else if (nPro == 2)
        {
            nBili = 1;
        }
        else if (nPro == 3)
        {
            nBili = 1.2f;
        }

        float fXiyoudu = 0f;
        if (nRare == 1)
        {
            fXiyoudu = 1;
        }
        else if (nRare == 2)
        {
            fXiyoudu = 1.2f;
        }
        else if (nRare == 3)
        {
            fXiyoudu = 1.5f;
        }

        // Levels 1-24 grow geometrically: g starts at 1.15 and the loop multiplies it nlv - 1 more
        // times, so g = 1.15^nlv. From level 25 a quadratic takes over. Star 1, profession 2,
        // rarity 1: level 2 gives 30 × 1.3225 = 39.675, level 24 about 30 × 28.63 ≈ 858, and level
        // 25 gives 25 × 25 × 2 - 280 = 970, so the curve jumps at the switch.
        switch (nstar)
        {
            case 1:
                if (nlv > 0 && nlv < 25)
                {
                    float g = 1.15f;
                    for (int i = 1; i < nlv; ++i)
                    {
                        g = g * 1.15f;
                    }
                    nResult = 30f * g * nBili * fXiyoudu;
                }
                else if (nlv >= 25)
                {
                    // nlv * nlv * 2 - 280 is evaluated in integer arithmetic before the float
                    // factors are applied; stars 2 and 4 use the float multipliers 2.5f and 3.5f
                    // instead.
                    nResult = (nlv * nlv * 2 - 280) * nBili * fXiyoudu;
                }
                break;
            case 2:
                if (nlv > 0 && nlv < 25)
                {
                    float g = 1.15f;
                    for (int i = 1; i < nlv; ++i)
                    {
                        g = g * 1.15f;
                    }
                    nResult = 35f * g * nBili * fXiyoudu;
                }
                else if (nlv >= 25)
                {
                    nResult = (nlv * nlv * 2.5f - 430) * nBili * fXiyoudu;
                }
                break;
            case 3:
                if (nlv > 0 && nlv < 25)
                {
                    float g = 1.15f;
                    for (int i = 1; i < nlv; ++i)
                    {
                        g = g * 1.15f;
                    }
                    nResult = 40f * g * nBili * fXiyoudu;
                }
                else if (nlv >= 25)
                {
                    // Stars 3, 4 and 5 share the 580 offset and differ only in the multiplier on
                    // nlv squared; star 3 at level 25 gives 1875 - 580 = 1295 before the factors.
                    nResult = (nlv * nlv * 3 - 580) * nBili * fXiyoudu;
                }
                break;
            case 4:
                if (nlv > 0 && nlv < 25)
                {
                    float g = 1.15f;
                    for (int i = 1; i < nlv; ++i)
                    {
                        g = g * 1.15f;
                    }
                    nResult = 50f * g * nBili * fXiyoudu;
                }
                else if (nlv >= 25)
                {
                    nResult = (nlv * nlv * 3.5f - 580) * nBili * fXiyoudu;
                }
                break;
            case 5:
                if (nlv > 0 && nlv < 25)
                {
                    float g = 1.15f;
                    for (int i = 1; i < nlv; ++i)
                    {
                        g = g * 1.15f;
                    }
                    nResult = 60f * g * nBili * fXiyoudu;
                }
                else if (nlv >= 25)
                {
                    nResult = (nlv * nlv * 4 - 580) * nBili * fXiyoudu;
                }
                break;
            default:
                break;
        }

        // The cast truncates toward zero, so 39.675 becomes 39.
        return (int)nResult;
    }

    //根据属性计算 Hp值
    public int GetLifeByAttr(int nlv, int nstar, int nPro, int nRare)
    {
        float nResult = 0f;
        float nBili = 0f;
        // Life uses its own profession factors of 1.3, 1 and 0.8; any other value stays 0 and
        // makes the result 0.
        if (nPro == 1)
        {
            nBili = 1.3f;
        }
        else if (nPro == 2)
        {
            nBili = 1;
        }
        else if (nPro == 3)
        {
            nBili = 0.8f;
        }

        // This factor starts at 1, unlike in GetATKByAttr, but an unknown rarity already makes the
        // attack 0, so the result is still 0.
        float fXiyoudu = 1f;
        if (nRare == 1)
        {
            fXiyoudu = 1;
        }
        else if (nRare == 2)
        {
            fXiyoudu = 1.2f;
        }
        else if (nRare == 3)
        {
            fXiyoudu = 1.5f;
        }

        // Multiplies the truncated attack by 4, then by the profession and rarity factors, so
        // rarity counts twice: once inside the attack and again here. Star 1, level 25, profession
        // 2, rarity 2: the attack is 970 × 1.2 = 1164, then 1164 × 4 × 1.2 = 5587.2, returned as
        // 5587.
        int ntemp = GetATKByAttr(nlv, nstar, nPro, nRare);
        nResult = ntemp * 4 * nBili * fXiyoudu;

        return (int)nResult;
    }

    //根据属性计算 物防值
    public int GetPDefenseByAttr(int nlv, int nstar, int nPro, int nRare)
    {
        float nResult = 0f;
        float nBili = 0f;
        // Here profession 1 gets 1.1, and professions 2 and 3 both get 1; any other value leaves
        // 0.
        if (nPro == 1)
        {
            nBili = 1.1f;
        }
        else if (nPro == 2)
        {
            nBili = 1f;
        }
        else if (nPro == 3)
        {
            nBili = 1f;
        }

        float fXiyoudu = 1f;
        if (nRare == 1)
        {
            fXiyoudu = 1;
        }
        else if (nRare == 2)
        {
            fXiyoudu = 1.2f;
        }
        else if (nRare == 3)
        {
            fXiyoudu = 1.5f;
        }

        // Physical defence is a fifth of the truncated attack, scaled by profession and again by
        // rarity; star 1, level 25, profession 2, rarity 1 gives 970 × 0.2 = 194.
        int ntemp = GetATKByAttr(nlv, nstar, nPro, nRare);
        nResult = ntemp * 0.2f * nBili * fXiyoudu;

        return (int)nResult;
    }

    //根据属性计算 魔防值
    public int GetMDefenseByAttr(int nlv, int nstar, int nPro, int nRare)
    {
        float nResult = 0f;
        float nBili = 0f;
        if (nPro == 1)
        {
            nBili = 1.1f;
        }
        else if (nPro == 2)
        {
            nBili = 1f;
        }
        else if (nPro == 3)
        {
            nBili = 1.0f;
        }

        float fXiyoudu = 1f;
        if (nRare == 1)
        {
            fXiyoudu = 1;
        }
        else if (nRare == 2)
        {
            fXiyoudu = 1.2f;
        }
        else if (nRare == 3)
        {
            fXiyoudu = 1.5f;
        }

        // The factors match GetPDefenseByAttr, so both defences come out equal for the same
        // arguments.
        int ntemp = GetATKByAttr(nlv, nstar, nPro, nRare);
        nResult = ntemp * 0.2f * nBili * fXiyoudu;

        return (int)nResult;
    }

    //根据等级和稀有度获取当前经验
    public int GetLvExpByAttr(int nlv, int nXiYouDu)
    {
        // Reads the experience row for level nlv through myData and takes column nXiYouDu - 1, so
        // rarity 1 reads slot 0 of the five-slot m_nArrExp. When GetCardExp returns false, the
        // result is 0.
        CardExpData CardExp = new CardExpData();
        int nCurrExp = 0;
        if (myData.GetCardExp(nlv, out CardExp))
        {
            nCurrExp = CardExp.m_nArrExp[nXiYouDu - 1];
        }
        return nCurrExp;
    }

}


//登陆
public class SystemSetInfo
{
    //这个类是用于记录系统设置的信息
    public static string account;
    /// <summary>
    /// Static fields, so a single account and password pair is shared by the whole process and
    /// survives scene loads.
    /// </summary>
    public static string password;
}

//存储Boss战信息
public class BoosValue
{
    public int WorldBossID;     //Boss的ID
    public bool IsStart;         //Boss战斗状态
    public bool IsEnd;           //Boss战斗是否完美结束
    public int CurHP;        //当前血量
    public int MaxHP;        //Boss最大血量
    public int LeftTime;     //战斗剩余时间
    public int ReviveTime;   //复活时间
    public int GongJi;       //玩家伤害
    public int Rank;         //玩家排名
    /// <summary>
    /// WorldBossID starts at -1 and the counters at 0; IsEnd is not assigned and keeps the bool
    /// default of false.
    /// </summary>
    public BoosValue()
    {
        WorldBossID = -1;
        IsStart = false;
        CurHP = 0;
        MaxHP = 0;
        LeftTime = 0;
        ReviveTime = 0;
        GongJi = 0;
        Rank = 0;
    }
}

//卡牌
public class CardValue
{
    /// <summary>
    /// GetCardBySeverID and GetCardLeaderBySeverID match on this field.
    /// </summary>
    public short index; //卡牌在服务器的ID(从0开始)
    /// <summary>
    /// GetCardValueByID matches on this field, and GetCardLeaderBySeverID passes it to
    /// myData.GetCard to fetch the catalogue entry.
    /// </summary>
    public short id; //卡牌的ID(唯一)
    public short level; //当前等级
    public int locket; //是否上锁(0没上锁，1上锁)

    public int experience; //经验值
    public int life; //生命
    public int battleValue; //战力

    public int Crit; //暴击
    public int Leader;//队长
    public int Dodge; //闪避

    public int CritDamage; //暴击伤害
    public int Hit; //命中率

    public int PhysicsAttack; //物理攻击
    public int MagicAttack; //魔法攻击

    public int PhysicsDefend; //物理防御
    public int MagicDefend; //魔法防御

    /// <summary>
    /// These arrays stay null until assigned; nothing in this class allocates them.
    /// </summary>
    public int[] equips;//卡牌装备
    public int[] Skill;//技能编号
    //八一
    public int[] ActiveSkill;//主动技能编号
    public int[] ActiveSkillNeedCard;//8 - 1 所需要的卡牌ID
    public int[] ActiveSKillLv;//主动技能等级
}

//好友
public class FriendsValue
{
    public long pid; //PID
    public string friendName;  //好友名字
    public int friendlv;  //好友等级
    public int mainCardID;  //主卡牌ID
    public int mainCardLv; //主卡牌level
    public int cardBattleValue; //卡牌战斗值
    public bool isOnLine;  //好友是否在线
    public short VipLv;  //玩家等级
    public short JingQiFriend;  //享受的门派数
    public short JingQiSelf;    //赐予的门派数
}

//八一
public class StarRewards
{
    public long FBID;               //关卡的ID
    public int Result;             //是否是完美通过关卡 1 是 0.不是 ， -1； 不返回此值
    public List<int> ListStarRwd = new List<int>();  //额外奖励的列表，1 完成 ，-1 未完成
}

//好友申请
public class ApplyFriendsInf
{
    public long pid;
    public int isOnline;
    public string friendName;
    public int friendlv;
    public int mainCardID;
    public int mainCardLv;
    public int cardBattleValue;
    public short VipLv;
}

//推荐好友
public class RecommendFriendsValue
{
    public long pid;
    public string friendName;
    public int friendlv;
    public int mainCardID;
    public int mainCardLv;
    public int cardBattleValue;
    public short VipLv;
}

//收件箱列表
public class MailValue
{
    public string id; //邮件ID
    public bool bRead; //是否已读
    public string senderName;//发件人
    public string title;//标题
    public int sign;//标记
}

//邮件内容
public class MailContentValue
{
    public string id; //邮件ID
    public long senderPID;//发件人
    public string mailContent;//内容

    public List<MailItem> mailItem = new List<MailItem>();//记录邮件附件
    public int sign;//标记
}

public class MailItem
{
    public int type;
    public int id;
    public int num;
}

public class GetMialItem
{
    public int type;
    public int id;
}

public class MailItemResult
{
    public int type;
    public int result;
}

//装备
public class equip : System.Object
{
    public int index = 0;  //装备编号id
    public int id = 0;  //装备标志id
    public int locket = 0;//是否上锁(0 为解锁 1 为上锁)
}

//道具

public class item : System.Object
{
    public int index = 0;  //道具编号id
    public int id = 0;  //道具标志id
    public int locket = 0;//是否上锁(0 为解锁 1 为上锁)
    public int num = 0;//道具数量(当物品为可堆叠物品时候)
    public int order;//排列顺序
}

//成就
public class AchievementValue : System.Object
{
    public short nType; //任务类型（成就= 0或每日=1）
    public int id;     //id 
    public bool finished;//是否已经完成
    public short currentvalue;	
	public int nRewardYet;  //完成任务了没
	public int nCheckOrNo;	//是否领取
}

//远航
public class DreamValue : System.Object
{
    public int nDreamPoint;  //远航点数
    public int nColdTime;   //倒计时
    public short nQDTimes;  //远航次数
    public short nResult;     //抽奖结果
}

//道具数据
public class ItemData : System.Object
{
    public int nID;                             //道具编号id			
    public string strName;                   //道具名称		
    public string strIntro;                  //道具简介	
    public short nType;                         //道具类型(0消耗品 1材料)	
    public int nCost;                           //道具售价			
    public bool bSell;                          //是否出售			
    public int nNum;                            //可叠加数量					
    public string strTuJi;                      //图鉴表现	
    public string strIcon;                      //图标表现	
    public int lv;                              //等级限制	
    public bool bUse;           //是否可使用		
}

//升星各种几率成功列表
public class ShengXingData : System.Object
{
    public short nType;  //初始卡牌稀有度（1 绿，2 放，3 橙）
    public int nLevel;  //卡牌等级  (1 1 - 15、2 16 - 35   、3  36 - 55、4 56 - 70 、5 71以上)
    public int[] GaiLv = new int[4]; //这张卡升星时候产生原材料的几率 1 2 3 4
    public int yuanbao;  //升星消耗元宝数
}

//卡牌数据
public class LianHuaData : System.Object
{
    public int nLevel;  //卡牌稀有度  
    public int nRate;  //合成增加该稀有度卡牌数量
}

//卡牌数据
public class CardData: System.Object
{
    public int nID;                    //卡牌编号id
    public string strName;          //卡牌名称
    /// <summary>
    /// GetCardLeaderBySeverID indexes the five-slot leadership row with nStar - 1, so stars 1-5
    /// fit.
    /// </summary>
    public short nStar;               //卡牌星级
    public short ntarget;             //对象奖励
    public short nLvMax;              //卡牌最大等级
    public int nExp;                //经验值
    public int  nLife;                //生命
    public int nPrice;               //售价1                       
    public int  nPhyAtk;              //物理攻击
    public int  nMagAtk;              //魔法攻击
    public int  nDef;                //物理防御
    public int nMdef;               //魔法防御
    public int  nCrit;                //暴击
    public int  nCritDmg;             //暴击伤害
    public int nDodge;               //闪避
    public float  fHit;                 //命中
    public short nPro;                //系统组：卡牌属性（物、魔；速、智；体、力）
    public int  nLeader;              //队长奖励
    public string strImg;           //图片表现
    public string strImgTuJi;       //图鉴表现
    public string strIcon;          //图标表现
    public string strIconTuJi;      //图鉴图标表现
    public int nNormalSkill;        //普通攻击技能编号
    public int nXiYouDu;            //稀有度
    public int nSpeed;                //攻击速度
    public int m_nAtkType;            //攻击类型
    public string m_strDescribe;    //描述
    public string player_touxiang;  //玩家头像
    public string player_gender;    //玩家性别

    public int[] TalentSkill = new int[3];//天赋技能
    public float[] LianjiRate = new float[3];//连击率

    public short nType;     //类型
    public string strSource;   //获得途径
    public List<int> SkillList = new List<int>();//卡牌技能
    public List<int> nWakeUpIDs = new List<int>();//绝学附属卡牌的绝学ID列表,为了本地读取方便

    public string nCardName;    //卡牌相对路径名称

    public int nPosition = -1; //对比部分用，卡牌位置信息
    //新卡牌系统
    public int nLevUpStarNeedLev;
    public int nLevUpStarNeedMoney;
    public int nLZpoint;  //历战点
    public int nDHpoint;  //兑换点
    public int nLZmoney; //历战币
    public int nDHmoney; //兑换币
    public int nMaxPZ;   //最高品阶
}

//卡牌属性数据
public class CardAbilityData : System.Object
{
    public short m_sLv;
    public List<CardAbilityStarData> m_lStarData = new List<CardAbilityStarData>();
}

public class CardAbilityStarData : System.Object
{
    public int m_nHp;
    public int m_nAtk;
    public int m_nDef;
}


//卡牌战力
public class CrdLeaderShipData : System.Object
{
    public short nLv;
    /// <summary>
    /// Five slots, read at nStar - 1 by GetCardLeaderBySeverID.
    /// </summary>
    public short[] CrdLeaderShip = new short[5];
}

//卡牌系数数据
public class CardJobCoefData : System.Object
{
    public int m_nProfession;
    /// <summary>
    /// GetProfession reads rows 0, 1 and 2 of this list according to the level band.
    /// </summary>
    public List<JobCoefData> m_lJobCoefData = new List<JobCoefData>();
}

public class JobCoefData
{
    public float m_fStep;
    public float m_fLvmin;
    public float m_flvMax;
    /// <summary>
    /// GetProfession reads this field for _xishu 0, m_fMdxishu for 1, m_fPdxishu for 2, m_fMaxxishu
    /// for 3 and m_fPaxishu for 4.
    /// </summary>
    public float m_fHpxihu;
    public float m_fPaxishu;
    public float m_fMaxxishu;
    public float m_fPdxishu;
    public float m_fMdxishu;
}

//品阶骨头头像数据
public class HeadData : System.Object
{
    public int h_id;
    public string h_image;
}



//卡牌稀有度系数数据
public class CardRareCoefData : System.Object
{
    public float[] m_fArrRareCoef = new float[5];	
}


//卡牌经验数据
public class CardExpData : System.Object
{
    public int m_nLv;
    /// <summary>
    /// Five slots, read at rarity - 1 by GetLvExpByAttr.
    /// </summary>
    public int[] m_nArrExp = new int[5];		//根据稀有度找经验
}


//装备数据
public class EquipData : System.Object
{
    public int nID;                    //装备编号id
    public string strName;          //装备名称    
	public short nQuality;            //装备品质    
	public short nType;               //装备类型标识🗡 🛡    
	public int nArmsNeed;           //兵种需求    
	public int nLvNeed;             //等级需求    
	public int nPrice;              //售价    
	public int nHP;                 //生命    
	public int nPhyAtk;             //物理攻击    
	public int nMagAtk;             //魔法攻击    
	public int nSkillID;            //技能ID    
	public int nPhyDef;             //物防    
	public int nMagDef;             //魔防    
	public float fExact;               //命中    
	public int nCritical;           //暴击    
	public string strImg;            //图片表现    
    public string describe;
	public int m_natktype;
	public int speed;
	public int nCriticalAtk;
	public int hitpercent;
	public int dodge;

    public float nPapercent;
    public float nMapercent;
    public float nPdpercent;
    public float nMdpercent;

    public float nhitpercent;
    public float ndodgepercent;

    public float natktype;
    public float nequiplevel;
  
}


//成就数据
public class AchievementData : System.Object
{
    public int nID;                         //成就编号id
    public string strName;                   //成就名称
    public string strDemand;                 //成就要求
    public string strProgress;//进度
    public string describe = string.Empty;//任务描述


    public bool bRepeat;     //成就是否重复
    public short nType;                      //成就类型
    public int nProgressNum;                //进度条
    
    public int nRewardType;                  //奖励类型
    public int nRewardNum;				//奖励数量
    public int nRewardGoodId;             //奖励物品

    public int nPrepose;                     //前置成就
    public int nPostposition;                //后置成就

    public string strTaskName;               //任务名称
    public string strIcon;                   //图标表现
    public string m_strAtlas;                //图集名称
	public short nClickOrNO;				 //任务为点击类型与否
	public short nCheck;					 //任务是否点击
}
//清剿数据
public class ChuMoData : System.Object
{
    public int nID;                      //清剿编号ID
    public int nLv;						//清剿等级
    public string strName;               //清剿名称
    public int StartTimeHour1;          //清剿开始时间小时
    public int StartTimeMinute1;        //清剿开始时间分钟
    public int ContinuedTime1;          //清剿持续事件
    public int ReviveTime;             //复活时间
    public int ReviveGold;           //复活消耗
    public int Isopen;              //是否开启
    public int StartTimeHour2;         //清剿开始时间小时
    public int StartTimeMinute2;       //清剿开始时间分钟
    public int ContinuedTime2;         //清剿持续时间
    public int[] ifused = new int[7];   //清剿日期
    public int[] Guai = new int[9];   //清剿怪物id
    public List<ChuMoRewardData> Reward = new List<ChuMoRewardData>();//清剿奖励
}
public class ChuMoDuiHuanData : System.Object
{
    public int nId;                 //兑换物品编号
    public int nTargetId;           //兑换物品ID
    public int nType;
    public int DemandItemId;       //需要物品ID
    public int Quantity;           //需要物品数量
}

//闯关数据
public class RestrictData : System.Object
{
    public int nLV;//限制的等级

    public List<int> ItemID = new List<int>();//进入要求物品ID：myItemsID
    public List<int> GKID = new List<int>();//进入要求族谱ID
}

public class RewardData : System.Object
{
    public int nExp;//经验掉落
    public int nMoney;//铜钱掉落

    public List<int> ItemList = new List<int>();//道具ID
    public List<int> CardList = new List<int>();//卡片ID
    public List<int> EquipList = new List<int>();//装备ID
}

//关卡数据
public class GuanKa : System.Object
{
    /// <summary>
    /// Worked example of the stated formula: nFBID 12 with index 3 gives 12 × 100 + 3 = 1203.
    /// </summary>
    public int nGKID;//关卡的ID nGKID = (nFBID * 100) + Index（Index = 1，001， ...）
    public string strName;//关卡的名字
    public int nJingqi;//精气
    public int nType;//关卡类型
    public int GuanQiaType;//关卡类型
    public int ZhenXingID;//阵型ID
    public string strIntro;//关卡描述
    public int m_nLeftTimes;//剩余次数
    public int m_nSDLeftTimes;//扫荡剩余次数
    public int jieduan;//体力
    public string strGateIco;
    //八一
    public int ResetGold;//重置次数的花费
    public int nNeedItem;//清剿是 需要钥匙的 ID
    public int nNeedNum;//清剿是 需要钥匙的 数目
    /// <summary>
    /// These non-generic ArrayLists hold object, so each element read back needs a cast; the
    /// speech, speaker and icon entries are kept in three separate lists.
    /// </summary>
    public ArrayList strSpeak = new System.Collections.ArrayList();//对话
    public ArrayList strCharacter = new System.Collections.ArrayList();//对话名称
    public ArrayList strHeadIco = new System.Collections.ArrayList();//头像图标名称

    public RestrictData Restrict = new RestrictData();//进入要求
    public RewardData Reward = new RewardData();//通关奖励

    /// <summary>
    /// Nine monster slots and three drop slots, zero-filled on creation.
    /// </summary>
    public int[] Moster = new int[9];//怪物配置
    public int[] DropId = new int[3];//掉落配置
}

//副本数据
public class FBData : System.Object
{
    public int nFBID;
    public int nType;
    public string strName;
    public string strIcon1Name;
    public string strIcon2Name;
    public string strUndetermined2;
    public List<int> ResFBID = new List<int>();//开启副本的前置条件
    /// <summary>
    /// Untyped ArrayList; its elements come back as object.
    /// </summary>
    public System.Collections.ArrayList GKList = new System.Collections.ArrayList();//关卡列表
}

//好友数据
public class FriendsData : System.Object
{
    public int pid;
    public string friendName;
    public int friendlv;
    public int mainCardID;
    public int mainCardLv;
    public int cardBattleValue;
    public bool isOnLine;
}

public class ApplyFriendData
{
    public int pid;
    public int isOnline;
    public string friendName;
    public int friendlv;
    public int mainCardID;
    public int mainCardLv;
    public int cardBattleValue;

}

//怪物数据
public class MonsterData : System.Object
{
    public int nID;   //'怪物编号id'
    public string strName;     //'怪物名称
    public int nLife;    //'生命'
    public int nPhysicsattack;    //'物理攻击'
    public int nMagicattack;  //'魔法攻击'
    public int nDef;  //'物防'
    public int nMdef;     //'魔防'
    public int nHitrate;     //'命中率'   
    public string strImg;   //'图片表现'
    public string strTuji;  //'图鉴表现'
    public int nType;                 //'怪物类型'
    public int nPro;                   //系统组：卡牌属性（物、魔；速、智；体、力）
    public string nCardName;    //卡牌相对路径名称

    public int[] SkillList = new int[5];//怪物技能
    public int nMType = 0;
}

/*技能*/
//技能数据
public class SkillData : System.Object
{
    public int nID;   //技能编号
    public string StrName;  //技能名称
    public string strDsc;   //技能描述
    public int nActType;  //技能性质
    public int nType;  //技能类型
    public int nStar; //技能星级
    public int nTarget; //作用目标
    public float  fLianJi;  //技能连击
    public int nStatusID1;  //随机附属Buff1
    public int nStatusID2;  //随机附属Buff1
    public float fRate1; //随机Buff1概率
    public float fRate2; //随机Buff1概率
    public int nLV; //玩家设置的技能等级
    public int nMaximumgrade;  //最高等级
    public int nSkillBag1;  //技能包1
    public int nSkillBag2;  //技能包2
    public int nAttackCount;  //技能攻击次数
    public int nSelectRank; //选色概率
    public float fDrains; //汲取倍率
    public int nDrains; //汲取次数
    public bool bRLive;  //是否复活 1 启动 0 不启动
    public float fAttackPercentage; 
    public int nWakeUpID;          //绝学ID

    public string m_strAtlas;
    //Data
    public string strRls;   //技能作用结果表现
    public string strTrc;   //技能飞行轨迹表现
    public string strHit;   //技能最终击打动作表现
    public string strImgBig;  //技能动作图片
    public bool bClose;  //近战远程用
    public bool bFenShen;  //分身用
}

//状态数据
public class StatusData: System.Object
{
    public int nID;  //状态编号
    public string strName;  //状态名称
    public int nstatustypeID;  //状态类型
    public int nLV;  //状态等级
    public int nMaxLV;  //状态最大等级
    public string strHit; //状态开始时动作表现
    public int nContinueRound; //持续回合
    public int nTarget; //目标
    public int[] nArrtibute = new int[4];//属性
    public int[]  nType = new int[4];//技能类型
    public float[] fValue = new float[4];  //属性值
}


public class DreamData : System.Object
{
    public int index;
    public string taskName;
    public int taskTimes;
    public int dreamPoint;
    public int costJiNeng;
    public int costYuanBao;
    public int costKaPai;
    public int costQianBi;
    public int costJingQi;
    public int costJingYan;
}

//商城数据
public class ShopData : System.Object
{
    public int GoodsID;
    public string GoodsName;
    public int BuyType;
    public int[] Ingot;
    public int Money;
    public string Icon;
    public int Type;
    public int Value;
    public string Des;
    public string m_strAtlas;
}

public class VipData : System.Object
{
    public int Vip0_YuanBao;
    public int Vip1_YuanBao;
    public int Vip2_YuanBao;
    public int Vip3_YuanBao;
    public int Vip4_YuanBao;
    public int Vip5_YuanBao;
    public int Vip6_YuanBao;
    public int Vip7_YuanBao;
}

public class VipOContent:System.Object
{
    public string QiangDuo;
    public string JingQi;
    public string CiShu1;
    public string CiShu2; 
}

public class Vip1Content : System.Object
{
    public string QiangDuo;
    public string JingQi;
    public string CiShu1;
    public string CiShu2;
}

public class Vip2Content : System.Object
{
    public string QiangDuo;
    public string JingQi;
    public string CiShu1;
    public string CiShu2;
}

public class Vip3Content : System.Object
{
    public string QiangDuo;
    public string JingQi;
    public string CiShu1;
    public string CiShu2;
}

public class Vip4Content : System.Object
{
    public string QiangDuo;
    public string JingQi;
    public string CiShu1;
    public string CiShu2;
}

public class Vip5Content : System.Object
{
    public string QiangDuo;
    public string JingQi;
    public string CiShu1;
    public string CiShu2;
}

public class Vip6Content : System.Object
{
    public string QiangDuo;
    public string JingQi;
    public string CiShu1;
    public string CiShu2;
}

public class Vip7Content : System.Object
{
    public string QiangDuo;
    public string JingQi;
    public string CiShu1;
    public string CiShu2;
}

// 掠夺数据
public class RobberyData : System.Object
{
    public long PID;           //玩家PID
    public string Name;          //对方姓名
    public int Level;           //等级
    public int Value;			//对方的战斗值
    public int CardID;			//对方的主卡牌ID
    public int Times;			//玩家可掠夺次数
    public int Num;             //掠夺可胜利次数
    public int TotleTime;       //CD时间
}
public class EnemyTeamData : System.Object
{
    public int[] EnemyCardID;
}

//被掠夺数据
public class RobberyRewardData : System.Object
{
    public int Exp;			//获得的经验
    public int Money;			//获得的银币
    public int[] Equips;		//装备
}

public class RobberySaveData : System.Object
{
    public bool State;
    public int nID;		//状态编号
}
//门派数据
public class AllCardData : System.Object
{
    public int nId;
    public string strName;
    public int nType;
}

//拥有门派的数据
public class SchoolMainData : System.Object
{
    public string name;// School name
    public int level;
    public int exp;
    public string boss;//scholl boss name
    public int job_id;
    public int cur_num;
    public int max_num;
    public int fight_num;
    public int contribute;

}

//所有门派数据
public class AllSchoolData : System.Object
{
    public int Result;
    public int ID;                          //Your School ID if you dont have school ,set it -1
    public string Name;                     //School Name
    public string Boss;                     //Shool BossName
    public int Cur_Num;                    //Current Number Of School Member
    public int Max_Num;                    //Max Number school can have
    public int Fight_Power;                //Schoole Fight power
    public int Level;                       //School Level
}

//门派成员数据
public class SchoolMemberData : System.Object
{
    public long ID;
    public string Name;
    public int Level;
    public int FightPower;
    public int Job;
    public int Contribute;
}


/// <summary>
/// A value type, so assigning or passing it copies both fields.
/// </summary>
public struct MsgBoxInfoData
{
    public int ID;
    public string Content;

    /// <summary>
    /// A struct constructor must assign every field before it returns, and this one sets both.
    /// </summary>
    public MsgBoxInfoData(int _ID , string _Content)
    {
        this.ID = _ID;
        this.Content = _Content;
    }
}
