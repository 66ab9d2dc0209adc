/*
 * Drives the shop screen, which has two tabs: an item shop whose rows are rebuilt from the loaded
 * goods list, and a recharge panel whose fixed buttons start platform payments. Start asks the
 * server for shop data, collects shared components from the persistent DontDestory object, and
 * opens whichever tab the ComChainingDate flag requests. For item purchases, OnClickBuy reads the
 * row index from the pressed button and opens a confirm box whose callback, ConfirmBuy, checks
 * limits and balances before sending a buy message. Update then polls the receipt component for
 * the server's answer and rebuilds rows whenever CommonData raises its goods flag. Recharge
 * buttons lead to OnClickBuyIngot, which chooses a payment call from the first configured pay
 * interface.
 */
using UnityEngine;
using System.Collections.Generic;

public	class	Mall	: MonoBehaviour
{
    /// <summary>
    /// Static handle to the most recently woken instance, assigned in Awake; BuyWait and
    /// OverBuyWait clear isBuy through it.
    /// </summary>
    public static Mall my;
    public GameObject shangchengButton;
    public GameObject chongzhiButton;
	public	GameObject	IngotShopPanel ;
	public	GameObject	ReChargePanel ;
    public UILabel Tittle;

	public	GameObject	IngotGoodsItem ;
    public Transform IngotGoodsFather ;
    /// <summary>
    /// Taken from IngotGoodsFather in Start, and only when that parent is assigned;
    /// RefreshIngotGoods asks it to reposition after adding rows.
    /// </summary>
    private UIGrid IngotGoodsGrid;
	public	GameObject	IngotGoodsPage ;
	private int maxPage = 1 ;
	/// <summary>
	/// Object named MallMessageMain, found in Awake; it supplies the SendMsgToServer used here and
	/// is the target of every buy button and of the purchase confirm box.
	/// </summary>
	private GameObject	msg_main ;
	/// <summary>
	/// Set while a platform purchase request is pending (the hyxyd branch of OnClickBuyIngot) and
	/// cleared by BuyWait and OverBuyWait.
	/// </summary>
	public bool isBuy;

	/// <summary>
	/// Read in Start from the LocatValue on DontDestory; it supplies the player's jewel and gold
	/// balances, strength, and per-goods purchase counts.
	/// </summary>
	private LocatValue	playerValue;
	private LocatValue 	ShopValue ;
	private LoadData load_data ;
	
	private	int ingot_goods_page ;
	
	/// <summary>
	/// Rows currently parented under IngotGoodsFather; every rebuild destroys and refills this
	/// list.
	/// </summary>
	public List<GameObject> IngotGoodsItems ;
    
    /// <summary>
    /// Recharge buttons placed in the scene rather than built at runtime; RefreshReCharge skips
    /// null entries.
    /// </summary>
    public List<GameObject> ReChargeItems;
    public AudioSource BG_Music;
	
	private SystemSetting sys_set ;
	
	private	SendMsgToServer 	send_msg ;
	
	private	MsgReceipt			myReceipt ;
	
	private	CommonData com_data ;

    private GameObject MessageBox;
    private MessageBoxCtr msgctr;

    private ComChainingDate ComDate;

    public GameObject vipLevel;
    /// <summary>
    /// 商品index
    /// </summary>
    public int goodsIndex; 
	private int	ID ;
	
	/// <summary>
	/// Runs before Start, so send_msg is ready for the shop request that Start sends first.
	/// </summary>
	void Awake()
	{
        msg_main = GameObject.Find("MallMessageMain");
		send_msg = msg_main.GetComponent<SendMsgToServer>() ;
        my = this;
        
	}
	
	// Use this for initialization
	public	void Start ()
	{
		if (IngotGoodsFather != null)
		{
			IngotGoodsGrid = IngotGoodsFather.GetComponent<UIGrid>();
		}
		
		// Requests shop data before the local components are fetched; Update rebuilds the rows
		// whenever CommonData's update flag is raised.
		send_msg.SendMsg(MessageAll.LoadShop_C2S) ;
		GameObject don = GameObject.Find("DontDestory");
		myReceipt = don.GetComponent<MsgReceipt>() ;
		ShopValue = don.GetComponent<LocatValue>() ;
		load_data = don.GetComponent<LoadData>() ;
		playerValue = don.GetComponent<LocatValue>() ;
		com_data = don.GetComponent<CommonData>() ;
        ComDate = don.GetComponent<ComChainingDate>();
        MessageBox = com_data.msgBox;
        msgctr = MessageBox.GetComponent<MessageBoxCtr>();
        // Chongzhi sets this flag and reloads the scene; clearing it here opens the recharge tab
        // once, so later loads fall back to the item shop.
        if (ComDate != null && ComDate.IsVipChongZhiClic)
        {
            ComDate.IsVipChongZhiClic = false;
            ChangeToReCharge();
        }
        else
        {
            RefreshIngotGoods();
            ChangeToIngotShop();
        }
        // The VIP sprite is named by the level number, so level 3 selects the sprite named "3".
        if (vipLevel != null)
        vipLevel.GetComponent<UISlicedSprite>().spriteName = playerValue.gVipLv.ToString();
	}

    private void PSort()
    {
	}

	/// <summary>
	/// Makes the same tab choice as Start, but without rebuilding the item rows.
	/// </summary>
	public	void ChangePanel()
	{
        if (ComDate != null && ComDate.IsVipChongZhiClic)
        {
            ComDate.IsVipChongZhiClic = false;
            ChangeToReCharge();
        }
        else
        {
            ChangeToIngotShop();
        }
	}

    /// <summary>
    /// Polls two flags every frame: CommonData's goods flag, which is cleared after one rebuild so
    /// each raise causes a single rebuild, and the receipt flag handled in ReceiptFunction.
    /// </summary>
    void Update()
    {
        if (com_data.GetUpdateGoods() )
        {
            RefreshIngotGoods();
            com_data.IsUpdateGoods(false) ;
        }
        ReceiptFunction();
       
       
    }

    /// <summary>
    /// Besides showing the shop panel, swaps which of the two child labels is enabled on each tab
    /// button, the opposite pattern to ChangeToReCharge. The title is set even when either panel is
    /// unassigned.
    /// </summary>
    private void ChangeToIngotShop()
    {
        Tittle.text = "商城";
        if (IngotShopPanel != null && ReChargePanel != null)
        {
            IngotShopPanel.SetActive(true);
            ReChargePanel.SetActive(false);
            if (chongzhiButton != null && shangchengButton != null)
            {
                chongzhiButton.transform.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = false;
                chongzhiButton.transform.FindChild("Sprite (kapai)").GetComponent<UILabel>().enabled = true;
                shangchengButton.transform.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = true;
                shangchengButton.transform.FindChild("Sprite (kapai)").GetComponent<UILabel>().enabled = false;
            }
          
        }
    }
    /// <summary>
    /// Mirrors ChangeToIngotShop, and also points the recharge buttons at msg_main through
    /// RefreshReCharge before swapping the tab labels.
    /// </summary>
    private void ChangeToReCharge()
    {
        Tittle.text = "充值";
        if (IngotShopPanel != null && ReChargePanel != null)
        {
            IngotShopPanel.SetActive(false);
            ReChargePanel.SetActive(true);
        }
        RefreshReCharge();
        if (chongzhiButton != null && shangchengButton != null)
        {
            chongzhiButton.transform.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = true;
            chongzhiButton.transform.FindChild("Sprite (kapai)").GetComponent<UILabel>().enabled = false;
            shangchengButton.transform.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = false;
            shangchengButton.transform.FindChild("Sprite (kapai)").GetComponent<UILabel>().enabled = true;
        }
    }

	/// <summary>
	/// Discards all rows and creates one row per entry in GoodsIDList, filling in name, icon,
	/// current price and description, and wiring the buy button.
	/// </summary>
	public	void RefreshIngotGoods()
	{


		// DestroyImmediate removes old rows at once rather than at frame end, so they are no
		// longer children of IngotGoodsFather when new rows are added and the grid repositions.
		for(int	i=0;i<IngotGoodsItems.Count;i++)
		{
			DestroyImmediate(IngotGoodsItems[i].gameObject) ;
		}
		IngotGoodsItems.Clear() ;

        for (int i = 0; i < load_data.GoodsIDList.Count; i++)
        {
            GameObject NewItem = Instantiate(IngotGoodsItem, Vector3.zero, Quaternion.identity) as GameObject;
            // Named by position in GoodsIDList rather than by row count; OnClickBuy parses this
            // name back as the index, so it stays correct even after earlier goods were skipped.
            NewItem.name = i.ToString();
           
            int goodsId = (int)load_data.GoodsIDList[i];
            // Goods with this exact name are never listed; the clone is destroyed before it is
            // parented.
            if (load_data.GoodsList[goodsId].GoodsName == "免战牌")
            {
                Destroy(NewItem);
                continue;
            }

            NewItem.transform.parent = IngotGoodsFather;
            NewItem.transform.FindChild("Label(name)").GetComponent<UILabel>().text = load_data.GoodsList[goodsId].GoodsName;
            // The icon path prefix depends on the atlas name; any other atlas leaves the prefab's
            // texture in place.
            if (load_data.GoodsList[goodsId].m_strAtlas.Equals("IconTools"))
            {
                NewItem.transform.FindChild("Sprite (41004)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_TOOL + load_data.GoodsList[goodsId].Icon) as Texture2D;
            }
            else if (load_data.GoodsList[goodsId].m_strAtlas.Equals("kapai"))
            {
                NewItem.transform.FindChild("Sprite (41004)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + load_data.GoodsList[goodsId].Icon) as Texture2D;
            }
            // The price tier follows how many times the player has bought this goods, clamped to
            // the last tier: with Ingot {10, 20, 40} and a count of 5, the index becomes 2 and 40
            // is shown. Unbought goods show Ingot[0], while goods listed in GoodsIDs but absent
            // from Goods_data keep the prefab's price label.
            if (playerValue.GoodsIDs.Count != 0)
            {
                if (playerValue.GoodsIDs.Contains(goodsId))
                {
                    if (playerValue.Goods_data.ContainsKey(goodsId))
                    {
                        int num = playerValue.Goods_data[goodsId];
                        if (num >= load_data.GoodsList[goodsId].Ingot.Length)
                        {
                            num = load_data.GoodsList[goodsId].Ingot.Length - 1;
                        }
                        NewItem.transform.FindChild("Label(money)").GetComponent<UILabel>().text = load_data.GoodsList[goodsId].Ingot[num].ToString();
                    }
                }
                else
                {
                    NewItem.transform.FindChild("Label(money)").GetComponent<UILabel>().text = load_data.GoodsList[goodsId].Ingot[0].ToString();
                }
            }
            else
            {
                NewItem.transform.FindChild("Label(money)").GetComponent<UILabel>().text = load_data.GoodsList[goodsId].Ingot[0].ToString();

            }
            NewItem.transform.FindChild("Label(introduce)").GetComponent<UILabel>().text = load_data.GoodsList[goodsId].Des;
            // The buy button reports to msg_main rather than to this component.
            NewItem.transform.FindChild("Button_goumai").gameObject.GetComponent<Press>().target = msg_main;
            NewItem.transform.localScale = new Vector3(1, 1, 1);
            NewItem.gameObject.SetActive(true);
            IngotGoodsGrid.repositionNow = true;

            IngotGoodsItems.Add(NewItem);
        }
	}

    /// <summary>
    /// Only re-targets the existing scene buttons; nothing is created or destroyed.
    /// </summary>
    private void RefreshReCharge()
    {
        for (int i = 0; i < ReChargeItems.Count; i++)
        {
            GameObject go = ReChargeItems[i];
            if (go)
            {
                go.transform.FindChild("Button_goumai").gameObject.GetComponent<Press>().target = msg_main;
            }
        }
    }


    /// <summary>
    /// Callback of the wait box opened in OnClickBuyIngot. In both cases isBuy is cleared and a
    /// result box is shown whose callback is OverBuyWait; flag only chooses the text.
    /// </summary>
    public void BuyWait(bool flag)
    {
        my.isBuy = false;
        if (flag)
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "购买成功!", gameObject, "OverBuyWait");
        }
        else
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "购买失败!", gameObject, "OverBuyWait");
        }
    }

    /// <summary>
    /// Clears the pending flag and closes every open message box.
    /// </summary>
    public void OverBuyWait()
    {
        my.isBuy = false;
    	MessageBoxCtr.mIns.CloseAllBox(false);
    }




    /// <summary>
    /// The parent name of the pressed button picks the amount: "0" to "4" map to 6, 30, 98, 488 and
    /// 998, with BuyType 1 to 5. The SDK branches label the order with ten times the amount, so "1"
    /// gives IngotNum 30 and a label starting with "300".
    /// </summary>
    public void OnClickBuyIngot(GameObject g)
    {
        Debug.Log("点购买");
        int BuyType = 0;
        int IngotNum = 0;

        if (g.transform.parent.name.Equals("0"))
        {
            IngotNum = 6;
            BuyType = 1; //"60元宝";
        }
        else if (g.transform.parent.name.Equals("1"))
        {
            IngotNum = 30;
            BuyType = 2;//300元宝
        }
        else if (g.transform.parent.name.Equals("2"))
        {
            IngotNum = 98;
            BuyType = 3;//980元宝
        }
        else if (g.transform.parent.name.Equals("3"))
        {
            IngotNum = 488;
            BuyType = 4;//4880元宝
        }
        else if (g.transform.parent.name.Equals("4"))
        {
            IngotNum = 998;
            BuyType = 5;//9980元宝
        }
        else if (g.transform.parent.name.IndexOf("hyxyd") >= 0)
        {
            isBuy = true;
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNetNoBut, "购买请求中,请等待...", gameObject, "BuyWait");
        }

        PayInterfaceData data = null;

        // Only the first configured pay interface is used; its code and channel must match an
        // entry in paydata_list, or the method returns without paying.
        int payInterface = load_data.payinterfaceList[0].pay_code;
        int payChannel = load_data.payinterfaceList[0].channel;
        // Both loops stop at the first match; the outer check is needed because the inner break
        // alone would move on to the next key.
        foreach(int key in load_data.paydata_list.Keys)
        {
            foreach (KeyValuePair<int, PayInterfaceData> item in load_data.paydata_list[key])
            {
                if (item.Value.code == payInterface && item.Value.channel == payChannel)
                {
                    data = item.Value;
                    break;
                }
                
            }

            if (data != null)
                break;
        }

        if (data == null)
            return;

        // A branch runs only when the entry has isLogin set and its code matches; codes without a
        // branch do nothing. Each order tag joins the server id of the AddressList entry stored
        // under LoginAddress with the player id, so server 5 and player 1001 give "5-1001".
        if (data.isLogin && data.code == 27)
        {
            UCGameSdk.pay(false, IngotNum,
                          UCConfig.serverid, LocatValue.instance.PId.ToString(),
                          LocatValue.instance.myName, LocatValue.instance.level.ToString(),
                          load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getSvrId().ToString() + "-" + LocatValue.instance.PId.ToString());
        }
        else if (data.isLogin && data.code == 2)
        {
            Game91Sdk.Pay(IngotNum.ToString(), (IngotNum * 10).ToString()+"元宝", IngotNum, 1, load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getSvrId().ToString() + "-" + LocatValue.instance.PId.ToString());
        }
        else if(data.isLogin && data.code == 51)
        {
            Game360Sdk.Pay(IngotNum.ToString(), (IngotNum * 10).ToString() + "元宝", IngotNum, 1,load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getSvrId().ToString() + "-" + LocatValue.instance.PId.ToString());
        }
        else if (data.isLogin && data.code == 50)
        {
            GameMISdk.Pay(IngotNum, (IngotNum  * 10).ToString()+"元宝","|"+load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getSvrId().ToString()+"|"+LocatValue.instance.PId.ToString()+"|"+IngotNum+"|",
                            LocatValue.instance.jewel.ToString(),LocatValue.instance.level.ToString(),LocatValue.instance.myName.ToString(),LocatValue.instance.PId.ToString(),load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getName().ToString());
        }
        else if (data.isLogin && data.code == 52)
        {
            GameAZSdk.Pay(IngotNum,(IngotNum  * 10).ToString()+"元宝",IngotNum+"|"+load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getSvrId().ToString()+"|"+LocatValue.instance.PId.ToString());
        }
        else if (data.isLogin && data.code == 29)
        {
            GameDLSdk.Pay(IngotNum, (IngotNum * 10).ToString() + "元宝", IngotNum + "|" + load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getSvrId().ToString() + "|" + LocatValue.instance.PId.ToString());
        }
        else if(data.isLogin && data.code == 0)
        {
            // The last branch calls Pay on the current Android activity, passing BuyType, the
            // amount, the player id, and a tag of server id, player id and a trailing 9.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("Pay", BuyType, IngotNum, LocatValue.instance.PId.ToString(), load_data.AddressList[PlayerPrefs.GetInt("LoginAddress")].getSvrId().ToString() + "-" + LocatValue.instance.PId.ToString() + "-" + "9");
        }
        
    }

    #region 商城消息
    /// <summary>
    /// 点击购买
    /// </summary>
    /// <param name="gameObject"></param>
	private	void OnClickBuy (GameObject gameObject)
	{
        // The row name set in RefreshIngotGoods is the GoodsIDList index. It is kept in goodsIndex
        // for ConfirmBuy, which the confirm box calls by name on msg_main.
        goodsIndex = int.Parse(gameObject.transform.parent.name);
		ShopData now_goods ;
		load_data.GetGoodsByID((int)load_data.GoodsIDList[goodsIndex], out now_goods) ;
		string goods_name = now_goods.GoodsName ;
		if(msgctr != null)
        {
            msgctr.ShowMessageBox(MessageBoxEnum.Type_Buy, "您确定购买" + goods_name + "吗?", msg_main, "ConfirmBuy");
		}
	}
	/// <summary>
	/// 确定购买
	/// </summary>
	private	void	ConfirmBuy ()
	{
        // Checks run in a fixed order, and the first failure returns without sending: full hero or
        // item bag, daily limit, jewel against the tiered price, jewel against the base price,
        // gold, then full strength for three goods ids.
        msgctr.ExitClick();
		// Set first because SendMsg reads this id when building the buy message, and the later
		// checks use it as the goods key.
		send_msg.GoodsToBuyID = (int)load_data.GoodsIDList[goodsIndex] ;
		int t = load_data.GoodsList[(int)load_data.GoodsIDList[goodsIndex]].Value ;
		// t is the goods' Value; when it is a card or item id and CheckedPackage returns true for
		// that bag, the purchase stops.
		if(load_data.CardIDs.Contains(t)&&GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage("hero"))
		{
			return ;
		}
		if(load_data.ItemsIDs.Contains(t)&&GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage("item"))
		{
			return ;
		}
		if(playerValue.GoodsIDs.Contains((int)load_data.GoodsIDList[goodsIndex]))
		{
			int item_id = (int)load_data.GoodsIDList[goodsIndex] ;
			int num = playerValue.Goods_data[item_id] ;
			// A purchase count at or beyond the number of price tiers means the limit is reached,
			// so with three tiers a count of 3 stops the buy. Three goods ids take their text from
			// the MaxBuy entry; the others use a fixed string.
			if(num>=load_data.GoodsList[item_id].Ingot.Length)
			{
				if(msgctr!=null)
				{
                    if (send_msg.GoodsToBuyID == 71020 || send_msg.GoodsToBuyID == 71021 || send_msg.GoodsToBuyID == 71022)
                    {
                        msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.MaxBuy].Content, null, string.Empty);
                    }
                    else
                    {
                        msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, "该物品已达到今天最大购买次数,无法购买", null, string.Empty);
                    }
				}
				return ;
			}
            
		}
		// The tiered price uses the purchase count without clamping; the limit check above has
		// already returned for any count past the last tier.
		if(playerValue.GoodsIDs.Count > 0 && playerValue.GoodsIDs.Contains(this.send_msg.GoodsToBuyID))
		{
			int num = playerValue.Goods_data[this.send_msg.GoodsToBuyID] ;
			if(playerValue.jewel < this.load_data.GoodsList[this.send_msg.GoodsToBuyID].Ingot[num])
			{
				if(msgctr != null)
				{
					msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty) ;
				}
				return ;
			}
		}
		// Jewel must also cover Ingot[0], for bought and unbought goods alike.
		if(playerValue.jewel < load_data.GoodsList[this.send_msg.GoodsToBuyID].Ingot[ 0])
		{
			if(msgctr != null)
			{
				msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty) ;
			}
			return ;
		}
		if(playerValue.gold < load_data.GoodsList[this.send_msg.GoodsToBuyID].Money)
		{
			if(msgctr != null)
			{
				msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, load_data.MsgBoxInfoList[MsgBoxInfo.NoGold].Content, null, string.Empty) ;
			}
			return ;
		}
		// For these three goods, the buy is refused when current strength equals full strength.
		if((int)load_data.GoodsIDList[goodsIndex] == 71003 || (int)load_data.GoodsIDList[goodsIndex] == 71002 || (int)load_data.GoodsIDList[goodsIndex] == 71001)
		{
			if(playerValue.fullStrength - playerValue.nowStrength == 0)
			{
				if(msgctr != null)
				{
					msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, "你的精气已满,无需购买", null, string.Empty) ;
				}
				return ;
			}
		}
		send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
	}
	/// <summary>
	/// 购买返回信息
	/// </summary>
	private	void ReceiptFunction()
	{
		if(this.myReceipt.isComing)
		{
			switch(this.myReceipt.res_state)
			{
			case ResultState.Buy_Succes:
                if (msgctr != null)
                {
					msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,load_data.MsgBoxInfoList[MsgBoxInfo.BuyOK].Content, null, string.Empty)  ;
					send_msg.SendMsg(MessageAll.LoadShop_C2S) ;
				}
				break ;
			case ResultState.Buy_Fail:
			case ResultState.NoPoint:
			case ResultState.NoGood:
                if (msgctr != null)
                {
					msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,load_data.MsgBoxInfoList[MsgBoxInfo.BuyFail].Content, null, string.Empty) ;
				}
				break ;
			case ResultState.Buy_Fail_For_Bag:
                if (msgctr != null)
                {
					msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,load_data.MsgBoxInfoList[MsgBoxInfo.BagNoGrid].Content, null, string.Empty) ;
				}
				break ;
			}
			this.myReceipt.isComing = false;
		}
	}

	#endregion

    /// <summary>
    /// Rebuilds the rows and shows the shop panel, leaving the title and tab labels as they were.
    /// </summary>
    private void Return()
    {
        RefreshIngotGoods();
        IngotShopPanel.SetActive(true);
        ReChargePanel.SetActive(false);
    }


    private void HideImage()
    {

    }

    /// <summary>
    /// Raises the recharge flag and reloads the Mall scene; the new instance's Start clears the
    /// flag and opens the recharge tab.
    /// </summary>
    private void Chongzhi()
    {
        ComDate.IsVipChongZhiClic = true;
        ManagerController.my.Go(scentype.Mall, "Mall", 0);
    }

    /// <summary>
    /// Reloads the Mall scene without the flag, so Start opens the item shop.
    /// </summary>
    private void Shangcheng()
    {
        ManagerController.my.Go(scentype.Mall, "Mall", 0);
    }
}
