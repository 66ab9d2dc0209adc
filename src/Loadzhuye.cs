/*
 * Drives a main-screen panel. Awake gathers shared components from the persistent "DontDestory"
 * object. Start sets the head image, sends a world-boss request and sets the effect objects from
 * PlayerPrefs and achievement state, and Update then polls flags on the shared ComChainingDate
 * every frame to toggle indicators and timers. Button handlers take the clicked GameObject and map
 * its name to a scene for ManagerController.my.Go, or show a short popup. Check-in works in three
 * steps: OnSelectAchivementUpdate fills ListQianDaoId and StrQiandao, SendQiandaoMSG sends one
 * reward request per id, and Update shows the success text once comDate.BisQiandaoResult turns
 * true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loadzhuye : MonoBehaviour 
{
	public Loadzhuye()
	{
	}
	
    public UITexture headimg;
	public GameObject flickerMail,EffactGongde,EffactShenGongFang;
	public GameObject EffectXinjian, EffectChunzhi;
	public GameObject AvoidFightBtn;
	public UILabel playerLabel;
	public GameObject DoubleGoldTime,DoubleExpTime;
	public UILabel lab_ExpTime;
	public UILabel lab_GoldTime;
	public GameObject  FlickerGongde, BtnShowChumo;
	/// <summary>
	/// Scratch fields for the two achievement scans; each loop iteration overwrites them.
	/// </summary>
	private int nID;
	private AchievementData Data;
    private LoadData MyData;
	private ConnectServer connect;
	private string AvoidLT;
	private ComChainingDate comDate;
	private SendMsgInZY sendMsg;
	private GameObject msgBox;
	private GameObject notOpenPopupPrefab;
	private GameObject msg_main;
	private GameObject msgObj;
	public UISprite achievement;
	private LocatValue playerValue;
	private LoadData load_data;
	private CommonData com_data;
	private MessageBoxCtr msgCtr;
	private MsgSendBag msg_send_bag;
	private System.Net.Sockets.Socket mySock;
	private RobberySendMsg Rob_msg;
	private bool IsLinQianguodao;
	public GameObject Btn_Qiandao;
	private string StrQiandao;
	/// <summary>
	/// Achievement ids 58000–58002 ready for check-in. OnSelectAchivementUpdate fills this list and
	/// SendQiandaoMSG reads it.
	/// </summary>
	private List<int> ListQianDaoId = new List<int>();

    public void  Awake()
    {
        // Start, Update and every handler use the references filled here, so Awake has to run
        // before any of them.
        GameObject obj = GameObject.Find("DontDestory");
		playerValue = obj.GetComponent<LocatValue>();
		load_data = obj.GetComponent<LoadData>();
		com_data = obj.GetComponent<CommonData>();
		msgBox = com_data.msgBox;
		msgCtr = msgBox.GetComponent<MessageBoxCtr>();
        if (obj)
        {
            comDate = obj.GetComponent<ComChainingDate>();
        }
		msg_main = GameObject.Find("MessageMain");
		sendMsg = gameObject.GetComponent<SendMsgInZY>();
		// RobberySendMsg is added as a new component, while SendMsgInZY must already be on this
		// object.
		Rob_msg = gameObject.AddComponent<RobberySendMsg>();
		// The popup prefab is loaded once here and cloned by both HideMessage and ShowMessage.
		notOpenPopupPrefab = Resources.Load("changjing/dengjitishi/dengjitishi") as GameObject;
		MyData = obj.GetComponent<LoadData>();
		connect = obj.GetComponent<ConnectServer>();
		mySock = connect.mySock;
    }
    public void  Start()
	{
		HeadData data = new HeadData();
		// GetHead fills data for the player's head id, and h_image is appended to the
		// RP_PLAYERHEAD resource path.
		load_data.GetHead(playerValue.PlyHead,out data);
		SendMessageToServer();
		if (headimg)
			headimg.mainTexture = Resources.Load(ClientGlobe.RP_PLAYERHEAD + data.h_image) as Texture2D;
		// The effect is shown only when the stored value is 1. OnRefChengjiu, called at the end of
		// Start, can still turn it on.
		if(PlayerPrefs.HasKey("shengongfang")&&PlayerPrefs.GetInt("shengongfang",0)==1)
		{
			EffactGongde.SetActive(true);
		
		}
		else
		{
			EffactGongde.SetActive(false);
		}

        // The effect shows only if the key exists, equals 0 and the level is at least 10. A
        // missing key keeps it off, and Btn_RongLing sets the key to -1, which keeps it off from
        // the next Start onward.
        if (PlayerPrefs.HasKey("ISFirstShenggongfangYousuoKaiqi") && PlayerPrefs.GetInt("ISFirstShenggongfangYousuoKaiqi", 0) == 0 && playerValue.level >= 10)
        {
            EffactShenGongFang.SetActive(true);
        }
        else
        {
            EffactShenGongFang.SetActive(false);
        }
        comDate.IsClickHinfoLvUp = false;
        OnSelectAchivementUpdate();
        OnRefChengjiu();
    }
	/// <summary>
	/// Looks up the chumo event with id -1. If there is none, nothing is sent; otherwise a JSON
	/// object with Type and WorldBossID is sent, ended by '\r' like every message in this file.
	/// </summary>
	public void SendMessageToServer()
	{
		ChuMoData t_data = new ChuMoData();
		if (!MyData.GetChuMoEvents(-1, out t_data))
		{
			return;
		}
		int worldBossID = t_data.nID;
		string jString="";

        Hashtable date = new Hashtable(); 
		date["Type"] = (int)MessageAll.Boss_C2S;
		date["WorldBossID"] = worldBossID;
		jString = Manager.WebServer.Json(date);
        jString += '\r';

		connect.AsyncSend(jString);
	}
    void Update()
    {
		// The chumo button follows BossLocalValue.IsStart on every frame.
		if(playerValue.BossLocalValue.IsStart)
		{
			BtnShowChumo.SetActive(true);
			if(!(BtnShowChumo.active))
			{
				BtnShowChumo.SetActive(true);
			}
		}
		else
		{
			if(BtnShowChumo.active)
			{
				BtnShowChumo.SetActive(false);
			}
		}
        if(comDate.gIsGetNewMail)
        {
            // Each notification flag is cleared once it is read, so its effect fires only once per
            // notification.
            comDate.gIsGetNewMail = false;
            // The mail tween is stopped and EffectXinjian shown instead; the Btn_XinJian handler
            // hides it again.
            if (flickerMail && flickerMail.GetComponent<TweenAlpha>())
            {
                flickerMail.GetComponent<TweenAlpha>().enabled = false;
				EffectXinjian.SetActive(true);
            }
        }

        if (comDate.haveNewAchievement)
        {
            comDate.haveNewAchievement = false;
			if (achievement && achievement.GetComponent<TweenAlpha>())
			{
				achievement.GetComponent<TweenAlpha>().enabled = true;	
			}
        }
		
		// While bIsChouzhi stays true, EffectChunzhi flips between active and inactive on every
		// frame.
		if(comDate.bIsChouzhi)
		{
			if(!(EffectChunzhi.active))
			{
				EffectChunzhi.SetActive(true);
			}
			else
			{
				EffectChunzhi.SetActive(false);
			}
		}

		ReflushDoubleExp();
		ReflushDoubleGold();
		if(comDate.BisQiandaoResult)
		{
			ShowQiandaoSucceed();
			// Clearing the flag after showing the message keeps the success box from opening again
			// on the next frame.
			comDate.BisQiandaoResult = false;
		}
    }
	/// <summary>
	/// A remaining time of 0 counts as unset and is refilled from ReflushTime(1); the gold timer
	/// uses ReflushTime(2). The label shows the value followed by "分".
	/// </summary>
	private void ReflushDoubleExp()
	{
		if( ComChainingDate.mIns.bDoubleExp )
		{
			DoubleExpTime.SetActive(true);
			if( ComChainingDate.mIns.g_nGurExpTime == 0 )
			{
				ComChainingDate.mIns.g_nGurExpTime = ComChainingDate.mIns.ReflushTime(1);
			}
			lab_ExpTime.text = ComChainingDate.mIns.g_nGurExpTime.ToString() + "分";
		}
		else
		{
			DoubleExpTime.SetActive(false);
		}
	}
	private void ReflushDoubleGold()
	{
		if( ComChainingDate.mIns.bDoubleGold )
		{
			DoubleGoldTime.SetActive(true);
			if( ComChainingDate.mIns.g_nCurGoldTime == 0 )
			{
				ComChainingDate.mIns.g_nCurGoldTime = ComChainingDate.mIns.ReflushTime(2);
			}
			lab_GoldTime.text = ComChainingDate.mIns.g_nCurGoldTime.ToString() + "分";
		}
		else
		{
			DoubleGoldTime.SetActive(false);
		}
	}
	void GenrenZhongxin(GameObject obj)
	{
		GameAZSdk.UserCenter();
	}

	void BBS(GameObject obj)
	{
		Game360Sdk.BBS();
	}

	void  SetzhuyeButtonChange(GameObject obj)
	{
		// No button on this screen navigates while XinShouYinDao.my.isTrue(2) holds.
		if (XinShouYinDao.my != null && XinShouYinDao.my.isTrue(2))
		{
			return;
		}
		if (obj == null)
		{
			return;
		}
        // An empty sceneName after the switch means no scene change. Cases that return early or
        // only start a coroutine leave it empty.
        string sceneName = string.Empty;
		switch(obj.name)
		{
		case "Btn_ChongZhi":
            sceneName = "AddFund";
			break;
		case "Btn_GongDe":
			if (achievement && achievement.GetComponent<TweenAlpha>())
			{
				achievement.GetComponent<TweenAlpha>().enabled = false;	
			}
            sceneName = "chengjiu";
			break;
		case "Btn_BaoGuo":
            ManagerController.my.isreset = true;
            // Bag state starts at 0, but a pending ComChainingDate.mIns.bagState replaces it and
            // is then reset to 0 so it is used only once.
            comDate.gCurrBagState = 0;
            comDate.gCurrBagReturnState = 0;
			sceneName = "beibao";
			if (ComChainingDate.mIns.bagState != 0)
			{
				comDate.gCurrBagState  = ComChainingDate.mIns.bagState ;
				ComChainingDate.mIns.bagState = 0 ;
			}
            comDate.m_nArrSelectEatCardUID.Clear();
			break;
		case "Btn_ZhuanBei":
            sceneName = "zhuangbei";
			break;
        case "Btn_XinJian":
            if (flickerMail && flickerMail.GetComponent<TweenAlpha>())
            {
                flickerMail.GetComponent<TweenAlpha>().enabled = false;
                EffectXinjian.SetActive(false);
            }
			comDate.gMailState = 0 ;
            sceneName = "mail";
			comDate.IsInitMailObj = true ;
			break;
		case "Button_chumo":
			sceneName = "shijieboss" ;
            break;
       case "Btn_QiangDuo":
			sceneName = "qiangduo";  
			break;
		case "Btn_ShengJiang":
			// Opens the same "beibao" scene as Btn_BaoGuo, but with bag state 1, return state 1
			// and the hero-selection flags set.
			comDate.gIsLookProperty=0;
			comDate.gCurrBagClickCardSeverId = -1 ;
			comDate.HeroCardSelected = null;
			comDate.gHdeployReturnState = 2 ;
			comDate.gCurHdeployState = 1 ;
			comDate.gCurrBagState =1 ;
			comDate.IsSelectHeroScene = true;
			comDate.gCurrBagReturnState = 1;
			sceneName = "beibao";
			break;
		case "Btn_HuoDong":
			sceneName = "huodong";
			break;
		case "Btn_RongLing":
			// Marks the first-open prompt as seen by setting the key to -1, so EffactShenGongFang
			// stays off on later Starts.
			if(PlayerPrefs.HasKey("ISFirstShenggongfangYousuoKaiqi") && PlayerPrefs.GetInt("ISFirstShenggongfangYousuoKaiqi",0) == 0 && playerValue.level >= 10)
			{
				PlayerPrefs.SetInt("ISFirstShenggongfangYousuoKaiqi",-1);
			}
			sceneName ="Ronglian";
			Debug.Log(sceneName);
			break;
		case "Btn_Xinyuan":
			sceneName = "xinyuan";
			// The dream-enter message goes out before the scene change below.
			sendMsg.SendDreamEnterMsg();
			break;
		case "Button_School":
			sceneName = "menpai";
			break;
		case "Btn_XiuLian":
			comDate.SetSelectHinfoServerID(-1);
			comDate.m_nArrSelectEatCardUID.Clear();
            sceneName = "Hupgrade2";	    
			comDate.IsShengjiBtnClick = true;
			break;
        case "Button_tujian":
            // Only the popup is shown; sceneName stays empty, so the scene does not change.
            StartCoroutine(ShowMessage("tujian"));
            break;
        case "Btn_PaiHangBang":
            sceneName = "paihangbang";
            break;
        case "Btn_ZhenFa":
            comDate.nBack = 1;
            sceneName = "zhenxing";
            // Formation needs at least one placed card. Without one, an error box is shown and the
            // method returns before any request or scene change.
            if (!IsHaveZhengxing())
            {
                if (msgCtr != null)
                {
                    msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SetZhenXing].Content, null, null);
                }
                return;
            }
            if (MsgSendZhenXing.instance != null)
            {
                MsgSendZhenXing.instance.MsgSendToSever(MessageAll.ZhenXing_GetInfo_C2S);
            }
            break;
        case "Btn_PVP":
            OpenButton openBtn = obj.GetComponent<OpenButton>();
            if (openBtn != null)
            {
                // At level 20 or above, only the PVP request is sent. sceneName stays empty, so
                // no scene change is made here.
                if (LocatValue.instance.level >= 20)
                {
                    SendMsgInZY.mIns.SendPVP();
                }
                else if (openBtn.isOpen == false)
                {
                    MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, openBtn.lockButton.Descript, null, null);
                }
                else
                {
                    MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "等级高于20级开启", null, null);
                    return;
                }
            }
            break;
		}
        if (sceneName.Length > 0)
        {
            // "qiangduo" and "menpai" only show the popup and never change scene.
            if (sceneName == "qiangduo")
            {
                StartCoroutine(ShowMessage(sceneName));
            }
            else if (sceneName == "menpai")
            {
                StartCoroutine(HideMessage());
            }
            else if (sceneName != "qiangduo" && sceneName != "menpai")
            {
                ManagerController.my.Go(scentype.zhuye, sceneName, 0);
            }
        }
		
	}

    /// <summary>
    /// Checks the first five slots of zxValue.nCard, where any value above -1 counts as a card. For
    /// example, {-1,-1,3,-1,-1} returns true at i = 2.
    /// </summary>
    private bool IsHaveZhengxing()
    {
        for (int i = 0; i < 5; ++i)
        {
            if (playerValue.zxValue.nCard[i] > -1)
            {
                return true;
            }
        }
        return false;
    }


	IEnumerator  HideMessage()
	{
		 // The popup is placed at a fixed position, scaled by two, shown for 0.5 s and then
		 // destroyed. ShowMessage does the same through the shared msgObj field.
		 msgObj = (GameObject)Instantiate(notOpenPopupPrefab,new Vector3(0.0f,-1200.0f,-120f), Quaternion.identity);
		msgObj.transform.localScale = new Vector3(2.0f,2.0f,1.0f);
		msgObj.SetActive(true);
		 msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang";
		
		yield return new WaitForSeconds(0.5f);
		msgObj.SetActive(false);
		Destroy(msgObj);
	}

    IEnumerator ShowMessage(string str)
    {
        msgObj = (GameObject)Instantiate(notOpenPopupPrefab, new Vector3(0.0f, -1200.0f, -120f), Quaternion.identity);
        msgObj.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
        msgObj.SetActive(true);
        // Every listed case sets the same sprite. Any other string keeps the prefab's own sprite.
        switch (str)
        {
            case "qiangduo":
                msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang";
                break;
            case "tujian":
                msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang";
                break;
            case "libao":
                msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang";
                break;
        }

        yield return new WaitForSeconds(0.5f);
        msgObj.SetActive(false);
        Destroy(msgObj);
    }

	void UseAvoidFightCard()
	{
		
		// With no avoid-fight active, an error box is shown. Otherwise a confirm box shows the end
		// time and names msg_main and "OnSure" as its target and callback.
		if(!com_data.GetAvoidFight())
		{
			if (msgCtr != null)
			{
				msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.MianZhan].Content,null,string.Empty);
			}
		}
		else
		{
			if(com_data.GetAvoidFight())
			{
				Debug.Log(AvoidLT);	
				if (msgCtr != null)
				{
					msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, string.Format(load_data.MsgBoxInfoList[MsgBoxInfo.QuitMianZhan_1].Content,com_data.stringEndTime), msg_main, "OnSure");		
				}
			}
		}

	}
	
    void OnSure()
    {
        // Sends Exit_Avoid and hides the shared message box.
        Rob_msg.SendToServer(MessageAll.Exit_Avoid);
        msgBox.SetActive(false);
    }
	
	/// <summary>
	/// An achievement qualifies when it is finished, its reward is not yet taken (nRewardYet 0) and
	/// nClickOrNO is 1. Among ids 58000–58002, any qualifying one shows Btn_Qiandao, but only those
	/// with nCheck 1 are queued. Ids that GetAchievement cannot find are skipped.
	/// </summary>
	void OnSelectAchivementUpdate()
	{
        ListQianDaoId.Clear();
        StrQiandao = null;
		foreach (KeyValuePair<int,AchievementValue> achievement in playerValue.myAchievement)
		{
			nID = achievement.Key;
			Data = new AchievementData();
			if (!MyData.GetAchievement(nID,out Data))
			{
				continue;
			}
			if (achievement.Value.finished == true && achievement.Value.nRewardYet == 0 && 
				Data.nClickOrNO == 1)
			{
                if (achievement.Key == 58000 || achievement.Key == 58001 || achievement.Key == 58002)
                {
                    if (Data.nCheck == 1)
                    {
                        ListQianDaoId.Add(achievement.Key);
                        // StrQiandao starts as null and gathers each description with a trailing
                        // comma, so two entries give "A,B,".
                        StrQiandao = StrQiandao + Data.describe + ",";
                    }
                    Btn_Qiandao.SetActive(true);
                }
			}
		}
	}
	/// <summary>
	/// Stops at the first qualifying achievement with nCheck 0, stopping the tween and showing
	/// EffactGongde. If none qualifies, the effect keeps the state Start gave it.
	/// </summary>
	void OnRefChengjiu()
	{
		foreach (KeyValuePair<int,AchievementValue> achievement in playerValue.myAchievement)
		{
			nID = achievement.Key;
			Data = new AchievementData();
			if (!MyData.GetAchievement(nID,out Data))
			{
				continue;
			}
			if (achievement.Value.finished == true && achievement.Value.nRewardYet == 0 && Data.nClickOrNO == 1
				&& Data.nCheck == 0)
			{
				FlickerGongde.GetComponent<TweenAlpha>().enabled = false;
				EffactGongde.SetActive(true);
				return;
			}
		}
	}
    private void SendQiandaoMSG()
    {
        // This flag is set before the checks below, so it is set even when the check-in is
        // refused.
        playerValue.IsRefPlayerInfoShow = true;     
        int size = playerValue.myItems.Count;
        // A full bag blocks check-in; for example, 50 items with ItemBagMax 50 is refused.
        if (size >= playerValue.ItemBagMax)
        {
            Debug.Log(size + "     " + playerValue.ItemBagMax);
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "背包已满不能签到", null, null);
            return;
        }
        IsLinQianguodao = true;
        Hashtable date = new Hashtable();
        if (ListQianDaoId.Count > 0)
        {
            // Each queued id is sent as its own Achievement_Reward_C2S message. The same Hashtable
            // is reused and its keys are overwritten on each pass.
            for (int i = 0; i < ListQianDaoId.Count; i++)
            {
                date["Type"] = (int)MessageAll.Achievement_Reward_C2S;
                date["TaskID"] = ListQianDaoId[i];
                Debug.Log(ListQianDaoId[i]);
                string jString = Manager.WebServer.Json(date);
                jString += '\r';
                ConnectServer.mIns.AsyncSend(jString);
            }
        }
        else
        {
            // An empty queue means nothing is sent, and the "already checked in" box is shown
            // instead.
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "今天已经签到了", null, null);
        }
    }
    private void ShowQiandaoSucceed()
    {
        // Called from Update once the result flag is set. It shows the gathered StrQiandao
        // descriptions and hides the check-in button.
        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "签到成功\n" + StrQiandao, null, null);
        Btn_Qiandao.SetActive(false);
    }
}
