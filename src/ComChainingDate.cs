/*
 * Holds state that scenes and UI panels share, mostly public fields where -1 or an enum default
 * means nothing is selected, plus paging, double-reward timers and achievement notices. Awake
 * binds to the CommonData and LoadData on the object named DontDestory, resets the selection
 * fields and starts a repeating 60-second timer for the double-experience and double-gold
 * countdowns. Update shows the repeat-login box once SetRepeatLogin has raised its flag, and shows
 * queued achievement completions while the battle result panel is active. ResetNum clears
 * per-screen selections, and CheckRange and CheckPage together drive page-by-page listing.
 */
using UnityEngine;
using System.Collections.Generic;
//使用数据传递功能只需要从该脚本中拿数据，不要保存数据
public class ComChainingDate : MonoBehaviour {
    /// <summary>
    /// Latest instance, set in Awake; a second instance overwrites it.
    /// </summary>
    public static ComChainingDate mIns;

    public int bagState;
	private CommonData comDateBox;
	private LoadData loadData;
	
	public bool IsChangeHonourpoint;
	
	//将该成就ID加入到该列表中，当战斗完后，若存在就提示成就完成
	public List<int> AchievementChangeId = new List<int>();

	void Awake() {
		mIns = this;
		
		// GameObject.Find returns null when no active object has this exact name, and the next
		// line would then throw.
		gameobj = GameObject.Find("DontDestory");
		comDateBox = gameobj.GetComponent<CommonData>();
		loadData = gameobj.GetComponent<LoadData>();
		
		gCurrBagState              = (int)BagStateEnum.BagState;
		gCurHdeployState           = (int)HdeployStateEnum.HdeployState;
		gCurrBagReturnState        = (int)BagReturnStateEnum.BagReturnState;
		nCrBCardSeverId = -1;
		nCardID = -1;
		gCurrBagClickCardSeverId   = -1;
		gCurrBagClickCardId		   = -1;
		gCurrBagClickZhuangBeiId   = -1;
		gCurrBagClickDaoJuId	   = -1;
		
		gSkillRestSuccessed        = false;
		gSkillRestCardSeverId      = -1;
		gSkillSelectSkillIndex     = -1;
		
		gMailReplyId               = -1;
		gMailState                 = (int)MailEnum.GetMail;
		gMailReplyName             = null;
		
		gBagEquipType			   = (int)enumObjectType.Object_Type_Invalid;
		gBagPropsType2		       = (int)enumObjectType.Object_Type_Invalid;
		gBagPropsType			   = (int)enumObjectType.Object_Type_Invalid;
		
		gFilterCardLv              = -1;
		gFilterEquipLv             = -1;
		gFilterPropsLv             = -1;
		
		gIsGetNewMail              = false;
		GIsChangeAttributePlayer   = false;
		bCarLingQu                 = false;
		
		GIsSignItemResult          = -1;
		
		gSentMailResult            = -1;
		
		gBagFullTips               = (int)BagFullTipsStat.BFTS_NONE;
		
		gIsLookProperty				= -1;
		
		gHdeployReturnState         = -1;
		IsVipChongZhiClic			= false;
		bRefesh						=false;
		
		IsRepeatLogin				= false;
		gCardUnsnatchEquipSeverId	= -1;
		
		gCurEatSkillOfCardServerId  = -1;
		// Formation state starts at ID 80000 with no level.
		nZhenXingID = 80000;
		nZhenXingLv = -1;
		nBack = -1;
		
		// Both branches end at -1, so after Awake these two IDs are -1 whatever they held before.
		if(RonglianSID != -1) {
			RonglianSID = -1;
		}
		
		if(ShengXingItemSID != -1) {
			ShengXingItemSID = -1;
		}
		
		// Clears all five main-page flags; ResetNum repeats this.
		for(int tmpi=0; tmpi < ZhuYeMianHinfoClick.Length; ++tmpi) {
			ZhuYeMianHinfoClick[tmpi] = false;
		}
		
		// The first call runs immediately, so an active double reward already advances by 60
		// seconds at startup; later calls come every 60 seconds.
		InvokeRepeating ("UpdateUseItemTime", 0f, 60f);
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//账户异地登录提示赶下线
		if(IsRepeatLogin == true) {
			// Cleared before showing so the box appears once per raise; the callback name
			// LoadToLogin is paired with the DontDestory object rather than this component's own.
			IsRepeatLogin = false;
			comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.OtherLogin].Content, gameobj, "LoadToLogin");
		}
		
		//成就完成时提示成就信息
		if(ManagerController.my != null) {
			// Achievement notices wait until the battle objects exist and the FightBalance panel
			// is active.
			if(ManagerController.my.battlebefore != null &&  ManagerController.my.Fight != null && AchievementChangeId.Count>0 && ManagerController.my.FightBalance.active == true)
			{
				for( int i= 0; i < AchievementChangeId.Count; ++i)
				{

					string achievementOverMsg = "恭喜完成\""; 
					
					int nChangeId = AchievementChangeId[i];
					//因为主线任务成就在战斗完成时得到，需要延后提示
					if(nChangeId < 0)
					{
						// Negative IDs stay in the list untouched, to be reported later.
						continue;	
					}
					
					//根据成就ID获得其成就数据
					AchievementData achievementdata = new AchievementData();
					// If LoadData has no record for the ID, nothing is shown, but the ID is still
					// removed below.
					if(loadData.GetAchievement(nChangeId,out achievementdata)) {
						
						//拼接完成成就提示信息
						achievementOverMsg =achievementOverMsg + achievementdata.strTaskName +"\"成就";
						comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Achievement, achievementOverMsg,null, null);
					}
					//清除成就ID
					RemoveAchievementChangeId(nChangeId);
					
				}
			}
		}
		
	}
	
	//设置异地登录的处理
	public void SetRepeatLogin(bool bResult)
	{
		IsRepeatLogin = bResult;
	}
	//添加和删除成就ID
	public void AddAchievementChangeId(int tmpServerID)
	{
		//先判断，成就列表中是否已经存在,若不存在则增加进去
		if(!AchievementChangeId.Contains(tmpServerID))
		{
			Debug.Log("add error");
			// The Contains check means an ID is queued at most once.
			AchievementChangeId.Add(tmpServerID);
		}
		
	}
	public void RemoveAchievementChangeId(int tmpServerID)
	{
		//先判断，成就列表中是否已经存在,若已经存在则删除
		if(AchievementChangeId.Contains(tmpServerID))
		{
			AchievementChangeId.Remove(tmpServerID);
		}
		
	}
	
	/// <summary>
	/// ResetNum also resets this ID to -1.
	/// </summary>
	public void SetSelectHinfoServerID(int tmpServerID) {
		LvUpHinfoServerID = tmpServerID;
	}
	public int GetSelectHinfoServerID() {
		return LvUpHinfoServerID;
	}
	
	/// <summary>
	/// An empty FB list is only reported by a console print. The method then clears hero-info
	/// level-up choices, Ronglian, 炼化 and 升星 state and the main-page click flags, and leaves fields
	/// such as gCurrBagState and the mail state as they are.
	/// </summary>
	public void ResetNum() {
		Dictionary<int, FBData> FBList = null;
		loadData.GetFBList(out FBList);
		if(FBList.Count <= 0) {
			print ("LoadFB.............");
		}
		HinfoTeamChange                   = false;
		PlayerAttributeChange             = false;
		
		
		LvUpHinfoServerID                 = -1;
		IsClickHinfoLvUp                  = false;
		IsClickHinfoLvUpItem1             = false;
		IsClickHinfoLvUpItem2             = false;
		IsClickHinfoLvUpItem3             = false;
		
		LvUpHinfoItem1ServerID            = -1;
		LvUpHinfoItem2ServerID            = -1;
		LvUpHinfoItem3ServerID            = -1;
		
		RonglianUIClickIndex              = -1;
		RongLianGenSID                    = -1;
		
		WhereToLianHua                    = 0;
		LianHuaMessageChange              = false;
		
		ShengXingCardServerID             = -1;
		ShengxingResult                   = -1;
		WhereToShengXing                  = (int)enumWhereToShengXing.ENUM_TO_DEFAULT;
		
		gCardUnsnatchEquipSeverId  = -1;
		
		gCurEatSkillOfCardServerId = -1;//吞噬洗练技能服务器端ID，用来存储上两项中穿过来的值，需要被释放掉
		
		//vip界面的清零开关
		IsVipChongZhiClic =false;
		
			RonglianSID                     = -1;
			if(ShengXingItemSID != -1) {
				ShengXingItemSID = -1;	
			}
		
		for(int tmpi=0; tmpi < ZhuYeMianHinfoClick.Length; ++tmpi) {
			ZhuYeMianHinfoClick[tmpi] = false;
		}
	}
	
	//计数并判断当前项目是否在当前页范围内
	public bool CheckRange() {
		// Call once per item in display order. The running count carries over between calls and
		// nothing here resets it, so it must be zero before a pass. Returns true for counts in
		// ((page-1)*20, page*20], so on page 2 items 21 to 40 pass.
		++m_nCurPageCount;
		int nPageStart = (m_nCurPage - 1) * MN_PAGECOUNT;
		int nPageEnd = m_nCurPage * MN_PAGECOUNT;
		return m_nCurPageCount > nPageStart && m_nCurPageCount <= nPageEnd;
	}
	
	//根据当前页设置左右翻页按钮的显示
	public void CheckPage(GameObject _left, GameObject _right) {
		// The left arrow is hidden only on page 1. The right arrow shows when the pass counted
		// past this page's end: page 1 with 25 items shows it, and with 20 items it does not. Run
		// this after the CheckRange pass so the count is complete.
		_left.gameObject.SetActive(m_nCurPage != 1);
		_right.gameObject.SetActive(m_nCurPageCount > m_nCurPage * MN_PAGECOUNT);
	}
	
	//刷新双倍经验和双倍金币的剩余时间
	void UpdateUseItemTime() {
		// Each timer tick credits 60 seconds through ReflushTime and turns the bonus off once no
		// minutes remain.
		if(bDoubleExp) {
			g_nGurExpTime = ReflushTime(1);
			if(g_nGurExpTime <= 0) {
				bDoubleExp = false;
			}
		}
		if(bDoubleGold) {
			g_nCurGoldTime = ReflushTime(2);
			if(g_nCurGoldTime <= 0) {
				bDoubleGold = false;
			}
		}
	}
	
	//计算剩余分钟数：1 = 双倍经验，2 = 双倍金币
	public int ReflushTime(int nType) {
		// Each call advances the elapsed counter by 60 seconds as a side effect, so it counts as
		// one minute passing. Remaining minutes: 180 seconds left gives 180/60+1 = 4, 30 left
		// gives 1, and 60 over gives -1+1 = 0, which ends the bonus. Any type other than 1 or 2
		// returns -1 and changes nothing.
		int nLeftSeconds;
		if(nType == 1) {
			nCurExptime += 60;
			nLeftSeconds = nDouExpTime - nCurExptime;
		} else if(nType == 2) {
			nCurGoldTime += 60;
			nLeftSeconds = nDouGoldTime - nCurGoldTime;
		} else {
			return -1;
		}
		if(nLeftSeconds > 0 && nLeftSeconds < 60) {
			return 1;
		}
		return nLeftSeconds / 60 + 1;
	}
	
	
	/// <summary>
	/// Wraps the private gIsChangeAttributePlayer; Awake sets it false through this property.
	/// </summary>
	public bool GIsChangeAttributePlayer {
		get { return gIsChangeAttributePlayer; }
		set { gIsChangeAttributePlayer = value; }
	}
	
	public bool GIsEquipItem {
		get { return gIsEquipItem; }
		set { gIsEquipItem = value; }
	}
	
	public int GIsSignItemResult {
		get { return gIsSignItemResult; }
		set { gIsSignItemResult = value; }
	}
	
	//当前背包界面状态
	public int gCurrBagState;
	//当前英雄布阵界面状态
	public int gCurHdeployState;
	//当前背包界面返回状态
	public int gCurrBagReturnState;
	//当前在背包界面上点击的卡牌的NO.
	public int gCurrBagClickCardSeverId;
	//当前在背包界面上点击的卡牌的ID
	public int gCurrBagClickCardId;
	//当前在背包界面点击的装备的ID
	public int gCurrBagClickZhuangBeiId;
	//当前在背包界面点击的道具的ID
	public int gCurrBagClickDaoJuId;
	
	//技能洗练成功，需要刷新技能界面
	public bool gSkillRestSuccessed;
	//技能洗练的时候，选择的要洗练的那张卡的NO.
	public int gSkillRestCardSeverId;
	
	public int nCardID; 
	public bool bRefesh;//用来判别洗练或者重生是否进行了锁定，进行刷新
	public bool IsReturnRonglian;
	public bool bUnlock;//是否显示勾选锁定的界面
	public int nRankType;
	
	public int nZhenXingID;
	public int isGold;
	public int nZhenXingLv;
	public int nZhenXingExp;
	
	public int nOtherZhenXingID;
	
	//当前点击选择的技能是洗练技能还是天赋技能
	public int gSkillSelectSkillIndex;
	
	//背包界面的首个按钮类型：0=卡牌，1=道具，2=所有
	public int gBagPropsType;
	
	//背包界面的第二个按钮类型：0=道具，1=物品
	public int gBagPropsType2;
	
	public int gBagCardPro;
	
	//背包界面的装备界面按钮类型：0=武器，1=衣服，2=所有
	public int gBagEquipType;
	
	//筛选的卡牌等级
	public int gFilterCardLv;
	//筛选的道具等级
	public int gFilterPropsLv;
	//筛选的装备等级
	public int gFilterEquipLv;
	
	//收到新邮件
	public bool gIsGetNewMail;
	
	//更改排行榜玩家属性，用于排行榜
	private bool gIsChangeAttributePlayer;
	
	//装备物品给排行榜人的外观
	private bool gIsEquipItem;
	
	public bool bCarLingQu; //是否码头卡领取过，防止点击重复
	
	private int gIsSignItemResult;//签到物品结果状态：0 = 成功，1 = 可再来
	
	//回复邮件的id
	public long gMailReplyId;
	public string gMailReplyName;
	
	public int gMailState;
	
	public int gIsLookProperty;
	public int gHdeployReturnState;
	public bool IsVipChongZhiClic;
	private bool IsRepeatLogin;
	public CardValue HeroCardSelected;
	public bool IsSelectHeroScene;
	public bool IsInitJIemian;
	public bool IsRefLonghui;
	public int gCardUnsnatchEquipSeverId;
	
	//发送邮件的结果
	public int gSentMailResult;
	
	//背包满时的做出的相应状态
	public int gBagFullTips;
    //哪张牌需要啃老
    public int gCurEatSkillOfCardServerId;

    //选择了哪个技能来啃老
    public int gCurClickSkillIndexOfCard;

    //选择学习的技能是什么
    public int gSelectedLevelUpSkillID;
	
	public int nCrBCardSeverId;
	
	/// <summary>
	/// The DontDestory object found in Awake, also used as the target of the repeat-login box
	/// callback.
	/// </summary>
	private GameObject gameobj;
	
	public bool m_bDelItem;
	public bool 				IsMailMsgGo;
	public bool    				haveNewAchievement;
	
	public bool    				BisQiandaoResult;//签到是否成功
	public bool 				bUsable;
	
	
	public int 					LvUpHinfoServerID = -1;
	public int 					LvUpHinfoItem1ServerID = -1;
	public int 					LvUpHinfoItem2ServerID = -1;
	public int 					LvUpHinfoItem3ServerID = -1;
	public int 					nGuankaShengyuNum = -1;
	public bool 				bDoubleGold;
	public bool 				bDoubleExp;
	/// <summary>
	/// Total bonus lengths in seconds, which ReflushTime compares with the private elapsed counters
	/// below.
	/// </summary>
	public int 					nDouGoldTime;
	public int                  nDouExpTime;
	/// <summary>
	/// Remaining minutes as last computed by the timer through ReflushTime.
	/// </summary>
	public int  				g_nCurGoldTime;
	public int 					g_nGurExpTime;
	public int					nAddFundResult = -1;
	
	/// <summary>
	/// Seconds elapsed for each bonus, raised 60 at a time by ReflushTime; nothing here resets
	/// them.
	/// </summary>
	private int nCurGoldTime;
	private int nCurExptime;
	
	public int					IGetmailResult = -1;
	
	
	/*返炼状态*/
	public int				    RonglianSID = -1;
	public int  				RonglianUIClickIndex = -1;
	public int					RongLianGenSID = -1;
	/*重生状态*/
	public int 					ShengXingItemSID = -1;
	public int 					ShengXingCardServerID = -1;
	public int 					ShengxingResult = -1;
	
	/// <summary>
	/// Starts at the enum default and ResetNum returns it there; ResetPage in the bag code sets it
	/// to 2.
	/// </summary>
	public int 					WhereToShengXing = (int)enumWhereToShengXing.ENUM_TO_DEFAULT;
	
	public int                  WhereToLianHua;
	public bool                 LianHuaMessageChange;
	
	//是否查看序列里面有卡
	public int					gChuMoUpDate = -1;
	
	//主页面HINFO状态
	public bool[] 				ZhuYeMianHinfoClick = new bool[5];
	
	//副本数量
	public int                  ISelectNumFb =1;
	
	/// <summary>
	/// Selected card ID lists start empty, and neither Awake nor ResetNum clears them.
	/// </summary>
	public List<int>            m_nArrSelectEatCardUID = new List<int>();
	public List<int>            m_nArrSelectFenjieCardUID = new List<int>();

	//------------分页用的公有变量------------
	public static int  MN_PAGECOUNT = 20;  //每页显示的项目数
	/// <summary>
	/// Running item count for the current listing pass, advanced by CheckRange and read by
	/// CheckPage.
	/// </summary>
	public int         m_nCurPageCount;            //当前计算项目总数
	/// <summary>
	/// Page numbers start at 1; CheckPage treats 1 as the first page.
	/// </summary>
	public int         m_nCurPage;                 //当前页数
	public bool        m_bIsLookCard;              //是否查看别人的卡牌
	public int         nBack;

	public int         nUnlockFormationID;       //当前进入阵型解锁查看的ID
	public int         nGetGiftID;          //当前领奖ID

	public bool        bIsChouzhi;
	public bool        IsNotInitPvP;
	public bool        m_bUpdatePlayerBagCount;      //完成副本返回英雄界面，是否刷新背包数量
	//初始化主页面是否显示提音图表状态
	public bool 				IsInitMailObj;		//是否初始化了邮件提示图标数据
	public bool					IsInitShowChushouBtn;	//是否初始化了显示手的状态
	
	public bool IsShengjiBtnClick;
	
	public bool 				HinfoTeamChange;
	public bool 				PlayerAttributeChange;
	public bool 				PlayerReste;
	public bool 				bUpgrade;
	
	
	public bool 				IsRewardBattat;
	
	public bool 				IsClickHinfoLvUp;
	public bool			    IsClickHinfoLvUpItem1;
	public bool			    IsClickHinfoLvUpItem2;
	public bool			    IsClickHinfoLvUpItem3;
}
