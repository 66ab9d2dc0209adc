/*
 * Runs the card composition screen: a filtered grid of composable cards, a detail panel for the
 * chosen card and its quality tiers, and the compose and bag-expansion requests. Awake builds the
 * grid for nType 1, and the four Refresh handlers change nType and rebuild it. Clicking a clone
 * lowers its id by the card's nMaxPZ to get a base id. The tier checkboxes then add ISelectPZ to
 * that base id to show another tier. OnJuhunClick checks soul points, gold and bag room before
 * handing the shown card's id to kapaiHechengMsgCtoS. When CommonData.IsHechengSucceed is raised,
 * Update confirms and redraws the base card.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

public class kapaiHechengControl : MonoBehaviour
{
	public static kapaiFenjieControl my;
    private kapaiHechengMsgCtoS xkapaiHechengMsgCtoS;
   
    private ComChainingDate comDate;
    private LocatValue playerValue;
    private LoadData myData;    
	private CommonData xCommonData;                           //获取公共值的、包括提醒框

    private GameObject MainObject;
    /// <summary>
    /// Dictionary key of the card being cloned; each clone is named after it.
    /// </summary>
    private int nID = 0;                                       //保存新值和卡牌ID
    /// <summary>
    /// Card type filter for the grid, set to 1 to 4 by the Refresh handlers.
    /// </summary>
    private short nType = 0;                                   //保存类型	
    /// <summary>
    /// Clones currently in the grid; they are destroyed and the list cleared on each rebuild.
    /// </summary>
    private List<GameObject> allCards = new List<GameObject>();//列表保存所有卡牌    
    private UIGrid gridCard;                                   //调整卡牌列表的位置
    private SendMsgToServer send_msg;                          //购买卡牌位置的脚本方法;
    private int cardBagMax;                                    //卡牌上限

    public GameObject ItemCard;                                //卡牌克隆体
    public Transform itemsGrid;                                //卡牌列表
    public GameObject GridPanel;                               //卡牌列表的父物体

    public GameObject hechengpanel;
    public GameObject juhunPanel;
    public GameObject xGaojikapaiTexiao_3;                     //c级特效
    public GameObject xGaojikapaiTexiao_4;                     //A级特效
    public GameObject xGaojikapaiTexiao_5;                     //几尤特效


    public GameObject[] xXingxingTextur;                       //星星评级
    public UITexture xKapaicard;                               //卡片                                  
    public UITexture xKapaikuang;                              //框
    public UITexture xKapaiName;                               //名称
    public UITexture xKapaiType;                               //类型
    public UILabel xLabel_sxsh;                                //生死石
    public UILabel xLabel_cysh;                                //魂魄
    public UILabel xLabel_jiage;                               //价格
    public UILabel xLabel_yingxiongjieshao;                    //英雄介绍
    public GameObject xBtn_juhun;                              //聚魂按钮
    public GameObject xBtn_guanbi;                             //关闭按钮
    public UILabel xnType;
    
    /// <summary>
    /// Base id of the selected series; tier ids are found by adding ISelectPZ to it.
    /// </summary>
    private int ICardID =0;	                                  //合成纯卡牌的id	
    /// <summary>
    /// Tier offset 0 to 4 chosen by the checkboxes, and also the index of the one checkbox left
    /// checked.
    /// </summary>
    private int ISelectPZ =0;                                 //卡牌通用X             //卡牌的星级、{默认为无}
    private GameObject tempCard;                               //卡牌克隆
    /// <summary>
    /// Card currently displayed; OnJuhunClick sends its nID.
    /// </summary>
    private CardData xCardData;                                //卡牌数据
    
    public GameObject[] xYXxuanze;							  //等级选择
    
   	/// <summary>
   	/// Indexes 0 to 4 line up with the ESelectCardPZ values.
   	/// </summary>
   	public UICheckbox[] xCardSelectXuanze_Ck;                     //卡牌通用区       //{0没有2  1、2通用   2、4通用}
    private int ISelectCardID = 0;                                //{0没有2  1、2通用   2、4通用}

    private string nfang = "fang";
    private string nfu = "fu";
    private string ngong = "gong";
    private string nliao = "liao";
    
    public void Awake()
    {
        if (itemsGrid != null)                          //如果列表不为空的时候  获取调整卡牌列表的位置
        {
            gridCard = itemsGrid.GetComponent<UIGrid>();
        }
        MainObject = GameObject.Find("juhunMessageMain");
        xkapaiHechengMsgCtoS = MainObject.GetComponent<kapaiHechengMsgCtoS>();
        GameObject DontDestory = GameObject.Find("DontDestory");
        // Without the shared object, no data components are fetched and the grid is not built.
        if(DontDestory == null)
        {
            return;
        }

        this.playerValue = DontDestory.GetComponent<LocatValue>();         //玩家信息
        this.comDate = DontDestory.GetComponent<ComChainingDate>();        //卡牌组合数据            
        this.myData = DontDestory.GetComponent<LoadData>();                //卡牌数据组
		xCommonData = DontDestory.GetComponent<CommonData>();              //公共属性
  		
		nType = 1;                                              //默认给nType赋值主将
        RefreshAtlas();                                         //刷新图集
		InitJiemian();                                          //初始化界面
		if(xnType!=null)
		{
			xnType.gameObject.SetActive(false);
		}
    }


    private void Update()
    {
		// The flag is cleared before the redraw, and the redraw goes back to ICardID, the base
		// card, not the tier just composed.
		if(xCommonData.IsHechengSucceed == true)				  //合成成功在跳转
		{
			xCommonData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "合成卡牌成功", null, null);
			xCommonData.IsHechengSucceed = false;
			OnMsgRefCardClick();
		}
    }
    #region 点击时操作事件

    //--------------------------------------
	private void InitSelectBaise()							    //初始化卡牌选择的按钮 筛选条件
	{	
		// Resets the tiers to the first box, offset zero; the array must hold at least five
		// checkboxes.
		xCardSelectXuanze_Ck[0].isChecked = true;
		xCardSelectXuanze_Ck[1].isChecked = false;
		xCardSelectXuanze_Ck[2].isChecked = false;
		xCardSelectXuanze_Ck[3].isChecked = false;
		xCardSelectXuanze_Ck[4].isChecked = false;
	}
	//-----选择星级型选择框----
	private enum ESelectCardPZ
	{
		/// <summary>
		/// Values are tier offsets added to the base card id; 0 is the base itself.
		/// </summary>
		E_NoneCardPZ  = -1,

		E_ZeroCardPZ = 0,
		E_OneCardPZ  = 1,
		E_TwoCardPZ  = 2,
		E_ThreeCardPZ  = 3,
		E_ForeCardPZ = 4,
	};
	//-------------------------------
	private void InitJiemian()
	{
		// Starts on the card list with the detail panel hidden and no card chosen.
		juhunPanel.SetActive(true);
		hechengpanel.SetActive(false);
		xCardData = null;
		ICardID = 0;
		
		ISelectPZ =0;                                             //卡牌通用X             //卡牌的星级、{默认为无}
		CB_LH_StateShow(ISelectPZ);                               //卡牌通用X             //卡牌的星级、{默认为无}
	}

    private void RefreshRen()
    {
		nType = 1;
		RefreshAtlas();
    }

    private void RefreshXian()
    {
        nType = 3;
		RefreshAtlas();
    }

    private void RefreshFo()
    {
        nType = 4;
		RefreshAtlas();
    }

	private void RefreshYao()
	{
        nType = 2;
		RefreshAtlas();
	}
    #endregion
    /// <summary>
    /// 刷新卡片图集的大小      ---  卡牌图集配置的卡牌列表  
    /// </summary>
    void RefreshAtlas()
    {
        //先判断有多少张列表卡牌 如果不为0  那么久重置
        if(allCards.Count != 0)
        {
            // Destroy only takes effect at the end of the frame, which is why waitreset lays the
            // grid out once more a frame later.
            for(int i=0; i< allCards.Count;++i)
            {
                Destroy(allCards[i].gameObject);
            }
            allCards.Clear();
        }
		
		// A card is kept only if ntarget is 0, its nType equals the current nType and nDHpoint is
		// not 0. An nType outside 1 to 4 applies no type filter.
		foreach(System.Collections.Generic.KeyValuePair<int, CardData> KeyValue in myData.CardList)
		{
			nID = KeyValue.Key;                        //KeyValue类型肯定是字典类型
			xCardData = new CardData();
			// A key that GetCard cannot resolve is skipped.
			if(!myData.GetCard(nID, out xCardData))
			{
				continue;
			}

            if (xCardData.ntarget != 0)
            {
                continue;
            }
			switch(nType)
			{
				case 1:           
				 	 if(xCardData.nType != 1)
					  {
						  continue;
					  }
				  break;
				
				case 2:       
					if(xCardData.nType != 2)
					{
						continue;
					}
				break;
				
				case 3:          
					  if(xCardData.nType != 3)
					  {
						  continue;
					  }
				break;
				 
				 case 4:       
					  if(xCardData.nType != 4)
					  {
						  continue;
					  }
					  break;
			}
			
			   if(xCardData.nDHpoint == 0)
			   {
				continue;
			   }
			   
			   //克隆体属性
			   tempCard = Instantiate(ItemCard, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			   // The clone shows the face icon, and its name carries the card id that OnCardClick
			   // parses back.
			   tempCard.transform.FindChild("card").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + xCardData.strIcon) as Texture2D;
			   // Press.target is set to the juhunMessageMain object found in Awake.
			   tempCard.GetComponent<Press>().target = MainObject;
			   tempCard.name = nID.ToString();
			   tempCard.SetActive(true);
			   
			   //获取克隆体的坐标调整位置到指定地点          
			  tempCard.transform.parent = itemsGrid;
			  tempCard.transform.localScale = new Vector3(1, 1, 1);
			   if(xnType)
			   {
				   xnType.gameObject.SetActive(true);
				   // nPro values fall into four label groups; any other value hides the label.
				   if(xCardData.nPro ==1 || xCardData.nPro ==4 || xCardData.nPro ==7 || xCardData.nPro ==12 ||
				    xCardData.nPro ==15 || xCardData.nPro ==18 )
				   {
					   xnType.text = "防";
				   }
				   else if(xCardData.nPro ==2 || xCardData.nPro ==5 || xCardData.nPro ==8 ||
				   xCardData.nPro ==13 || xCardData.nPro ==16 || xCardData.nPro ==19 )
				   {
					   xnType.text = "攻";
				   }
				   else if(xCardData.nPro ==3 || xCardData.nPro ==6 || xCardData.nPro ==9)
				   {
					   xnType.text = "辅";
				   }
				   else if(xCardData.nPro == 14 || xCardData.nPro == 17 || xCardData.nPro ==20)
				   {
					   xnType.text ="疗";
				   }
				   else
				   {
					   xnType.gameObject.SetActive(false);
				   }
			   }
			   allCards.Add(tempCard);
		}
        // SpringPanel scrolls the list panel to y 9, and the grid is laid out now and again next
        // frame.
        gridCard.repositionNow = true;
        SpringPanel spTemp = GridPanel.GetComponent<SpringPanel>();
        spTemp.enabled = true;
        spTemp.target.y = 9;
        StartCoroutine(waitreset());
    }
	
    IEnumerator waitreset()
    {
        // Yielding 0 resumes on the next frame, after the destroyed clones are gone.
        yield return 0;
        gridCard.repositionNow = true;
    }
    
    #region 界面监听
    private void OnBackControlClick()
    {        
		ManagerController.my.Go(scentype.Ronglian,"Ronglian",0);
    }
    #endregion
    
    //卡牌点击相应的事件
    //按钮点击卡牌的 信息显示
    //假如点击了克隆体 那么相应的，克隆体导入相应的脚本程序
    private void OnCardClick(GameObject go)
    {
		juhunPanel.SetActive(false);
		hechengpanel.SetActive(true);
		//判断点击的克隆体种类
		ICardID = int.Parse(go.name.ToString());  
		
		//链表寻找克隆体ICardID   进行显示
		if(myData.GetCard(ICardID,out xCardData))
		{
			// Example: clicked id 1005 with nMaxPZ 4 gives base id 1001, which is then looked up
			// and shown.
			ICardID = ICardID - xCardData.nMaxPZ;
		    //链表寻找ICardID  合成纯卡牌 并进行显示
			if(myData.GetCard(ICardID, out xCardData))
		   	{
				// If either lookup fails, the detail panel opens without being redrawn.
				OnShowJuhunMsg();
			}	
		}
		InitSelectBaise();
    }
    
    #region  聚魂按钮
	void OnMsgRefCardClick()						//刷新
	{
		if(myData.GetCard(ICardID,out xCardData))	//1001
		{
			OnShowJuhunMsg();
		}
		InitSelectBaise();
	}
	void OnRefSelectCardClick()						//刷新
	{			
		Debug.Log("ICardID   " + ICardID + "   ISelectCardID  "  + ISelectCardID + "   ISelectPZ    " + ISelectPZ);
		// Example: base 1001 with ISelectPZ 2 looks up 1003. If that id has no data, xCardData and
		// the display stay as they were.
		ISelectCardID = ICardID + ISelectPZ;		//1003
		CardData xSelectData;
		if(myData.GetCard(ISelectCardID,out xSelectData))
		{
			xCardData = xSelectData;
			OnShowJuhunMsg();
		}
	}
	void OnShowJuhunMsg()                     //显示
	{
		//------------------------------------------------------
		xKapaiName.mainTexture = Resources.Load(ClientGlobe.RP_CardName + xCardData.nCardName) as Texture2D;
		// The frame texture name ends with the star count.
		xKapaikuang.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + xCardData.nStar) as Texture2D;
		xKapaicard.mainTexture = Resources.Load(ClientGlobe.RP_CARD + xCardData.strImg) as Texture2D;
		xKapaiType.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeString(xCardData.nType)) as Texture2D;
		 
		xLabel_sxsh.text = xCardData.nDHpoint.ToString();
		xLabel_cysh.text = playerValue.IPlayerHunpoNum.ToString();
		xLabel_jiage.text = xCardData.nDHmoney.ToString();
		
		//----点击卡片显示的特效--
		if(xGaojikapaiTexiao_3.active == true)//赋值前把上一张卡片的特效关了
		{
			xGaojikapaiTexiao_3.SetActive(false);
		}
		if(xGaojikapaiTexiao_4.active == true)
		{
			xGaojikapaiTexiao_4.SetActive(false);
		}
		if(xGaojikapaiTexiao_5.active == true)
		{
			xGaojikapaiTexiao_5.SetActive(false);
		}
		
		if(xCardData.nXiYouDu == 5)
		{
			if(this.xGaojikapaiTexiao_5 != null)
			{
				this.xGaojikapaiTexiao_5.SetActive(true);
			}
		}
		else if(xCardData.nXiYouDu == 4)
		{
			if(this.xGaojikapaiTexiao_4 != null)
			{
				this.xGaojikapaiTexiao_4.SetActive(true);
			}
		}
		else if(xCardData.nXiYouDu == 3)
		{
			if(this.xGaojikapaiTexiao_3 != null)
			{
				this.xGaojikapaiTexiao_3.SetActive(true);
			}
		}
		
		for(int i = 0; i < xXingxingTextur.Length; ++i)//默认关闭 随后打开
		{
			xXingxingTextur[i].gameObject.SetActive(false);
		}
		//再根据需要的星星数打开
		for(int i = 0; i < xCardData.nXiYouDu; ++i)
		{
			xXingxingTextur[i].gameObject.SetActive(true);
		}
		
		xLabel_yingxiongjieshao.text = xCardData.m_strDescribe;
		//--------等级选择笑脸-----------------
		for(int i = 0;i <xYXxuanze.Length; ++i)
		{
			xYXxuanze[i].SetActive(false);
		}
		//------
		if(xCardData.nMaxPZ == 0)
		{
			xYXxuanze[0].SetActive(true);
		}
		if(xCardData.nMaxPZ == 2)
		{
			xYXxuanze[0].SetActive(true);
			xYXxuanze[1].SetActive(true);
			xYXxuanze[2].SetActive(true);
		}
		if(xCardData.nMaxPZ == 4)
		{
			xYXxuanze[0].SetActive(true);
			xYXxuanze[1].SetActive(true);
			xYXxuanze[2].SetActive(true);
			xYXxuanze[3].SetActive(true);
			xYXxuanze[4].SetActive(true);
		}
		//----
		
		if(xnType)
		{
			xnType.gameObject.SetActive(true);
			if(xCardData.nPro ==1 || xCardData.nPro ==4 || xCardData.nPro ==7 || 
			   xCardData.nPro ==12 ||xCardData.nPro ==15 || xCardData.nPro ==18 )
			{
				xnType.text = "防";
			}
			else if(xCardData.nPro ==2 || xCardData.nPro ==5 || xCardData.nPro ==8 ||
			   xCardData.nPro ==13 || xCardData.nPro ==16 || xCardData.nPro ==19 )
			{
				xnType.text = "攻";
			}
			else if(xCardData.nPro ==3 || xCardData.nPro ==6 || xCardData.nPro ==9)
			{
				xnType.text = "辅";
			}
			else if(xCardData.nPro ==14 || xCardData.nPro ==17 || xCardData.nPro ==20)
			{
				xnType.text ="疗";
			}
			else
			{
				xnType.gameObject.SetActive(false);
			}
		}
	}
   
    //-----------聚魂-------------------
	void OnJuhunClick()							      //--聚魂却效
	{
		// Checks run in order, soul points, then gold, then bag room, and the first failure shows
		// its message and stops.
		if(playerValue.IPlayerHunpoNum < xCardData.nDHpoint)  //聚魂值不够
		{
			xCommonData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"魂魄值不足",null,null);
			return ; //"这张卡的魂魄值不足,合成失败"
		}

		if(playerValue.gold < xCardData.nDHmoney) 	      //金钱不够
		{
			xCommonData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"金钱不足",null,null);
			return ; //"金钱不足,合成失败"
		}

		// Needs two free slots: with 39 cards and a limit of 40, 40 >= 40 blocks the compose and
		// offers to buy more room via BuyCardAsk.
		if(playerValue.myCards.Count+1 >= playerValue.cardBagMax)        //卡片上限 +1
		{
			xCommonData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, myData.MsgBoxInfoList[MsgBoxInfo.MoreHero2HourDelete].Content, gameObject, "BuyCardAsk");  
			return;
		}
		// The id sent is that of the card shown, which OnRefSelectCardClick keeps when a tier has
		// no data.
		this.xkapaiHechengMsgCtoS.SetHeChengCardId(xCardData.nID);
		this.xkapaiHechengMsgCtoS.SendMsg(MessageAll.CardHecheng_C2S);
		
	}
    
    //游戏设计方案***增加 ：购买卡牌上限格子
	void BuyCardAsk()
	{
		cardBagMax = playerValue.cardBagMax;
		ShopData xGoods = new ShopData();
		myData.GetGoods(71020,out xGoods);
		// The price index is cardBagMax/20 - 1, so a limit of 40 reads Ingot[1]; this needs a
		// limit of at least 20.
		int ingotNum = xGoods.Ingot[(cardBagMax/20)-1];
		xCommonData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, "是否要花费"+ingotNum+"元宝吗？", gameObject, "BuyCardBag");
	}
	
	
	void BuyCardBag()
	{
		xCommonData.msgBoxCtr.ExitClick();       //关闭当前提示框  请规定本场景关闭只能有一个界面

		// The price charged here comes from GetIngot, indexed by the number of earlier purchases.
		int ingotNum = GetIngot(71020);
		
		if(playerValue.jewel < ingotNum)
		{
			xCommonData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,myData.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content,null,string.Empty);
			return;
		}

		// The sender component is added on first use and reused afterwards.
		send_msg = GetComponent<SendMsgToServer>();
		if(!send_msg)
		{
			gameObject.AddComponent<SendMsgToServer>();
			send_msg = GetComponent<SendMsgToServer>();
		}
		send_msg.enabled = true;
		send_msg.GoodsToBuyID = 71020;
		
		send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
		
	}
	int GetIngot(int ID)
	{
		int ingotNum;
		// Goods bought before are priced by their purchase count; bought twice reads Ingot[2].
		// Never-bought goods read Ingot[0], and goods 71003 bought 20 or more times return -1.
		if(playerValue.GoodsIDs.Contains(ID))
		{
			int buyNum = playerValue.Goods_data[ID];
			if(ID == 71003 && buyNum >= 20)
			{
				return -1;
			}
			ingotNum = myData.GoodsList[ID].Ingot[buyNum];
		}
		else
		{
			ingotNum = myData.GoodsList[ID].Ingot[0];
		}
		return ingotNum;
	}
    #endregion

    
    #region 星级筛选
	
	//卡牌筛选强制
	private void OnClickSingle_Zero_XingDan(bool Istrue)
	{
		// Checking a box sets the tier and unchecks the others. Unchecking only refreshes when
		// that box is the current tier, so the boxes unchecked by CB_LH_StateShow fail this test
		// and return.
		if(Istrue)
		{
			ISelectPZ = (int )ESelectCardPZ.E_ZeroCardPZ;
			CB_LH_StateShow(ISelectPZ);
		}
		else
		{
			if(ISelectPZ != (int )ESelectCardPZ.E_ZeroCardPZ)
			{
				return;
			}
		}
		OnRefSelectCardClick();
		
	}
	//卡牌筛选弱强制
	private void OnClickSingle_One_XingDan(bool Istrue)
	{
		if(Istrue)
		{
			ISelectPZ = (int )ESelectCardPZ.E_OneCardPZ;
			CB_LH_StateShow(ISelectPZ);
		}
		else
		{
			if(ISelectPZ != (int )ESelectCardPZ.E_OneCardPZ)
			{
				return;
			}
		}
		OnRefSelectCardClick();
	}
	//卡牌筛选石强制
	private void OnClickSingle_OTwo_XingDan(bool Istrue)
	{
		if(Istrue)
		{
			ISelectPZ = (int )ESelectCardPZ.E_TwoCardPZ;
			CB_LH_StateShow(ISelectPZ);
		}
		else
		{
			if(ISelectPZ != (int )ESelectCardPZ.E_TwoCardPZ)
			{
				return;
			}
		}
		OnRefSelectCardClick();
	}
	//卡牌筛选神强制
	private void OnClickSingle_Three_XingDan(bool Istrue)
	{
		if(Istrue)
		{
			ISelectPZ = (int )ESelectCardPZ.E_ThreeCardPZ;
			CB_LH_StateShow(ISelectPZ);
		}
		else
		{
			if(ISelectPZ != (int )ESelectCardPZ.E_ThreeCardPZ)
			{
				return;
			}
		}
		OnRefSelectCardClick();
	}

		
	//卡牌筛选凡强制
	private void OnClickSingle_Four_XingDan(bool Istrue)
	{
		if(Istrue)
		{
			ISelectPZ = (int )ESelectCardPZ.E_ForeCardPZ;
			CB_LH_StateShow(ISelectPZ);
		}
		else
		{
			if(ISelectPZ != (int )ESelectCardPZ.E_ForeCardPZ)
			{
				return;
			}
		}

		OnRefSelectCardClick();
	}
	//----多选一的函数------
	private void CB_LH_StateShow(int m_CB_LianHuanGrade)
	{
		// Unchecks every box except the given index; it does not check that box itself.
		for(int i = 0; i < xCardSelectXuanze_Ck.Length; ++i)
		{
			if(i == m_CB_LianHuanGrade)
			{
				continue;
			}
			xCardSelectXuanze_Ck[i].isChecked = false;
		}
	}		
#endregion
}
