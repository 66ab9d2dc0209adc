/*
 * Keeps shared client state on one MonoBehaviour reached through the static mIns. Pairs of setters
 * and getters store ids, results and update flags that callers raise and later read, next to fight
 * data, formations, nearby players and chat queues. Awake resets these values to -1 or false,
 * clears the fight formation and registers the first atlases by name. Start then picks up sibling
 * components, maps effect ids to scene effect objects and launches a one-second countdown of card
 * cooldowns. Each frame, Update handles the Escape key, bag-full tips, the avoid-fight timer, a
 * pending return to login and recovery after a reconnect, while chat state is guarded by locks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CommonData : MonoBehaviour {

    GameObject GameMain;
    /// <summary>
    /// Awake reads only slots 0 to 4 and registers each non-null one in AtlasList under a fixed
    /// name; the other slots are not read in this class.
    /// </summary>
    public UIAtlas[] atlasArray = new UIAtlas[50];
    Dictionary<string, UIAtlas> AtlasList = new Dictionary<string, UIAtlas>();
    ComChainingDate comDate;
    public int FBTitle;
    public GameObject msgBox;
    public MessageBoxCtr msgBoxCtr;
    public Texture2D[] connecting;
    int nowFram;
    public bool DrawTexture = false;
    public string HuoDongString;
    int nActFbId;
    int nActGkId;
    public bool IsShaodao = false;

    int CurFBID;
    int CurGKID;
    bool bNeedUpdateGK;
    bool bUpdateRobMsg;    //抢多战报表
    bool bCanQiangduo;//可以抢夺状态
    bool bQDJS; //抢夺结算状态
    bool bUpdateGoods;
    bool bPumpCards;
    bool m_bIsGetlotteryTimes;//是否接受到抽卡次数
    int PumpCardID;
    /// <summary>
    /// Start scans this array from slot 0 and stops at the first null, so effects must be packed
    /// without gaps; each one found is registered three times, under keys counting up from 60000,
    /// 61000 and 62000.
    /// </summary>
    public GameObject[] FBEffect = new GameObject[50];
    /// <summary>
    /// Scanned the same way and registered under keys counting up from 65000, 66000 and 67000, with
    /// its first five slots registered again from 70010.
    /// </summary>
    public GameObject[] WzFBEffect = new GameObject[50];
    /// <summary>
    /// Maps an effect id to its scene effect object; for example FBEffect[2] is stored under 60002,
    /// 61002 and 62002. Read through GetFBEffect.
    /// </summary>
    Dictionary<int, GameObject> SeceneList = new Dictionary<int, GameObject>();
    bool UpdatePumpCardID;
    int nRank;//当前主角的名次
    int nResult;//抢夺战果
    int nHas;//当前主角金币
    public bool IsUpdataHas = false;//是否更新金币

    /// <summary>
    /// -1 marks that no rob data is held; Awake resets this and the other rob results to -1.
    /// </summary>
    long Rob_id = -1;
    long RobResult = -1;//抢夺记录经验和铜钱
    int Rob_Exp;
    int Rob_Money;
    int LeftTime;

    int[] Equips;//抢夺到的装备

    bool bUpdateSchoolMain;
    bool bUpdateSchoolApply;
    bool bUpdateSchoolMgr;
    bool bUpdateSchoolShop;
    bool bUpdateSchoolDekaron;
    int GiftBagID = -1;
    bool bSearchfalse;
    bool bIsCanGetGift;
    int RobFailReason = -1;
    bool bAvoidFight = false;
    bool bUpdateTime;
    bool bUpdateJueXing;
    bool bUpdateSkillInfo;
    GameObject SeceneEffect;

    public bool StartConnectServer;
    public int CharactorId;
    public bool allowReLogin;

    int nFightType;
    public float FightSpeed = 1;
    public FightData fightdata = new FightData();
    List<DropData> fightDrop = new List<DropData>();

    int nLeader = -1;
    long nFriendID = -1;
    int nFriendIndex = -1;
    /// <summary>
    /// Nine formation slots; ClearFormation fills them with -1, which is also the value
    /// GetFormationbyIndex returns when it rejects a request.
    /// </summary>
    int[] FightFormation = new int[9];
    /// <summary>
    /// Starts as nine zeros; ClearMyFormation sets only slots 0 to 5 to -1, so slots 6 to 8 keep
    /// whatever was last written.
    /// </summary>
    int[] MyFormation = new int[9];
    public bool ShowBox = true;
    public bool IsForThrStr = false;
    public int NumThrTimes = 0;
    public int NoticeType = -1;
    
    int isCDK = -100;
    public Dictionary<int, int> AllCardIDList = new Dictionary<int, int>();

    string strNotice;
    bool bUpdateNotice;
    bool bUpdateChat;
    /// <summary>
    /// ChatList and Per_ChatList receive the same ChatInfo objects in AddNewChat; ClearChatList
    /// empties only ChatList.
    /// </summary>
    Queue ChatList = new Queue();
    Queue Per_ChatList = new Queue();

    /// <summary>
    /// One "name: text" line per received chat, appended in AddNewChat; ClearChatList does not
    /// empty it.
    /// </summary>
    public List<string> ChatStrList = new List<string>();

    List<RecommendFriendsValue> playerList = new List<RecommendFriendsValue>();
    bool bRecivePlayer;
    bool isneedReLogin = false;
    bool huodongBack = false;
    public string LastBattleZhenxing = string.Empty;
    public bool IsLoginSuccess = false;
    public int disconnectCount = 0;
    public int lastDicCount = 0;
    public bool MsgBoxVisible = false;
    string currentGuankaImgName = null;
    public string GetcurrentGuankaImgName()
    { 
        return currentGuankaImgName;
    }
    public void SetcurrentGuankaImgName(string gkname)
    {
    currentGuankaImgName = gkname;
    }
    /// <summary>
    /// Holds -100 until something assigns it.
    /// </summary>
    public int IsCDK
    {
        get { return isCDK; }
        set { isCDK = value; }
    }
    /// <summary>
    /// Instance pointer assigned at the end of Awake; it stays null until that Awake has run.
    /// </summary>
    public static CommonData mIns;

    bool notgettime = false;
    public bool IsLianHunSucceed = false;
    public bool IsHechengSucceed = false;
    public bool IsNotGetTime()
    {
        return notgettime;
    }
    public void ShowNotGetTime(bool IsNotGetTime)
    {
        notgettime = IsNotGetTime;
    }
    bool isConnectZhuye = false;
    public void SetConnectToZhuYe(bool ConnectZhuye)
    {
        this.isConnectZhuye = ConnectZhuye;
    }
    public bool IsConnectZhuye()
    {
        return this.isConnectZhuye;
    }
    public void SetUpdateSkillInfo(bool state)
    {
        bUpdateSkillInfo = state;
    }

    public bool GetUpdateSkillInfo()
    {
        return bUpdateSkillInfo;
    }


    public void SetUpdateJueXing(bool state)
    {
        bUpdateJueXing = state;
    }

    public bool GetUpdateJueXing()
    {
        return bUpdateJueXing;
    }
    int _sumSatr;
    /// <summary>
    /// 四星连抽CD
    /// </summary>
    public int CardCDThree
    {
        get { return nCardCDThree; }
        set { nCardCDThree = value; }
    }
    /// <summary>
    /// Lowered by one each second by wiatCardCD together with nCardCDFour and nCardCDNor; the
    /// decrement is not clamped, so the value keeps falling below zero.
    /// </summary>
    public int nCardCDThree;

    public int CardCDFour
    {
        get { return nCardCDFour; }
        set { nCardCDFour = value; }
    }
    public int nCardCDFour;
    /// <summary>
    /// 3或者五星连抽CD
    /// </summary>
    public int CardCDNor
    {
        get { return nCardCDNor; }
        set { nCardCDNor = value; }
    }
    public int nCardCDNor;

    int nCardTimeFour;
    public int CardTimeFour
    {
        get { return nCardTimeFour; }
        set { nCardTimeFour = value; }
    }

    int nCardTimeNor;
    public int CardTimeNor
    {
        get { return nCardTimeNor; }
        set { nCardTimeNor = value; }
    }

    int nCardTimeThree;
    public int CardTimeThree
    {
        get { return nCardTimeThree; }
        set { nCardTimeThree = value; }
    }
    public int Rank
    {
        get { return nRank; }
        set { nRank = value; }
    }

    public int SumSatr
    {
        get { return _sumSatr; }
        set { _sumSatr = value; }
    }

    public int Relust
    {
        get { return nResult; }
        set { nResult = value; }
    }

    public int Has
    {
        get { return nHas; }
        set { nHas = value; }
    }

    public int LotteryTimes
    {
        get { return m_nLotteryTimes; }
        set { m_nLotteryTimes = value; }
    }
    /// <summary>
    /// 是否接受到抽卡次数
    /// </summary>
    public bool IsGetLotteryTimes
    {
        get { return m_bIsGetlotteryTimes; }
        set { m_bIsGetlotteryTimes = value; }
    }
    bool _isRfCD;
    public bool isRfCD
    {
        get { return _isRfCD; }
        set { _isRfCD = value; }
    }
    int nPVPTime = 0;
    public int PVPTime
    {
        get { return nPVPTime; }
        set { nPVPTime = value; }
    }
    int nLianHunTime = 0;
    public int LianHunTime
    {
        get { return nLianHunTime; }
        set { nLianHunTime = value; }
    }
    int m_nLotteryTimes;//抽卡次数
    float fps = 10f;//测试的FPS值
    #region 仙盟公告
    public void SetUpdateTime(bool state)
    {
        bUpdateTime = state;
    }
    public bool GetUpdateTime()
    {
        return bUpdateTime;
    }
    public void SetTime(int index)
    {
        LeftTime = index;
    }
    public int GetTime()
    {
        return LeftTime;
    }
    #endregion
    #region 是否有奖励领取
    public void SetCanGetGift(bool state)
    {
        bIsCanGetGift = state;
    }

    public bool GetCanGetGift()
    {
        return bIsCanGetGift;
    }

    #endregion
    #region 场景特效
    public void SetCurSeceneEffect(GameObject objeffect)
    {
        SeceneEffect = objeffect;
    }

    public GameObject GetCurSeceneEFfect()
    {
        return SeceneEffect;
    }
    #endregion
    #region 队长
    public void SetTeamLeader(int nIndex)
    {
        nLeader = nIndex;
    }

    public int GetTeamLeader()
    {
        return nLeader;
    }
    #endregion
    #region 设置副本特效接口
    /// <summary>
    /// Looks up an effect registered in Start; before Start has run the map is empty, so this
    /// returns false with obj set to null.
    /// </summary>
    public bool GetFBEffect(int nId, out GameObject obj)
    {
        return SeceneList.TryGetValue(nId, out obj);
    }
    #endregion
    #region 取得附近玩家
    public void SetIsRefreshPlayer(bool bRefresh)
    {
        bRecivePlayer = bRefresh;
    }
    public bool IsRefreshPlayerList()
    {
        return bRecivePlayer;
    }
    #endregion
    #region 是否伙动返回托管场景
    public void SetIsHuodongBack(bool hback)
    {
        huodongBack = hback;
    }
    public bool IsHuodongBack()
    {
        return huodongBack;
    }
    void LoadToLogin()
    {
        Application.LoadLevel("denglu");
    }
    public bool IsNeedRelogin()
    {
        return isneedReLogin;
    }
    #endregion
    /// <summary>
    /// Adds a player unless one with the same pid is already stored; on a duplicate the stored
    /// entry is kept and the new data is dropped. Each add scans the whole list once.
    /// </summary>
    public void SetPlayerList(RecommendFriendsValue data)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (data.pid == playerList[i].pid)
            {
                return;
            }
        }
        playerList.Add(data);
    }
    /// <summary>
    /// Linear search by pid that returns the first match, or false with data set to null.
    /// </summary>
    public bool GetPlayerByID(int nPID, out RecommendFriendsValue data)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (nPID == playerList[i].pid)
            {
                data = playerList[i];
                return true;
            }
        }
        data = null;
        return false;
    }
    /// <summary>
    /// Clears the caller's list and copies the stored references into it, so the caller gets its
    /// own list but shares the RecommendFriendsValue objects.
    /// </summary>
    public void GetPlayerList(ref List<RecommendFriendsValue> list)
    {
        list.Clear();
        for (int i = 0; i < playerList.Count; i++)
        {
            RecommendFriendsValue data = playerList[i];
            list.Add(data);
        }
    }
    public void ClearPlayerList()
    {
        playerList.Clear();
    }

    #region 豪华签到奖励
    public void SetRewardID(int index)
    {
        GiftBagID = index;
    }

    public int GetRewardID()
    {
        return GiftBagID;
    }
    #endregion
    #region 仙盟主界面，令牌，管理，入帮，商店，副本的更新
    public void SetUpdateSchoolMain(bool state)
    {
        bUpdateSchoolMain = state;
    }

    public bool GetUpdateSchoolMain()
    {
        return bUpdateSchoolMain;
    }

    public void SetUpdateSchoolApply(bool state)
    {
        bUpdateSchoolApply = state;
    }

    public bool GetUpdateSchoolApply()
    {
        return bUpdateSchoolApply;
    }

    public void SetUpdateSchoolMgr(bool state)
    {
        bUpdateSchoolMgr = state;
    }

    public bool GetUpdateSchoolMgr()
    {
        return bUpdateSchoolMgr;
    }

    public void SetUpdateSchoolShop(bool state)
    {
        bUpdateSchoolShop = state;
    }

    public bool GetUpdateSchoolShop()
    {
        return bUpdateSchoolShop;
    }

    public void SetUpdateSchoolDekaron(bool state)
    {
        bUpdateSchoolDekaron = state;
    }

    public bool GetUpdateSchoolDekaron()
    {
        return bUpdateSchoolDekaron;
    }
    #endregion

    #region 免战状态

    public void SetAvoidFight(bool state)
    {
        bAvoidFight = state;
    }

    public bool GetAvoidFight()
    {
        return bAvoidFight;
    }

    #endregion

    #region 抢夺
    public void SetRobMsg(bool state)
    {
        bUpdateRobMsg = state;
    }

    public bool GetRobMsg()
    {
        return bUpdateRobMsg;
    }
    public void SetIsCanQiangDuo(bool bQd)
    {
        bCanQiangduo = bQd;
    }
    public bool IsCanQiangDuo()
    {
        return bCanQiangduo;
    }
    public void SetIsCanQDJieSuan(bool QDJS)
    {
        bQDJS = QDJS;
    }
    public bool IsjieSsuan()
    {
        return bQDJS;
    }
    public void SetRobFail(int index)
    {
        RobFailReason = index;
    }

    public int GetRobFail()
    {
        return RobFailReason;
    }

    #endregion

    #region 是否更新背包物品

    public void IsUpdateGoods(bool state)
    {
        bUpdateGoods = state;
    }

    public bool GetUpdateGoods()
    {
        return bUpdateGoods;
    }

    #endregion

    #region 抢夺到的东西
    public void SetRobID(long index)
    {
        Rob_id = index;
    }

    public long GetRobID()
    {
        return Rob_id;
    }

    public void SetRobResult(long index)
    {
        RobResult = index;
    }

    public long GetRobResult()
    {
        return RobResult;
    }

    public void SetRobExp(int index)
    {
        Rob_Exp = index;
    }

    public int GetRobExp()
    {
        return Rob_Exp;
    }

    public void SetRobMoney(int index)
    {
        Rob_Money = index;
    }

    public int GetRobMoney()
    {
        return Rob_Money;
    }

    /// <summary>
    /// Stores the array reference itself; Awake resets it to null, so GetRobEquips returns null
    /// until a result is set.
    /// </summary>
    public void SetRobEquips(int[] index)
    {
        Equips = index;
    }

    public int[] GetRobEquips()
    {
        return Equips;
    }
    #endregion

    #region 名仕挑选

    public void IsUpdatePump(bool state)
    {
        bPumpCards = state;
    }

    public bool GetPumpCardsMsg()
    {
        return bPumpCards;
    }
    #endregion

    #region 名仕卡牌ID
    public void SetPumpCardID(int index)
    {
        PumpCardID = index;
    }

    public int GetPumpCardID()
    {
        return PumpCardID;
    }
    public void IsUpdatePumpCardID(bool state)
    {
        UpdatePumpCardID = state;
    }

    public bool GetUpdatePumpCardID()
    {
        return UpdatePumpCardID;
    }
    #endregion

    #region 搜索
    public void SetSearchfalse(bool state)
    {
        bSearchfalse = state;
    }

    public bool GetSearchfalse()
    {
        return bSearchfalse;
    }
    #endregion

    #region 剧情副本

    public void SetActFBGkId(int nFbid, int nGkid)
    {
        nActFbId = nFbid;
        nActGkId = nGkid;
    }

    /// <summary>
    /// Returns the pair stored by SetActFBGkId; both are -1 after Awake until they are set.
    /// </summary>
    public void GetAckFBGkId(out int nFbId, out int nGkId)
    {
        nFbId = nActFbId;
        nGkId = nActGkId;
    }
    #endregion
    #region 员工阵形
    /// <summary>
    /// No bounds check: an index outside 0 to 8 throws IndexOutOfRangeException.
    /// </summary>
    public void SetMyFormation(int nIndex, int nID)
    {
        MyFormation[nIndex] = nID;
    }
    public int GetMyFormationIndex(int nIndex)
    {
        return MyFormation[nIndex];
    }
    public void ClearMyFormation()
    {
        for (int i = 0; i < 6; i++)
        {
            MyFormation[i] = -1;
        }
    }
    #endregion
    #region 阵形
    public void SetFormation(int nIndex, int nID)
    {
        // A negative index is ignored without error.
        if (nIndex < 0 || nIndex > 9)
        {
            return;
        }
        FightFormation[nIndex] = nID;
    }
    #endregion
    #region 战斗
    public void SetFightType(int nType)
    {
        nFightType = nType;
    }
    public int GetFightType()
    {
        return nFightType;
    }
    /// <summary>
    /// True only when fight data exists and its nWin equals 1; any other value, and a null
    /// FightData, count as not won.
    /// </summary>
    public bool IsWin()
    {
        if (fightdata == null)
        {
            return false;
        }
        if (fightdata.nWin == 1)
        {
            return true;
        }
        return false;
    }
    #endregion
    #region 清除阵形
    /// <summary>
    /// Called from Awake, so every slot starts as -1 rather than the array default of 0.
    /// </summary>
    public void ClearFormation()
    {
        if (FightFormation == null)
            return;

        for (int i = 0; i < 9; i++)
        {
            FightFormation[i] = -1;
        }
    }
    #endregion
    #region 取得阵形
    /// <summary>
    /// -1 comes back both for a slot cleared by ClearFormation and for a rejected index or null
    /// array, so the result alone does not tell these cases apart.
    /// </summary>
    public int GetFormationbyIndex(int nIndex)
    {
        if (nIndex < 0 || nIndex > 9)
        {
            return -1;
        }
        if (FightFormation == null)
            return -1;
        return FightFormation[nIndex];
    }
    #endregion
    #region 好友挑战
    public void SetFriendIDForFight(long nID)
    {
        nFriendID = nID;
    }

    public long GetFriendIDForFight()
    {
        return nFriendID;
    }

    public void SetFriendIndex(int nIndex)
    {
        nFriendIndex = nIndex;
    }

    public int GetFriendIndex()
    {
        return nFriendIndex;
    }
    #endregion
    /// <summary>
    /// Stores the caller's list itself, not a copy, so later changes the caller makes to that list
    /// show through GetFightDrop.
    /// </summary>
    public void SetFightDrop(List<DropData> droplist)
    {
        fightDrop = droplist;
    }

    public void GetFightDrop(out List<DropData> drop)
    {
        // The lock covers only reading the reference; the returned list is the stored object and
        // is used outside the lock.
        lock (this)
        {
            drop = fightDrop;
        }
    }

    /// <summary>
    /// A null stored here makes IsWin return false.
    /// </summary>
    public void SetFightData(FightData data)
    {
        fightdata = data;
    }

    public void GetFightData(out FightData data)
    {
        data = fightdata;
    }

    #region 场景更新
    public void SetIsUpdateGK(bool bUpdate)
    {
        bNeedUpdateGK = bUpdate;
    }

    public bool IsUpdateGK()
    {
        return bNeedUpdateGK;
    }

    public void SetCurFBID(int nID)
    {
        CurFBID = nID;
    }

    public int GetCurFBID()
    {
        return CurFBID;
    }

    public void SetCurGKID(int nID)
    {
        CurGKID = nID;
    }

    public int GetCurGKID()
    {
        return CurGKID;
    }
    #endregion
    #region 聊天

    /// <summary>
    /// Reads the ChatType, SenderName and Content entries; a missing key throws
    /// KeyNotFoundException and a non-integer ChatType makes int.Parse throw, in both cases before
    /// anything is queued. Example: ChatType "2", SenderName "A", Content "hi" gives a ChatInfo
    /// with nType 2, sets the notice to "hi" with NoticeType 2, queues the entry in both queues and
    /// appends "A: hi" to ChatStrList.
    /// </summary>
    public void AddNewChat(Dictionary<string, System.Object> dic)
    {
        lock (ChatList)
        {
            if (dic == null)
            {
                return;
            }
            ChatInfo info = new ChatInfo();
            info.nType = int.Parse(dic["ChatType"].ToString());
            info.strName = dic["SenderName"].ToString();
            info.strChat = dic["Content"].ToString();
            // Every chat overwrites the current notice text and raises the notice flag, so only
            // the latest message is kept as the notice.
            strNotice = info.strChat;
            NoticeType = info.nType;
            bUpdateNotice = true;

            ChatList.Enqueue(info);

            Per_ChatList.Enqueue(info);

            ChatStrList.Add((info.strName + ": " + info.strChat));


            // bUpdateChat is guarded by this object's lock, the same one IsNeedUpdateChat and
            // SetIsUpdataChat take, and it is raised only after both queues and ChatStrList hold
            // the new entry.
            lock (this)
            {
                bUpdateChat = true;
            }
        }
    }

    public bool IsNotice()
    {
        return bUpdateNotice;
    }

    public string GetNotice()
    {
        return strNotice;
    }

    /// <summary>
    /// Overwrites the notice text and flag together; passing false lowers the flag that AddNewChat
    /// raises.
    /// </summary>
    public void SetNotice(string strinfo, bool bUpdate)
    {
        strNotice = strinfo;
        bUpdateNotice = bUpdate;
    }

    public Queue GetChatList()
    {
        // Returns the live queue. The lock is released on return, so a caller walking the queue
        // takes its lock itself, as ChatCtr.RefreshChat does, while AddNewChat may enqueue.
        lock (ChatList)
        {
            return ChatList;
        }
    }

    /// <summary>
    /// 退出游戏时清空聊天records
    /// </summary>
    public void ClearChatList()
    {
        // Per_ChatList and ChatStrList are left untouched.
        ChatList.Clear();
    }

    /// <summary>
    /// Returns the live Per_ChatList, not a copy; the lock is released on return, as in
    /// GetChatList.
    /// </summary>
    public Queue GetPreChatList()
    {
        lock (Per_ChatList)
        {
            return Per_ChatList;
        }
    }

    public bool IsNeedUpdateChat()
    {
        lock (this)
        {
            return bUpdateChat;
        }
    }

    public void SetIsUpdataChat(bool bUpdate)
    {
        lock (this)
        {
            bUpdateChat = bUpdate;
        }
    }
    #endregion

    /// <summary>
    /// Resets ids and results to -1 and flags to false, clears the fight formation, caches the
    /// message box controller, registers atlases and sets mIns last. Unity runs Awake before any
    /// Start in the loaded scene, so a Start elsewhere sees these reset values.
    /// </summary>
    void Awake()
    {
        CurFBID = -1;
        CurGKID = -1;
        nActFbId = -1;
        nActGkId = -1;
        PumpCardID = -1;
        Rob_id = -1;
        RobResult = -1;
        Rob_Exp = -1;
        Rob_Money = -1;
        LeftTime = -1;
        NoticeType = -1;
        Equips = null;
        bAvoidFight = false;
        RobFailReason = -1;
        GiftBagID = -1;
        ClearFormation();
        bUpdateRobMsg = false;
        bCanQiangduo = false;
        bUpdateGoods = false;
        bPumpCards = false;
        UpdatePumpCardID = false;
        bUpdateSchoolMain = false;
        bUpdateSchoolApply = false;
        bUpdateSchoolMgr = false;
        bUpdateSchoolShop = false;
        bUpdateSchoolDekaron = false;
        bUpdateTime = false;
        bSearchfalse = false;
        bIsCanGetGift = false;
        bUpdateJueXing = false;
        bUpdateSkillInfo = false;
        if (msgBox != null)
        {
            // Update shows every dialog, including the quit prompt and bag-full tips, through this
            // controller.
            msgBoxCtr = msgBox.GetComponent<MessageBoxCtr>();
        }
        // Each atlas is registered only when its slot is filled; names are fixed per slot, so the
        // atlas in slot 0 is always found as "kapai".
        if (atlasArray[0] != null)
        {
            AtlasList.Add("kapai", atlasArray[0]);
        }
        if (atlasArray[1] != null)
        {
            AtlasList.Add("kapai1", atlasArray[1]);
        }
        //boss头像图集
        if (atlasArray[2] != null)
        {
            AtlasList.Add("boss", atlasArray[2] );
        }
        if (atlasArray[3] != null)
        {
            AtlasList.Add("guanka", atlasArray[3]);
        }
        //SM002 头像图集  
        if (atlasArray[4] != null)
        {
            AtlasList.Add("icon", atlasArray[4]);
        }
        mIns = this;
    }
    LocatValue playerValue;
    LoadData loadData;
    // Use this for initialization
    void Start()
    {
        // Sibling components on the same GameObject: comDate supplies the bag-full tips, loadData
        // the message texts and pay interfaces, and playerValue the avoid-fight time.
        comDate = gameObject.GetComponent<ComChainingDate>();
        playerValue = gameObject.GetComponent<LocatValue>();
        loadData = gameObject.GetComponent<LoadData>();
        // Keys start at the base and count up with the array index; with three effects the first
        // loop stores 60000, 60001 and 60002, and each loop below repeats this for its own base.
        int i = 60000;
        for (int j = 0; j < 50; j++)
        {
            if (FBEffect[j] == null)
            {
                break;
            }
            SeceneList.Add(i, FBEffect[j]);
            i++;
        }
        i = 61000;
        for (int j = 0; j < 50; j++)
        {
            if (FBEffect[j] == null)
            {
                break;
            }
            SeceneList.Add(i, FBEffect[j]);
            i++;
        }

        i = 62000;
        for (int j = 0; j < 50; j++)
        {
            if (FBEffect[j] == null)
            {
                break;
            }
            SeceneList.Add(i, FBEffect[j]);
            i++;
        }
        i = 65000;
        for (int j = 0; j < 50; j++)
        {
            if (WzFBEffect[j] == null)
            {
                break;
            }
            SeceneList.Add(i, WzFBEffect[j]);
            i++;
        }
        i = 66000;
        for (int j = 0; j < 50; j++)
        {
            if (WzFBEffect[j] == null)
            {
                break;
            }
            SeceneList.Add(i, WzFBEffect[j]);
            i++;
        }
        i = 67000;
        for (int j = 0; j < 50; j++)
        {
            if (WzFBEffect[j] == null)
            {
                break;
            }
            SeceneList.Add(i, WzFBEffect[j]);
            i++;
        }

        // This loop covers at most five effects, giving keys 70010 to 70014.
        i = 70010;
        for (int j = 0; j < 5; j++)
        {
            if (WzFBEffect[j] == null)
            {
                break;
            }
            SeceneList.Add(i, WzFBEffect[j]);
            i++;
        }

        StartCoroutine(wiatCardCD());
    }
   
    /// <summary>
    /// Waits one second, lowers all three card cooldowns by one, then starts a fresh copy of itself
    /// and ends, so a single chain of countdowns runs for as long as the coroutine is allowed to
    /// run. A cooldown of 5 reaches 0 after five seconds and keeps falling.
    /// </summary>
    IEnumerator wiatCardCD()
    {
        yield return new WaitForSeconds(1f);
        nCardCDNor--;
        nCardCDFour--;
        nCardCDThree--;
        StartCoroutine(wiatCardCD());
    }
    void OnGUI()
    {
    }
    void DrawAnimation(Texture2D[] tex)
    {
        time =time+ Time.deltaTime;
        if (time >= (4 / fps))
        {
            nowFram++;
            time = 0;
            if (nowFram >= tex.Length)
                nowFram = 0;
        }
        GUI.DrawTexture(new Rect((Screen.width-220)/2.0f,Screen.height-120,220, 50), tex[nowFram]);//给当前对象的材质创建、播放贴图列表里的贴图
    }

    float ResetTime;
    bool Clicked=false;
    /// <summary>
    /// Clears the first-press marker once 0.2 s have passed since the last Escape, which sets the
    /// window for the double press checked in Update; because this runs on the fixed step, the
    /// window can be slightly longer than 0.2 s.
    /// </summary>
    void FixedUpdate()
    {
        if (ResetTime + 0.2 < Time.time)
            Clicked = false;
    }
    int endTime;
    int hour;
    int minute;
    public string stringEndTime;
    
    int nextTime;
    float time;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while the guide preference reads "true" or the guide sequence is
            // at 80 or below; in the Fight scene it asks to quit at once.
            if (PlayerPrefs.GetString("XinShouYinDao") == "true" || (XinShouYinDao.my != null && XinShouYinDao.my.sequence<=80))
            {
                return;
            }
            if (ManagerController.my != null && ManagerController.my.SenName == "Fight")
            {
                msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.QuitGame].Content, this.gameObject, "QuitApp");
                return;
            }
            // Outside the login scene, a first press sends BtnReturnZhuye to MessageMain unless
            // already on zhuye and sets Clicked; a second press before FixedUpdate clears Clicked
            // shows the quit dialog, whose callback name "QuitApp" matches the method below.
            ResetTime = Time.time;
            if (!Application.loadedLevelName.Equals("denglu"))
            {
                if (Clicked)
                {
                    Clicked = false;
                    msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.QuitGame].Content, this.gameObject, "QuitApp");
                }
                else
                {
                    if (ManagerController.my != null && ManagerController.my.SenName != "zhuye")
                    {
                        if (GameMain == null)
                        {
                            GameMain = GameObject.Find("MessageMain");
                        }
                        GameMain.SendMessage("BtnReturnZhuye", SendMessageOptions.DontRequireReceiver);
                    }
                    Clicked = true;
                }
            }

        }
        // Values 1, 2 and 3 choose the card, item and equip bag-full message, and the value is
        // reset to -1 first so each tip is shown once; any other value stays as it is and is
        // checked again every frame.
        if (comDate && comDate.gBagFullTips != -1)
        {
            if (comDate.gBagFullTips == 1)
            {
                comDate.gBagFullTips = -1;
                msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.CardBagFull].Content);
            }
            else if (comDate.gBagFullTips == 2)
            {
                comDate.gBagFullTips = -1;
                msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.ItemBagFull].Content);
            }
            else if (comDate.gBagFullTips == 3)
            {
                comDate.gBagFullTips = -1;
                msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.EquipBagFull].Content);
            }
        }
        if (GetAvoidFight())
        {
            UpdateAvoidFightTime();
        }
        // One-shot request: the flag is cleared before the login scene is loaded, so the load is
        // issued only once.
        if (IsConnectZhuye())
        {
            SetConnectToZhuYe(false);
            Application.LoadLevel("denglu");
        }
        // Acts only when exactly one new disconnect has been counted since the last handled one
        // and login has succeeded again; lastDicCount then catches up, so this runs once per
        // reconnect. If the counter has moved by two or more, this block does not run.
        if (disconnectCount - lastDicCount == 1)
        {
            if (IsLoginSuccess)
            {
                DrawTexture = false;
                lastDicCount = disconnectCount;
                MsgBoxVisible = false;
                // Re-enables the box colliders of every object tagged Buttons so they respond to
                // clicks again.
                GameObject[] obj = GameObject.FindGameObjectsWithTag("Buttons");
                for (int i = 0; i < obj.Length; i++)
                {
                
                    if (obj[i].GetComponent<BoxCollider>())
                    {
                        obj[i].GetComponent<BoxCollider>().enabled = true;
                    }
                }
                if (PlayerPrefs.GetString("XinShouYinDao") == "true")
                {
                    GameObject.Find("DontDestory").GetComponent<XinShouYinDao>().WizardInitialize();
                }
                // A reconnect during role selection returns to the login scene; anywhere else it
                // goes to the main scene.
                if (Application.loadedLevelName.Equals("SelectRole"))
                {
                    Application.LoadLevel("denglu");
                }
                else
                {
                    ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
                }
            }
        }
    }
    /// <summary>
    /// Called by name from the quit dialog; when the first pay interface has pay_code 27, the UC
    /// SDK is shut down before the application quits.
    /// </summary>
    void QuitApp()
    {
        if (loadData.payinterfaceList[0].pay_code != 0)
        {
            if (loadData.payinterfaceList[0].pay_code == 27)
            {//UC                  
                UCGameSdk.exitSDK();
            }
        }
        Application.Quit();
    }
    /// <summary>
    /// An empty map returns false with a null atlas; otherwise this returns the result of
    /// TryGetValue, which also gives null on a miss.
    /// </summary>
    public bool GetAtlasByName(string name, out UIAtlas OutAtlas)
    {

        if (AtlasList.Count > 0)
        {
            return AtlasList.TryGetValue(name, out OutAtlas);
        }
        else
        {
            OutAtlas = null;
            return false;
        }
    }

    /// <summary>
    /// Runs its body only on frames whose count is a multiple of 30, lowering gAvoidTime by one
    /// each time. endTime takes the value before the decrement and is clamped to 0 only locally, so
    /// gAvoidTime itself can go below zero. The value is split into hours and minutes with seconds
    /// dropped: 5430 gives minute (5430/60)%60 = 30 and hour 5430/3600 = 1, so "1小时30分钟".
    /// </summary>
    void UpdateAvoidFightTime()
    {
        if (Time.frameCount % (60/2) == 0)
        {
            endTime = playerValue.gAvoidTime--;
            if (endTime < 0)
                endTime = 0;
            minute = (endTime / 60) % 60;
            hour = endTime / (60 * 60);
            stringEndTime = hour + "小时" + minute + "分钟";
            Debug.Log(stringEndTime);
        }
    }
}
