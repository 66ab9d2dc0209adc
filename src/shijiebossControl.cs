/*
 * Runs the world boss screen. Awake caches the components on DontDestory and sends a Boss_C2S
 * request, a JSON Hashtable with Type and WorldBossID plus a trailing "\r", through
 * ConnectServer.AsyncSend. Each frame, Update lets InitInfo restart the countdowns. While the main
 * panel is open, it handles the status code in ComDate.gChuMoUpDate, resets it to -1, and redraws
 * attack, rank, HP bar and two countdowns from playerValue.BossLocalValue. Buttons switch between
 * the main, reward list and exchange panels, rebuilding their rows, or send reward, revive and
 * exchange requests through SendMsg.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using JsonFx.Json;
using System.Collections.Generic;

/// <summary>
/// Numeric Type codes written into the JSON requests; SendMsg maps the matching MessageAll values
/// onto them.
/// </summary>
enum BossMessageAll
{
	Boss_C2S = 800,
	JiangLiLiangQu_C2S = 803,
	LiJiFuHuo_C2S = 804,
	DuiHuanJiangLi_C2S = 806,
}

public class ShijiebossControl : MonoBehaviour 
{
	public Socket mySock;
	byte[] butter;
	
	public GameObject jianglichaxun;
	public GameObject BossPanelXMB;
	public GameObject jiangli;
	public GameObject duihuan;
	public GameObject ChuMoScene;
	public GameObject YuandanScene;
	
	private GameObject MainObj;
	public GameObject FuHuo;
	
	public UIFilledSprite BloodSprite;
	public UILabel BloodLab;
	
	public UILabel LeaveTime;
	public UILabel ReLiveTime;
	public UILabel CurrentAttack;
	public UILabel CurrentRank;
	
	/// <summary>
	/// Shared countdown state: the *startTime fields are deadlines in whole seconds of
	/// Time.fixedTime, the current* fields hold the time sampled on the last refresh, and endTime
	/// is written by both refresh methods, so OnFightBottonClick sees the revive time left by
	/// RefReLiveTime, which Update calls last.
	/// </summary>
	private int endTime;
	private int currentLeaveTime;
	private int currentReLiveTime;
	private int LeavestartTime;
	private int ReLivestartTime;
	private int hour;
	private int second;
	private int minute;
	private string printTime;
	private string stringEndTime;
	
	private LocatValue playerValue;
	private LoadData MyData;
	private ComChainingDate ComDate;
	private CommonData common;
	private ConnectServer connect;
	private MessageBoxCtr msgCtr;
	
	public GameObject playerjiangli;	
	public Transform jiangliFather;
	public UIGrid gridjiangli;
	public List<GameObject> alljiangli;
	
	public GameObject playerduihuan;	
	public Transform duihuanFather;
	public UIGrid gridduihuan;
	public List<GameObject> allduihuan;
	/// <summary>
	/// -1 means no exchange is chosen; SendMsg sends no exchange request then and resets the id to
	/// -1 after building one.
	/// </summary>
	private int CurrentDuiHuanID = -1;
	
	//boss卡
	public UITexture Img;
	public UITexture ImgName;
	
	// Use this for initialization
	
	void Awake () 
	{
		MainObj = GameObject.Find("shijiebossMessageMain");
		GameObject Obj = GameObject.Find("DontDestory");
		playerValue	= Obj.GetComponent<LocatValue>();
		MyData = Obj.GetComponent<LoadData>();
		ComDate = Obj.GetComponent<ComChainingDate>();
		common = Obj.GetComponent<CommonData>();
		connect = Obj.GetComponent<ConnectServer>();
		mySock = connect.mySock;
		msgCtr = Obj.GetComponent<CommonData>().msgBoxCtr;
		SendMessageToServer();
	}
	
	void SendMessageToServer()
	{
		ChuMoData data;
        MyData.GetIDChuMoEvents(LocatValue.instance.BossLocalValue.WorldBossID, out data);
		// GetIDChuMoEvents leaves data null when no event matches the boss id, and then nothing is
		// sent.
		if(data==null)return;
		int id = data.nID;
        string message = string.Empty;

        Hashtable request = new Hashtable();
        request["Type"] = (int)BossMessageAll.Boss_C2S;
		request["WorldBossID"] = id;
	
		// Each request is one JSON object followed by "\r".
		message = Manager.WebServer.Json(request)+"\r";
		
		connect.AsyncSend(message);
	}
	
	public void Start()
	{
		GameObject obj = GameObject.Find("DontDestory");
		// Records that the coming fight starts from this screen.
		obj.GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.Chumo;
		
		ChuMoData data;
        MyData.GetIDChuMoEvents(LocatValue.instance.BossLocalValue.WorldBossID, out data);
		if(data==null)return;
		
		SendMessageToServer();
		
		//boss卡
		Img.mainTexture = Resources.Load("ICON/Card/" + LoadData.mIns.MonsterList[data.Guai[4]].strImg) as Texture2D;		
		// Both images come from the monster at index 4 of Guai, so that array needs at least five
		// entries.
		ImgName.mainTexture = Resources.Load("ICON/Cardname/" + LoadData.mIns.MonsterList[data.Guai[4]].nCardName) as Texture2D;
	}
	
	/// <summary>
	/// Runs every frame from Update but acts only while IsNotGetTime returns false. It resets both
	/// deadlines, shows only the main panel and clears the exchange choice. Example: LeftTime 125
	/// at fixedTime 10.2 gives ceil 11, a deadline of 136 and 125 seconds shown.
	/// </summary>
	void InitInfo()
	{
		if(!common.IsNotGetTime())//活动开始
		{
			LeavestartTime = playerValue.BossLocalValue.LeftTime+Mathf.CeilToInt(Time.fixedTime);
			ReLivestartTime = playerValue.BossLocalValue.ReviveTime+Mathf.CeilToInt(Time.fixedTime);
			currentLeaveTime = Mathf.CeilToInt(Time.fixedTime);
			currentReLiveTime = Mathf.CeilToInt(Time.fixedTime);
			
			jiangli.SetActiveRecursively(false);
			duihuan.SetActiveRecursively(false);
			BossPanelXMB.SetActiveRecursively(true);
			
			if(duihuanFather!=null)gridduihuan = duihuanFather.GetComponent<UIGrid>();
			CurrentDuiHuanID = -1;
			
			common.ShowNotGetTime(true);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		InitInfo();
		//main
		if(BossPanelXMB!=null && BossPanelXMB.activeSelf)
		{
			// A Reflesh code restarts both countdowns from the latest LeftTime and ReviveTime
			// values.
			if(ComDate!=null && ComDate.gChuMoUpDate==(int)ChuMoUpDate.Reflesh)//复活时间刷新
			{
				// Each status code is set back to -1 once handled, so its effect happens a single
				// time.
				ComDate.gChuMoUpDate = -1;
				LeavestartTime = playerValue.BossLocalValue.LeftTime+Mathf.CeilToInt(Time.fixedTime);
				ReLivestartTime = playerValue.BossLocalValue.ReviveTime+Mathf.CeilToInt(Time.fixedTime);
				currentLeaveTime = Mathf.CeilToInt(Time.fixedTime);
				currentReLiveTime = Mathf.CeilToInt(Time.fixedTime);
			}
			if(ComDate!=null && ComDate.gChuMoUpDate==(int)ChuMoUpDate.LiJiFuHuo)//立即复活
			{
				// The immediate-revive code shows the NoYuanBao message from the message table.
				common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, null);
				ComDate.gChuMoUpDate = -1;
			}
			RefCurrentAttack();//我的攻击力
			RefCurrentRank();
			RefBlood();
			RefLeaveTime();
			RefReLiveTime();
		}
		//duihuan
		if(duihuan!=null && duihuan.activeSelf)
		{
			if(ComDate!=null && ComDate.gChuMoUpDate==(int)ChuMoUpDate.DuiHuanJiangLiNotItem)//道具不足
			{
				common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"道具不足.", null, null);
				ComDate.gChuMoUpDate = -1;
			}
			else if(ComDate!=null && ComDate.gChuMoUpDate==(int)ChuMoUpDate.DuiHuanJiangLiSucess)//兑换成功
			{
				common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "兑换成功.", null, null);
				ComDate.gChuMoUpDate = -1;
			}
		}
		
		// At the end of the event the revive time and flag are cleared and attack and rank are
		// redrawn once.
		if(playerValue.BossLocalValue.IsEnd)//活动结束
		{
			playerValue.BossLocalValue.ReviveTime = 0;
			playerValue.BossLocalValue.IsEnd = false;
			RefCurrentAttack();
			RefCurrentRank();
			return;
		}
	}
	
	void RefCurrentAttack()
	{
		CurrentAttack.text = playerValue.BossLocalValue.GongJi.ToString();
	}
	
	void RefCurrentRank()
	{
		if(playerValue.BossLocalValue.Rank <= 0) CurrentRank.text = "无";
		else CurrentRank.text = playerValue.BossLocalValue.Rank.ToString();
	}
	
	void RefBlood()
	{
		// A MaxHP of 0 shows an empty bar and "0/0" instead of dividing by zero.
		if(playerValue.BossLocalValue.MaxHP == 0)
		{
			BloodSprite.fillAmount = 0;
			BloodLab.text = "0/0";
			return;
		}
		// The float cast keeps the ratio fractional: 300 of 1200 HP fills a quarter of the bar.
		float fillamount = (float)(playerValue.BossLocalValue.CurHP)/(playerValue.BossLocalValue.MaxHP);
		
		BloodSprite.fillAmount = fillamount;		
		BloodLab.text = playerValue.BossLocalValue.CurHP.ToString()+"/"+playerValue.BossLocalValue.MaxHP.ToString();
	}
	
	void RefLeaveTime()
	{
		// The remaining time uses the sample taken on the previous call, and the sample is then
		// renewed.
		endTime = LeavestartTime-currentLeaveTime;
		if(endTime<0)endTime = 0;
		
		// Example: 3725 seconds left gives hour 1, minute 2, second 5 and the text "1:02:05 分".
		second = endTime%60;
		minute = (endTime/60)%60;
		hour = (endTime/3600);
		
		currentLeaveTime = Mathf.CeilToInt(Time.fixedTime);
		
		string Colon = string.Empty;
		if(second<10)printTime = ":0";
		else printTime = ":";
		
		if(minute<10)Colon = ":0";
		else Colon = ":";
		
		stringEndTime = hour+Colon+minute+printTime+second+" 分";
		LeaveTime.text = stringEndTime;
	}
	
	void RefReLiveTime()
	{
		endTime = ReLivestartTime-currentReLiveTime;
		if(endTime<0)endTime = 0;
		
		second = endTime%60;
		// Minutes are not wrapped and no hour is shown: 75 seconds gives "1:15 分".
		minute = (endTime/60);
		currentReLiveTime = Mathf.CeilToInt(Time.fixedTime);
		if(second<10)printTime = ":0";
		else printTime = ":";
		
		stringEndTime = minute+printTime+second+" 分";
		ReLiveTime.text = stringEndTime;
		
		// The revive panel stays visible while any revive time remains and hides at zero.
		if(second<=0 && minute<=0)FuHuo.SetActiveRecursively(false);
		else FuHuo.SetActiveRecursively(true);
	}
	
	public void SendMsg(MessageAll msg)
	{
		ChuMoData data;
        MyData.GetIDChuMoEvents(LocatValue.instance.BossLocalValue.WorldBossID, out data);
		if(data==null)return;
		int id = data.nID;
        string message = string.Empty;
		
		// Each branch builds a request from the current boss event id, except the exchange, which
		// sends CurrentDuiHuanID.
		switch(msg)
		{
			case MessageAll.Boss_JiangLiLiangQu_C2S:
				{
			        Hashtable request = new Hashtable();
			        request["Type"] = (int)BossMessageAll.JiangLiLiangQu_C2S;
					request["WorldBossID"] = id;
				
					message = Manager.WebServer.Json(request)+"\r";
				}
			break;
			
			case MessageAll.Boss_LiJiFuHuo_C2S:
				{
			        Hashtable request = new Hashtable();
			        request["Type"] = (int)BossMessageAll.LiJiFuHuo_C2S;
					request["WorldBossID"] = id;
				
					message = Manager.WebServer.Json(request)+"\r";
				}
			break;
			
			case MessageAll.Boss_C2S:
				{
			        Hashtable request = new Hashtable();
			        request["Type"] = (int)BossMessageAll.Boss_C2S;
					request["WorldBossID"] = id;
				
					message = Manager.WebServer.Json(request)+"\r";
				}
			break;
			
			case MessageAll.Boss_DuiHuanJiangLi_C2S:
				{
					// An exchange needs an id set beforehand by OnJiangLiLingQuClick, and each id
					// is used once.
					if(CurrentDuiHuanID==-1)return;
			        Hashtable request = new Hashtable();
			        request["Type"] = (int)BossMessageAll.DuiHuanJiangLi_C2S;
					request["ID"] = CurrentDuiHuanID;
				
					message = Manager.WebServer.Json(request)+"\r";
					CurrentDuiHuanID=-1;
				}
			break;
		}
		
		// A value not handled in the switch leaves message empty, and that empty string is still
		// sent.
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(message);
	}
	
	void OnJiangLiMingXiClick()
	{
		jiangli.SetActiveRecursively(true);
		duihuan.SetActiveRecursively(false);
		ManagerController.my.UserMessage.SetActive(true);
		BossPanelXMB.SetActiveRecursively(false);
		
		RefJiangLiMingXi();
	}

	void OnDuiHuanClick()
	{
		jiangli.SetActiveRecursively(false);
		duihuan.SetActiveRecursively(true);
		ManagerController.my.UserMessage.SetActive(true);
		BossPanelXMB.SetActiveRecursively(false);
		
		Refduihuan();
	}
	
	void OnJiangLiMingXiBackClick()
	{
		jiangli.SetActiveRecursively(false);
		duihuan.SetActiveRecursively(false);
		ManagerController.my.UserMessage.SetActive(false);
		BossPanelXMB.SetActiveRecursively(true);
	}
	
	void OnJiangLiLingQuClick(GameObject obj)
	{
		// Nothing is done when CheckedPackage returns true.
		if(GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage())return;
		// The parent's name is the CardID that Refduihuan gave the row, so it parses back to the
		// card's id.
		int CardID = int.Parse(obj.transform.parent.name);
		int DuiHuanID = -1;
		bool enough = false;
		// Only the first exchange entry targeting this card is checked. Example: a demand of 5
		// with stacks of 3 and 2 gives have 5, which is enough.
		foreach(KeyValuePair<int,ChuMoDuiHuanData> kv in MyData.ChuMoDuiHuanList)
		{
			if(kv.Value.nTargetId == CardID)
			{
				int ItemID = kv.Value.DemandItemId;
				int number = kv.Value.Quantity;
				DuiHuanID = kv.Value.nId;
				int have = 0;
				// Sums the count of every inventory entry with a matching id (the items stack).
				for(int i=0;i<playerValue.myItems.Count;i++)
				{
					if(playerValue.myItems[i].id == ItemID) have += playerValue.myItems[i].num;
				}
				if(have>=number) enough = true;
				break;
			}
		}
		if(enough)
		{
			CurrentDuiHuanID = DuiHuanID;
			SendMsg(MessageAll.Boss_DuiHuanJiangLi_C2S);
			// This message is shown right after sending, without waiting for a reply; the server's
			// outcome codes are shown by Update.
			common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"恭喜您获得混世魔王.", null, null);
		}
		else
		{
			common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"道具不足.", null, null);
		}
	}
	
	void ToHuodong(GameObject go)
	{
		ManagerController.my.Go(scentype.huodong,"huodong",0);
	}
	
	void OnLiJiFuHuoClick()
	{
		if(MyData.ChuMoList.Count>0)
		{
			ChuMoData data;
			MyData.GetIDChuMoEvents(LocatValue.instance.BossLocalValue.WorldBossID, out data);
			if(data==null)return;
			// The confirm box names MainObj and ReLiveMessage, which sends the revive request and
			// closes the box.
			common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure,"立即复活需要"+data.ReviveGold+"元宝",MainObj,"ReLiveMessage");
		}
	}
	
	void ReLiveMessage()
	{
		SendMsg(MessageAll.Boss_LiJiFuHuo_C2S);
		common.msgBoxCtr.SetMessageBoxActive(false);
	}
	
	void OnFanHuiBottonClick()
	{
		ManagerController.my.Go(scentype.zhuye,"zhuye",0);
	}
	
	void OnFightBottonClick()
	{
			if(playerValue.level < 15)
			{
				msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "等级小于15级\n不能除魔", null, null);
				return;
			}
			if(!playerValue.BossLocalValue.IsStart)
			{
				msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.NotGetTime].Content, null, null);
				playerValue.BossLocalValue.IsStart = false;
				return;
			}
			if(playerValue.BossLocalValue.CurHP <= 0)
			{
				msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"BOSS已经死亡", null, null);
				return;
			}
			if(GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage())
				return;
			// Stores gold, level and experience before the fight begins.
			NotesInfo();
			if(playerValue.level<10)
			{
				common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.PlayerLevel10CanntFightBoss].Content, null, null);
			}
			else if(!FuHuo.activeSelf && playerValue.BossLocalValue.MaxHP != 0)//复活的时候不能打
			{
				// Fighting needs the revive panel hidden and a nonzero MaxHP. Each Guai entry goes
				// to the formation slot with the same index, event 70004 uses YuandanScene and
				// others ChuMoScene, and the event id is passed on before the battlebefore scene
				// opens.
				ChuMoData data;
				MyData.GetIDChuMoEvents(LocatValue.instance.BossLocalValue.WorldBossID, out data);
				if(data==null) return;
				for(int i=0;i<data.Guai.Length;i++)
				{
					common.SetFormation(i, data.Guai[i]);
				}
				if(ChuMoScene || YuandanScene)
				{
					if(data.nID == 70004)
					{
						common.SetCurSeceneEffect(YuandanScene);
					}
					else
					{
						common.SetCurSeceneEffect(ChuMoScene);
					}
				}
				common.SetFightType((int)EFightType.EFIGHT_BOSS);
				common.SetFriendIDForFight(data.nID);
				ManagerController.my.isshowzdbuton = true;
				ManagerController.my.Go(scentype.battlebefore,"battlebefore",0);
			}
			else if(endTime > 0)
			{
				// A positive endTime here is the revive countdown left by RefReLiveTime.
				common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.YouDeadWaitRelive].Content, null, null);
			}
			else
			{
				common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.NotGetTime].Content, null, null);
			}
	}
	
	void NotesInfo()
	{
		GameObject Obj = GameObject.Find("DontDestory");
		LocatValue sc = Obj.GetComponent<LocatValue>();
		NotesPlayerInfo Notes = Obj.GetComponent<NotesPlayerInfo>();
		Notes.BeforeMoney = sc.gold;
		Notes.BeforeLevel = sc.level;
		Notes.BeforeExp = sc.nowExp;
		Notes.BeforeFullExp = sc.fullExp;
	}
	
	void RefJiangLiMingXi()
	{
		// Old rows are destroyed and the list cleared before rebuilding, so reopening the panel
		// does not stack duplicates.
		for(int i=0;i<alljiangli.Count;i++)
		{
			DestroyImmediate(alljiangli[i].gameObject);
		}
		alljiangli.Clear();

		if(MyData.ChuMoList.Count>0)
		{
			ChuMoData data;
			MyData.GetIDChuMoEvents(LocatValue.instance.BossLocalValue.WorldBossID, out data);
			if(data==null)return;
			for(int i=0;i<data.Reward.Count;i++)
			{
				int min = data.Reward[i].rankmin;
				int max = data.Reward[i].rankmax;
				int id = data.Reward[i].ItemId;
				int number = data.Reward[i].ItemQuantity;
				ItemData itemd = new ItemData();
				// Rewards whose item lookup fails are skipped, but rows keep the index i as their
				// name.
				if(!MyData.GetItem(id, out itemd))
				{
					continue;
				}
		        GameObject clone = Instantiate(playerjiangli, Vector3.zero, Quaternion.identity) as GameObject;
				clone.name = i.ToString();
				clone.transform.FindChild("Sprite_jiangli2").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_TOOL+itemd.strIcon)as Texture2D;
				// A single rank shows one number; a range shows "min-max", shrunk by text length:
				// "11-20" has 5 characters and gets 0.8, and 8 or more get 0.5.
				if(min==max)
				{
					clone.transform.FindChild("Label_paiming").GetComponent<UILabel>().text = min.ToString();
				}
				else
				{
					string str = min.ToString()+"-"+max.ToString();
					UILabel lanbel = clone.transform.FindChild("Label_paiming").GetComponent<UILabel>();
					lanbel.text = str;
					if(str.Length>3)
					{
						switch(str.Length)
						{
						case 4:   lanbel.transform.localScale*=0.9f;break;
						case 5:   lanbel.transform.localScale*=0.8f;break;
						case 6:   lanbel.transform.localScale*=0.7f;break;
						case 7:   lanbel.transform.localScale*=0.6f;break;
						case 8:   lanbel.transform.localScale*=0.5f;break;
						default: lanbel.transform.localScale*=0.5f;break;
						}
					}
				}
		        clone.transform.FindChild("Label_shu").GetComponent<UILabel>().text = "X"+number.ToString();
				clone.transform.parent = jiangliFather;
				clone.transform.localScale = new Vector3(1f,1f,1f);
				clone.gameObject.SetActiveRecursively(true);
				// Flags the grid to sort and lay out its children again after this row is added.
				gridjiangli.repositionNow = true;
				gridjiangli.sorted = true;
				
				alljiangli.Add(clone);
			}
		}
	}

	void Refduihuan()
	{
		for(int i=0;i<allduihuan.Count;i++)
		{
			DestroyImmediate(allduihuan[i].gameObject);
		}
		allduihuan.Clear();

		// One row is made for each exchange entry whose item and card both exist in the loaded
		// data.
		foreach(KeyValuePair<int,ChuMoDuiHuanData> kv in MyData.ChuMoDuiHuanList)
		{
			int CardID = kv.Value.nTargetId;
			int ItemID = kv.Value.DemandItemId;
			int number = kv.Value.Quantity;
			
			ItemData dataItem = new ItemData();
			CardData dataCard = new CardData();
			if(!MyData.GetItem(ItemID, out dataItem))
			{
				continue;
			}
			if(!MyData.GetCard(CardID, out dataCard))
			{
				continue;
			}

	        GameObject clone = Instantiate(playerduihuan, Vector3.zero, Quaternion.identity) as GameObject;
			// Naming the row by CardID lets OnJiangLiLingQuClick find the card again from the
			// pressed button's parent.
			clone.name = CardID.ToString();
			clone.transform.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = dataItem.strIcon;
			clone.transform.FindChild("Label_shuliang").GetComponent<UILabel>().text = "X"+number.ToString();
			// The exchange button sends its press to MainObj, the object that receives this
			// screen's click handlers.
			clone.transform.FindChild("Button_duihuan").GetComponent<Press>().target = MainObj;
			clone.transform.parent = duihuanFather;
			clone.transform.localScale = new Vector3(1.07f,1f,1f);
			clone.gameObject.SetActiveRecursively(true);
			gridduihuan.repositionNow = true;
			gridduihuan.sorted = true;
			
			allduihuan.Add(clone);
		}
	}
	
}
