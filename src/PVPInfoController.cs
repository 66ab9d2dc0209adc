/*
 * Drives the arena screen: it lists the opponents from LocatValue's PVP data in rank order,
 * animates the honour point counter, and switches between the opponent list and an honour shop.
 * Battle starts are gated by a cooldown and by remaining-attempt checks. PVPPlayerShow rows write
 * the chosen opponent into the static targetData before calling BeginBattle, and the start methods
 * copy that opponent's formation into CommonData before changing scene. Purchase results are
 * picked up by Update polling MsgReceipt each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PVPInfoController : MonoBehaviour
{
	public static PVPInfoController mIns;
		
	public PVPPlayerShow pvpPlayerShow;

	public PVPShopItem  pvpShopItem;
	
	public UIGrid gridRank;
	
	public static PVPData targetData;
	
	public UILabel labelHornourPoint;
	public UILabel labelTimes;
	public UILabel labelRewards;
	
	public GameObject buttonBack;
	
	private int localHornourPoint;
	public UIDraggablePanel drageAblePanel;

	public UICheckbox checkBox;
	
	public List<PVPShopItemData> shopListData = new List<PVPShopItemData>();

	public TextAsset shopData;

	public UILabel labelCheckBox;
	public List<PVPPlayerShow> listObj = new List<PVPPlayerShow>();
	public UIGrid gridPVP;
	public UIGrid gridShop;
	public UIScrollBar ScrollBar;

	public CDTime xCDTime;

	public GameObject xCDzhandouCD;
	
	void Awake()
	{
		mIns = this;
	}

	public void Start()
	{
		if(buttonBack)
		{
			UIEventListener.Get(buttonBack).onClick += ButtonBackClick;
		}
		checkBox.onStateChange += CheckBoxChange;

		// The cooldown component is created before Reset because InitialPVP calls it.
		xCDTime = xCDzhandouCD.AddComponent<CDTime>();
		xCDTime.Index=5;
		Reset();
	}
	
	public void Reset()
	{
		Debug.Log("fedfdf"+LocatValue.instance.pvpTimes);
		localHornourPoint = LocatValue.instance.hornourPoint;
		labelHornourPoint.text = localHornourPoint.ToString();
		labelTimes.text = LocatValue.instance.pvpTimes + "/16  (每日免费次数:10次)";
		labelRewards.text = RewardsString(LocatValue.instance.pvpRank);

		// Sorting happens in place on LocatValue's list before any rows are built, so the rows are
		// created in rank order.
		SortRank(LocatValue.instance.PVPData);
		InitialPVP();
		ShowPVPRewards();
	}

	void Update()
	{
		// When another component flags a new honour value, the label counts from the shown value
		// to it over one second through ChangeHonourpoint. Clearing the flag first keeps the tween
		// from restarting every frame.
		if(ComChainingDate.mIns.IsChangeHonourpoint)
			
		{
			ComChainingDate.mIns.IsChangeHonourpoint = false;
			iTween.ValueTo(gameObject,iTween.Hash(
				"from",localHornourPoint,
				"to",LocatValue.instance.hornourPoint,
				"time",1f,
				"onUpdate","ChangeHonourpoint"));
		}
		ReceiptFunction();
	}

	/// <summary>
	/// 创建竞技条目.
	/// </summary>
	void InitialPVP()
	{
		for(int i=0;i<listObj.Count;i++)
		{
			// Old rows are destroyed immediately, so only the new rows are children of the grid
			// when it is repositioned a frame later.
			DestroyImmediate(listObj[i].gameObject);
		}
		listObj.Clear();
		for(int i =0;i < LocatValue.instance.PVPData.Count;i ++)
		{
			PVPPlayerShow obj= Instantiate(pvpPlayerShow) as PVPPlayerShow;
			obj.transform.parent=gridRank.transform;
			obj.transform.localScale=new Vector3(1,1,1);
			obj.UpdateInfo(LocatValue.instance.PVPData[i]);
			listObj.Add(obj);
		}

		StartCoroutine(waitres()); 

		ScrollBar.scrollValue = 0.0f;
		
		labelCheckBox.text = "秘宝商店";
		ShowPVP();

		xCDTime.wiatShow();
	}

	System.Collections.IEnumerator waitres()
	{
		yield return 0;
		gridRank.Reposition();
	}

	void ShowPVPRewards()
	{
		// After a battle, pvpInType holds the outcome, and the fixed rewards are shown once before
		// it returns to Nothing. Only the label text is raised, by 3 for a win and 1 for a loss;
		// localHornourPoint is not changed, and a label that fails to parse stays as it is.
		if(LocatValue.instance.pvpInType != PVPInType.Nothing)
		{
			if(LocatValue.instance.pvpInType == PVPInType.Sucess)
			{
				string str = "钱币+" + 10000 + "   点卷+" + 3;
				try
				{
					labelHornourPoint.text = (int.Parse(labelHornourPoint.text) + 3).ToString();
				}
				catch
				{
				}
				MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_PVPRewards , str , null , null);
			}
			else if(LocatValue.instance.pvpInType == PVPInType.Fail)
			{
				string str = "钱币+" + 5000 + "   点卷+" + 1;
				try
				{
					labelHornourPoint.text = (int.Parse(labelHornourPoint.text) + 1).ToString();
				}
				catch
				{
				}
				MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_PVPRewards , str , null , null);
			}
			LocatValue.instance.pvpInType = PVPInType.Nothing;
		}
	}
	
	void SortRank(List<PVPData> listData)
	{
		listData.Sort(Sortbyrank);	
	}
	
	/// <summary>
	/// Puts nulls first and then sorts by ascending rank, so ranks 5, 12, 3 become 3, 5, 12.
	/// </summary>
	int Sortbyrank ( PVPData pba1, PVPData pba2 )
	{
		if ( pba1 == null )
		{
			if ( pba2 == null )
				return 0;
			else
				return -1;
		}
		else
		{
			if ( pba2 == null )
				return 1;
		}
		if ( pba1.rank > pba2.rank )
			return 1;
		else if ( pba1.rank < pba2.rank )
			return -1;
		else
			return 0;
	}
	
	public string RewardsString(int rank)
	{
		string rewardsString = "无";
		// Ranks outside 1..3000 get the fallback text, matching the zero that both reward formulas
		// return.
		if(rank > 0 && rank <= 3000)
		{
			rewardsString = "金钱 " + RewardsMoney(rank)
			+ "\n" + "点卷" + RewardsHonour(rank);
		}
		return rewardsString;
	}
	
	public int RewardsMoney(int rank)
	{
		int rewardsMorey = 0;
		if(rank > 0 && rank <= 3000)
		{
			// Money is 100000 / rank^0.7, truncated: rank 1 gives 100000, and rank 10 gives 100000
			// / 5.012, which is 19952.
			rewardsMorey = (int)(100000/Mathf.Pow(rank,0.7f));
		}
		return rewardsMorey;
	}
		
	public int RewardsHonour(int rank)
	{
		int rewardsSlory = 0;
		if(rank > 0 && rank <= 3000)
		{
			// Honour is 1000 / √rank, truncated: rank 4 gives 500, rank 100 gives 100 and rank
			// 3000 gives 18.
			rewardsSlory = (int)(1000/Mathf.Pow(rank,0.5f));
		}
		return rewardsSlory;
	}

	public void BeginBattle()
	{
		// While the cooldown runs, the player is offered a skip, and IsStartBattle runs on
		// confirm. Otherwise the remaining count decides: pvpTimes 7 starts at once, 3 asks to buy
		// an attempt and then calls StartBattle, and 0 only informs.
		if(xCDTime.CD>0){
			MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Buy, "挑战冷却中,用20元宝跳过冷却!", gameObject, "IsStartBattle");
		}else{
			if(LocatValue.instance.pvpTimes <= 6 && LocatValue.instance.pvpTimes > 0)
			{
				print("BeginBattle0");
				MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Buy, "挑战次数已用完!用10元宝购买额外挑战次数？", gameObject, "StartBattle");
			}
			else if(LocatValue.instance.pvpTimes > 6)
			{
				print("BeginBattle1");
				StartBattle();
			}
			else
			{
				print("BeginBattle2");
				MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "挑战次数已用完!", null, null);
			}
		}
	}

	public void IsStartBattle(){
		MessageBoxCtr.mIns.ExitClick();

		// These are the same count checks as BeginBattle, run after closing the cooldown dialog.
		// The direct path calls CDStartBattle, which has no ExitClick step.
		if(LocatValue.instance.pvpTimes <= 6 && LocatValue.instance.pvpTimes > 0)
		{
			print("BeginBattle0");
			MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Buy, "挑战次数已用完!用10元宝购买额外挑战次数？", gameObject, "StartBattle");
		}
		else if(LocatValue.instance.pvpTimes > 6)
		{
			CDStartBattle();
		}
		else
		{
			MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "挑战次数已用完!", null, null);
		}

	}
	
	public void StartBattle()
	{
		MessageBoxCtr.mIns.ExitClick();
		// Each teamID entry indexes cardID, and -1 leaves the slot at 0. For example, teamID {2,
		// -1} fills slot 0 with cardID[2] and slot 1 with 0.
		ComChainingDate.mIns.nOtherZhenXingID = targetData.zXID;
		for(int i = 0 ; i < targetData.teamID.Length ; i++)
		{
			int cardId = targetData.teamID[i];
			if(cardId != -1)
			{
				CommonData.mIns.SetFormation(i , targetData.cardID[cardId]);
			}
			else
			{
				CommonData.mIns.SetFormation(i , 0);
			}
		}
		// These fight settings repeat those in CDStartBattle, so a change must be made in both.
		CommonData.mIns.SetFightType(5);
		NotesPlayerInfo.mIns.ZhandouBefore = ZhanDouBefore.PVP;
		GameObject effectObj = null;
		CommonData.mIns.GetFBEffect(67005 , out effectObj);
		CommonData.mIns.SetCurSeceneEffect(effectObj);
		ManagerController.my.isshowzdbuton = true;
		ManagerController.my.Go(scentype.battlebefore,"battlebefore",0);
	}

	public void CDStartBattle()
	{
		ComChainingDate.mIns.nOtherZhenXingID = targetData.zXID;
		for(int i = 0 ; i < targetData.teamID.Length ; i++)
		{
			int cardId = targetData.teamID[i];
			if(cardId != -1)
			{
				CommonData.mIns.SetFormation(i , targetData.cardID[cardId]);
			}
			else
			{
				CommonData.mIns.SetFormation(i , 0);
			}
		}
		CommonData.mIns.SetFightType(5);
		NotesPlayerInfo.mIns.ZhandouBefore = ZhanDouBefore.PVP;
		GameObject effectObj = null;
		CommonData.mIns.GetFBEffect(67005 , out effectObj);
		CommonData.mIns.SetCurSeceneEffect(effectObj);
		ManagerController.my.isshowzdbuton = true;
		ManagerController.my.Go(scentype.battlebefore,"battlebefore",0);
	}

	void ButtonBackClick(UnityEngine.GameObject go)
	{
		ManagerController.my.Go(scentype.zhuye,"zhuye",0);
	}
	
	void ChangeHonourpoint( int h )
	{
		// Keeping localHornourPoint in step with the tween matters because BuyItem checks prices
		// against it.
		labelHornourPoint.text = h.ToString();
		localHornourPoint = h;
	}

	public void BuyItem(PVPShopItemData data)
	{
		// Only the request is sent; no points are deducted here, and the result arrives through
		// ReceiptFunction.
		if(localHornourPoint >= data.Price)
		{
			Hashtable hs = new Hashtable();  
			hs["Type"] = 904;
			hs["GoodsID"] = data.ID;
			string str= Manager.WebServer.Json(hs);
			str+='\r';
			ConnectServer.mIns.AsyncSend(str);  
		}
		else if(MessageBoxCtr.mIns != null)
		{
			MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error , "点卷不足!" , null , string.Empty);
		}
	}
	
	public void CheckBoxChange(bool isTrue)
	{
		if(isTrue)
		{
			ScrollBar.scrollValue = 0.0f;
			labelCheckBox.text = "竞技场";
			ShowShop(shopData);
		}
		else
		{
			ScrollBar.scrollValue = 0.0f;
			labelCheckBox.text = "秘宝商店";
			ShowPVP();
		}
	}

	void ShowPVP()
	{
		gridPVP.gameObject.SetActive(true);
		gridShop.gameObject.SetActive(false);
	}

	void ShowShop(TextAsset txt)
	{
		// The shop is built from honourshop.txt only while shopListData is empty, and later calls
		// just switch grids. Each item object is named after its value field.
		if(shopListData.Count == 0)
		{
			gridPVP.gameObject.SetActive(false);
			gridShop.gameObject.SetActive(true);
			Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("honourshop.txt", false, BaseJson =>
			{
				Dictionary<string,object> data = BaseJson.Deserialize() as Dictionary<string, object>;
				Dictionary<string, object>[] tempDict = data[ "honourshop" ] as Dictionary<string, object>[];

				for(int j = 0; j < tempDict.Length; j ++)
				{
					PVPShopItemData itemData = new PVPShopItemData();
					itemData.ID				= int.Parse(tempDict[j]["Id"].ToString());
					itemData.Name			= tempDict[j]["Name"].ToString();
					itemData.Descript		= tempDict[j]["describe"].ToString();
					itemData.IconName		= tempDict[j]["Icon"].ToString();
					itemData.Address		= tempDict[j]["tuji"].ToString();
					itemData.Price			= int.Parse(tempDict[j]["price"].ToString());
					itemData.value			= int.Parse(tempDict[j]["value"].ToString());
					itemData.nType			= int.Parse(tempDict[j]["type"].ToString());
					shopListData.Add(itemData);

					PVPShopItem obj= Instantiate(pvpShopItem) as PVPShopItem;
					obj.name=itemData.value.ToString();
					obj.transform.parent=gridShop.transform;
					obj.transform.localScale=new Vector3(1,1,1);
					obj.UpdateInfo(itemData);
				}
				gridShop.Reposition();
			});
		}
		else
		{
			gridPVP.gameObject.SetActive(false);
			gridShop.gameObject.SetActive(true);
		}
	}

	void ReceiptFunction()
	{
		// isComing is cleared after one message is shown, so each receipt is handled once. Any
		// state other than the two buy results shows the failure text.
		if(MsgReceipt.mIns.isComing)
		{
			switch(MsgReceipt.mIns.res_state)
			{
			case ResultState.Buy_Succes:
				if(MessageBoxCtr.mIns != null)
				{
					MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Sucess , LoadData.mIns.MsgBoxInfoList[MsgBoxInfo.BuyOK].Content,
					                                  null,string.Empty);
				}
				break;
			case ResultState.Buy_Fail_For_Bag:
				if(MessageBoxCtr.mIns != null)
				{
					MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Sucess , LoadData.mIns.MsgBoxInfoList[MsgBoxInfo.BagNoGrid].Content,
					                                  null,string.Empty);
				}
				break;
			default:
				if(MessageBoxCtr.mIns != null)
				{
					MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, LoadData.mIns.MsgBoxInfoList[MsgBoxInfo.BuyFail].Content,
					                                  null,string.Empty);
				}
				break;
			}
			MsgReceipt.mIns.isComing = false;
		}
	}
}
