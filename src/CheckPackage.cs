/*
 * Checks whether the player's card, item or equipment bag has reached its capacity, guides the
 * player through buying more space, and also handles buying 精气 with 元宝. The steps are chained
 * through message boxes whose callback is the name of the next private method on this GameObject.
 * A bag check opens a Buy*Ask prompt, which quotes a price and names a Buy*Bag or BuyJingqi
 * method; that method compares the price with locakValue.jewel and sends Shop_Buy_C2S. The Ask
 * methods set message_IsCom, so Update polls MessageCom every frame until MsgReceipt reports a
 * reply. Bag sizes, counts and purchase indexes come from LocatValue, and prices come from
 * LoadData shop tables.
 */
using UnityEngine;

public class CheckPackage : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the latest instance so other code can reach it statically; a second instance
	/// overwrites it.
	/// </summary>
	public static CheckPackage mIns;
	public LocatValue locakValue;
	public CommonData commonDate;
	private LoadData loadData;

	/// <summary>
	/// Supplies gCurrBagReturnState to ResetPage, and ResetPage writes the 升星 and 炼化 return flags
	/// back into it.
	/// </summary>
	private ComChainingDate ComDate;

	private int cardBagMax;
	private int itemBagMax;
	private int equipBagMax;
	
	private int curCard;
	private int curItem;
	private int curEquip;
	
	private RonglianControl rongLianControl;
	private GameObject messageOBJ;

	private bool toShengXing;
	private bool toLianHua;
	/// <summary>
	/// Cached in Awake. The card, item and equipment Buy*Bag methods fetch it again, adding one if
	/// it is missing, and MessageCom disables it after each reply.
	/// </summary>
	private SendMsgToServer send_msg;
	private MsgReceipt myReceipt;
	private MessageBoxCtr msgctr;

	/// <summary>
	/// Set when a purchase confirmation is shown and cleared by MessageCom once MsgReceipt reports
	/// a reply; while it is true, Update calls MessageCom every frame.
	/// </summary>
	private bool message_IsCom;

	private bool refreshCard;
	private bool refreshItem;
	private bool refreshEquip;
	
	/// <summary>
	/// All lookups are on this GameObject, so the data, receipt, loader and sender components must
	/// sit beside this one; msgctr is read only once here, and later code checks it for null before
	/// use.
	/// </summary>
	void Awake () {
		mIns = this;
		locakValue=gameObject.GetComponent<LocatValue>();
		commonDate = gameObject.GetComponent<CommonData>();
		ComDate = gameObject.GetComponent<ComChainingDate>();
		myReceipt = gameObject.GetComponent<MsgReceipt>();
		msgctr = commonDate.msgBoxCtr;
		loadData = gameObject.GetComponent<LoadData>();
		send_msg = gameObject.GetComponent<SendMsgToServer>();
	}

	// Update is called once per frame
	void Update () {
		if(message_IsCom) {
			MessageCom();
		}
	}
	
	/// <summary>
	/// Checks the bags in the order card, item, equipment and prompts only for the first one that
	/// is full, returning true; returns false when none is full. A bag counts as full when its
	/// count reaches its size, but only while the size is at most 200 for cards and items or 100
	/// for equipment, so larger bags never prompt here. Example: 40 cards with cardBagMax 40 opens
	/// BuyCardAsk and skips the other checks.
	/// </summary>
	public bool CheckedPackage () {
		cardBagMax = locakValue.cardBagMax;
		itemBagMax = locakValue.ItemBagMax;
		equipBagMax = locakValue.equipBagMax;
		
		curCard = locakValue.myCards.Count;
		curItem = locakValue.myItems.Count;
		curEquip = locakValue.myEquips.Count;
		
		
		bool isBagFull = false;
		if(curCard >= cardBagMax && cardBagMax <= 200) {
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreHero2HourDelete].Content , this.gameObject, "BuyCardAsk");
			isBagFull = true;
			return isBagFull;
		}
		
		if(curItem >= itemBagMax && itemBagMax <= 200) {
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreItem2HourDelete].Content , this.gameObject, "BuyItemAsk");
			isBagFull = true;
			return isBagFull;
		}
		
		if(curEquip >= equipBagMax && equipBagMax <= 100) {
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreEquip2HourDelete].Content , this.gameObject, "BuyEquipAsk");
			isBagFull = true;
			return isBagFull;
		}
		
		return isBagFull;
	}

	//设置精气达到上限的对话框显示信息
	public void ShowJingqiErrMessageBox()
	{
		//计算本次购买所需元宝数
		int nCost = GetIngot(71003);
		//还可购买次数所剩为0，即返回-1
		if(nCost == -1)
		{
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "今天大精气购买次数已经用完", null, string.Empty);
		}
		else
		{
			// Accepting calls BuyJinqiAsk, which repeats the purchase-limit checks before the
			// final confirmation.
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, "您的精气不足\n要用"+nCost+"元宝购买吗？", gameObject, "BuyJinqiAsk");
		}
	}
	//设置元宝不足的对话框显示信息
	public void ShowYuanBaoErrMessageBox()
	{
		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreJingLi].Content , this.gameObject, "BuyYuanBaoAsk");
	}
	//入口为启动按钮
	public bool CheckedPackage (string type)
	{
		// Unlike the parameterless overload, this checks only the bag named by type ("hero",
		// "item" or "equip") and applies no size cap; any other string returns false with no
		// prompt.
		cardBagMax = locakValue.cardBagMax;
		itemBagMax = locakValue.ItemBagMax;
		equipBagMax = locakValue.equipBagMax;
		
		curCard = locakValue.myCards.Count;
		curItem = locakValue.myItems.Count;
		curEquip = locakValue.myEquips.Count;
		
		
		bool isBagFull = false;
		switch(type){
		case "hero":
				if (curCard >= cardBagMax) {
					commonDate.msgBoxCtr.ShowMessageBox (MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreHero2HourDelete].Content , this.gameObject, "BuyCardAsk");
					isBagFull = true;
				}
			break;
		case "item":
				if (curItem >= itemBagMax) {
					commonDate.msgBoxCtr.ShowMessageBox (MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreItem2HourDelete].Content , this.gameObject, "BuyItemAsk");
					isBagFull = true;
				}
			break;
		case "equip":
				if (curEquip >= equipBagMax) {
					commonDate.msgBoxCtr.ShowMessageBox (MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreEquip2HourDelete].Content , this.gameObject, "BuyEquipAsk");
					isBagFull = true;
				}
			break;
		}
		return isBagFull;
	}

	private void BuyYuanBaoAsk()
	{
	}
	//元宝不足时要购买大精气
	private void BuyJinqiAsk()
	{
		// Only goods already present in GoodsIDs have a stored index; if that index has reached
		// the length of the Ingot price list, every price tier is used up and the maximum-purchase
		// error ends the flow.
		if(locakValue.GoodsIDs.Contains((int)loadData.GoodsIDList[3])){
			//获取物品购买表的KeyID，该值为6时，即最大购买次数为6，表示可购买次数已用完
			int nGoodsId = (int)loadData.GoodsIDList[3];
			int nKeyID = locakValue.Goods_data[nGoodsId];
			if(nKeyID >= loadData.GoodsList[nGoodsId].Ingot.Length){
				if(msgctr != null){
					msgctr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MaxBuy].Content, null, string.Empty);
				}
				return;
			}
		}
		// GetIngot returns -1 for 71003 once its stored index reaches 7, independent of the
		// price-list check above.
		int nNeedYuanBao = GetIngot(71003);

		if(nNeedYuanBao == -1)
		{
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"该物品购买次数已经到最大，无法购买",null, string.Empty);
			return;
		}
		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy,"确定要花费"+nNeedYuanBao+"元宝购买精气吗？", this.gameObject, "BuyJingqi");
		// From here Update starts polling MessageCom for the server result.
		message_IsCom = true;
	}
	private void BuyCardAsk ()
	{

		cardBagMax = locakValue.cardBagMax;
		ShopData goods_data = new ShopData();
				loadData.GetGoods(71020, out goods_data);
		// The price tier comes from the current size in steps of 20: cardBagMax 20 reads Ingot[0],
		// and 40 reads Ingot[1]. BuyCardBag checks jewel against GetIngot(71020), which indexes
		// Ingot by the purchase index held in Goods_data.
		int neednum = goods_data.Ingot[(cardBagMax/20)-1];
		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy,"是否要花费"+neednum+"元宝吗？", this.gameObject, "BuyCardBag");
		message_IsCom = true;
	}
	
	private void BuyItemAsk ()
	{
		//获得花费元宝，判断，弹出对话框
		int costsYuanbao = GetItemNeedMoney();
		// 0 is what GetItemNeedMoney returns at the size cap, after it has already shown the limit
		// error.
		if(costsYuanbao == 0)
		{
			return;
		}
		else
		{
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy,"是否要花费"+costsYuanbao+"元宝吗？", this.gameObject, "BuyItemBag");
			message_IsCom = true;
		}
	}
	
	private void BuyEquipAsk ()
	{
		//购买装备背包需要元宝
		equipBagMax = locakValue.equipBagMax;
		curCard =locakValue.myCards.Count;
		
		ShopData goods_data = new ShopData();
		loadData.GetGoods(71022, out goods_data);
		// Same tier rule as cards: equipBagMax 60 reads Ingot[2].
		int neednum = goods_data.Ingot[(equipBagMax/20)-1];
		commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy,"是否要花费"+neednum+"元宝吗？", this.gameObject, "BuyEquipBag");
		message_IsCom = true;
	}
	
	// 获得玩家物品背包购买所需元宝
	private int GetItemNeedMoney()
	{
		// Item bags index one tier lower than cards and equipment: itemBagMax 40 reads Ingot[0],
		// and 60 reads Ingot[1]. At 200 or more it shows the limit error itself and returns 0,
		// which BuyItemAsk treats as a stop.
		itemBagMax = locakValue.ItemBagMax;
		ShopData goods_data = new ShopData();
		loadData.GetGoods(71021, out goods_data);
		if(itemBagMax >=200)
		{
			commonDate.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "已达到最大购买次数",null, null);
			return 0;
		}
		//依次读取下一次选择数值
		return goods_data.Ingot[(itemBagMax/20)-2];
	}
	
	//购买精气
	void BuyJingqi()
	{
		// Closes the confirmation box before the jewel check, so any error box opens on its own.
		commonDate.msgBoxCtr.ExitClick();
		int needYuanbao = GetIngot(71003);
		if(locakValue.jewel < needYuanbao)
		{
			if(msgctr != null)
			{
				msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
			}
		}
		else
		{
			// GoodsToBuyID is set before SendMsg so the request carries this goods ID.
			send_msg.GoodsToBuyID = 71003;
			send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
		}
	}
	
	void BuyCardBag ()
	{
		commonDate.msgBoxCtr.ExitClick();
		int needYuanbao = GetIngot(71020);
		if(locakValue.jewel < needYuanbao)
		{
			if(msgctr != null)
			{
				msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
			}
		}
		else
		{
			// Fetched again and re-enabled because MessageCom disables the component after every
			// reply; if the component is missing, it is added to this GameObject first.
			send_msg = gameObject.GetComponent<SendMsgToServer>();
			if(!send_msg) {
				gameObject.AddComponent<SendMsgToServer>();
				send_msg = gameObject.GetComponent<SendMsgToServer>();
			}
			send_msg.enabled = true;
			send_msg.GoodsToBuyID = 71020;
			send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
		}
	}
	
	void BuyItemBag()
	{
		//点确定按钮退出当前面板
		commonDate.msgBoxCtr.ExitClick();
		//判断元宝是否购买成功
		int needYuanbao = GetItemNeedMoney();
		if(locakValue.jewel < needYuanbao)
		{
			if(msgctr != null)
			{
				msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
			}
		}
		else
		{
			send_msg = gameObject.GetComponent<SendMsgToServer>();
			if(!send_msg) {
				gameObject.AddComponent<SendMsgToServer>();
				send_msg = gameObject.GetComponent<SendMsgToServer>();
			}
			send_msg.enabled = true;
			send_msg.GoodsToBuyID = 71021;
			send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
		}
	}
	
	// 购买装备包裹
	void BuyEquipBag()
	{
		commonDate.msgBoxCtr.ExitClick();
		int needYuanbao = GetIngot(71022);
		if(locakValue.jewel < needYuanbao)
		{
			if(msgctr != null)
			{
				msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
			}
		}
		else
		{
			send_msg = gameObject.GetComponent<SendMsgToServer>();
			if(!send_msg) {
				gameObject.AddComponent<SendMsgToServer>();
				send_msg = gameObject.GetComponent<SendMsgToServer>();
			}
			send_msg.enabled = true;
			send_msg.GoodsToBuyID = 71022;
			send_msg.SendMsg(MessageAll.Shop_Buy_C2S);
		}
	}
	
	/// <summary>
	/// Does nothing until MsgReceipt.isComing is set. Buy_Succes, Buy_Fail and Buy_Fail_For_Bag
	/// each show their own message, and other states show nothing. In every case the receipt flag,
	/// message_IsCom and send_msg are reset so polling stops.
	/// </summary>
	void MessageCom ()
	{
		if(myReceipt.isComing == true)
		{
			
			switch(myReceipt.res_state){
			case ResultState.Buy_Succes:
				if(msgctr != null) {
					msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.BuyOK].Content, null, string.Empty);
				}
				break;
			case ResultState.Buy_Fail:
				if(msgctr != null) {
					msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.ExpansionFail].Content, null, string.Empty);
				}
				break;
			case ResultState.Buy_Fail_For_Bag:
				if(msgctr != null) {
					msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.BagNoGrid].Content, null, string.Empty);
				}
				break;
			}
			myReceipt.isComing = false;
			message_IsCom = false;
			send_msg.enabled = false;
		}
	}
	
	
	
	//服务返回物品价格列表ID，根据ID取出价格
	private int GetIngot (int ID)
	{
		int result;

		// Goods never bought have no entry in GoodsIDs and use the first price, Ingot[0].
		// Otherwise the value in Goods_data[ID] is the index into the price list, so 2 reads
		// Ingot[2]. For 71003 an index of 7 or more returns -1, which the 精气 methods treat as the
		// purchase limit.
		if(locakValue.GoodsIDs.Contains(ID)){
			int keyID = locakValue.Goods_data[ID];
			//精气超过6时，弹出超出上限的处理对话框
			if(ID == 71003 && keyID >= 7) {
				return -1;
			}else {
				result = loadData.GoodsList[ID].Ingot[keyID];
			}
		}else {
			result = loadData.GoodsList[ID].Ingot[0];
		}
		return result;
	}

	//根据不同情况回到相应的页面
	void ResetPage ()
	{
		// Returns to the screen chosen by ComChainingDate.gCurrBagReturnState, and unmatched
		// states go to zhuye. The 升星 and 炼化 branches set WhereToShengXing or WhereToLianHua to 2
		// on ComChainingDate before loading Ronglian, and the equipment branch raises bRefesh
		// before loading zhuangbei.
		switch(ComDate.gCurrBagReturnState){
		case (int)BagReturnStateEnum.HdeployReturnState:
			ManagerController.my.Go(scentype.Hdeploy,"Hdeploy",0);
			
			break;
		case (int)BagReturnStateEnum.ShengXingReturnState:
			ComDate.WhereToShengXing = 2;
			ManagerController.my.Go(scentype.Ronglian,"Ronglian",0);
			toShengXing = true;
			break;
		case (int)BagReturnStateEnum.LianHuaReturnState:
			ComDate.WhereToLianHua = 2;
			toLianHua = true;
			ManagerController.my.Go(scentype.Ronglian,"Ronglian",0);
			break;
		case (int)BagReturnStateEnum.SkillRestReturnState:
			toLianHua = true;
			ManagerController.my.Go(scentype.SkillReset,"SkillReset",0);
			break;
		case (int)BagReturnStateEnum.SkillAwakeUpState:
			ManagerController.my.Go(scentype.Juexing,"Juexing",0);
			break;
		case (int)BagReturnStateEnum.CardLevelup:
			ManagerController.my.Go(scentype.Hupgrade2,"Hupgrade2",0);
			break;
		case (int)BagReturnStateEnum.EquipReturnState:
			ComDate.bRefesh = true;
			ManagerController.my.Go(scentype.zhuangbei,"zhuangbei",0);
			break;
		case (int)BagReturnStateEnum.FenjieReturnState:
			ManagerController.my.Go(scentype.kapaifenjie, "kapaifenjie", 0);
			break;
		default:
			ManagerController.my.Go(scentype.zhuye,"zhuye",0);
			break;
		}
	}
}
