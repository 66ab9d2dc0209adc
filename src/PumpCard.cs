/*
 * Runs a card-draw screen. It reads shared player, config and network components from a persistent
 * object, sends draw requests over a socket as JSON ending in a carriage return, and polls flags
 * on CommonData each frame to show the results. Two modes share the screen: a three-card pinjie
 * draw, and a Xiyou draw whose cooldowns are kept in CommonData. Handlers check jewels, gold,
 * remaining draws and cooldowns, then either send at once or open a confirm box that names the
 * method to continue with. Awake must run before Start, because Start reads from nGameObject;
 * ChangePumpState decides which panels are visible.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;

/// <summary>
/// StatePumpCard and m_bIsOneLottery carry the draw mode from the click that starts a draw to the
/// send, so both must be set before SendPumpCardMsg is called with PumpCard_C2S.
/// </summary>
public class PumpCard : MonoBehaviour
{
    /// <summary>
    /// Persistent scene object named DontDestory. It is found in Awake, and again in
    /// SendPumpCardMsg if still null; every shared component below is read from it.
    /// </summary>
    GameObject nGameObject;
    public GameObject PumpCardOne;                                                      //一次普通抽卡界面
    public GameObject PumpCardTwo;                                                      //二次就是详情界面
    public GameObject PumpCardThree;                                                    //三次泛拼接界面
    public UILabel m_ulLotteryTimes;                                                    //抽卡剩余次数
    public GameObject m_goIBChanKan;                                                    //查看卡牌按钮
    public GameObject m_goIBShuaXin;                                                    //刷新卡牌按钮
    public GameObject m_goIBQuanbuchouqu;                                               //全部抽取按钮
    public bool isRfCD = false;//是否开始刷新CD判断用，让每次收到刷新都调整CD时间
    /// <summary>
    /// Sent as LOTTERY: true gives 0 for a single draw, false gives 1 for a draw-all. GetOneCard,
    /// GetAllCard and the Xiyou draw handler set it.
    /// </summary>
    private bool m_bIsOneLottery;                                                       //注记是否为单抽，不是的话就是全部

    /// <summary>
    /// Sent as CT in the draw request and checked again in Update: 0 for ordinary draws, 200 for
    /// the free ordinary Xiyou draw, and 300 and 400 for the three-star and four-star Xiyou draws.
    /// </summary>
    int StatePumpCard = 0;                                                              //判断抽卡类型
    public static PumpCard my;

    /// <summary>
    /// SetAllCardInfo's multi-card path reads one card ID per element, and the effect loop in
    /// Update spawns one effect per element.
    /// </summary>
    public Card_pump[] m_cpCards;                                                       //卡牌数组对象,装的3个面板的卡预设

    public Card_pump m_cpCardItem;                                                      //详细查看卡牌的对象(3面板都有)

    /// <summary>
    /// (西游四面板 也有 卡预设)
    /// </summary>
    
    public Card_pump M_XiyouCardItem;                                                   //和上面一个类，不同的是显示一般状态下的卡信息

    public UILabel m_ulGetCardTips;                                                     //得到卡牌提示信息   

    public UILabel M_ulGetXiyouCardTips;                                                //抽取西游卡的提示信息

    public GameObject m_goEffect;                                                       //全卡通用动画发射器

    public GameObject m_XiyouEffect;                                                    //全卡通用动画发射器

    public Transform m_trTargetPosition;                                                //发射动画通用动画终点

    /// <summary>
    /// Filled from ConnectServer.mySock in Awake, and again in Update and SendPumpCardMsg whenever
    /// it is still null.
    /// </summary>
    public Socket mySocket;                                                             //网络模块声明

    private GameObject MessageBox;                                                      //消息框声明

    private MessageBoxCtr msgctr;

    private CommonData commomdata;

    private ComChainingDate comDate;

    private LocatValue playerValue;

    private LoadData Load_Data;

    private CheckPackage checkPackage;

    /// <summary>
    /// Rebuilt for each send. It stays null when the message type has no case, which makes
    /// SendPumpCardMsg return without sending.
    /// </summary>
    private string SendMsg;

    private byte[] buffer;

    /// <summary>
    /// Jewel prices, read by casting to int. They are charged only when the matching Xiyou cooldown
    /// has not yet run out.
    /// </summary>
    public enum E_PumpXiyouKaPaiNeedGold        //定义抽取西游卡 所要花费的元宝
    {
        //三星西游抽卡
        PumpThrCardNeedGold = 300,
        //四星西游抽卡
        PumpFourCardNeedGold = 500,
    }

    public GameObject M_PanelXiyou;              //西游卡牌界面
    public GameObject M_PanelPinjie;             //拼接卡牌界面
    //二级菜单指示lb
    public GameObject[] m_Pinjie;
    public GameObject[] m_Xiyou;
    public GameObject PumpThrOrFourCard;                                        //设置状态机使用的对像

    /// <summary>
    /// Cooldown displays, created by the Xiyou tab handlers and destroyed by the pinjie tab. Index
    /// values 1, 3 and 4 match the types RfsTimeCD uses for the ordinary, three-star and four-star
    /// cooldowns.
    /// </summary>
    public CDTime cd0;
    public CDTime cd1;
    public CDTime cd2;
    public GameObject cd0go;
    public GameObject cd1go;
    public GameObject cd2go;

    /// <summary>
    /// When true, RefCard first returns the screen to the pinjie draw state. The Xiyou tab sets it
    /// before refreshing, and the draw-all coroutine clears it.
    /// </summary>
    public bool isrf = false;
    
    /// <summary>
    /// ChangePumpState handles each value by turning the matching panels on and the others off.
    /// </summary>
    public enum PumpState                                    //定义游戏卡的状态
    {
        E_CtrPinJiePump,
        E_ShowCost,
        E_ResPJCardOfShow,
        E_ResXYCardOfShow,
        E_CtrXiYouPump,
    }

    public PumpState m_pumpState;                                             //界面状态机

    ArrayList  list=new ArrayList ();
    /// <summary>
    /// Cooldown type passed to RfsTimeCD: 1 ordinary, 3 three-star, 4 four-star. It is set before
    /// the send or the confirm box so that SendBuyXiyouCard sees it.
    /// </summary>
    private int cardtypeval = 0;//用于刷新CD时间用

    private string nfang = "fang";
    private string nfu = "fu";
    private string ngong = "gong";
    private string nliao = "liao";
    // Use this for initialization
    public void Awake()
    {
        // Awake runs before Start, so nGameObject and the socket are ready for Start's component
        // lookups and its first send.
        nGameObject = GameObject.Find("DontDestory");
        checkPackage = nGameObject.GetComponent<CheckPackage>();
        if (mySocket == null)
        {
            mySocket = nGameObject.GetComponent<ConnectServer>().mySock;
        }
    }
    public void Start()
    {
        
        // These lookups must come before InitLotteryTimes and the first send, which read
        // commomdata, comDate and the socket.
        commomdata = nGameObject.GetComponent<CommonData>();                //数据模块声明

        comDate = nGameObject.GetComponent<ComChainingDate>();              //连接消息模块声明

        playerValue = nGameObject.GetComponent<LocatValue>();               //本人数据模块声明

        Load_Data = nGameObject.GetComponent<LoadData>();                    //加载游戏配置数据模块声明

        MessageBox = commomdata.msgBox;                                      //声明消息框

        msgctr = MessageBox.GetComponent<MessageBoxCtr>();                   //声明消息框控制模块
        
        InitLotteryTimes();                                                  //初始化抽卡次数

        MakeCardCanPump(false);                                              //设置卡牌能否被触碰

       
        // Turns the draw-all button back on, so it is usable even if an earlier waitRefreshKapai
        // was stopped before it could re-enable it.
        if (!m_goIBQuanbuchouqu.GetComponent<BoxCollider>().collider.enabled)
        {
            m_goIBQuanbuchouqu.GetComponent<BoxCollider>().collider.enabled = true;
        }
        // If the cards were not already opened with the look-all option, it asks the server to
        // enter the draw. Otherwise the IDs already in PumpCardDate are shown face up at once.
        if (!comDate.m_bIsLookCard)
        {
            SendPumpCardMsg(MessageAll.EnterLottery_C2S);                       //发送依次查看卡牌数据

        }
        else
        {
            m_goIBChanKan.SetActive(false);
            m_goIBShuaXin.SetActive(true);
            SetAllCardInfo(m_cpCardItem);
        }

        // Called last; it leaves the screen on the Xiyou tab after the look-card handling above.
        EventBtnPinjieOrXiyouInit();
    }
    /// <summary>
    /// 界面状态机控制方法
    /// </summary>
    /// <param name="m_pumpState"></param>
    private void ChangePumpState(PumpState m_pumpState)                   //界面状态机控制
    {
        switch (m_pumpState)
        {
            // Shows the three card objects and clears the look-card flag, so the next single draw
            // in ClickGetOneCard is priced as an unviewed draw (50 jewels).
            case PumpState.E_CtrPinJiePump:                 //拼接卡牌
                SwitchAllCards(true);
                PumpCardOne.SetActive(true);
                M_PanelPinjie.SetActive(true);
                M_PanelXiyou.SetActive(false);
                PumpThrOrFourCard.SetActive(false);

                PumpCardTwo.SetActive(false);
                PumpCardThree.SetActive(false);
                PumpThrOrFourCard.SetActive(false);
                comDate.m_bIsLookCard = false;
                break;
            // Only swaps the top-level panels; the card objects and the look-card flag are left as
            // they are.
            case PumpState.E_ShowCost:                      //显示话费
                PumpCardOne.SetActive(false);
                PumpCardTwo.SetActive(true);
                PumpCardThree.SetActive(false);
                PumpThrOrFourCard.SetActive(false);
                break;
            // Hides the three card objects and shows the pinjie result panel.
            case PumpState.E_ResPJCardOfShow:               //显示获得的拼接卡牌
                SwitchAllCards(false);
                PumpCardOne.SetActive(false);
                PumpCardTwo.SetActive(false);
                PumpCardThree.SetActive(true);
                PumpThrOrFourCard.SetActive(false);
                comDate.m_bIsLookCard = false;
                break;
            // Result panel for a Xiyou draw; the pinjie panel is not touched here.
            case PumpState.E_ResXYCardOfShow:               //显示获得的西游卡牌
                PumpCardOne.SetActive(false);
                PumpCardTwo.SetActive(false);
                PumpCardThree.SetActive(false);
                PumpThrOrFourCard.SetActive(true);
                M_PanelXiyou.SetActive(false);
                comDate.m_bIsLookCard = false;
                break;
            // Turns on both M_PanelXiyou and PumpCardOne and leaves the look-card flag unchanged.
            case PumpState.E_CtrXiYouPump:                  //显示西游卡牌
                SwitchAllCards(true);
                M_PanelPinjie.SetActive(false);
                M_PanelXiyou.SetActive(true);
                PumpThrOrFourCard.SetActive(false);
                PumpCardOne.SetActive(true);
                PumpCardTwo.SetActive(false);
                PumpCardThree.SetActive(false);
                PumpThrOrFourCard.SetActive(false);
                M_PanelXiyou.SetActive(true);
                break;
            default: break;
        }
    }

    /// <summary>
    /// Polls flags on CommonData once per frame. Each block clears its own flag after acting, so
    /// each result is shown once.
    /// </summary>
    void Update()
    {
        if (gameObject.activeSelf == false) return;


        if (mySocket == null)
        {
            mySocket = nGameObject.GetComponent<ConnectServer>().mySock;
        }

        if (commomdata.IsGetLotteryTimes)
        {
            InitLotteryTimes();
            commomdata.IsGetLotteryTimes = false;
        }

        // Reply to the look-all request: shows the drawn cards face up, swaps the look button for
        // the refresh button, then clears the flag.
        if (commomdata.GetPumpCardsMsg())                                   //得到卡牌数据展示
        {
            msgctr.ExitClick();
            m_goIBChanKan.SetActive(false);
            m_goIBShuaXin.SetActive(true);
            SetAllCardInfo(m_cpCardItem);
            commomdata.IsUpdatePump(false);
        }


        // Reply to a draw request. More than one ID means a draw-all result, shown on the three
        // pinjie cards with one flying effect each. Exactly one ID with a known CT value is shown
        // on M_XiyouCardItem. Ordinary single draws also send CT 0, so they end on the Xiyou
        // result panel too.
        if (commomdata.GetUpdatePumpCardID())                               //抽到牌更新后显示 
        {
            if (playerValue.PumpCardDate.Count > 1)                         //共有三张
            {
                ChangePumpState(PumpState.E_CtrPinJiePump);                 //显示拼接卡牌抽取状态
                SetAllCardInfo(m_cpCardItem);                               //设置卡牌信息
                ShowCardInfo();                                             //显示卡牌信息
                for (int i = 0; i < m_cpCards.Length; i++)
                {
                    // Each effect starts at the card's back child, moved 500 units down the z
                    // axis, and is sent toward m_trTargetPosition.
                    GameObject m_goAniEffect = Instantiate(m_goEffect, new Vector3(m_cpCards[i].transform.FindChild("back").transform.position.x, m_cpCards[i].transform.FindChild("back").transform.position.y, m_cpCards[i].transform.FindChild("back").transform.position.z - 500), Quaternion.identity) as GameObject;
                    m_goAniEffect.GetComponent<EffectLottery>().SetTarget(m_trTargetPosition);              //播放动画特效
                    m_cpCards[i].m_goTongYongEffect.SetActive(true);
                }
                m_goIBChanKan.SetActive(false);
                m_goIBShuaXin.SetActive(true);
            }
            //西游播放动画
            else if (StatePumpCard == 300 || StatePumpCard == 400 || StatePumpCard == 0 || StatePumpCard == 200)
            {
                // Matches SetAllCardInfo's single-card path, which runs when PumpCardDate holds
                // exactly one ID.
                SetAllCardInfo(M_XiyouCardItem);
                ChangePumpState(PumpState.E_ResXYCardOfShow);
            }
            else
            {
                Debug.Log("此处有误");
            }
            msgctr.ExitClick();
            // Refreshes the label from LotteryTimes, which the draw handlers already reduced
            // locally before sending.
            m_ulLotteryTimes.text = commomdata.LotteryTimes.ToString();
            
            commomdata.IsUpdatePumpCardID(false);
        }
        //注记是否刷新CD
        if (commomdata.isRfCD)
        {
            // The flag is cleared before RfsCD, so one request redraws the cooldown displays once.
            commomdata.isRfCD = false;
            //直接调刷新方法
            RfsCD();
        }
    }

    /// <summary>
    /// Builds a hashtable with a numeric Type field, serialises it with Manager.WebServer.Json,
    /// appends a carriage return as the terminator, encodes it as UTF-8 and writes it to the
    /// socket. Types without a case send nothing.
    /// </summary>
    public void SendPumpCardMsg(MessageAll type)
    {
        // Repeats Awake's lookups, so a call made while nGameObject or the socket is null still
        // finds them.
        if (nGameObject == null)
        {
            nGameObject = GameObject.Find("DontDestory");
        }
        if (mySocket == null)
        {
            mySocket = nGameObject.GetComponent<ConnectServer>().mySock;
        }

        SendMsg = null;

        switch (type)
        {
            case MessageAll.EnterLottery_C2S:                           //请求进入抽奖
                Hashtable ticketHash4 = new Hashtable();
                ticketHash4["Type"] = (int)MessageAll.EnterLottery_C2S;
                SendMsg = Manager.WebServer.Json(ticketHash4) + "\r";
                break;

            case MessageAll.LoadPumpCard_C2S:                           //请求载入所有抽命中拥有的卡牌

                Hashtable ticketHash = new Hashtable();
                ticketHash["Type"] = (int)MessageAll.LoadPumpCard_C2S;
                SendMsg = Manager.WebServer.Json(ticketHash) + "\r";
                break;
            case MessageAll.PumpCard_C2S:                               //请求抽卡信息
                Hashtable ticketHash2 = new Hashtable();
                ticketHash2["Type"] = (int)MessageAll.PumpCard_C2S;
                // Example: GetAllCard sets m_bIsOneLottery false and StatePumpCard 0, so this
                // sends LOTTERY 1 and CT 0. A paid three-star Xiyou draw sends LOTTERY 0 and CT
                // 300.
                ticketHash2["LOTTERY"] = m_bIsOneLottery ? 0 : 1;
                ticketHash2["CT"] = StatePumpCard;
                Debug.Log(StatePumpCard + "抽卡类型！！！！！！！");
                SendMsg = Manager.WebServer.Json(ticketHash2) + "\r";
                break;

            default:
                break;
        }
        if (SendMsg == null) { return; }
        if (SendMsg.Length > 0)
        {
            buffer = Encoding.UTF8.GetBytes(SendMsg);
            // Each message goes out in its own Send call, and the trailing carriage return marks
            // where it ends.
            mySocket.Send(buffer);
        }
    }


    private void InitLotteryTimes()                                     //初始化抽奖次数
    {
        m_ulLotteryTimes.text = commomdata.LotteryTimes.ToString();
    }

    /// <summary>
    /// Shows drawn card IDs from PumpCardDate. A count of exactly one fills the given card item.
    /// Any other count, including zero, takes the multi-card path, which reads one ID for each
    /// element of m_cpCards rather than for each ID.
    /// </summary>
    public void SetAllCardInfo(Card_pump NothOrXiyouPump) //拼接卡牌数据
    {
        if (playerValue.PumpCardDate.Count > 0 && playerValue.PumpCardDate.Count <= 1)             //共一张
        {
            CardData cd = new CardData();
            // The CardData created above is replaced through the out parameter.
            Load_Data.GetCard(playerValue.PumpCardDate[0], out cd);                                //根据卡牌ID得到卡牌数据
            // The frame texture path ends in the card's nStar value.
            NothOrXiyouPump.m_utKuang.mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + (cd.nStar));                     //设置边框颜色
            // Example: nXiYouDu 3 turns Sprite_1 to Sprite_3 on and Sprite_4 and Sprite_5 off; any
            // value of 5 or more lights all five.
            for (int i = 1; i <= 5; i++)
            {
                NothOrXiyouPump.m_tfStar.FindChild("Sprite_" + i).gameObject.SetActive(i <= cd.nXiYouDu ? true : false);
            }
            NothOrXiyouPump.m_utIcon.mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_CARD + cd.strImg);            //显示卡牌内容
            NothOrXiyouPump.ShowType(cd.nPro);                                                       //显示卡牌五行属性


            // For 3, 4 or 5 exactly one of the three tier effects is on. For other values they
            // keep whatever state they had. The common effect is turned on in every case.
            if (cd.nXiYouDu == 3)
            {
                Debug.Log("三星卡牌");
                NothOrXiyouPump.m_goXiSanEffect.SetActive(true);
                NothOrXiyouPump.m_goTongYongEffect.SetActive(true);

                NothOrXiyouPump.m_goXiWuEffect.SetActive(false);
                NothOrXiyouPump.m_goXiSiEffect.SetActive(false);
            }
            else if (cd.nXiYouDu == 4)
            {
                Debug.Log("四星卡牌");
                NothOrXiyouPump.m_goXiSiEffect.SetActive(true);
                NothOrXiyouPump.m_goTongYongEffect.SetActive(true);

                NothOrXiyouPump.m_goXiSanEffect.SetActive(false);
                NothOrXiyouPump.m_goXiWuEffect.SetActive(false);
            }
            else if (cd.nXiYouDu == 5)
            {
                Debug.Log("五星卡牌");
                NothOrXiyouPump.m_goXiWuEffect.SetActive(true);
                NothOrXiyouPump.m_goTongYongEffect.SetActive(true);

                NothOrXiyouPump.m_goXiSanEffect.SetActive(false);
                NothOrXiyouPump.m_goXiSiEffect.SetActive(false);
            }
            else if (cd.nXiYouDu < 3)
            {
                Debug.Log("其他星卡牌");
                NothOrXiyouPump.m_goTongYongEffect.SetActive(true);
            }
            else
            {
                NothOrXiyouPump.m_goTongYongEffect.SetActive(true);
            }

            NothOrXiyouPump.m_goTongYongEffect.SetActive(true);
            NothOrXiyouPump.m_utKuang.gameObject.SetActive(true);
            NothOrXiyouPump.m_goBack.SetActive(false);
            NothOrXiyouPump.m_utIcon.gameObject.SetActive(true);
            // A UnityEngine.Object used as a condition is false when the reference is unassigned
            // or destroyed, so items without a name texture skip the name, cloud and type
            // textures.
            if (NothOrXiyouPump.textureName)             //显示探拼接卡牌信息
            {
                NothOrXiyouPump.textyreCloud.gameObject.SetActive(true);
                NothOrXiyouPump.textureName.gameObject.SetActive(true);
                NothOrXiyouPump.textureName.mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_CardName + (cd.nCardName));
                NothOrXiyouPump.textureTypeBack.gameObject.SetActive(true);
                NothOrXiyouPump.textureTypeBack.mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeBackString(cd.nType));
                NothOrXiyouPump.textureType.gameObject.SetActive(true);
                NothOrXiyouPump.textureType.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeString(cd.nType)); ;
            }
            // The tip shows nStar and strName of the single drawn card.
            m_ulGetCardTips.text = "本次抽取到" + cd.nStar + "星:" + cd.strName;
        }


        else                              //共三张
        {
            for (int i2 = 0; i2 < playerValue.PumpCardDate.Count; i2++)
            {
                Debug.Log("playerValue.PumpCardDate[i]       "+playerValue.PumpCardDate[i2]);
            }
            for (int i = 0; i < m_cpCards.Length; i++)
            {
                CardData cd = new CardData();
                Load_Data.GetCard(playerValue.PumpCardDate[i], out cd);                                                  //根据卡牌ID得到卡牌数据
                // A card whose data comes back null is skipped and keeps its previous visuals.
                if (null == cd) { continue; }
                Debug.Log(cd.nStar);
                m_cpCards[i].m_utKuang.mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + (cd.nStar));                         //设置边框颜色
                for (int i2 = 1; i2 <= 5; i2++)
                {
                    m_cpCards[i].m_tfStar.FindChild("Sprite_" + i2).gameObject.SetActive(i2 <= cd.nXiYouDu ? true : false);
                }
                m_cpCards[i].m_utIcon.mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_CARD + cd.strImg);        //设置卡牌正面
                m_cpCards[i].ShowType(cd.nPro); //显示卡牌属性
                // On this path the common effect follows nStar, not nXiYouDu: it is on for 4 and
                // above and off otherwise.
                if (cd.nStar >= 4)//如果取到的卡牌是4星卡则播放动画
                {
                    m_cpCards[i].m_goTongYongEffect.SetActive(true);
                }

                else    //为3星卡牌
                {
                    m_cpCards[i].m_goTongYongEffect.SetActive(false);
                }

                m_cpCards[i].m_goBack.SetActive(false);
                m_cpCards[i].m_goTouch.SetActive(false);
                m_cpCards[i].m_tfStar.gameObject.SetActive(true);
                m_cpCards[i].m_utDi.gameObject.SetActive(true);
                m_cpCards[i].m_utIcon.gameObject.SetActive(true);
                m_cpCards[i].m_utKuang.gameObject.SetActive(true);

                if (m_cpCards[i].textureName)             //探拼接卡牌信息
                {
                    m_cpCards[i].textyreCloud.gameObject.SetActive(true);
                    m_cpCards[i].textureName.gameObject.SetActive(true);
                    m_cpCards[i].textureName.mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_CardName + (cd.nCardName));
                    m_cpCards[i].textureTypeBack.gameObject.SetActive(true);
                    m_cpCards[i].textureTypeBack.mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeBackString(cd.nType));
                    m_cpCards[i].textureType.gameObject.SetActive(true);
                    m_cpCards[i].textureType.GetComponent<UITexture>().mainTexture = (Texture2D)Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeString(cd.nType)); ;
                }

                // Tier effects follow nXiYouDu here; values below 3 or above 5 leave them
                // unchanged.
                if (cd.nXiYouDu == 3)
                {
                    Debug.Log("三星卡牌");

                    m_cpCards[i].m_goXiSanEffect.SetActive(true);

                    m_cpCards[i].m_goXiWuEffect.SetActive(false);
                    m_cpCards[i].m_goXiSiEffect.SetActive(false);
                }
                else if (cd.nXiYouDu == 4)
                {
                    Debug.Log("四星卡牌");
                    m_cpCards[i].m_goXiSanEffect.SetActive(false);

                    m_cpCards[i].m_goXiSiEffect.SetActive(true);

                    m_cpCards[i].m_goXiWuEffect.SetActive(false);
                }
                else if (cd.nXiYouDu == 5)
                {
                    Debug.Log("五星卡牌");
                    m_cpCards[i].m_goXiSanEffect.SetActive(false);
                    m_cpCards[i].m_goXiSiEffect.SetActive(false);

                    m_cpCards[i].m_goXiWuEffect.SetActive(true);

                }
                else if (cd.nXiYouDu < 3)
                {
                    Debug.Log("其他星卡牌");
                }



            }
        }
    }
    /// <summary>
    /// Needs at least 1000 gold. The confirm box is given this object and the name RequireAllCard,
    /// which is how that method is reached after confirmation.
    /// </summary>
    private void ClickRequireAllCard()                                                   //点击“依次查看”按钮
    {
        if (playerValue.gold < 1000)                                                    //判断金币
        {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.TipNoEnoughMoney].Content, null, string.Empty);
            return;
        }
        msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure, Load_Data.MsgBoxInfoList[MsgBoxInfo.ConfirmLookCard].Content, this.gameObject, "RequireAllCard");  //提示信息

    }

    /// <summary>
    /// Sets look-card mode, which raises the next single draw to the 100-jewel prompt in
    /// ClickGetOneCard, and asks the server for the cards. Update shows them when GetPumpCardsMsg
    /// reports the reply.
    /// </summary>
    private void RequireAllCard()                                                       //判断是否依次查看
    {
        MakeCardCanPump(false);                                                         //是“依次查看”后卡不能再被点击
        comDate.m_bIsLookCard = true;                                                   //注记是“依次查看”
        SendPumpCardMsg(MessageAll.LoadPumpCard_C2S);                                   //发送抽卡信息
    }

    /// <summary>
    /// Resets the card faces, then hides each card's nType object.
    /// </summary>
    private void ClickRefCard()                                                         //点击“刷新卡牌”按钮
    {
        RefCard();                                                                      //是刷新卡
        for (int i = 0; i < m_cpCards.Length; i++)
        {
            m_cpCards[i].nType.gameObject.SetActive(false);                             //屏蔽掉其它属性

        }
    }

    /// <summary>
    /// Turns the cards face down and shows the look button instead of the refresh button. Only when
    /// isrf is set does it first switch to the pinjie state.
    /// </summary>
    private void RefCard()                                                              //刷新卡牌
    {
        if (isrf)
        {
            ChangePumpState(PumpState.E_CtrPinJiePump);
        }
        comDate.m_bIsLookCard = false;                                                  //注记为不是“查看卡牌按钮”

        HideCardInfo();                                                                 //隐藏卡牌信息
        msgctr.ExitClick();                                                             //屏蔽掉消息框
        m_goIBChanKan.SetActive(true);                                                  //让查看信息框可见
        m_goIBShuaXin.SetActive(false);                                                 //让刷新信息框不可见
        StateEffFalse();
    }

    /// <summary>
    /// Turns off only the three tier effects on each card; the common effect is left as it is.
    /// </summary>
    private void StateEffFalse()//状态机变更设置 抽卡动画设置false
    {
        for (int i = 0; i < m_cpCards.Length; i++)
        {
            m_cpCards[i].m_goXiSanEffect.SetActive(false);
            m_cpCards[i].m_goXiSiEffect.SetActive(false);
            m_cpCards[i].m_goXiWuEffect.SetActive(false);
        }
    }

    /// <summary>
    /// The price depends on look-card mode: 100 jewels when it is set, 50 otherwise. The remaining
    /// draw count must also be above zero. After confirmation, GetOneCard is reached by name.
    /// </summary>
    private void ClickGetOneCard()                                                      //通过判断抽取哪张卡牌
    {
        StateEffFalse();
        if ((comDate.m_bIsLookCard && playerValue.jewel < 100) || (!comDate.m_bIsLookCard && playerValue.jewel < 50))
        {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
            return;
        }
        if (commomdata.LotteryTimes <= 0)
        {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, "今日抽卡次数已用完", null, null);
            //提示
            return;
        }
        msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure, (comDate.m_bIsLookCard)
            ? Load_Data.MsgBoxInfoList[MsgBoxInfo.TipSureSingle100].Content
            : Load_Data.MsgBoxInfoList[MsgBoxInfo.TipSureSingle50].Content, this.gameObject, "GetOneCard");

    }
    private void GetOneCard()                                                           //抽取一次卡牌
    {
        m_bIsOneLottery = true;                                                         //注记是一次，不是全部
        // The count is reduced locally before the server answers.
        commomdata.LotteryTimes--;                                                      //抽一次后抽卡的次数减1
        // CT 0 marks an ordinary draw; Update then shows a single result on the Xiyou result
        // panel.
        StatePumpCard = 0;                                                              //判断抽取的是哪张卡牌
        SendPumpCardMsg(MessageAll.PumpCard_C2S);                                       //发送抽卡信息
    }



    private void SwitchAllCards(bool isShow)                                            //转换卡
    {
        foreach (Card_pump cp in m_cpCards)
        {
            cp.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Returns each card to its back face and also disables touch through MakeCardCanPump.
    /// </summary>
    private void HideCardInfo()                                                         //屏蔽最初的3张卡牌和显示拼接卡牌的信息
    {
        foreach (Card_pump cp in m_cpCards)
        {
            cp.m_goBack.SetActive(true);                                                //屏蔽原来使用的卡牌背景
            cp.m_goTouch.SetActive(false);                                              //屏蔽点击的明显动画效果
            cp.m_tfStar.gameObject.SetActive(false);                                    //隐藏属性星级
            cp.m_utDi.gameObject.SetActive(false);                                      //隐藏卡牌边框
            cp.m_utIcon.gameObject.SetActive(false);                                    //隐藏卡牌正面
            cp.m_utKuang.gameObject.SetActive(false);                                   //隐藏边框
            cp.m_goTongYongEffect.SetActive(false);                                     //屏蔽拼接卡动画效果
            cp.m_goTongYongEffect.SetActive(false);     //屏蔽三星之上卡牌动画效果
            cp.textureName.gameObject.SetActive(false); //屏蔽拼接卡牌名称
            cp.textureType.gameObject.SetActive(false); //屏蔽卡牌类型
            cp.textureTypeBack.gameObject.SetActive(false); //屏蔽拼接卡牌类型背景
            cp.textyreCloud.gameObject.SetActive(false); //屏蔽卡牌上方的云彩
        }
        m_cpCardItem.m_goTongYongEffect.SetActive(false);                           //屏蔽原始卡牌
        MakeCardCanPump(false);                                                     //再次屏蔽卡牌的点击
    }

    /// <summary>
    /// Turns every face element on, but ends with touch disabled, so cards that are shown cannot be
    /// clicked.
    /// </summary>
    private void ShowCardInfo()                                                     //开启拼接卡牌的效果
    {
        foreach (Card_pump cp in m_cpCards)
        {
            cp.m_goBack.SetActive(false);                                           //打开原来使用的卡牌背景
            cp.m_goTouch.SetActive(false); //显示卡牌背景
            cp.m_tfStar.gameObject.SetActive(true); //打开属性星级
            cp.m_utDi.gameObject.SetActive(true); //打开卡牌边框
            cp.m_utIcon.gameObject.SetActive(true); //打开卡牌正面
            cp.m_utKuang.gameObject.SetActive(true); //打开边框
            cp.textureName.gameObject.SetActive(true); //开启拼接卡牌名称
            cp.textureType.gameObject.SetActive(true); //开启卡牌类型
            cp.textureTypeBack.gameObject.SetActive(true); //开启拼接卡牌类型背景
            cp.textyreCloud.gameObject.SetActive(true); //开启卡牌上方的云彩
        }
        MakeCardCanPump(false);                                                     //开启卡牌的触碰状态
    }

    /// <summary>
    /// The touch highlight and the collider are set together, so a card looks touchable exactly
    /// when it can be clicked.
    /// </summary>
    public void MakeCardCanPump(bool _canPump)                                      //开启卡牌的触碰状态
    {
        foreach (Card_pump cp in m_cpCards)
        {
            cp.m_goTouch.SetActive(_canPump);
            cp.collider.enabled = _canPump;
        }
    }

    /// <summary>
    /// Takes the clicked object. It stops silently when CheckPackage.CheckedPackage returns true
    /// and shows an error when no draws remain. Otherwise it hides the faces and plays the
    /// animation on the clicked object's grandparent.
    /// </summary>
    private void RequireGetOneCard(GameObject _gameObject)                          //请求抽卡
    {
        StateEffFalse();
        if (checkPackage.CheckedPackage())                                          //检查消息管道
        {
            return;
        }
        if (!CheckLotteryTimes())                                                   //检查抽卡次数
        {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.TipNoTimes].Content, null, string.Empty);
            return;
        }
        HideCardInfo();                                                             //隐藏卡牌
        _gameObject.transform.parent.parent.animation.Play();                       //播放动画效果
    }

    /// <summary>
    /// Runs the same package and draw-count checks as RequireGetOneCard, then requires at least
    /// 1000 jewels. The confirm text depends on look-card mode, and after confirmation GetAllCard
    /// is reached by name.
    /// </summary>
    private void ClickGetAllCard()                                                  //点击“(一次)全部抽取按钮
    {
        StateEffFalse();
        if (checkPackage.CheckedPackage())                                          //检查消息管道
        {
            return;
        }
        if (!CheckLotteryTimes())                                                   //检查抽卡次数
        {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.TipNoTimes].Content, null, string.Empty);
            return;
        }
        if (playerValue.jewel < 1000)                                               //检查用户的元宝数（元宝数小于1000，进行提示）
        {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
            return;
        }

        msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure, (comDate.m_bIsLookCard)
            ? Load_Data.MsgBoxInfoList[MsgBoxInfo.TipSureAll200].Content       //询问是否“(已查看)全部抽取”
            : Load_Data.MsgBoxInfoList[MsgBoxInfo.TipSureAll100].Content, this.gameObject, "GetAllCard");   //询问是否“全部抽取”
    }

    /// <summary>
    /// Unlike GetOneCard, it reduces the count after the send, then starts an 8-second lockout on
    /// the draw-all button.
    /// </summary>
    private void GetAllCard()                                                       //是否抽取所有卡牌
    {
        m_bIsOneLottery = false;
        StatePumpCard = 0;
        SendPumpCardMsg(MessageAll.PumpCard_C2S);
        commomdata.LotteryTimes--;
        // The coroutine takes a double and casts it to float for WaitForSeconds.
        StartCoroutine(waitRefreshKapai(8.0));
    }

    //协程
    IEnumerator waitRefreshKapai(double WaitTime)
    {
        // The draw-all button cannot be pressed during the wait. Afterwards it is enabled again
        // and the cards are turned face down without a state switch, because isrf is cleared
        // first.
        m_goIBQuanbuchouqu.GetComponent<BoxCollider>().collider.enabled = false;

        yield return new WaitForSeconds((float)WaitTime);

        m_goIBQuanbuchouqu.GetComponent<BoxCollider>().collider.enabled = true;
        isrf = false;
        ClickRefCard();
    }


    private bool CheckLotteryTimes()                                                //检查抽卡次数
    {
        // Zero and negative counts both fail.
        if (commomdata.LotteryTimes > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The parent name of the clicked object decides where to return. From the Xiyou result panel
    /// it goes back to the Xiyou draw and redraws the cooldowns. From the pinjie result page it
    /// goes back to the pinjie draw. Any other parent does nothing.
    /// </summary>
    private void LotteryAgain(GameObject ObjName)                                   //再次抽取卡牌
    {
        if (ObjName.transform.parent.name == "PanelXiyouThrOrFouShow")              //是在四面屏中抽
        {
            ChangePumpState(PumpState.E_CtrXiYouPump);
            RfsCD();
        }
        else if (ObjName.transform.parent.name == "Three")                          //在”全部三星5星“页面中抽
        {
            ChangePumpState(PumpState.E_CtrPinJiePump);
        }

    }

    /// <summary>
    /// 拼图，西游事件中的一些方法
    /// </summary>
    private void EventBtnPinjieOrXiyouInit()
    {
        // Called from Start. With isrf set, the refresh first switches to the pinjie state, which
        // hides M_PanelXiyou, so the active check below fails and the Xiyou state is entered.
        StateEffFalse();
        isrf = true;
        ClickRefCard();
        // Index 0 and 1 of each label pair are opposite states; this combination marks the Xiyou
        // tab as selected.
        m_Pinjie[0].GetComponent<UILabel>().enabled = false;
        m_Pinjie[1].GetComponent<UILabel>().enabled = true;
        m_Xiyou[0].GetComponent<UILabel>().enabled = true;
        m_Xiyou[1].GetComponent<UILabel>().enabled = false;
        if (M_PanelXiyou.active)
        {
            return;
        }
        ChangePumpState(PumpState.E_CtrXiYouPump);
        // Cooldown components are added only when cd1 is null. All three are created and destroyed
        // together, so cd1 stands for the set.
        if (cd1 == null)
        {
            cd0 = cd0go.AddComponent<CDTime>();
            cd0.Index = 1;
            cd1 = cd1go.AddComponent<CDTime>();
            cd1.Index = 3;
            cd2 = cd2go.AddComponent<CDTime>();
            cd2.Index = 4;
        }
    }
    /// <summary>
    /// Handles the two tab buttons, told apart by object name.
    /// </summary>
    private void EventBtnPinjieOrXiyou(GameObject ObjName) //拼接卡牌按钮        功能
    {
        StateEffFalse();
        if (ObjName.name == "Btn_pinjie")
        {
            // Leaving for the pinjie tab destroys the three cooldown components. After that
            // Unity's null check on cd1 is true, so returning to the Xiyou tab creates new ones.
            if (cd0 != null)
            {
                Destroy(cd0);
                Destroy(cd1);
                Destroy(cd2);
            }
            m_Pinjie[0].GetComponent<UILabel>().enabled = true;
            m_Pinjie[1].GetComponent<UILabel>().enabled = false;
            m_Xiyou[0].GetComponent<UILabel>().enabled = false;
            m_Xiyou[1].GetComponent<UILabel>().enabled = true;
            // Returns early when the pinjie panel is already shown.
            if (M_PanelPinjie.active)
            {
                return;
            }
            ChangePumpState(PumpState.E_CtrPinJiePump);
        }
        else if (ObjName.name == "Btn_xiyou")                 //西游卡牌按钮      功能
        {
            // Same refresh and label setup as EventBtnPinjieOrXiyouInit. Here, newly created
            // cooldown components are also redrawn at once through RfsCD.
            isrf = true;
            ClickRefCard();
            m_Pinjie[0].GetComponent<UILabel>().enabled = false;
            m_Pinjie[1].GetComponent<UILabel>().enabled = true;
            m_Xiyou[0].GetComponent<UILabel>().enabled = true;
            m_Xiyou[1].GetComponent<UILabel>().enabled = false;
            if (M_PanelXiyou.active)
            {
                return;
            }

            ChangePumpState(PumpState.E_CtrXiYouPump);
            if (cd1 == null)
            {
                cd0 = cd0go.AddComponent<CDTime>();
                cd0.Index = 1;
                cd1 = cd1go.AddComponent<CDTime>();
                cd1.Index = 3;
                cd2 = cd2go.AddComponent<CDTime>();
                cd2.Index = 4;
                RfsCD();
            }



        }
    }
    //注记是否刷新CD
    public void RfsCD()
    {
        if(cd1 != null)
        {
            cd0.wiatShow();
            cd1.wiatShow();
            cd2.wiatShow();
        }
       
    }
    public void RfsTimeCD(int type)
    {
        // Restarts a cooldown at its full length only when it has run out. Example: type 3 with
        // CardCDThree at 0 and CardTimeThree at 600 sets CardCDThree to 600; with CardCDThree
        // still at 120 nothing changes. Types other than 1, 3 and 4 change nothing.
        if(type==4 && commomdata.CardCDFour <= 0)//传四星卡
        {
            commomdata.CardCDFour = commomdata.CardTimeFour;
        }
        else if(type==1 && commomdata.CardCDNor <= 0)
        {
            commomdata.CardCDNor = commomdata.CardTimeNor;
        }
        if(type==3 && commomdata.CardCDThree <= 0)
        {
            commomdata.CardCDThree=commomdata.CardTimeThree;
        }
        
    }
    /// <summary>
    /// Handles three Xiyou draw buttons, told apart by name. For three-star and four-star draws, an
    /// expired cooldown sends at once with no jewel check. A running cooldown requires 300 or 500
    /// jewels and a confirm box. Btn_Four1 draws only when its cooldown has run out and costs
    /// nothing.
    /// </summary>
    private void EventBtnFourOrThreeXiyouChou(GameObject ObjName)               //抽取四星卡牌事件
    {
        if (checkPackage.CheckedPackage())                                          //检查消息管道
        {
            return;
        }
        
        // Every path here draws a single card.
        m_bIsOneLottery = true;
        if (ObjName.name == "Btn_Threechouqu")                                  //抽取三星卡牌
        {
            if(commomdata.CardCDThree <= 0)
            {
                StatePumpCard = 300;                                                //判断是什么卡牌标识

                // cardtypeval is set before the send or the confirm box, because SendBuyXiyouCard
                // reads it later.
                cardtypeval = 3;
                SendBuyXiyouCard();
            }
            else
            {
                
                if (playerValue.jewel < (int)E_PumpXiyouKaPaiNeedGold.PumpThrCardNeedGold)           //检查元宝数，判断是否能抽西游三星卡
                {
                    msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
                    return;
                }
                StatePumpCard = 300;
                cardtypeval = 3;
                // After confirmation, SendBuyXiyouCard is reached by name with StatePumpCard and
                // cardtypeval already set.
                msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure, "本次抽奖花费" + (int)E_PumpXiyouKaPaiNeedGold.PumpThrCardNeedGold + "元宝", this.gameObject, "SendBuyXiyouCard");
                
                              
            }





        }
        else if (ObjName.name == "Btn_Fourchouqu")                                          //抽取四星卡牌
        {
            if (commomdata.CardCDFour <= 0)
            {
                StatePumpCard = 400;                                                            //判断是什么卡牌标识

                cardtypeval = 4;
                SendBuyXiyouCard();
            }
            else//CD时间未到执行
            {
                
                if (playerValue.jewel < (int)E_PumpXiyouKaPaiNeedGold.PumpFourCardNeedGold)        //检查元宝数，判断是否能抽西游四星卡
                {
                    msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, Load_Data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
                    return;
                }
                Debug.Log(400 +"testlog");
                StatePumpCard = 400;
                cardtypeval = 4;
                msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure, "本次抽奖花费" + (int)E_PumpXiyouKaPaiNeedGold.PumpFourCardNeedGold + "元宝", this.gameObject, "SendBuyXiyouCard");
            }





        }
        else if (ObjName.name == "Btn_Four1")//抽取的是西游普通四星卡牌
        {
            //获得和显示 发送到服务器的数据协议暂定   200 为西游普通四星显示

            if (commomdata.CardCDNor > 0)
            {
                // A running ordinary cooldown blocks the draw entirely rather than offering a paid
                // one.
                msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, "冷却时间未到,不能抽取!", null, string.Empty);
                return;
            }
            if (commomdata.CardCDNor <= 0)
            {
                StatePumpCard = 200;                                                        //判断是什么卡牌标识

                cardtypeval = 1;
                SendBuyXiyouCard();
            }
            //there is no gold check, it is free 因为是免费抽
        }
    }
    private void SendBuyXiyouCard()
    {
        // Restarts the chosen cooldown only if it had run out, then sends the draw with the
        // current StatePumpCard as CT.
        RfsTimeCD(cardtypeval);
        Debug.Log(StatePumpCard + "抽取机型卡");
        SendPumpCardMsg(MessageAll.PumpCard_C2S);//发送后，显示拼接发图的界面,将获得的卡牌ID以列表形式发给客户端显示.
    }
}
