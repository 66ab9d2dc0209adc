/*
 * Drives the card smelting screen: it shows up to m_HifoCards.Length selected cards, totals the
 * soul points they yield and the gold they cost, and sends the smelt request. Awake fills the
 * slots from the UID list in ComChainingDate, and OnFenjieClick hands the send to
 * kapaiFenjieMsgCtoS, which reads that same list. When CommonData.IsLianHunSucceed is raised,
 * Update clears the totals, resets every slot to the empty frame and plays the smelt effect for
 * two seconds. The second class builds the JSON messages for smelting and composing and writes
 * them to the shared connection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class kapaiFenjieControl : MonoBehaviour
{
	public static kapaiFenjieControl my;
	
	private kapaiFenjieMsgCtoS xkapaiFenjieMsgCtoS;
	
	private ComChainingDate ComDate;
	private LocatValue playerValue;
	private LoadData MyData;
	private CommonData comDateBox;
	//--------------------------魂魄卡牌属性部分---点----------------
	public HifoCard[] m_HifoCards;
	public UILabel Lb_GetHunpo;
	public UILabel Lb_HaveGetHunpo;
	
	public UILabel Lb_NeedMoney;
	public GameObject KapaiFenjieTexiao;
	public GameObject KPHunpozhiTexiao;			//魂魄值增加动画
	public GameObject KPhunpoYidongzhi;			//魂魄移动特效
	private GameObject xKPhunpoYidongzhi;		//魂魄移动克隆的
	//------------------------------------------------------
	private int IAllKapaiChouhunNum = 0;		//可获得魂魄数
	/// <summary>
	/// Sum of nLZmoney over the selected cards, shown after the player's gold.
	/// </summary>
	private int IAllKapaiChouhunMoney = 0;		//玩家可获得金币--减去
	//------------------------------------------------------
	
	public void Awake()
	{
		GameObject MainObject = GameObject.Find("fenjieMessageMain");
		this.xkapaiFenjieMsgCtoS = MainObject.GetComponent<kapaiFenjieMsgCtoS>();
		GameObject DontDestory = GameObject.Find("DontDestory");
		this.playerValue = DontDestory.GetComponent<LocatValue>();
		this.MyData = DontDestory.GetComponent<LoadData>();
		this.ComDate = DontDestory.GetComponent<ComChainingDate>();
		this.comDateBox = DontDestory.GetComponent<CommonData>();
		InitSelectFenjieCard();
	}
	// Use this for initialization
	public void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// The flag is cleared only after the redraw, so each raise is handled once.
		if(comDateBox.IsLianHunSucceed)
		{
			IAllKapaiChouhunNum = 0;
			IAllKapaiChouhunMoney = 0;
			InitFenjieCard();
			comDateBox.IsLianHunSucceed = false;
		}
	}
//----------------------函数化---------------
	public void InitFenjieCard()			//初始化界面拆卡片后数据
	{
		for(int i = 0; i < m_HifoCards.Length; ++i)
		{
			//拆卡牌载入----默认
			m_HifoCards[i].m_usIcon.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "yxdiwen") as Texture2D;
			m_HifoCards[i].m_usKuang.mainTexture = Resources.Load (ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SNKUANG) as Texture2D;
		}
		//可获得魂魄数赋值
		Lb_HaveGetHunpo.text = playerValue.IPlayerHunpoNum.ToString();	
		Lb_GetHunpo.text = "可获得魂魄: " + IAllKapaiChouhunNum.ToString();	//可获得魂魄数
		//可获得金币--减去
		Lb_NeedMoney.text = playerValue.gold +"[ff0000]/[-][00ff10]" +IAllKapaiChouhunMoney.ToString()+"[-]";	//可获得金币--要减去
		KapaiFenjieTexiao.SetActive(true);			//卡片拆解的特效
		// The smelt effect stays on for two seconds; waitRefreshKapai then hides it together with
		// the soul-value effect.
		StartCoroutine(waitRefreshKapai(2.0f));
	}
	IEnumerator waitRefreshKapai(double WaitTime)
	{
		yield return new WaitForSeconds((float)WaitTime);
		KapaiFenjieTexiao.SetActive(false);				//卡片
		KPHunpozhiTexiao.SetActive(false);				//魂魄值增加
	}
	
	public void InitSelectFenjieCard()
	{
		IAllKapaiChouhunNum = 0;		//可获得魂魄数
		IAllKapaiChouhunMoney = 0;		//玩家可获得金币--减去
		
		// Slot i shows the i-th selected UID, and slots beyond the list get the empty frame.
		// Example: two cards with nLZpoint 10 and 15 give a label of 25. A slot whose UID is not
		// found or has no card data keeps whatever texture it had before.
		for(int i = 0;i < m_HifoCards.Length; ++i)
		{
			if(i < ComDate.m_nArrSelectFenjieCardUID.Count)
			{
				CardData xCardData = new CardData();
				
				// GetCardIndex returns -1 when the UID is not among the player's cards, and such a
				// slot is not looked up in myCards.
				int index = GetCardIndex(ComDate.m_nArrSelectFenjieCardUID[i]);
				if(index >= 0 && MyData.GetCard(playerValue.myCards[index].id,out xCardData))
				{
					Debug.Log("xCardData    " + xCardData.nLZpoint);
					Debug.Log("xCardDatax    " + xCardData.nLZmoney);
					IAllKapaiChouhunNum += xCardData.nLZpoint;
					IAllKapaiChouhunMoney += xCardData.nLZmoney;
					//拆卡牌载入
					m_HifoCards[i].m_usIcon.mainTexture = Resources.Load(ClientGlobe.RP_FACE + xCardData.strIcon) as Texture2D;
					// The frame texture name ends with the card's star count.
					m_HifoCards[i].m_usKuang.mainTexture = Resources.Load (ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG +xCardData.nStar) as Texture2D;
				}
			}
			else
			{
				//拆卡牌载入
				m_HifoCards[i].m_usIcon.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "yxdiwen") as Texture2D;
				m_HifoCards[i].m_usKuang.mainTexture = Resources.Load (ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SNKUANG) as Texture2D;
			}
		}
		//可获得魂魄数赋值
		Lb_GetHunpo.text = "可获得魂魄: " + IAllKapaiChouhunNum.ToString();	//可获得魂魄数
		Lb_HaveGetHunpo.text = playerValue.IPlayerHunpoNum.ToString();
		//可获得金币--减去
		Lb_NeedMoney.text = playerValue.gold +"[ff0000]/[-][00ff10]" +IAllKapaiChouhunMoney.ToString()+"[-]";	//可获得金币--要减去
	
		KapaiFenjieTexiao.SetActive(false);			//卡片拆解的特效
	}
	//----------------配合使用函数-----------------------
	private int GetCardIndex(int uID)
	{
		for(int i = 0; i < playerValue.myCards.Count; ++i)
		{
			if(uID == playerValue.myCards[i].index)
			{
				return i;
			}
		}
		return -1;
	}

	private void OnUiCardClick()			//卡牌界面--跳入背包界面
	{
		// The Fenjie return state and the card bag state tell the bag screen which mode to open in
		// and where to come back to.
		ComDate.gCurrBagReturnState = (int)BagReturnStateEnum.FenjieReturnState;
		ComDate.gCurrBagState = (int)BagStateEnum.BagCardState;

		ManagerController.my.Go(scentype.beibao,"beibao",0);
	}
	
	private void OnFenjieClick()
	{
		// An empty selection shows an error box; kapaiFenjieMsgCtoS separately returns without
		// sending when every UID is -1.
		if(ComDate.m_nArrSelectFenjieCardUID.Count <=0 )
		{
			comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "选取炼魂卡牌不能为空", null, null);      
		}
		xkapaiFenjieMsgCtoS.SendMsg(MessageAll.CardSmelting_C2S);
	}
		//----------系统---------------
	private void BtnReturn()
	{
		ManagerController.my.Go(scentype.Ronglian,"Ronglian",0);
	}
//-------------------------------------------------------------------------
}
//--------------------------------------------------------------------------------------------
public class kapaiFenjieMsgCtoS : MonoBehaviour 
{
	public System.Net.Sockets.Socket mySock;
	private byte[] butter;
	private ComChainingDate comDate;
	
	/// <summary>
	/// Card id for the next compose request; 0 means none is set.
	/// </summary>
	private int hechengCardId = 0;
	
	public void SetHeChengCardId(int CardID)
	{
		this.hechengCardId = CardID;
	}
	
	private void Awake()
	{
		GameObject maindata = GameObject.Find("DontDestory");
		
  		if (maindata != null)
		{ 
			this.mySock = (maindata.GetComponent("ConnectServer") as ConnectServer).mySock; 
		}
		this.comDate = maindata.GetComponent<ComChainingDate>();
		
	}

	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
	}
			
	//发送消息
	public void SendMsg(MessageAll msg)
	{
		string Tempstr = string.Empty;
		
		// Each message is one JSON object terminated by a carriage return.
		switch(msg)
		{
			case MessageAll.CardHecheng_C2S:
				// The id is cleared after one use, so a second send needs a new SetHeChengCardId
				// call.
				if(this.hechengCardId == 0)
				{
					return;
				}
				Hashtable HechengTemp = new Hashtable();
				HechengTemp["Type"] = (int)MessageAll.CardHecheng_C2S;
				HechengTemp["CardID"] = this.hechengCardId;
				Tempstr = Manager.WebServer.Json(HechengTemp) + "\r";
				
				Debug.Log("sendmsg就得知是   " + Tempstr);
				this.hechengCardId = 0;
				
				break;
			
			case MessageAll.CardSmelting_C2S:
				Hashtable fenjiecardMsg = new Hashtable();
				fenjiecardMsg["Type"] = (int)MessageAll.CardSmelting_C2S;
 				// The array matches the list length, and entries equal to -1 stay 0 at their
 				// position. Example: [5, -1, 9] is sent as [5, 0, 9]. An empty list, or one that
 				// is all -1, sends nothing.
 				int[] selectedUIDs = new int[this.comDate.m_nArrSelectFenjieCardUID.Count];

				bool anySelected = false;
				
				for(int i=0; i<this.comDate.m_nArrSelectFenjieCardUID.Count; ++i)
				{
					if(this.comDate.m_nArrSelectFenjieCardUID[i] != -1)
					{
						anySelected = true;
						selectedUIDs[i] = this.comDate.m_nArrSelectFenjieCardUID[i];
						
					}	
				}
				
				if(anySelected == false)
				{
					return;
				}

				fenjiecardMsg["NeedCards"] = selectedUIDs;
				Tempstr = Manager.WebServer.Json(fenjiecardMsg) + "\r";
				break;
		}
		
		
		// The connection component is looked up again on each send rather than going through
		// mySock.
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(Tempstr);
		Debug.Log(Tempstr + msg);
	}
}
