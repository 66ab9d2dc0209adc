/*
 * Drives a stage-selection screen. It lists the stages of one type as items in an NGUI grid, marks
 * each item by its progress status and level requirement, and starts a stage when a playable item
 * is clicked. The story and difficulty buttons set nFBtype through SetStory, SetCopy and
 * SetEasy/SetHard/SetVeryHard, and these only raise bRefreshFb. Update then runs FixRefresh, whose
 * RefreshFB either builds items from the prefab or, when items exist, rewrites them through
 * CutRefreshFB. FBList, CurFB and playFBList share grid indexes, and each item is named by its
 * index so SelectFB can map a click back to a stage ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FBControl : MonoBehaviour
{
	public GameObject fbButton;
	public GameObject wzButton;

	public GameObject FuBenPre;
	public Transform FBFather;
	public GameObject LoadEffect;
	public UISprite FbTile;
	public UISprite HDpic;
	public GameObject easyButton;
	public GameObject diffuseButton;
	public GameObject hellDiffuseButton;

	/// <summary>
	/// Player progress, formation, cards and leadership, taken from the DontDestory object in
	/// Awake.
	/// </summary>
	private LocatValue playerValue;
	private LoadData MyData;
	private UIGrid FBGrid;
	private CommonData CData;
	private MessageBoxCtr BoxCtr;
	private SendMsgInFB sendmsg;
	/// <summary>
	/// Stage type shown in the grid; only stages whose nType equals it are listed. It is the story
	/// value squared plus 0, 1 or 2, depending on difficulty.
	/// </summary>
	private int nFBtype;
	
	/// <summary>
	/// Item objects in grid order; position i holds the item named i. An empty list makes RefreshFB
	/// build the items anew from the prefab.
	/// </summary>
	private List<GameObject> FBList = new List<GameObject>();
	/// <summary>
	/// Maps a grid index to the stage ID shown there; cleared at the start of each refresh before
	/// keys are added again from 0.
	/// </summary>
	private Dictionary<int, int> CurFB = new Dictionary<int, int>();
	private int SelectStory = 1;
	private int SelectDifficulty = 1;
	/// <summary>
	/// Grid indexes of items the player may start (statuses 1, 2 and 3); SelectFB refuses any other
	/// index with a message.
	/// </summary>
	private List<int> playFBList = new List<int>();
	/// <summary>
	/// Refresh request, set by the difficulty setters and by CutRefreshFB and consumed in Update,
	/// so the rebuild happens on a later frame.
	/// </summary>
	private bool bRefreshFb = false;
	public void Awake()
	{
		// Requires an object named DontDestory in the scene; the lookups below use it without a
		// null check.
		GameObject Dont = GameObject.Find("DontDestory");
		playerValue = Dont.GetComponent<LocatValue>();
		MyData = Dont.GetComponent<LoadData>();

		if(FBFather)
		{
			FBGrid = FBFather.GetComponent<UIGrid>();
		}
		if(LoadEffect)
		{
			LoadEffect.SetActive(false);
		}
		sendmsg = gameObject.GetComponent<SendMsgInFB>();
		CData = Dont.GetComponent<CommonData>();
		BoxCtr = CData.msgBox.GetComponent<MessageBoxCtr>();
		nFBtype = 1;

		if(null != wzButton && null != fbButton)
		{
			wzButton.transform.FindChild("Lbl_waizhuan1").GetComponent<UILabel>().enabled   = false;
			fbButton.transform.FindChild("Lbl_zhengzhuan1").GetComponent<UILabel>().enabled  = true;

		}

		// SetStory does not change SelectStory, so nFBtype comes from its initial 1 and the
		// initial SelectDifficulty; the grid fills only after Update sees bRefreshFb.
		SetStory((int)FBStory.normalFB);
	}
	public void Init()
	{
		// Restores the story last chosen by TOWaizhuan or TOFuben, which store it in
		// ComChainingDate.
		SelectStory = ComChainingDate.mIns.ISelectNumFb;
		SetStory(SelectStory);
	}
	/// <summary>
	/// Rewrites the existing items in place, giving the nCount-th stage of type nFBtype in table
	/// order to FBList[nCount], instead of instantiating new ones. Colours, the xin mark and the
	/// yiwangcheng mark are reset for every status, because an item may still carry a previous
	/// stage's look.
	/// </summary>
	void CutRefreshFB()
	{
		CurFB.Clear();
		int nCount = 0;
		Dictionary<int,FBData> Table = null;
		MyData.GetFBList(out Table);
		playFBList.Clear();
		foreach(KeyValuePair<int,FBData> item in Table)
		{
			int nKey = item.Key;
			FBData data = item.Value;
			if(null == data)
			{
				continue;
			}
			
			if(data.nType != nFBtype)
			{
				continue;
			}
			// A type with more stages than the reused items is built from scratch on the next
			// frame, as after a story change.
			if(nCount >= FBList.Count)
			{
				for(int i=0; i<FBList.Count; i++)
				{
					Destroy(FBList[i].gameObject);
				}
				FBList.Clear();
				bRefreshFb = true;
				return;
			}
			GameObject itemFB = FBList[nCount];
			itemFB.transform.FindChild("Sprite (tianting)").GetComponent<UISprite>().spriteName = data.strIcon2Name;
			itemFB.transform.FindChild("Sprite (longwang)").GetComponent<UISprite>().spriteName = data.strIcon1Name;
			Transform tuodongtiao = itemFB.transform.FindChild("Sprite (tuodongtiao)");
			Transform tianting = itemFB.transform.FindChild("Sprite (tianting)");
			Transform longwang = itemFB.transform.FindChild("Sprite (longwang)");
			Transform xin = itemFB.transform.FindChild("Sprite (xin)");
			xin.gameObject.SetActive(false);
			
			tuodongtiao.GetComponent<UISprite>().color = Color.white;
			tianting.GetComponent<UISprite>().color = Color.white;
			longwang.GetComponent<UISprite>().color = Color.white;
			
			int nStatus = GetFBStatusByID(nKey,data);
			// set level 
			SetLevel(itemFB,nStatus,data.nFBID);
			// Status codes follow GetFBStatusByID: 1 and 2 are playable, 3 is newly unlocked and
			// playable, and anything else stays greyed and is left out of playFBList.
			switch(nStatus)
			{
			case 1:
			case 2:
			{
				
				Transform yiwangcheng = itemFB.transform.FindChild("Sprite (yiwangcheng)");
				if(yiwangcheng)
				{
					// The completed mark shows only for status 1; status 2 hides it.
					yiwangcheng.gameObject.SetActive(nStatus == 1?true:false);
				}
				playFBList.Add(nCount);
			}
				break;
			case 3:
			{
				playFBList.Add(nCount);
				if(xin)
				{
					xin.gameObject.SetActive(true);
				}
				Transform yiwangcheng =  itemFB.transform.FindChild("Sprite (yiwangcheng)");
				if(yiwangcheng)
				{
					// Always false here; this hides a completed mark left over from the item's
					// previous stage.
					yiwangcheng.gameObject.SetActive(nStatus == 1?true:false);
				}
			}
				break;
			default:
			{
				Transform yiwangcheng =  itemFB.transform.FindChild("Sprite (yiwangcheng)");
				if(yiwangcheng)
				{
					yiwangcheng.gameObject.SetActive(nStatus == 1?true:false);
				}
				// Locked stages are greyed and not added to playFBList, so clicking them shows the
				// finish-current-level message.
				Color oldColor = Color.grey;
				if(tuodongtiao != null)
				{
					tuodongtiao.GetComponent<UISprite>().color = oldColor;
				}
				if(tianting != null)
				{
					tianting.GetComponent<UISprite>().color = oldColor;
				}
				if(longwang != null)
				{
					longwang.GetComponent<UISprite>().color = oldColor;
				}
			}
				break;
			}
			itemFB.gameObject.SetActive(true);
			if(!FBList.Contains(itemFB))
			{
				FBList.Add(itemFB);
			}
			CurFB.Add(nCount,nKey);
			nCount ++;
		}
	}
	/// <summary>
	/// Builds the grid from the prefab when no items exist, and otherwise hands off to
	/// CutRefreshFB. Each new item is named by its grid index, parented under FBFather at zero
	/// local position and unit scale, and set to send its button message to this object;
	/// repositionNow lets UIGrid lay the items out.
	/// </summary>
	void RefreshFB()
	{
		if(FBList == null || FBList.Count ==0)
		{
			CurFB.Clear();
			for(int i=0; i<FBList.Count; i++)
			{
				Destroy(FBList[i].gameObject);
			}		
			int nCount = 0;
			Dictionary<int,FBData> Table = null;
			MyData.GetFBList(out Table);

			playFBList.Clear();
			foreach(KeyValuePair<int,FBData> item in Table)
			{
				int nKey = item.Key;
				FBData data = item.Value;
				if(null == data)
				{
					continue;
				}
				
				if(data.nType != nFBtype)
				{
					continue;
				}
				GameObject itemFB = Instantiate(FuBenPre, Vector3.zero, Quaternion.identity) as GameObject;
				itemFB.name = nCount.ToString();
				itemFB.transform.FindChild("Sprite (tianting)").GetComponent<UISprite>().spriteName = data.strIcon2Name;
				itemFB.transform.FindChild("Sprite (longwang)").GetComponent<UISprite>().spriteName = data.strIcon1Name;
				Transform xin = itemFB.transform.FindChild("Sprite (xin)");
				xin.gameObject.SetActive(false);
				int nStatus = GetFBStatusByID(nKey,data);
				// set level 
				SetLevel(itemFB,nStatus,data.nFBID);
				switch(nStatus)
				{
				case 1:
				case 2:
				{
					
					Transform yiwangcheng =  itemFB.transform.FindChild("Sprite (yiwangcheng)");
					if(yiwangcheng != null)
					{
						yiwangcheng.gameObject.SetActive(nStatus == 1?true:false);
					}
					playFBList.Add(nCount);
				}
					break;
				case 3:
				{
					playFBList.Add(nCount);
					if(xin)
					{
						xin.gameObject.SetActive(true);
					}
				}
					break;
				default:
				{
					// Only locked stages are recoloured here; the other statuses keep the prefab's
					// colours.
					Color oldColor = Color.grey;
					Transform tuodongtiao = itemFB.transform.FindChild("Sprite (tuodongtiao)");
					if(tuodongtiao != null)
					{
						tuodongtiao.GetComponent<UISprite>().color = oldColor;
					}
					tuodongtiao = itemFB.transform.FindChild("Sprite (tianting)");
					if(tuodongtiao != null)
					{
						tuodongtiao.GetComponent<UISprite>().color = oldColor;
					}
					tuodongtiao = itemFB.transform.FindChild("Sprite (longwang)");
					if(tuodongtiao != null)
					{
						tuodongtiao.GetComponent<UISprite>().color = oldColor;
					}
				}
					break;
				}
				
				
				itemFB.transform.parent = FBFather;
				itemFB.transform.localPosition = new Vector3(0,0,0);
				itemFB.transform.localScale = Vector3.one;
				// Clicks on the item are sent to this object by UIButtonMessage.
				itemFB.GetComponent<UIButtonMessage>().target = gameObject;
				itemFB.gameObject.SetActive(true);
				FBGrid.repositionNow = true;
				FBList.Add(itemFB);
				CurFB.Add(nCount,nKey);
				
				++nCount;
			}
		}
		else
		{	
			CutRefreshFB();
		}
	}
	/// <summary>
	/// Draws the stage's level requirement, read from its GuanKa with 0 as the second argument, as
	/// digit sprites: Sprite (0) for ones, Sprite (2) for tens and Sprite (3) for hundreds, hiding
	/// the unused places. For example, 7 shows only 7, 45 shows 4 and 5, and 123 shows 1,
	/// (123-100)/10 = 2 and 3. The digits and Lbl_ji are then white for statuses 1 to 3 and grey
	/// otherwise, matching the stage icons.
	/// </summary>
	void SetLevel(GameObject _item,int _nFbstatus,int _FBID)
	{
        GuanKa GK = new GuanKa();
		MyData.GetGuanKa(_FBID,0, out GK);

		if(GK.Restrict.nLV < 10)
		{
			_item.transform.FindChild("Sprite (3)").gameObject.SetActive(false);
			_item.transform.FindChild("Sprite (2)").gameObject.SetActive(false);
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().spriteName = (GK.Restrict.nLV % 10).ToString();
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().MakePixelPerfect();			
		}
		else if(GK.Restrict.nLV < 100)
		{
			_item.transform.FindChild("Sprite (3)").gameObject.SetActive(false);
			_item.transform.FindChild("Sprite (2)").gameObject.SetActive(true);
			_item.transform.FindChild("Sprite (2)").GetComponent<UISprite>().spriteName = (GK.Restrict.nLV / 10).ToString();
			_item.transform.FindChild("Sprite (2)").GetComponent<UISprite>().MakePixelPerfect();
			
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().spriteName = (GK.Restrict.nLV % 10).ToString();
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().MakePixelPerfect();
		}
		else
		{
			_item.transform.FindChild("Sprite (3)").gameObject.SetActive(true);
			_item.transform.FindChild("Sprite (2)").gameObject.SetActive(true);

			_item.transform.FindChild("Sprite (3)").GetComponent<UISprite>().spriteName = (GK.Restrict.nLV/100).ToString();
			_item.transform.FindChild("Sprite (3)").GetComponent<UISprite>().MakePixelPerfect();
			_item.transform.FindChild("Sprite (2)").GetComponent<UISprite>().spriteName = ((GK.Restrict.nLV-100)/10).ToString();
			_item.transform.FindChild("Sprite (2)").GetComponent<UISprite>().MakePixelPerfect();
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().spriteName = (GK.Restrict.nLV % 10).ToString();
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().MakePixelPerfect();
		}
		switch(_nFbstatus)
		{
		case 1:
		case 2:
		case 3:
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().color = Color.white;
			_item.transform.FindChild("Sprite (2)").GetComponent<UISprite>().color = Color.white;
			_item.transform.FindChild("Sprite (3)").GetComponent<UISprite>().color = Color.white;
			_item.transform.FindChild("Lbl_ji").GetComponent<UILabel>().color = Color.white;
			break;
		default:
			_item.transform.FindChild("Sprite (0)").GetComponent<UISprite>().color = Color.grey;
			_item.transform.FindChild("Sprite (2)").GetComponent<UISprite>().color = Color.grey;
			_item.transform.FindChild("Sprite (3)").GetComponent<UISprite>().color = Color.grey;
			_item.transform.FindChild("Lbl_ji").GetComponent<UILabel>().color = Color.grey;
			break;
		}
	}
	/// <summary>
	/// -1	locked
	/// 1	completed
	/// 2	opened, not completed
	/// 3	can be opened now
	/// </summary>
	int GetFBStatusByID(int nFBId,FBData data)
	{
		// A stage already in the player's server list is judged by its own completion; a null
		// entry there counts as locked.
		if(playerValue.FBList.ContainsKey(nFBId))
		{
			FBInfoFormSever info = (FBInfoFormSever)playerValue.FBList[nFBId];
			if(null == info)
			{
				return -1;
			}
			if(info.bComplete)
			{
				return 1;
			}
			else
			{
				return 2;
			}
		}
		// Otherwise the stage unlocks only when every prerequisite in ResFBID is present and
		// complete, and null prerequisite entries are skipped. For example, prerequisites 5 and 7
		// with 5 complete and 7 absent give -1, while both complete give 3. If every listed entry
		// is null, bExist stays false and the result is -1.
		bool bExist = false;
		// A stage with no prerequisites is open from the start.
		if(data.ResFBID.Count == 0)
		{
			return 3;
		}
		for(int i=0; i<data.ResFBID.Count; i++)
		{
			int nID =  data.ResFBID[i];
			if(playerValue.FBList.ContainsKey(nID))
			{	
				FBInfoFormSever info = (FBInfoFormSever)playerValue.FBList[nID];
				if(null == info)
				{
					continue;
				}
				if(info.bComplete)
				{
					bExist = true;
				}
				else
				{
					return -1;
				}
			}
			else
			{
				return -1;
			}
		}
		
		return bExist == true? 3 : -1;
	}
	/// <summary>
	/// Adds one item for stage nID at grid position Index and advances Index through the ref
	/// parameter, so a caller can place items in sequence. It adds nothing when the stage is
	/// missing from LoadData, is null, or has a type other than nFBtype. bDone chooses between the
	/// new-stage mark and the completed mark for bComplete; the three stage sprites then fade to
	/// alpha 0.5 over 0.1 seconds. CurFB.Add throws if Index is already used.
	/// </summary>
	void SetShowData(int nID,bool bComplete,ref int Index,bool bDone)
	{
		FBData Data = new FBData();
		if(false == MyData.GetFB(nID, out Data))
		{
			return;
		}
		
		if(null == Data)
		{
			return;
		}
		if(Data.nType != nFBtype)
		{
			return;
		}
		GameObject itemFB = Instantiate(FuBenPre, Vector3.zero, Quaternion.identity) as GameObject;
		itemFB.name = Index.ToString();
		itemFB.transform.FindChild("Sprite (tianting)").GetComponent<UISprite>().spriteName = Data.strIcon2Name;
		itemFB.transform.FindChild("Sprite (longwang)").GetComponent<UISprite>().spriteName = Data.strIcon1Name;
		
		Transform xin =  itemFB.transform.FindChild("Sprite (xin)");
		if(xin)
		{
			xin.gameObject.SetActive(!bDone);
		}
		
		Transform yiwangcheng = itemFB.transform.FindChild("Sprite (yiwangcheng)");
		if(yiwangcheng)
		{
			if(bDone)
			{
				yiwangcheng.gameObject.SetActive(bComplete);
			}	
			else
			{
				yiwangcheng.gameObject.SetActive(false);
			}
		}
		
		itemFB.transform.parent = FBFather;
		itemFB.transform.localPosition = new Vector3(0,0,0);
		itemFB.transform.localScale = new Vector3(1,1,1);
		itemFB.GetComponent<UIButtonMessage>().target = gameObject;
		itemFB.gameObject.SetActive(true);
		FBGrid.repositionNow = true;
		FBList.Add(itemFB);
		CurFB.Add(Index,nID);
		
		Transform tuodongtiao = itemFB.transform.FindChild("Sprite (tuodongtiao)");
		Transform tianting = itemFB.transform.FindChild("Sprite (tianting)");
		Transform longwang = itemFB.transform.FindChild("Sprite (longwang)");
		TweenAlpha.Begin(tianting.gameObject,0.1f,0.5f);
		TweenAlpha.Begin(longwang.gameObject,0.1f,0.5f);
		TweenAlpha.Begin(tuodongtiao.gameObject,0.1f,0.5f);
		Index += 1;
		
	}
	/// <summary>
	/// Polls flags set elsewhere: a gate update switches to the Gate scene, bRefreshFb runs a
	/// deferred refresh, and IsRefLonghui switches to the normalFB story.
	/// </summary>
	void Update()
	{
		if(CData.IsUpdateGK())
		{
			// The flag is cleared before the scene change so the switch is requested once.
			CData.SetIsUpdateGK(false);
			ManagerController.my.Go(scentype.Gate, "Gate");

		}
		if(bRefreshFb)
		{
			StartCoroutine(FixRefresh());
		}
		if(ComChainingDate.mIns.IsRefLonghui){
			TOFuben();
			ComChainingDate.mIns.IsRefLonghui = false;
		}
	}
	/// <summary>
	/// Yields once so the refresh runs on a later frame, after the Destroy calls made by
	/// CutRefreshFB or a story switch have taken effect.
	/// </summary>
	IEnumerator FixRefresh()
	{
		yield return 0.1f;
		bRefreshFb =false;
		RefreshFB();
	}
	/// <summary>
	/// Sums the leadership cost of the cards in the five formation slots and compares it with the
	/// player's lead. A slot of -1 is empty, and a slot whose card index is not in myCards adds
	/// nothing. Each card's cost is truncated to int before adding, so costs of 3.7 and 5.2 give 3
	/// + 5 = 8, which a lead of 8 passes.
	/// </summary>
	private bool IsCanLeader()
	{
		int cost = 0;
		for(int i=0; i<5; i++)
		{
			int index = playerValue.zxValue.nCard[i];
			if(index == -1)
			{
				continue;
			}
			for(int j=0; j<playerValue.myCards.Count; j++)
			{
				int CardIndex = playerValue.myCards[j].index;
				if(CardIndex== index)
				{
					float _nLeader = playerValue.GetCardLeaderBySeverID(CardIndex,playerValue.myCards[j].level);
					cost+=(int)_nLeader;
					break;
				}
			}
		}
		return playerValue.lead >= cost;
	}
	/// <summary>
	/// True when any of the five formation slots holds a card, meaning a value above -1.
	/// </summary>
	private bool IsHaveZhengxing()
	{	
		for(int i=0; i<5; i++)
		{
			if(playerValue.zxValue.nCard[i] > -1)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Handles a click on a stage item, whose name is its grid index; int.Parse throws on any other
	/// name. The checks run in order (playable, formation set, enough leadership, index within
	/// CurFB), and each failure shows a message or just returns. On success the stage ID goes to
	/// CommonData and to SendMsgInFB, which sends FB_Load.
	/// </summary>
	void SelectFB(GameObject Obj)
	{
		// This check only logs; selection continues even when no monsters are loaded.
		if(LoadData.mIns.MonsterList.Count <=0)
		{
			print("LoadData.............");
		}

        int nIndex = int.Parse(Obj.name);
		
		if(!playFBList.Contains(nIndex))
		{
            BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,MyData.MsgBoxInfoList[MsgBoxInfo.FinishCurLevel].Content, null);
			return;
		}
		// 是否设置正行
		if(!IsHaveZhengxing())
		{
            if (null != BoxCtr)
            {
                BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SetZhenXing].Content, null);
            }
			return;
		}
		// 是否有足够领导力出征
		if(!IsCanLeader())
		{
            if (null != BoxCtr)
            {
                BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoLeader].Content, null);
            }
			return;
		}
		if(nIndex < 0 || nIndex >=CurFB.Count)
		{
			return ;
		}
		int nFBID = -1;
		CurFB.TryGetValue(nIndex,out nFBID);
		if(null != CData)
		{
			CData.SetCurFBID(nFBID);
		}
		sendmsg.SetLoadFBID(nFBID);
		sendmsg.SendMsg(MessageAll.FB_Load);
		
	}
	/// <summary>
	/// Switches the story tab's look: the label ending in 1 is enabled on the selected tab and the
	/// plain label on the other. Unknown values change no labels but still run SetCopy, which
	/// reapplies the current difficulty using SelectStory rather than nType and requests a refresh.
	/// </summary>
	void SetStory(int nType)
	{
		switch(nType)
		{
		case (int)FBStory.normalFB:
			if(null != wzButton && null != fbButton)
			{
				wzButton.transform.FindChild("Lbl_waizhuan1").GetComponent<UILabel>().enabled   	= false;
				fbButton.transform.FindChild("Lbl_zhengzhuan1").GetComponent<UILabel>().enabled    = true;
				
				wzButton.transform.FindChild("Lbl_waizhuan").GetComponent<UILabel>().enabled   		= true;
				fbButton.transform.FindChild("Lbl_zhengzhuan").GetComponent<UILabel>().enabled     = false;
				
			}
			if(HDpic != null)
			{
				HDpic.spriteName = "huodong4";
			}
			break;
		case (int)FBStory.outStory:
			if(null != wzButton && null != fbButton)
			{
				wzButton.transform.FindChild("Lbl_waizhuan1").GetComponent<UILabel>().enabled   	= true;
				fbButton.transform.FindChild("Lbl_zhengzhuan1").GetComponent<UILabel>().enabled    = false;
				
				wzButton.transform.FindChild("Lbl_waizhuan").GetComponent<UILabel>().enabled   		= false;
				fbButton.transform.FindChild("Lbl_zhengzhuan").GetComponent<UILabel>().enabled     = true;
			}
			if(HDpic != null)
			{
				HDpic.spriteName = "huodong4";
			}
			break;
		default:
			break;
		}
		SetCopy();
	}
	/// <summary>
	/// Switches to the side story. It destroys and clears the current items so the next RefreshFB
	/// takes the build path, then applies the story and stores it in ComChainingDate for Init.
	/// Nothing happens when that story is already selected.
	/// </summary>
	void TOWaizhuan()	
	{
		if(SelectStory == (int)FBStory.outStory)
		{
			return;
		}
		
		CurFB.Clear();
		for(int i=0; i<FBList.Count; i++)
		{
			Destroy(FBList[i].gameObject);
		}
		FBList.Clear();
		SelectStory = (int)FBStory.outStory;
		SetStory(SelectStory);
		ComChainingDate.mIns.ISelectNumFb = SelectStory;
	}
	/// <summary>
	/// Same steps as TOWaizhuan for the normal story; Update also runs this when IsRefLonghui is
	/// set.
	/// </summary>
	void TOFuben()
	{
		if(SelectStory == (int)FBStory.normalFB)
		{
			return;
		}
		
		CurFB.Clear();
		for(int i=0; i<FBList.Count; i++)
		{
			Destroy(FBList[i].gameObject);
		}	
		FBList.Clear();
		SelectStory = (int)FBStory.normalFB;
		SetStory(SelectStory);
		ComChainingDate.mIns.ISelectNumFb = SelectStory;

	}
	/// <summary>
	/// Reapplies the selected difficulty; a SelectDifficulty matching none of the three cases
	/// leaves nFBtype and the grid unchanged.
	/// </summary>
	void SetCopy()
	{
		switch(SelectDifficulty)
		{
		case (int)Difficulty.easy:
			SetEasy();
			break;
		case (int)Difficulty.middle:
			SetHard();
			break;
		case (int)Difficulty.hard:
			SetVeryHard();
			break;
		}
	}

	/// <summary>
	/// The type is the story value squared plus 0, 1 or 2 for easy, middle and hard, so story 2
	/// gives types 4, 5 and 6. A story of 0 is ignored, which leaves the difficulty and type as
	/// they were.
	/// </summary>
	void SetEasy()
	{
		if(SelectStory != 0)
		{
			SelectDifficulty = (int)Difficulty.easy;
			nFBtype = SelectStory * SelectStory;
			
			SetDifficulty(SelectDifficulty);
			bRefreshFb =true;
		}
	}
	void SetHard()
	{
		if(SelectStory != 0)
		{
			SelectDifficulty = (int)Difficulty.middle;
			nFBtype = SelectStory * SelectStory + 1;
			SetDifficulty(SelectDifficulty);
			bRefreshFb = true;
		}
	}
	void SetVeryHard()
	{
		if(SelectStory != 0)
		{
			SelectDifficulty = (int)Difficulty.hard;
			nFBtype = SelectStory * SelectStory +2;
			SetDifficulty(SelectDifficulty);
			bRefreshFb = true;
		}
	}

	/// <summary>
	/// Highlights the chosen difficulty button by enabling its label ending in 1 and disabling its
	/// plain label, and does the reverse on the other two. Values 4, 5 and 6 are taken as the same
	/// three cases; any other value changes nothing.
	/// </summary>
	void SetDifficulty(int dif)
	{
		if(dif == (int)Difficulty.easy || dif == 4)
		{
			Debug.Log("dif==1||dif==4");
			easyButton.transform.FindChild("Lbl_putong1").GetComponent<UILabel>().enabled = true;
			easyButton.transform.FindChild("Lbl_putong").GetComponent<UILabel>().enabled = false;
			diffuseButton.transform.FindChild("Lbl_kunnan1").GetComponent<UILabel>().enabled = false;
			diffuseButton.transform.FindChild("Lbl_kunnan").GetComponent<UILabel>().enabled = true;
			hellDiffuseButton.transform.FindChild("Lbl_diyu1").GetComponent<UILabel>().enabled = false;
			hellDiffuseButton.transform.FindChild("Lbl_diyu").GetComponent<UILabel>().enabled = true;
			
		}
		if(dif == (int)Difficulty.middle || dif == 5)
		{
			Debug.Log("dif==2||dif==5");
			easyButton.transform.FindChild("Lbl_putong1").GetComponent<UILabel>().enabled = false;
			easyButton.transform.FindChild("Lbl_putong").GetComponent<UILabel>().enabled = true;
			diffuseButton.transform.FindChild("Lbl_kunnan1").GetComponent<UILabel>().enabled = true;
			diffuseButton.transform.FindChild("Lbl_kunnan").GetComponent<UILabel>().enabled = false;
			hellDiffuseButton.transform.FindChild("Lbl_diyu1").GetComponent<UILabel>().enabled = false;
			hellDiffuseButton.transform.FindChild("Lbl_diyu").GetComponent<UILabel>().enabled = true;
			
		}
		if(dif == (int)Difficulty.hard || dif == 6)
		{
			Debug.Log("dif==3||dif==6");
			easyButton.transform.FindChild("Lbl_putong1").GetComponent<UILabel>().enabled = false;
			easyButton.transform.FindChild("Lbl_putong").GetComponent<UILabel>().enabled = true;
			diffuseButton.transform.FindChild("Lbl_kunnan1").GetComponent<UILabel>().enabled = false;
			diffuseButton.transform.FindChild("Lbl_kunnan").GetComponent<UILabel>().enabled = true;
			hellDiffuseButton.transform.FindChild("Lbl_diyu1").GetComponent<UILabel>().enabled = true;
			hellDiffuseButton.transform.FindChild("Lbl_diyu").GetComponent<UILabel>().enabled = false;
			
		}
		
	}
}
