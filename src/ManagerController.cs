/*
 * Switches the UI between many screen GameObjects held under one anchor, driven by Go. Go takes a
 * screen name and either loads the Game level or hides the current screen and shows the requested
 * one. The field tempgo tracks the screen now shown: ActiveTempGo, or a case-specific step, hides
 * it. The target is then cloned from its prefab on first use, with the field overwritten by the
 * clone and its is-flag set, or reactivated with its controller re-run on later visits. Most
 * screens are parked at a far local y and slid back to the origin by waitShow. Awake publishes the
 * instance through my, and Start runs Init before reopening any screen name stored in LocatValue.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds a field for each screen, the controller components refreshed when a screen is reopened,
/// and one private flag per screen recording whether its field already points at a live clone.
/// </summary>
public class ManagerController : MonoBehaviour
{

    public bool TipsIsBag = false;
    /// <summary>
    /// When left unassigned, Go fills it from a fixed scene path on its first call. Every clone
    /// made in Go except Fight and SkillReset is parented to it.
    /// </summary>
    public  GameObject PrentAnchor; 	//获取当前场景anchor
    /// <summary>
    /// Assigned in Awake. Other scripts and Go itself reach the single live manager through it, and
    /// it is null until Awake has run.
    /// </summary>
    public static ManagerController my; 
    /// <summary>
    /// Each Go case either shows or hides it, depending on the target screen.
    /// </summary>
    public GameObject UserMessage;		//用户信息
	/// <summary>
	/// Go and ActiveTempGo treat a current screen named PanelXMB as this object. Go returns early
	/// instead of re-showing it, and ActiveTempGo hides it through waithidezhuye, which tweens this
	/// field.
	/// </summary>
	public GameObject zhuye;
	/// <summary>
	/// Like most screen fields below, it holds the prefab until the first visit. Go then replaces
	/// it with the instantiated clone, so later visits reuse that clone.
	/// </summary>
	public GameObject fb;
	public GameObject Mall;
	public GameObject friend;
	public GameObject kaipaichoujiang;
	public GameObject xitongshezhi;
	public GameObject huodong;
	public GameObject AddFund;
	public GameObject xinyuan;
	public GameObject shijieboss;
	public GameObject huodong3;
	public GameObject mail;
	public GameObject Hinfo;//提供英雄信息
	/// <summary>
	/// Holds the live bag clone or null. DotBeibao and ActiveTempGo destroy and null it whenever
	/// the bag is left through them, so the next visit builds it again.
	/// </summary>
	public GameObject beibao;
    /// <summary>
    /// Source prefab for beibao, kept separately because the beibao field itself is destroyed and
    /// set to null.
    /// </summary>
    public GameObject beibaocopy;
	public GameObject Hupgrade2;

	public GameObject chengjiu;
    public GameObject Ronglian;//熔炼预设
    public GameObject zhuangbei;//装备预设
    public GameObject Hdeploy;//上阵预设
    public GameObject zhenxing;
    public GameObject paihangbang;
    public GameObject PVPInfoScene;
    public GameObject Addfriend;//添加好友
    public GameObject Recommendfriend;//推荐好友
    public GameObject Controlfriend;//管理好友
    public GameObject Juexing;//卡牌觉醒
    public GameObject SkillReset;
    public GameObject tujian;

    public GameObject Gate;
	public GameObject battlebefore;
    /// <summary>
    /// Rebuilt on each Go to Fight. The previous instance is destroyed and a new one is cloned from
    /// CopyFight.
    /// </summary>
    public GameObject Fight;
    /// <summary>
    /// Never reassigned by this class, so it stays the source for every Fight rebuild.
    /// </summary>
    public GameObject CopyFight;
    public GameObject FightBalance;
    public GameObject kapaifenjie;//卡牌分解
    public GameObject kapaihecheng;//卡牌融合

	/// <summary>
	/// Go sets it to the requested name before any switching. This also happens on the non-zero
	/// flag path and before the zhuye early return.
	/// </summary>
	public string SenName = "zhuye";			//当前场景名
	public InitZhuYe ZhuYeController;
    public Loadzhuye LoadzhuyeController;
	public FBControl FBController;
	public Mall MallController;
	public Friend FriendController;
	public PumpCard KaiPaiChouJiangController;
	public SystemSetting XiTongSheZhicontroller;
	public AddFundController AddFundController;
	public Dream XinYuanController;
	public ShijiebossControl ShiJieBossController;
	public HuoDong HuoDong3Controller;
	public SendMsgInGK SendMsgInGKController;
	/// <summary>
	/// Both the huodong3 case and the Gate case write this field, so it refers to whichever of
	/// those screens was refreshed last.
	/// </summary>
	public GateControl GateController;
	public ActiveButton ActiveButtonController;
	public Mail MailController;
	public hinfoControl HinFoController;
	public BagControl BagController;
	public HinfoLvUpControl HinfoLvUpController;
	public HinfoPreviewControl HinfoPreviewController;
    public RonglianControl RonglianController;
    /// <summary>
    /// The zhuye and Ronglian cases share this field. Each reassigns it from its own screen before
    /// calling Start, so it holds whichever screen was opened last.
    /// </summary>
    public ButtonOpenController ButtonOpenContollers;
    public Equip EquipController;
    public Hdeploy2 Hdeploy2Controller;
    public ZhenXing ZhenXingController;
    public PaiHangBang PaiHangBangController;
    public PVPInfoController PVPInfoController;
    /// <summary>
    /// Looked up only while it is null. After the first lookup it stays bound to the battlebefore
    /// clone found at that time.
    /// </summary>
    public BattleControl BattleController;
    /// <summary>
    /// Init is called on it at each battlebefore entry, and OnDestroy when ActiveTempGo leaves
    /// battlebefore.
    /// </summary>
    public ReciveFightMsg ReciveFightMsgController;
    public GateControl GateController2;
    public AddFriend AddFriendController;
    public RecommendFriend RecommendFriendController;
    public ControlFriend ControlFriendController;
    public AwakeUpSkill AwakeUpSkillController;
    public SkillRest SkillRestController;
    public TuJian TuJianController;
    public Card CardController;
    /// <summary>
    /// Found once under a fixed child path of the FightBalance clone, then reused on later visits.
    /// </summary>
    public FightReward FightRewardController;
    public kapaiFenjieControl kapaiFenjieController;
    public kapaiHechengControl kapaiHechengController;


    /// <summary>
    /// Each flag turns true once its field has been replaced by a clone, and from then on Go takes
    /// the reuse branch. isbeibao is cleared again when the bag is destroyed. isFight is reset
    /// around each Fight rebuild and when Gate destroys Fight.
    /// </summary>
    private bool ismall = false;
    private bool isfb = false;
    private bool isfriend = false;
    private bool iskaipaichoujiang = false;
    private bool isxitongshezhi = false;
    private bool ishuodong = false;
    private bool isAddFund = false;
    private bool isxinyuan = false;
    private bool isshijieboss = false;
    private bool ishuodong3 = false;
    private bool ismail = false;
    private bool isHinfo = false;
    private bool isbeibao = false;
    private bool isHupgrade2 = false;
	
	private bool ischengjiu = false;
	private bool isRonglian = false;
	private bool iszhuangbei = false;
	private bool isHdeploy = false;
    private bool ispaihangbang = false;
    private bool isPVPInfoScene = false;
	private bool iszhenxing = false;
	private bool isGate = false;
	private bool isbattlebefore = false;
    private bool isAddfriend = false;
    private bool isRecommendfriend = false;
    private bool isControlfriend = false;
    private bool isJuexing = false;
    private bool isSkillReset = false;
    private bool istujian = false;
    private bool isFight = false;
    private bool isFightBalance = false;
    private bool isFenjie = false;
    private bool isHecheng = false;
	
	
    /// <summary>
    /// Hidden when Go targets Fight or PVPInfoScene. Shown, if assigned, for any other target on
    /// the switching path.
    /// </summary>
    public GameObject ditu;
    public bool isreset = false;
    /// <summary>
    /// Set to true whenever battlebefore is requested. Nothing in this class clears it.
    /// </summary>
    public bool isshowzdbuton = false;

    /// <summary>
    /// The screen currently treated as shown, and the main shared state of Go. Init sets it to
    /// zhuye. While it is null, a Go case only records its target and shows nothing. DotBeibao and
    /// ActiveTempGo reset it to null when they destroy the bag.
    /// </summary>
    private GameObject tempgo = null;
    private static System.Collections.Generic.Dictionary<string, int> fu; 

	/// <summary>
	/// Unity runs Awake before Start, so my is set by the time Start here, or another script, calls
	/// Go.
	/// </summary>
	void  Awake()
	{
		my = this;
	}

    /// <summary>
    /// Reverses waithidezhuye: tweens zhuye back to the local origin over 0.2 s and up to scale 400
    /// over 0.3 s. The zhuye case starts it right after reactivating zhuye, in place of waitShow.
    /// </summary>
    IEnumerator waitshowzhuye()
    {
        // Yielding 0 resumes on the next frame, so both tweens start one frame after zhuye was
        // activated.
        yield return 0;
        iTween.MoveTo(zhuye, iTween.Hash("position", new Vector3(0, 0, 0), "time", 0.2f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        iTween.ScaleTo(zhuye, iTween.Hash("scale", new Vector3(400, 400, 400), "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
    }

    /// <summary>
    /// Tweens zhuye to local y 279471.2 and scale 1, then deactivates it after 0.3 s, the length of
    /// the longer tween. zhuye therefore stays active while the animation plays. ActiveTempGo
    /// starts this when the current screen is named PanelXMB.
    /// </summary>
    IEnumerator waithidezhuye()
    {
        iTween.MoveTo(zhuye, iTween.Hash("position", new Vector3(0, 279471.2f, 0), "time", 0.2f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        iTween.ScaleTo(zhuye, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        yield return new WaitForSeconds(0.3f);
        zhuye.SetActive(false);


    }


    //游戏流程，跳转场景
    public void Go(scentype type, string sname = null, int flag = 0)
   {
       // With no explicit name, the enum member's text is used; for example, Go(scentype.Mall)
       // switches on "Mall". A flag of 0 runs the screen switch below, and any other flag skips it
       // and loads the Game level. In the switch, each case hides tempgo, sets UserMessage,
       // creates or refreshes the target, makes the target tempgo and usually starts waitShow.
       if (sname == null) sname = type.ToString();

       // Raised on every call, whichever path follows.
       LocatValue.instance.IsRefPlayerInfoShow = true;
       if (PrentAnchor == null) PrentAnchor = GameObject.Find("zhuye/UI Root (2D)/Camera/Anchor");
       // Closes the PannalPinZhi singleton, if one exists, before any screen change.
       if (PannalPinZhi.instance != null) PannalPinZhi.instance.Close();

       SenName = sname;
       // While the PlayerPrefs key XinShouYinDao holds "true", every call invokes
       // XinShouYinDao.my.OnLevelWasLoaded, so XinShouYinDao.my must exist in that state.
       if (PlayerPrefs.GetString("XinShouYinDao") == "true")
       {
           XinShouYinDao.my.OnLevelWasLoaded();
       }
       if (flag == 0)
       {
           // Asking for zhuye while a screen named PanelXMB is current does nothing further. It
           // returns before the switch and also skips the waitxinshou coroutine at the end.
           if (sname == "zhuye" && tempgo != null && tempgo.gameObject.name == "PanelXMB")
           {
               return;
           }

           // On this branch ditu is used without a null check, so it must be assigned for these
           // two targets. The other branch accepts a null ditu.
           if (sname == "Fight" || sname == "PVPInfoScene")
           {
               ditu.SetActive(false);
           }
           else
           {
               if (ditu != null)
                   ditu.SetActive(true);
           }
           //进到下一场景
           switch (sname)
           {
               // Only loads the Game level. tempgo and the screens are left as they are.
               case "Game":
                   Application.LoadLevel("Game");
                   break;
               case "zhuye":

                   // With no current screen, zhuye is only recorded. Otherwise the current screen
                   // is hidden, zhuye is reactivated and tweened in by waitshowzhuye, and its
                   // controllers are re-run by calling their Awake and Start directly.
                   if (tempgo == null)
                   {
                       tempgo = zhuye;
                   }
                   else
                   {
                       ActiveTempGo();
                       zhuye.SetActive(true);
                       StartCoroutine("waitshowzhuye");
                       UserMessage.SetActive(true);
                       tempgo = zhuye;
                       // Fetched again from zhuye each time, because the Ronglian case also writes
                       // this field.
                       ButtonOpenContollers = zhuye.GetComponent<ButtonOpenController>();
                       if (ZhuYeController != null)
                       {
                           {
                               // LoadzhuyeController is called without its own null check, so it
                               // must be assigned whenever ZhuYeController is.
                               ZhuYeController.Start();
                               LoadzhuyeController.Awake();
                               LoadzhuyeController.Start();
                           }
                       }

                       if (ButtonOpenContollers != null)
                       {
                           ButtonOpenContollers.Start();
                       }
                   }
                   break;
               case "Fight":

                   // Audio is muted, UserMessage is hidden and ButtonControl is closed. Any
                   // existing Fight is then destroyed, so a fresh copy of CopyFight is made on
                   // each visit. The clone is not parented to PrentAnchor and no waitShow is
                   // started.
                   if (tempgo == null)
                   {
                       tempgo = Fight;
                   }
                   else
                   {
                       // LocatValue.instance.audio must exist here. The FightBalance case enables
                       // and restarts it again.
                       LocatValue.instance.audio.enabled = false;
                       ActiveTempGo();
                       UserMessage.SetActive(false);
                       ButtonControl.my.IsOpen(false);

                       if (Fight != null)
                       {
                           Destroy(Fight);
                           isFight = false;
                           Fight = null;
                       }

                       // After the destroy above, isFight is false, so in this path a new clone
                       // from CopyFight is made and flagged.
                       if (!isFight)
                       {
                           Fight = Instantiate(CopyFight) as GameObject;
                           isFight = true;
                           Fight.SetActive(true);

                       }
                       tempgo = Fight;
                   }
                   // Unloads assets no longer referenced and forces a garbage collection. This
                   // runs on both branches of the case, after the old Fight has been queued for
                   // destruction.
                   Resources.UnloadUnusedAssets();
                   System.GC.Collect();
                   break;
               case "FightBalance":


                   // With no current screen, FightBalance is only recorded. Otherwise a current
                   // shijieboss clone is just deactivated and keeps its position and scale, while
                   // any other screen goes through ActiveTempGo. No waitShow is started, and
                   // FightBalance(Clone) is also in its excluded list.
                   if (tempgo == null)
                   {
                       tempgo = FightBalance;
                   }
                   else
                   {
                       // Compared by clone name, so only a shijieboss instance made by Go matches
                       // here.
                       if (tempgo.name == "shijieboss(Clone)")
                       {
                           tempgo.SetActive(false);
                       }
                       else
                       {
                           ActiveTempGo();
                       }

                       // Re-enables and restarts the audio that the Fight case disabled.
                       LocatValue.instance.audio.enabled = true;

                       LocatValue.instance.audio.Play();
                       UserMessage.SetActive(false);
                       ButtonControl.my.IsOpen(true);
                       if (!isFightBalance)
                       {
                           GameObject go = Instantiate(FightBalance) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           FightBalance = go;
                           isFightBalance = true;
                           FightBalance.SetActive(true);

                       }
                       else
                       {
                           FightBalance.SetActive(true);
                           FightBalance.transform.localScale = new Vector3(400, 400, 400);
                           FightBalance.transform.localPosition = Vector3.zero;
                           if (FightRewardController == null)
                           {
                               // Looked up only while the field is null. Awake is then re-run on
                               // each reopen to refresh the result display.
                               FightRewardController = FightBalance.transform.FindChild("UI Root (2D)/Camera/Anchor/PanelXMB/zhandoujiesuan").GetComponent<FightReward>();
                           }
                           FightRewardController.Awake();

                       }
                       tempgo = FightBalance;
                   }
                   break;
               case "fb":

                   // The standard pattern: hide the current screen, show UserMessage, clone on the
                   // first visit, otherwise reactivate and run FBControl.Init.
                   if (tempgo == null)
                   {
                       tempgo = fb;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!isfb)
                       {
                           // On the first visit the prefab is cloned, parented under PrentAnchor
                           // and scaled to 400. The fb field then points at the clone, so later
                           // visits take the else branch.
                           GameObject go = Instantiate(fb) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           fb = go;
                           isfb = true;

                           fb.SetActive(true);

                       }
                       else
                       {
                           // Scale is restored to 400 on reuse because several cases park an
                           // outgoing screen at scale 1.
                           fb.SetActive(true);
                           fb.transform.localScale = new Vector3(400, 400, 400);
                           if (FBController == null)
                           {
                               // Looked up under fbMessageMain only while the field is null, and
                               // cached afterwards.
                               FBController = fb.transform.FindChild("fbMessageMain").GetComponent<FBControl>();
                           }
                           FBController.Init();
                       }
                       tempgo = fb;
                   }

                   // waitShow reads tempgo, now the fb screen, and slides it in unless its name is
                   // in the excluded list.
                   StartCoroutine("waitShow");
                   break;
               case "Mall":

                   // Same pattern as fb. MallController is cached after its first lookup, and
                   // reopening calls ChangePanel rather than Awake or Start.
                   if (tempgo == null)
                   {
                       tempgo = Mall;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!ismall)
                       {
                           GameObject go = Instantiate(Mall) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           Mall = go;
                           ismall = true;

                           Mall.SetActive(true);

                       }
                       else
                       {
                           Mall.SetActive(true);
                           Mall.transform.localScale = new Vector3(400, 400, 400);
                           if (MallController == null)
                           {
                               MallController = Mall.transform.FindChild("MallMessageMain").GetComponent<Mall>();
                           }
                           MallController.ChangePanel();
                       }
                       tempgo = Mall;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "friend":

                   // Same pattern as fb, except the Friend component is looked up again on every
                   // reopen and its Start is re-run.
                   if (tempgo == null)
                   {
                       tempgo = friend;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!isfriend)
                       {
                           GameObject go = Instantiate(friend) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           friend = go;
                           isfriend = true;

                           friend.SetActive(true);

                       }
                       else
                       {
                           friend.SetActive(true);
                           friend.transform.localScale = new Vector3(400, 400, 400);
                           FriendController = friend.transform.FindChild("friendMessageMain").GetComponent<Friend>();
                           if (FriendController != null)
                           {
                               FriendController.Start();
                           }
                       }
                       tempgo = friend;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "kaipaichoujiang":

                   // Same pattern as fb. Reopening re-fetches PumpCard and runs its Awake then its
                   // Start.
                   if (tempgo == null)
                   {
                       tempgo = kaipaichoujiang;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!iskaipaichoujiang)
                       {
                           GameObject go = Instantiate(kaipaichoujiang) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           kaipaichoujiang = go;
                           iskaipaichoujiang = true;

                           kaipaichoujiang.SetActive(true);

                       }
                       else
                       {
                           kaipaichoujiang.SetActive(true);
                           kaipaichoujiang.transform.localScale = new Vector3(400, 400, 400);
                           KaiPaiChouJiangController = kaipaichoujiang.transform.FindChild("kaipaichoujiangMessageMain").GetComponent<PumpCard>();
                           if (KaiPaiChouJiangController != null)
                           {
                               KaiPaiChouJiangController.Awake();
                               KaiPaiChouJiangController.Start();
                           }
                       }
                       tempgo = kaipaichoujiang;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "xitongshezhi":

                   // UserMessage is hidden for this screen.
                   if (tempgo == null)
                   {
                       tempgo = xitongshezhi;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(false);
                       if (!isxitongshezhi)
                       {
                           GameObject go = Instantiate(xitongshezhi) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           xitongshezhi = go;
                           isxitongshezhi = true;

                           xitongshezhi.SetActive(true);

                       }
                       else
                       {
                           xitongshezhi.SetActive(true);
                           xitongshezhi.transform.localScale = new Vector3(400, 400, 400);
                           // On reopen the SystemSetting component is fetched, but nothing is
                           // called on it.
                           XiTongSheZhicontroller = xitongshezhi.transform.FindChild("SystemSetting").GetComponent<SystemSetting>();
                           if (XiTongSheZhicontroller != null)
                           {
						
                           }
                       }
                       tempgo = xitongshezhi;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "huodong":
                   // When the current screen is a shijieboss or xinyuan clone, it is only
                   // deactivated, without being parked. Any other current screen goes through
                   // ActiveTempGo. huodong is then activated and scaled to 400 on both the first
                   // and later visits, with no controller refresh.
                   if (tempgo == null)
                   {
                       tempgo = huodong;
                   }
                   else
                   {
                       //如果有全球boss 隐藏，避免显示bug
                       if (tempgo.name == "shijieboss(Clone)" || tempgo.name == "xinyuan(Clone)")
                       {
                           tempgo.SetActive(false);
                           // Puts huodong at the local origin directly, since the screen just left
                           // was not parked.
                           huodong.transform.localPosition = Vector3.zero;
                       }
                       else
                       {
                           ActiveTempGo();
                       }
                       if (!ishuodong)
                       {
                           GameObject go = Instantiate(huodong) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           huodong = go;
                           ishuodong = true;

                       }
                       huodong.SetActive(true);
                       huodong.transform.localScale = new Vector3(400, 400, 400);
                       UserMessage.SetActive(true);
                       tempgo = huodong;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "AddFund":

                   // Same pattern as fb. Reopening re-runs AddFundController's Awake then
                   // OnFirstClick.
                   if (tempgo == null)
                   {
                       tempgo = AddFund;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!isAddFund)
                       {
                           GameObject go = Instantiate(AddFund) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           AddFund = go;
                           isAddFund = true;

                           AddFund.SetActive(true);

                       }
                       else
                       {
                           AddFund.SetActive(true);
                           AddFund.transform.localScale = new Vector3(400, 400, 400);
                           AddFundController = AddFund.transform.FindChild("AddFundMessageMain").GetComponent<AddFundController>();
                           if (AddFundController != null)
                           {
                               AddFundController.Awake();
                               AddFundController.OnFirstClick();
                           }
                       }
                       tempgo = AddFund;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "xinyuan":

                   // UserMessage is hidden. Position is forced to the origin on both paths, and
                   // xinyuan(Clone) is in waitShow's excluded list, so it appears in place without
                   // sliding.
                   if (tempgo == null)
                   {
                       tempgo = xinyuan;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(false);
                       if (!isxinyuan)
                       {
                           GameObject go = Instantiate(xinyuan) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;

                           xinyuan = go;
                           isxinyuan = true;

                           xinyuan.SetActive(true);


                       }
                       else
                       {
                           xinyuan.SetActive(true);
                           xinyuan.transform.localScale = new Vector3(400, 400, 400);
                           xinyuan.transform.localPosition = Vector3.zero;
                           XinYuanController = xinyuan.transform.FindChild("xinyuanMessageMain").GetComponent<Dream>();
                           if (XinYuanController != null)
                           {
                               XinYuanController.Awake();
                           }

                       }
                       tempgo = xinyuan;
                   }
                   StartCoroutine("waitShow");

                   break;
               case "shijieboss":

                   // With a current screen, ActiveTempGo runs first, then the old screen is also
                   // parked at local y 279471.2 and scale 1. Reopening zeroes the position and
                   // re-runs ShijiebossControl.Start.
                   if (tempgo == null)
                   {
                       tempgo = shijieboss;
                   }
                   else
                   {
                       ActiveTempGo();
                       // ActiveTempGo sets tempgo to null when it destroys the bag, hence the
                       // check before parking.
                       if (tempgo != null) { tempgo.transform.localPosition = new Vector3(0, 279471.2f, 0); tempgo.transform.localScale = Vector3.one; }
                       UserMessage.SetActive(false);
                       if (!isshijieboss)
                       {
                           GameObject go = Instantiate(shijieboss) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           shijieboss = go;
                           isshijieboss = true;

                           shijieboss.SetActive(true);

                       }
                       else
                       {
                           shijieboss.SetActive(true);
                           shijieboss.transform.localScale = new Vector3(400, 400, 400);
                           shijieboss.transform.localPosition = Vector3.zero;
                           ShiJieBossController = shijieboss.transform.FindChild("shijiebossMessageMain").GetComponent<ShijiebossControl>();
                           if (ShiJieBossController != null)
                           {
                               ShiJieBossController.Start();
                           }
                       }
                       tempgo = shijieboss;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "huodong3":

                   // Reopening fetches four components: three from huodong3MessageMain and one
                   // from a deep child path. Each one found is re-initialised. GateController
                   // written here is the same field the Gate case uses.
                   if (tempgo == null)
                   {
                       tempgo = huodong3;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!ishuodong3)
                       {
                           GameObject go = Instantiate(huodong3) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           huodong3 = go;
                           ishuodong3 = true;

                           huodong3.SetActive(true);

                       }
                       else
                       {
                           huodong3.SetActive(true);
                           huodong3.transform.localScale = new Vector3(400, 400, 400);
                           HuoDong3Controller = huodong3.transform.FindChild("huodong3MessageMain").GetComponent<HuoDong>();
                           SendMsgInGKController = huodong3.transform.FindChild("huodong3MessageMain").GetComponent<SendMsgInGK>();
                           GateController = huodong3.transform.FindChild("huodong3MessageMain").GetComponent<GateControl>();
                           ActiveButtonController = huodong3.transform.FindChild("UI Root (2D)/Camera/Anchor/PanelXMB/huodong2/huodongtiaozhan/TopPanel/Gridepanel/Grid/tiaozhanneirong").GetComponent<ActiveButton>();
                           if (HuoDong3Controller != null)
                           {
                               HuoDong3Controller.Awake();
                           }
                           if (SendMsgInGKController != null)
                           {
                               SendMsgInGKController.Awake();
                           }
                           if (GateController != null)
                           {
                               GateController.Init();
                           }
                           if (ActiveButtonController != null)
                           {
                               ActiveButtonController.Awake();
                           }
                       }
                       tempgo = huodong3;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "mail":

                   // Same pattern as fb. Reopening re-fetches Mail and re-runs its Start.
                   if (tempgo == null)
                   {
                       tempgo = mail;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!ismail)
                       {
                           GameObject go = Instantiate(mail) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           mail = go;
                           ismail = true;

                           mail.SetActive(true);

                       }
                       else
                       {
                           mail.SetActive(true);
                           mail.transform.localScale = new Vector3(400, 400, 400);
                           MailController = mail.transform.FindChild("mailMessageMain").GetComponent<Mail>();
                           if (MailController != null)
                           {
                               MailController.Start();
                           }
                       }

                       tempgo = mail;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "Hinfo":

                   // Same pattern as fb. Reopening re-fetches hinfoControl and re-runs its Awake.
                   if (tempgo == null)
                   {
                       tempgo = Hinfo;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!isHinfo)
                       {
                           GameObject go = Instantiate(Hinfo) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           Hinfo = go;
                           isHinfo = true;

                           Hinfo.SetActive(true);

                       }
                       else
                       {
                           Hinfo.SetActive(true);
                           Hinfo.transform.localScale = new Vector3(400, 400, 400);
                           HinFoController = Hinfo.transform.FindChild("HinfoMessageMain").GetComponent<hinfoControl>();
                           if (HinFoController != null)
                           {
                               HinFoController.Awake();
                           }
                       }
                       tempgo = Hinfo;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "beibao":

                   // ActiveTempGo is not called here. The current screen is parked at local y
                   // 279471.2 and scale 1, unless it is a zhuangbei, hdeploy or Juexing clone,
                   // which keep their position. It is then deactivated.
                   if (tempgo == null)
                   {
                       tempgo = beibao;
                   }
                   else
                   {
                       //背包去锁查，避免被刷掉
                       if (tempgo.name == "zhuangbei(Clone)" || tempgo.name == "hdeploy(Clone)" || tempgo.name == "Juexing(Clone)")
                       {
                       }
                       else
                       {
                           tempgo.transform.localPosition = new Vector3(0, 279471.2f, 0); tempgo.transform.localScale = Vector3.one;
                       }
                       tempgo.SetActive(false);
                       UserMessage.SetActive(true);
                       // The new clone is made from beibaocopy. The reuse branch runs only while
                       // isbeibao is still set, that is, when the previous bag clone was not
                       // destroyed by DotBeibao or ActiveTempGo, for example when the bag itself
                       // is the current screen.
                       if (!isbeibao)
                       {
                           GameObject go = Instantiate(beibaocopy) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           beibao = go;
                           isbeibao = true;

                           beibao.SetActive(true);

                       }
                       else
                       {
                           beibao.SetActive(true);
                           beibao.transform.localScale = new Vector3(400, 400, 400);
                           BagController = beibao.transform.FindChild("beibaoMessageMain").GetComponent<BagControl>();
                           if (BagController != null)
                           {
                               BagController.Awake();
                               BagController.Start();
                           }
                       }
                       tempgo = beibao;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "Hupgrade2":


                   // The current screen is parked and deactivated directly, then DotBeibao
                   // destroys it if it was the bag. UserMessage is hidden on both paths.
                   if (tempgo == null)
                   {
                       tempgo = Hupgrade2;
                   }
                   else
                   {
                       tempgo.transform.localPosition = new Vector3(0, 279471.2f, 0); tempgo.transform.localScale = Vector3.one;
                       tempgo.SetActive(false);
                       // If tempgo was the bag, it is destroyed here and tempgo becomes null until
                       // the assignment at the end of the case.
                       DotBeibao();
                       if (!isHupgrade2)
                       {
                           GameObject go = Instantiate(Hupgrade2) as GameObject;
                           Hupgrade2 = go;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           isHupgrade2 = true;

                           Hupgrade2.SetActive(true);

                       }
                       else
                       {
                           Hupgrade2.SetActive(true);
                           Hupgrade2.transform.localScale = new Vector3(400, 400, 400);
                           Hupgrade2.transform.localPosition = Vector3.zero;
                           // These static singletons are reset before the components under
                           // Hupgrade2MessageMain are re-fetched and awakened, so
                           // HinfoLvUpControl.my and HinfoPreviewControl.my must exist by then.
                           HinfoLvUpControl.my.m_card.Reset();
                           HinfoLvUpControl.my.InitTx();
                           HinfoPreviewControl.my.InitLabel();
                           HinfoLvUpController = Hupgrade2.transform.FindChild("Hupgrade2MessageMain").GetComponent<HinfoLvUpControl>();
                           HinfoPreviewController = Hupgrade2.transform.FindChild("Hupgrade2MessageMain").GetComponent<HinfoPreviewControl>();
                           if (HinfoLvUpController != null)
                           {
                               HinfoLvUpController.Awake();
                           }
                           if (HinfoPreviewController != null)
                           {
                               HinfoPreviewController.Awake();
                           }
                       }
                       // UserMessage is hidden only after the screen is set up.
                       UserMessage.SetActive(false);
                       tempgo = Hupgrade2;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "chengjiu":
                   // The PlayerPrefs value is cleared on every chengjiu request, including when
                   // tempgo is null.
                   PlayerPrefs.SetInt("shengongfang", 0);
                   if (tempgo == null)
                   {
                       tempgo = chengjiu;
                   }
                   else
                   {
                       // Unlike the other cases, the clone is made before ActiveTempGo hides the
                       // current screen. Activation and scale 400 then apply on both first and
                       // later visits, with no controller refresh.
                       if (!ischengjiu)
                       {
                           GameObject go = Instantiate(chengjiu) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           chengjiu = go;
                           ischengjiu = true;
                       }
                       ActiveTempGo();
                       chengjiu.SetActive(true);
                       chengjiu.transform.localScale = new Vector3(400, 400, 400);
                       UserMessage.SetActive(true);
                       tempgo = chengjiu;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "Ronglian":


                   // Same pattern as fb. Reopening awakens RonglianControl and restarts the
                   // ButtonOpenController on RonglianMessageMain, overwriting the field the zhuye
                   // case also uses.
                   if (tempgo == null)
                   {
                       tempgo = Ronglian;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!isRonglian)
                       {
                           GameObject go = Instantiate(Ronglian) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           Ronglian = go;
                           isRonglian = true;

                           Ronglian.SetActive(true);

                       }
                       else
                       {
                           Ronglian.SetActive(true);
                           Ronglian.transform.localScale = new Vector3(400, 400, 400);
                           RonglianController = Ronglian.transform.FindChild("RonglianMessageMain").GetComponent<RonglianControl>();
                           ButtonOpenContollers = Ronglian.transform.FindChild("RonglianMessageMain").GetComponent<ButtonOpenController>();
                           if (RonglianController != null)
                           {
                               RonglianController.Awake();
                           }
                           if (ButtonOpenContollers)
                           {
                               ButtonOpenContollers.Start();
                           }
                       }
                       tempgo = Ronglian;
                   }

                   StartCoroutine("waitShow");
                   break;
               case "zhuangbei":

                   // With a current screen, a Ronglian or beibao clone is only deactivated and
                   // keeps its position, while any other screen goes through ActiveTempGo.
                   // DotBeibao then destroys the bag if it is still tempgo. UserMessage is hidden
                   // and the screen is placed at the origin on both paths.
                   if (tempgo == null)
                   {
                       tempgo = zhuangbei;
                   }
                   else
                   {
                       //装备界面需要去除查重，装备界面刷新会导致下方界面也刷新
                       if (tempgo.name == "Ronglian(Clone)" || tempgo.name == "beibao(Clone)")
                       {
                           tempgo.SetActive(false);
                       }
                       else
                       {
                           ActiveTempGo();
                       }
                       // Matches the bag by reference, so it destroys it regardless of the clone's
                       // name.
                       DotBeibao();
                       UserMessage.SetActive(false);
                       if (!iszhuangbei)
                       {
                           GameObject go = Instantiate(zhuangbei) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           zhuangbei = go;
                           iszhuangbei = true;

                           zhuangbei.SetActive(true);

                       }
                       else
                       {
                           zhuangbei.SetActive(true);
                           zhuangbei.transform.localScale = new Vector3(400, 400, 400);
                           zhuangbei.transform.localPosition = Vector3.zero;
                           // Reopening re-initialises Equip with Init, InitEquipIcon and InitLabel
                           // in that order, and resets the Card found under a deep child path.
                           EquipController = zhuangbei.transform.FindChild("zhuangbeiMessageMain").GetComponent<Equip>();

                           CardController = zhuangbei.transform.FindChild("UI Root (2D)/Camera/Anchor/Hdeploy/zhuangbei/kapai").GetComponent<Card>();
                           if (EquipController != null)
                           {
                               EquipController.Init();
                               EquipController.InitEquipIcon();
                               EquipController.InitLabel();
                           }
                           if (CardController != null)
                           {
                               CardController.Reset();
                           }
                       }
                       tempgo = zhuangbei;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "Hdeploy":

                   // Uses the same leave logic as zhuangbei, including DotBeibao. Reopening
                   // re-fetches Hdeploy2 under hdeployMessageMain.
                   if (tempgo == null)
                   {
                       tempgo = Hdeploy;
                   }
                   else
                   {
                       //装备界面需要去除查重，装备界面刷新会导致下方界面也刷新
                       if (tempgo.name == "Ronglian(Clone)" || tempgo.name == "beibao(Clone)")
                       {
                           tempgo.SetActive(false);
                       }
                       else
                       {
                           ActiveTempGo();
                       }
                       DotBeibao();
                       UserMessage.SetActive(false);
                       if (!isHdeploy)
                       {
                           GameObject go = Instantiate(Hdeploy) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           Hdeploy = go;
                           isHdeploy = true;

                           Hdeploy.SetActive(true);

                       }
                       else
                       {
                           Hdeploy.SetActive(true);
                           Hdeploy.transform.localScale = new Vector3(400, 400, 400);
                           Hdeploy.transform.localPosition = Vector3.zero;
                           Hdeploy2Controller = Hdeploy.transform.FindChild("hdeployMessageMain").GetComponent<Hdeploy2>();
                           if (Hdeploy2Controller != null)
                           {
                               // Awake is called before Start here, the same order Unity uses for
                               // a fresh object.
                               Hdeploy2Controller.Awake();
                               Hdeploy2Controller.Start();
                           }
                       }
                       tempgo = Hdeploy;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "zhenxing":

                   // Neither ActiveTempGo nor DotBeibao is used here. A PanelXMB screen is parked
                   // and deactivated at once, without the hide tween, and any other screen is
                   // simply deactivated. A bag left this way stays alive with isbeibao still set.
                   if (tempgo == null)
                   {
                       tempgo = zhenxing;
                   }
                   else
                   {
                       if (tempgo.name == "PanelXMB")
                       {
                           // The same parked pose waithidezhuye tweens zhuye to: local y 279471.2
                           // and scale 1.
                           tempgo.transform.localPosition = new Vector3(0, 279471.2f, 0); tempgo.transform.localScale = Vector3.one;
                           tempgo.SetActive(false);
                       }
                       else
                       {
                           tempgo.SetActive(false);
                       }
                       UserMessage.SetActive(false);
                       if (!iszhenxing)
                       {
                           GameObject go = Instantiate(zhenxing) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           zhenxing = go;
                           iszhenxing = true;

                           zhenxing.SetActive(true);
                       }
                       else
                       {
                           zhenxing.SetActive(true);
                           zhenxing.transform.localScale = new Vector3(400, 400, 400);
                           zhenxing.transform.localPosition = Vector3.zero;
                           ZhenXingController = zhenxing.transform.FindChild("zhenxingMessageMain").GetComponent<ZhenXing>();
                           if (ZhenXingController != null)
                           {
                               ZhenXingController.Awake();
                           }
                       }

                   }
                   // Assigned outside the else, so it also runs on the null-tempgo path, where it
                   // repeats the assignment above.
                   tempgo = zhenxing;
                   StartCoroutine("waitShow");
                   break;

               case "paihangbang":

                   // Same pattern as fb. Reopening re-fetches PaiHangBang and re-runs its Awake.
                   if (tempgo == null)
                   {
                       tempgo = paihangbang;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!ispaihangbang)
                       {
                           GameObject go = Instantiate(paihangbang) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           paihangbang = go;
                           ispaihangbang = true;

                           paihangbang.SetActive(true);

                       }
                       else
                       {
                           paihangbang.SetActive(true);
                           paihangbang.transform.localScale = new Vector3(400, 400, 400);
                           PaiHangBangController = paihangbang.transform.FindChild("paihangbangMessageMain").GetComponent<PaiHangBang>();
                           if (PaiHangBangController != null)
                           {
                               PaiHangBangController.Awake();
                           }
                       }
                       tempgo = paihangbang;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "PVPInfoScene":

                   // Leaves the current screen the same way the zhenxing case does and hides
                   // UserMessage. Reopening calls PVPInfoController.Reset. ditu was already hidden
                   // above for this target.
                   if (tempgo == null)
                   {
                       tempgo = PVPInfoScene;
                   }
                   else
                   {
                       if (tempgo.name == "PanelXMB")
                       {
                           tempgo.transform.localPosition = new Vector3(0, 279471.2f, 0); tempgo.transform.localScale = Vector3.one;
                           tempgo.SetActive(false);
                       }
                       else
                       {
                           tempgo.SetActive(false);
                       }
                       UserMessage.SetActive(false);
                       if (!isPVPInfoScene)
                       {
                           GameObject go = Instantiate(PVPInfoScene) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           PVPInfoScene = go;
                           isPVPInfoScene = true;

                           PVPInfoScene.SetActive(true);

                       }
                       else
                       {
                           PVPInfoScene.SetActive(true);
                           PVPInfoScene.transform.localScale = new Vector3(400, 400, 400);
                           PVPInfoController = PVPInfoScene.transform.FindChild("PVPInfoController").GetComponent<PVPInfoController>();
                           if (PVPInfoController != null)
                           {
                               PVPInfoController.Reset();
                           }
                       }

                       // Opened on both the first and later visits.
                       ButtonControl.my.IsOpen(true);

                       tempgo = PVPInfoScene;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "battlebefore":
                   // my is this instance once Awake has run, so this sets this object's own flag.
                   my.isshowzdbuton = true;
                   if (tempgo == null)
                   {
                       tempgo = battlebefore;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(false);
                       if (!isbattlebefore)
                       {
                           GameObject go = Instantiate(battlebefore) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           battlebefore = go;
                           isbattlebefore = true;

                           go.SetActive(true);
                           // Both branches look up BattleControl and ReciveFightMsg only while
                           // BattleController is null, then call Init on both. ActiveTempGo pairs
                           // this with ReciveFightMsg.OnDestroy when battlebefore is left.
                           if (BattleController == null)
                           {
                               BattleController = battlebefore.transform.FindChild("battlebeforeMessageMain").GetComponent<BattleControl>();
                               ReciveFightMsgController = battlebefore.transform.FindChild("battlebeforeMessageMain").GetComponent<ReciveFightMsg>();
                           }

                           BattleController.Init();
                           ReciveFightMsgController.Init();


                       }
                       else
                       {
                           battlebefore.SetActive(true);
                           battlebefore.transform.localScale = new Vector3(400, 400, 400);
                           battlebefore.transform.localPosition = Vector3.zero;
                           if (BattleController == null)
                           {
                               BattleController = battlebefore.transform.FindChild("battlebeforeMessageMain").GetComponent<BattleControl>();
                               ReciveFightMsgController = battlebefore.transform.FindChild("battlebeforeMessageMain").GetComponent<ReciveFightMsg>();
                           }

                           BattleController.Init();
                           ReciveFightMsgController.Init();
                       }
                       tempgo = battlebefore;
                   }
                   StartCoroutine("waitShow");
                   break;

               // With a current screen, a live Fight is destroyed and isFight cleared before the
               // current screen is hidden. The Fight field keeps the destroyed reference, which
               // Unity then compares equal to null. tempgo is set inside both branches, and no
               // waitShow is started.
               case "Gate":

                   if (tempgo == null)
                   {
                       tempgo = Gate;
                   }
                   else
                   {
                       // The Fight case tests Fight against null before destroying it again, so
                       // this destroyed reference is not destroyed twice.
                       if (isFight && Fight != null)
                       {
                           isFight = false;
                           Destroy(Fight);
                       }
                       ActiveTempGo();
                       UserMessage.SetActive(false);
                       if (!isGate)
                       {
                           GameObject go = Instantiate(Gate) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           Gate = go;
                           // tempgo is set here rather than after the if/else, as it is in most
                           // cases.
                           tempgo = Gate;
                           isGate = true;

                           go.SetActive(true);

                       }
                       else
                       {
                           Gate.SetActive(true);
                           Gate.transform.localScale = new Vector3(400, 400, 400);
                           Gate.transform.localPosition = Vector3.zero;
                           tempgo = Gate;
                           GateController = Gate.transform.FindChild("GateMessageMain").GetComponent<GateControl>();
                           if (GateController != null)
                           {
                               GateController.Init();
                           }

                       }

                   }

                   break;
               case "Addfriend":

                   // Same pattern as fb. Reopening re-fetches AddFriend under AddfriendMessageMain
                   // and re-runs Start. The Recommendfriend and Controlfriend cases that follow
                   // differ only in their component and child names.
                   if (tempgo == null)
                   {
                       tempgo = Addfriend;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!isAddfriend)
                       {
                           GameObject go = Instantiate(Addfriend) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           Addfriend = go;
                           isAddfriend = true;

                           Addfriend.SetActive(true);

                       }
                       else
                       {
                           Addfriend.SetActive(true);
                           Addfriend.transform.localScale = new Vector3(400, 400, 400);
                           AddFriendController = Addfriend.transform.FindChild("AddfriendMessageMain").GetComponent<AddFriend>();
                           if (AddFriendController != null)
                           {
                               AddFriendController.Start();
                           }
                       }

                       tempgo = Addfriend;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "Recommendfriend":

                   if (tempgo == null)
                   {
                       tempgo = Recommendfriend;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!isRecommendfriend)
                       {
                           GameObject go = Instantiate(Recommendfriend) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           Recommendfriend = go;
                           isRecommendfriend = true;

                           Recommendfriend.SetActive(true);

                       }
                       else
                       {
                           Recommendfriend.SetActive(true);
                           Recommendfriend.transform.localScale = new Vector3(400, 400, 400);
                           RecommendFriendController = Recommendfriend.transform.FindChild("RecommendfriendMessageMain").GetComponent<RecommendFriend>();
                           if (RecommendFriendController != null)
                           {
                               RecommendFriendController.Start();
                           }
                       }

                       tempgo = Recommendfriend;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "Controlfriend":

                   if (tempgo == null)
                   {
                       tempgo = Controlfriend;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(true);
                       if (!isControlfriend)
                       {
                           GameObject go = Instantiate(Controlfriend) as GameObject;
                           Controlfriend = go;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           isControlfriend = true;

                           Controlfriend.SetActive(true);

                       }
                       else
                       {
                           Controlfriend.SetActive(true);
                           Controlfriend.transform.localScale = new Vector3(400, 400, 400);
                           ControlFriendController = Controlfriend.transform.FindChild("ControlfriendMessageMain").GetComponent<ControlFriend>();
                           if (ControlFriendController != null)
                           {
                               ControlFriendController.Start();
                           }
                       }

                       tempgo = Controlfriend;
                   }
                   StartCoroutine("waitShow");
                   break;
               case "Juexing":

                   // The current screen is only deactivated, neither parked nor passed through
                   // ActiveTempGo. DotBeibao then destroys it if it is the bag.
                   if (tempgo == null)
                   {
                       tempgo = Juexing;
                   }
                   else
                   {
                       tempgo.SetActive(false);
                       DotBeibao();
                       UserMessage.SetActive(false);
                       if (!isJuexing)
                       {
                           GameObject go = Instantiate(Juexing) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           Juexing = go;
                           isJuexing = true;
                           Juexing.SetActive(true);

                       }
                       else
                       {
                           Juexing.SetActive(true);
                           Juexing.transform.localScale = new Vector3(400, 400, 400);
                           Juexing.transform.localPosition = Vector3.zero;
                           AwakeUpSkillController = Juexing.transform.FindChild("JuexingMessageMain").GetComponent<AwakeUpSkill>();
                           if (AwakeUpSkillController != null)
                           {
                               AwakeUpSkillController.Awake();
                           }
                       }

                       tempgo = Juexing;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "SkillReset":

                   // Leaves through ActiveTempGo and hides UserMessage.
                   if (tempgo == null)
                   {
                       tempgo = SkillReset;
                   }
                   else
                   {
                       ActiveTempGo();
                       UserMessage.SetActive(false);
                       if (!isSkillReset)
                       {
                           // The clone is neither parented to PrentAnchor nor scaled to 400.
                           // Reopening sets scale 1 and re-runs SkillRest.Start.
                           GameObject go = Instantiate(SkillReset) as GameObject;
                           SkillReset = go;
                           isSkillReset = true;

                           SkillReset.SetActive(true);

                       }
                       else
                       {
                           SkillReset.SetActive(true);
                           SkillReset.transform.localScale = new Vector3(1, 1, 1);
                           SkillRestController = SkillReset.transform.FindChild("SkillResetMessageMain").GetComponent<SkillRest>();
                           if (SkillRestController != null)
                           {
                               SkillRestController.Start();
                           }
                       }
                       tempgo = SkillReset;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "tujian":

                   // A PanelXMB screen is parked but stays active, and xitongshezhi and hdeploy
                   // clones are deactivated. Any other current screen is neither parked nor
                   // deactivated here. The TuJian component fetched on reopen has nothing called
                   // on it.
                   if (tempgo == null)
                   {
                       tempgo = tujian;
                   }
                   else
                   {
                       if (tempgo.name == "PanelXMB")
                       {
                           tempgo.transform.localPosition = new Vector3(0, 279471.2f, 0); tempgo.transform.localScale = Vector3.one;
                       }
                       else if (tempgo.name == "xitongshezhi(Clone)" || tempgo.name == "hdeploy(Clone)")
                       {
                           tempgo.SetActive(false);
                       }
                       UserMessage.SetActive(false);
                       if (!istujian)
                       {
                           GameObject go = Instantiate(tujian) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           tujian = go;
                           istujian = true;
                           tujian.SetActive(true);

                       }
                       else
                       {
                           tujian.SetActive(true);
                           tujian.transform.localScale = new Vector3(400, 400, 400);
                           tujian.transform.localPosition = Vector3.zero;
                           TuJianController = tujian.transform.FindChild("tujianMessageMain").GetComponent<TuJian>();
                           if (TuJianController != null)
                           {

                           }
                       }

                       tempgo = tujian;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "kapaifenjie":

                   // Same leave logic as zhuangbei, including DotBeibao.
                   if (tempgo == null)
                   {
                       tempgo = kapaifenjie;
                   }
                   else
                   {
                       //装备界面需要去除查重，装备界面刷新会导致下方界面也刷新
                       if (tempgo.name == "Ronglian(Clone)" || tempgo.name == "beibao(Clone)")
                       {
                           tempgo.SetActive(false);
                       }
                       else
                       {
                           ActiveTempGo();
                       }
                       DotBeibao();
                       UserMessage.SetActive(false);
                       if (!isFenjie)
                       {
                           GameObject go = Instantiate(kapaifenjie) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           kapaifenjie = go;
                           isFenjie = true;
                           kapaifenjie.SetActive(true);

                       }
                       else
                       {
                           kapaifenjie.SetActive(true);
                           kapaifenjie.transform.localScale = new Vector3(400, 400, 400);
                           kapaifenjie.transform.localPosition = Vector3.zero;
                           kapaiFenjieController = kapaifenjie.transform.FindChild("fenjieMessageMain").GetComponent<kapaiFenjieControl>();
                           if (kapaiFenjieController != null)
                           {
                               kapaiFenjieController = kapaifenjie.transform.FindChild("fenjieMessageMain").GetComponent<kapaiFenjieControl>();
                           }
                           // Called without a null check, so fenjieMessageMain must carry a
                           // kapaiFenjieControl.
                           kapaiFenjieController.Awake();
                       }
                       tempgo = kapaifenjie;
                   }
                   StartCoroutine("waitShow");
                   break;

               case "kapaihecheng":

                   // Like kapaifenjie but without DotBeibao, with its component under
                   // juhunMessageMain, which must be present because Awake is called without a
                   // null check.
                   if (tempgo == null)
                   {
                       tempgo = kapaihecheng;
                   }
                   else
                   {
                       //装备界面需要去除查重，装备界面刷新会导致下方界面也刷新
                       if (tempgo.name == "Ronglian(Clone)" || tempgo.name == "beibao(Clone)")
                       {
                           tempgo.SetActive(false);
                       }
                       else
                       {
                           ActiveTempGo();
                       }
                       UserMessage.SetActive(false);
                       if (!isHecheng)
                       {
                           GameObject go = Instantiate(kapaihecheng) as GameObject;
                           go.transform.parent = PrentAnchor.transform;
                           go.transform.localScale = new Vector3(400, 400, 400);
                           go.transform.localPosition = Vector3.zero;
                           kapaihecheng = go;
                           isHecheng = true;
                           kapaihecheng.SetActive(true);

                       }
                       else
                       {
                           kapaihecheng.SetActive(true);
                           kapaihecheng.transform.localScale = new Vector3(400, 400, 400);
                           kapaihecheng.transform.localPosition = Vector3.zero;
                           kapaiHechengController = kapaihecheng.transform.FindChild("juhunMessageMain").GetComponent<kapaiHechengControl>();
                           if (kapaiHechengController != null)
                           {
                               kapaiHechengController = kapaihecheng.transform.FindChild("juhunMessageMain").GetComponent<kapaiHechengControl>();
                           }
                           kapaiHechengController.Awake();
                       }
                       tempgo = kapaihecheng;
                   }
                   StartCoroutine("waitShow");
                   break;
           }
       }
       else
           Application.LoadLevel("Game");
       // Reached after both the switch and the non-zero flag path. Only the zhuye early return
       // skips it.
       try
       {
           StartCoroutine("waitxinshou");
       }
       catch
       {
       }

  }

    /// <summary>
    /// Destroys the bag only when it is the current screen, clearing beibao, tempgo and isbeibao
    /// together, then unloads unused assets and forces a collection. For any other tempgo it does
    /// nothing, and afterwards tempgo may be null.
    /// </summary>
    private void DotBeibao()
    {
        // Reference comparison, so it matches whichever bag clone is live, whatever its name.
        if (tempgo == beibao)
        {
            isbeibao = false;
            Destroy(tempgo);
            beibao = null;
            tempgo = null;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }

    private void ActiveTempGo()
    {
        // Runs on every hide through this method, before the current screen is handled.
        ShowBattleChangeSprite.xShowBattleChangeSprite.SetShowBattles();
        // The bag is destroyed rather than hidden, exactly as in DotBeibao. tempgo is null
        // afterwards, so the parking step below is skipped.
        if (tempgo == beibao)
        {
            isbeibao = false;
            Destroy(tempgo);
            beibao = null;
            tempgo = null;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        else if (tempgo == battlebefore)
        {
            // Leaving battlebefore calls ReciveFightMsg.OnDestroy directly before deactivating,
            // matching the Init calls Go makes on entry.
            if (ReciveFightMsgController != null)
            {
                ReciveFightMsgController.OnDestroy();
            }
            tempgo.SetActive(false);
        }
        else if (tempgo != null && tempgo.name == "PanelXMB")
        {
            // zhuye is animated out and deactivated 0.3 s later by the coroutine, instead of at
            // once.
            StartCoroutine("waithidezhuye");
        }
        else
        {
            // Callers reach this method only with a non-null tempgo, which this branch relies on.
            tempgo.SetActive(false);
        }

        // Parks the old screen at local y -600000 unless its name is in this list, the same list
        // waitShow checks. For example, leaving Mall parks its clone here, and on the next visit
        // waitShow slides it from that y to the origin. Screens named in the list are instead
        // positioned by Go itself.
        if (tempgo != null && tempgo.name != "PanelXMB" && tempgo.name != "Gate(Clone)" && tempgo.name != "FightBalance(Clone)" && tempgo.name != "battlebefore(Clone)" && tempgo.name != "Hupgrade2(Clone)" && tempgo.name != "zhenxing(Clone)" && tempgo.name != "shijieboss(Clone)" && tempgo.name != "tujian(Clone)" && tempgo.name != "zhuangbei(Clone)" && tempgo.name != "hdeploy(Clone)" && tempgo.name != "Juexing(Clone)" && tempgo.name != "kapaifenjie(Clone)" && tempgo.name != "kapaihecheng(Clone)" && tempgo.name != "xinyuan(Clone)" && tempgo.name != "PVPInfoScene(Clone)")
        {
            tempgo.transform.localPosition = new Vector3(0, -600000f, 0);
        }

    }

    /// <summary>
    /// Starts from the same parked y, waits 0.1 s, then tweens tempgo to the local origin over 0.4
    /// s with easeInOutBack. The name test runs once before the wait, and tempgo is read again for
    /// the tween.
    /// </summary>
    IEnumerator waitShow()
    {
        if (tempgo != null && tempgo.name != "PanelXMB" && tempgo.name != "Gate(Clone)" && tempgo.name != "FightBalance(Clone)" && tempgo.name != "battlebefore(Clone)" && tempgo.name != "Hupgrade2(Clone)" && tempgo.name != "zhenxing(Clone)" && tempgo.name != "shijieboss(Clone)" && tempgo.name != "tujian(Clone)" && tempgo.name != "zhuangbei(Clone)" && tempgo.name != "hdeploy(Clone)" && tempgo.name != "Juexing(Clone)" && tempgo.name != "kapaifenjie(Clone)" && tempgo.name != "kapaihecheng(Clone)" && tempgo.name != "xinyuan(Clone)" && tempgo.name != "PVPInfoScene(Clone)")
        {
            tempgo.transform.localPosition = new Vector3(0, -600000f, 0);
            // The 0.1 s pause lets the new screen be drawn at the parked position before the slide
            // begins.
            yield return new WaitForSeconds(0.1f);
            iTween.MoveTo(tempgo, iTween.Hash("position", new Vector3(0, 0, 0), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        }

    }

    /// <summary>
    /// Started near the end of Go inside a try with an empty catch. After 0.5 s it acts only when
    /// XinShouYinDao.my exists.
    /// </summary>
    IEnumerator waitxinshou()
    {
        yield return new WaitForSeconds(0.5f);

        // When the guide's sequence has reached 90 or more, its "Buttons" group is re-enabled. If
        // zhuye's GridePanel is found, the horizontal scale of its UIDraggablePanel is set to 1.
        if (XinShouYinDao.my != null && XinShouYinDao.my.sequence >= 90)
        {
            XinShouYinDao.my.EnableAllButtons("Buttons");
            GameObject xGridePanel = GameObject.Find("zhuye/UI Root (2D)/Camera/Anchor/PanelXMB/ZhuYe/GridePanel");
            if (xGridePanel != null)
            {
                xGridePanel.GetComponent<UIDraggablePanel>().scale.x = 1;
            }
        }
    }
    /// <summary>
    /// Init runs first, so tempgo is zhuye and Go takes its full path rather than the null-tempgo
    /// shortcut. Any of eight screen names stored in LocatValue.instance.sencename is then opened.
    /// A zhuye value hits Go's early return when the current screen is named PanelXMB.
    /// </summary>
    void Start()
    {
        Init();
        if (LocatValue.instance.sencename == "fb")
        {
           
            Go(scentype.fb, "fb", 0);
        }
        if (LocatValue.instance.sencename == "huodong3")
        {
           
            Go(scentype.huodong3, "huodong3", 0);
        }
        if (LocatValue.instance.sencename == "huodong")
        {
            Go(scentype.huodong, "huodong", 0);

        }
        if (LocatValue.instance.sencename == "zhuye")
        {
            Go(scentype.zhuye, "zhuye", 0);

        }
        if (LocatValue.instance.sencename == "Mall")
        {
            Go(scentype.Mall, "Mall", 0);
          
        }
        if (LocatValue.instance.sencename == "friend")
        {
            Go(scentype.friend, "friend", 0);

        }
        if (LocatValue.instance.sencename == "kaipaichoujiang")
        {
            Go(scentype.kaipaichoujiang, "kaipaichoujiang", 0);

        }
        if (LocatValue.instance.sencename == "xitongshezhi")
        {
            Go(scentype.xitongshezhi, "xitongshezhi", 0);

        }
        // Cleared afterwards, so the stored name is acted on at most once per Start.
        LocatValue.instance.sencename = string.Empty;
    }

    /// <summary>
    /// Sets tempgo to zhuye when assigned, then deactivates whatever object each listed screen
    /// field holds at that moment. Null fields are skipped.
    /// </summary>
    private void Init()
    {
        // If zhuye is unassigned, tempgo stays null and the next Go only records its target.
        if (zhuye != null)
        {
            tempgo = zhuye;
        }
        // From here on each check hides one screen, and a field left unassigned in the scene is
        // skipped.
        if (friend != null)
        {
            friend.SetActive(false);
        }
        if (Mall != null)
        {
            Mall.SetActive(false);
        }
        if (fb != null)
        {
            fb.SetActive(false);
        }
        if (kaipaichoujiang != null)
        {
            kaipaichoujiang.SetActive(false);
        }
        if (xitongshezhi != null)
        {
            xitongshezhi.SetActive(false);
        }
        if (AddFund != null)
        {
            AddFund.SetActive(false);
        }
        if (huodong != null)
        {
            huodong.SetActive(false);
        }
        if (xinyuan != null)
        {
            xinyuan.SetActive(false);
        }
        if (shijieboss != null)
        {
            shijieboss.SetActive(false);
        }
        if (huodong3 != null)
        {
            huodong3.SetActive(false);
        }
        if (mail != null)
        {
            mail.SetActive(false);
        }
        if (Hinfo != null)
        {
            Hinfo.SetActive(false);
        }
        if (beibao != null)
        {
            beibao.SetActive(false);
        }
        if (Hupgrade2 != null)
        {
            Hupgrade2.SetActive(false);
        }
        if (chengjiu != null)
        {
            chengjiu.SetActive(false);
        }
        if (Ronglian != null)
        {
            Ronglian.SetActive(false);
        }
        if (zhuangbei != null)
        {
            zhuangbei.SetActive(false);
        }
        if (Hdeploy != null)
        {
            Hdeploy.SetActive(false);
        }
        if (paihangbang != null)
        {
            paihangbang.SetActive(false);
        }
        if (PVPInfoScene != null)
        {
            PVPInfoScene.SetActive(false);
        }
        if (zhenxing != null)
        {
            zhenxing.SetActive(false);
        }
        if (battlebefore != null)
        {
            battlebefore.SetActive(false);
        }
        if (Gate != null)
        {
            Gate.SetActive(false);
        }
        if (Addfriend != null)
        {
            Addfriend.SetActive(false);
        }
        if (Recommendfriend != null)
        {
            Recommendfriend.SetActive(false);
        }
        if (Controlfriend != null)
        {
            Controlfriend.SetActive(false);
        }
        if (Juexing != null)
        {
            Juexing.SetActive(false);
        }
        if (SkillReset != null)
        {
            SkillReset.SetActive(false);
        }
        if (tujian != null)
        {
            tujian.SetActive(false);
        }
        if (kapaifenjie != null)
        {
            kapaifenjie.SetActive(false);
        }
    }

}
