/*
 * Runs one chapter map screen: Awake or Init reads the current chapter id from CommonData, puts
 * that chapter's prefab under FBParent, and points every stage button's UIButtonMessage at this
 * component. RefreshFB then walks the numbered stage groups through RefreshGK, which greys locked
 * stages, adds star badges, sums stars into CommonData.mIns.SumSatr and lays out the star-reward
 * slots. A stage click (SetGkClick) stores nGkID, gkData, NumList and needNumber, then opens the
 * stage box, whose callbacks SetJoinFightClick and HideMessage depend on that state. They check
 * attempts, items and strength, then play dialogue, go to battle preparation, or send a sweep
 * request. QuickFightMsg handles the sweep reply by setting a flag, and Update acts on that flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GateControl : MonoBehaviour
{
	private GameObject temp;
	private GameObject msgObj;
	private LocatValue playerValue;
	private LoadData MyData;
	private GameObject MsgMain;
	private GameObject GameMain;
	private CommonData CData;
	private int CurID;
	/// <summary>
	/// Largest stage index among completed stages, raised only upward by RefreshGK; Init does not
	/// reset it.
	/// </summary>
	public int CurrentGKID = -1;
	private int GkId = -1;
	/// <summary>
	/// Stage id parsed from the clicked button's name, later reread from CData in
	/// SetJoinFightClick; used by the fight and sweep paths.
	/// </summary>
	private int nGkID;
	/// <summary>
	/// Data of the clicked stage, or of the stage whose dialogue is showing; IsEndTalk sets it to
	/// null after a dialogue that does not lead to a fight.
	/// </summary>
	private GuanKa gkData = new GuanKa();
	private List<RecommendFriendsValue> playerList = new List<RecommendFriendsValue>();
	private bool haveGotID;
	/// <summary>
	/// Name of the chapter instance now under FBParent; Init copies it to OldName before loading
	/// the next one, and waitdes destroys the child named OldName.
	/// </summary>
	private string CutName = string.Empty;
	private string OldName = string.Empty;
	private SendMsgInGK SendMsg;
	private Transform CurFB;
	private Transform CurGK;
	public GameObject FBParent;
	public GameObject Inviteobj;
	public GameObject TalkBox;
	public GameObject friendpre;
	public GameObject friendfather;
	public UIGrid gridFriend;
	public UILabel labelname;
	public UILabel labeltalk;
	public UITexture TalkerIco;
	public UILabel jindu;
	public UILabel m_usCopyName;
	public UISprite SprJindutiao;
	private FBInfoFormSever info;
	private string stringEndTime = "剩余时间0:00";
	private List<GameObject> FriendObjList = new List<GameObject>();
	private MsgReceipt MainMsgRecive;
	public GameObject fanhui;
	/// <summary>
	/// Index of the next dialogue line in gkData's parallel speak, character and head-icon lists.
	/// </summary>
	private int nClickcount;
	/// <summary>
	/// Chooses what happens when the dialogue ends: true starts the fight, false only closes the
	/// box and clears the acknowledged stage pair.
	/// </summary>
	private bool bFight;
	/// <summary>
	/// Set by QuickFightMsg when a sweep result arrives; Update reads it, switches scene and clears
	/// it.
	/// </summary>
	private bool bQuickFight;
	private bool bShowInStart;
	/// <summary>
	/// Static handle to the instance that last ran Awake.
	/// </summary>
	public static GateControl my;
	public GameObject[] Btn_Jianlis;
	public UILabel LbStarbili;
	public UILabel LbStarSum;
	/// <summary>
	/// Icon name and owned count of the item a VIP stage requires; SetGkClick resets them to null
	/// and 0 for other stages, and NumList is compared against the stage's nNeedNum before any
	/// fight or sweep.
	/// </summary>
	string namelist = null;
	int NumList = 0;
	string IconName = null;
	int ItemNums = 0;
	/// <summary>
	/// Cooldown seconds copied from playerValue.EndTime by UpdateEndTime; any nonzero value blocks
	/// ClickMessageBox.
	/// </summary>
	int endTime = 0;
	int minute = 0;
	int hour = 0;
	int needNumber = 0;
	/// <summary>
	/// Three drop slots filled by SetGKDrop with icon names and qualities, then passed to the stage
	/// message box.
	/// </summary>
	string[] DropList = new string[3];
	int[] QualityNum = new int[3];

	public void Awake()
	{
		// Caches shared components from the persistent "DontDestory" object; later methods assume
		// these are set.
		my = this;
		bShowInStart = false;
		CurID = -1;
		bFight = true;
		bQuickFight = false;
		GameMain = GameObject.Find("DontDestory");
		GameMain.GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.FubenGuanka;
		MainMsgRecive = GameMain.GetComponent<MsgReceipt>();
		info = new FBInfoFormSever();
		MsgMain = GameObject.Find("GateMessageMain");
		CData = GameMain.GetComponent<CommonData>();
		playerValue = GameMain.GetComponent<LocatValue>();
		MyData = GameMain.GetComponent<LoadData>();
		if (CData != null)
		{
			CurID = CData.GetCurFBID();
		}
		// Ids above the normal-chapter maximum, or -1 when nothing is selected, return early
		// without loading a chapter, so CurFB, CurGK and SendMsg stay unset.
		if (CurID > (int)EGFBID.EGFBID_NORMAL_MAX || CurID == -1)
		{
			return;
		}
		MonoBehaviour.print("Prefabs/Copy/" + CurID.ToString() + "*-----------------------------");
		// The instance is named after the chapter id so Init and waitdes can find it again by name
		// under FBParent.
		CurFB = AddChild(FBParent, Resources.Load("Prefabs/Copy/" + CurID.ToString()) as GameObject).transform;
		CurFB.name = CurID.ToString();
		CurGK = CurFB.FindChild("Guanka");
		CutName = CurID.ToString();
		OldName = CurID.ToString();
		// Shifts the stage container 30 units left on its local x axis.
		CurGK.transform.localPosition -= new Vector3(30f, 0f, 0f);
		for (int i = 0; i < CurGK.childCount; i++)
		{
			// Redirects every button under each stage group to this object, so click messages such
			// as SetGkClick reach this component.
			UIButtonMessage[] componentsInChildren = CurGK.GetChild(i).GetComponentsInChildren<UIButtonMessage>();
			foreach (UIButtonMessage ubm in componentsInChildren)
			{
				ubm.target = gameObject;
			}
		}
		RefreshFB();
		SendMsg = MsgMain.GetComponent<SendMsgInGK>();
		stringEndTime = "剩余时间0:00";
	}

	/// <summary>
	/// Waits one frame, destroys the FBParent child named OldName if it exists, then invokes the
	/// callback with false.
	/// </summary>
	private IEnumerator waitdes(Action<bool> headler)
	{
		yield return 0;
		Transform ggf = FBParent.transform.FindChild(OldName);
		if (ggf != null)
		{
			UnityEngine.Object.Destroy(ggf.gameObject);
		}
		headler(false);
	}

	/// <summary>
	/// Reloads the chapter after the current id changes, reusing the components cached in Awake; it
	/// destroys the old instance through CurFB, or by name under FBParent when CurFB is null.
	/// </summary>
	public void Init()
	{
		if (CurFB != null)
		{
			UnityEngine.Object.Destroy(CurFB.gameObject);
		}
		else if (FBParent != null)
		{
			Transform ggf = FBParent.transform.FindChild(CutName);
			if (ggf != null)
			{
				UnityEngine.Object.Destroy(ggf.gameObject);
			}
		}
		// Records the outgoing instance's name before CutName is overwritten, so waitdes can still
		// find it.
		OldName = CutName;
		bShowInStart = false;
		CurID = -1;
		bFight = true;
		bQuickFight = false;
		GameMain.GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.FubenGuanka;
		if (CData != null)
		{
			CurID = CData.GetCurFBID();
		}
		if (CurID > (int)EGFBID.EGFBID_NORMAL_MAX || CurID == -1)
		{
			return;
		}
		MonoBehaviour.print("Prefabs/Copy/" + CurID.ToString() + "*-----------------------------");
		CurFB = AddChild(FBParent, Resources.Load("Prefabs/Copy/" + CurID.ToString()) as GameObject).transform;
		CurFB.name = CurID.ToString();
		CutName = CurID.ToString();
		CurGK = CurFB.FindChild("Guanka");
		CurGK.transform.localPosition -= new Vector3(30f, 0f, 0f);
		for (int i = 0; i < CurGK.childCount; i++)
		{
			UIButtonMessage[] componentsInChildren = CurGK.GetChild(i).GetComponentsInChildren<UIButtonMessage>();
			foreach (UIButtonMessage ubm in componentsInChildren)
			{
				ubm.target = gameObject;
			}
		}
		// Rebuilds stars and progress for the new instance; SendMsg is not reassigned here and
		// keeps the value Awake set.
		RefreshFB();
		stringEndTime = "剩余时间0:00";
	}

	/// <summary>
	/// Instantiates the prefab and, when both objects exist, parents it, resets its local rotation
	/// and scale, and copies the parent's layer; local position is left as instantiated. With a
	/// null parent the copy is returned unparented.
	/// </summary>
	public GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	private void ShowDialogueOnStart()
	{
		// Shows the dialogue for the acknowledged chapter and stage pair only when it belongs to
		// the current chapter, that stage is already completed, and the stage type is above 0.
		int nFBID = 0;
		int nGKID = 0;
		CData.GetAckFBGkId(out nFBID, out nGKID);
		if (nFBID == -1 || nGKID == -1)
		{
			return;
		}
		if (nFBID != CurID)
		{
			return;
		}
		if (!IsComplete(nGKID))
		{
			return;
		}
		MyData.GetGuanKa(nFBID, nGKID, out gkData);
		if (gkData != null && gkData.nType > 0)
		{
			bShowInStart = true;
			// Clearing bFight makes IsEndTalk close the box and clear the acknowledged pair,
			// instead of starting a fight, when the lines run out.
			bFight = false;
			TalkBox.SetActive(true);
			nClickcount = 0;
			SetSpeakShow();
		}
	}

	public void RefreshFB()
	{
		FBData data = new FBData();
		MyData.GetFB(CurID, out data);
		if (data == null)
		{
			return;
		}
		m_usCopyName.text = data.strName;
		m_usCopyName.gameObject.SetActive(true);
		// The star total is zeroed here because each RefreshGK call adds to it.
		CommonData.mIns.SumSatr = 0;
		// Stage groups are children named "1", "2", … under CurGK; the walk stops at the first
		// missing number.
		int nChild = 1;
		while (CurGK != null)
		{
			Transform child = CurGK.FindChild(nChild.ToString());
			if (child == null)
			{
				break;
			}
			RefreshGK(child);
			nChild++;
		}
		// Progress is cleared stages over total stages; for example 7 of 10 shows "70%".
		int nNumber = 0;
		int nSum = 1;
		if (playerValue.FBList.ContainsKey(CurID))
		{
			FBInfoFormSever fbTemp = (FBInfoFormSever)playerValue.FBList[CurID];
			nNumber = fbTemp.GKList.Count;
		}
		nSum = data.GKList.Count;
		// Caps the cleared count at the stage total, so 12 reported clears against 10 stages shows
		// 100%.
		nNumber = ((nNumber <= nSum) ? nNumber : nSum);
		if (nSum == nNumber)
		{
			FBInfoFormSever fbTemp2 = (FBInfoFormSever)playerValue.FBList[CurID];
			fbTemp2.bComplete = true;
			playerValue.FBList[CurID] = fbTemp2;
		}
		float nJindu = (float)nNumber / (float)nSum;
		// The int cast truncates, so 2 of 3 shows "66%".
		int nJindu2 = (int)(nJindu * 100f);
		string sJindu = nJindu2 + "%";
		jindu.text = sJindu;
	}

	/// <summary>
	/// Scales the progress bar to 1300 times stars over total stars, so 15 of 30 gives a y scale of
	/// 650, then lays out the five reward slots. Btn_Jianlis and nStarArticleList each need at
	/// least five entries.
	/// </summary>
	private void RefShowAward(int m_FBID)
	{
		StarRewardData m_StarRewardData = new StarRewardData();
		if (!MyData.GetStarReward(m_FBID, out m_StarRewardData))
		{
			return;
		}
		float fWidth = (float)CData.SumSatr / (float)m_StarRewardData.nTotalStar;
		SprJindutiao.transform.localScale = new Vector3(28f, 1300f * fWidth, 1f);
		for (int i = 0; i < 5; i++)
		{
			ShowItem(Btn_Jianlis[i], m_StarRewardData, i);
		}
	}

	/// <summary>
	/// A slot whose reward type is 0 is hidden and skipped. Other slots sit on a vertical scale
	/// from -700 to 700. A reward needing 10 of 40 stars goes to y = -700 + 1400 × 0.25 = -350. The
	/// current-star label uses the same mapping and hides once the total is reached.
	/// </summary>
	public void ShowItem(GameObject temp, StarRewardData m_StarRewardData, int nState)
	{
		if (m_StarRewardData.nStarArticleList[nState].nType != 0)
		{
			temp.SetActive(true);
		}
		else
		{
			temp.SetActive(false);
		}
		if (m_StarRewardData.nStarArticleList[nState].nType == 0)
		{
			return;
		}
		temp.transform.localPosition = new Vector3(590f, -700f + 1400f * ((float)m_StarRewardData.nStarArticleList[nState].nNeedNum / (float)m_StarRewardData.nTotalStar), 0f);
		LbStarbili.text = CData.SumSatr.ToString();
		LbStarbili.transform.localPosition = new Vector3(600f, -700f + 1400f * ((float)CData.SumSatr / (float)m_StarRewardData.nTotalStar), 0f);
		LbStarSum.text = m_StarRewardData.nTotalStar.ToString();
		LbStarSum.transform.localPosition = new Vector3(600f, 700f, 0f);
		if (CData.SumSatr == m_StarRewardData.nTotalStar)
		{
			LbStarbili.gameObject.SetActive(false);
		}
		// The "tishi02" marker appears when enough stars are collected and reward id nState + 1 is
		// not in the claimed list.
		if (CData.SumSatr >= m_StarRewardData.nStarArticleList[nState].nNeedNum && !SelectRwd(nState + 1))
		{
			temp.transform.FindChild("tishi02").gameObject.SetActive(true);
		}
		else
		{
			temp.transform.FindChild("tishi02").gameObject.SetActive(false);
		}
		// The texture folder is chosen by the reward's ntuji category: card face, tool or
		// equipment.
		if (m_StarRewardData.nStarArticleList[nState].ntuji.Equals("kapai"))
		{
			temp.transform.FindChild("TextWuping").GetComponent<UITexture>().mainTexture = (Resources.Load(ClientGlobe.RP_FACE + m_StarRewardData.nStarArticleList[nState].nIcon) as Texture2D);
		}
		else if (m_StarRewardData.nStarArticleList[nState].ntuji.Equals("IconTools"))
		{
			temp.transform.FindChild("TextWuping").GetComponent<UITexture>().mainTexture = (Resources.Load(ClientGlobe.RP_TOOL + m_StarRewardData.nStarArticleList[nState].nIcon) as Texture2D);
		}
		else if (m_StarRewardData.nStarArticleList[nState].ntuji.Equals("IconEquipment"))
		{
			temp.transform.FindChild("TextWuping").GetComponent<UITexture>().mainTexture = (Resources.Load(ClientGlobe.RP_EQUIP + m_StarRewardData.nStarArticleList[nState].nIcon) as Texture2D);
		}
	}

	/// <summary>
	/// Button "Btn_JianliN" claims reward id N, whose requirement is list entry N-1. Each branch
	/// checks, in order, that the reward is unclaimed, that the star total is high enough, and that
	/// the card bag has room. Only then does it send StarRewards_C2S with the reward id and chapter
	/// id, hide the marker and show a success message.
	/// </summary>
	private void BtnRwdjiangli(GameObject objName)
	{
		StarRewardData m_StarRewardData = new StarRewardData();
		MyData.GetStarReward(CurID, out m_StarRewardData);
		if (objName.name == "Btn_Jianli1")
		{
			if (SelectRwd(1))
			{
				if (m_StarRewardData != null)
				{
					CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "您已经领取过奖励了", null, null);
				}
				return;
			}
			if (CData.SumSatr < m_StarRewardData.nStarArticleList[0].nNeedNum)
			{
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有达到要求的星数", null, null);
				return;
			}
			// Needs cardBagMax to be strictly greater than the card count; a full bag opens the
			// package check for heroes instead.
			if (playerValue.cardBagMax > playerValue.myCards.Count)
			{
				SendMsg.SetRwdId(1);
				SendMsg.SetLoadFBID(CurID);
				SendMsg.SendMsg(MessageAll.StarRewards_C2S);
				objName.transform.FindChild("tishi02").gameObject.SetActive(false);
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜获取" + m_StarRewardData.nStarArticleList[0].ndescribe, null, null);
			}
			else
			{
				CheckPackage.mIns.CheckedPackage("hero");
			}
		}
		else if (objName.name == "Btn_Jianli2")
		{
			if (SelectRwd(2))
			{
				if (m_StarRewardData != null)
				{
					CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "您已经领取过奖励了", null, null);
				}
				return;
			}
			if (CData.SumSatr < m_StarRewardData.nStarArticleList[1].nNeedNum)
			{
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有达到要求的星数", null, null);
				return;
			}
			if (playerValue.cardBagMax > playerValue.myCards.Count)
			{
				SendMsg.SetRwdId(2);
				SendMsg.SetLoadFBID(CurID);
				SendMsg.SendMsg(MessageAll.StarRewards_C2S);
				objName.transform.FindChild("tishi02").gameObject.SetActive(false);
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜获取" + m_StarRewardData.nStarArticleList[1].ndescribe, null, null);
			}
			else
			{
				CheckPackage.mIns.CheckedPackage("hero");
			}
		}
		else if (objName.name == "Btn_Jianli3")
		{
			if (SelectRwd(3))
			{
				if (m_StarRewardData != null)
				{
					CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "您已经领取过奖励了", null, null);
				}
				return;
			}
			if (CData.SumSatr < m_StarRewardData.nStarArticleList[2].nNeedNum)
			{
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有达到要求的星数", null, null);
				return;
			}
			if (playerValue.cardBagMax > playerValue.myCards.Count)
			{
				SendMsg.SetRwdId(3);
				SendMsg.SetLoadFBID(CurID);
				SendMsg.SendMsg(MessageAll.StarRewards_C2S);
				objName.transform.FindChild("tishi02").gameObject.SetActive(false);
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜获取" + m_StarRewardData.nStarArticleList[2].ndescribe, null, null);
			}
			else
			{
				CheckPackage.mIns.CheckedPackage("hero");
			}
		}
		else if (objName.name == "Btn_Jianli4")
		{
			if (SelectRwd(4))
			{
				if (m_StarRewardData != null)
				{
					CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "您已经领取过奖励了", null, null);
				}
				return;
			}
			if (CData.SumSatr < m_StarRewardData.nStarArticleList[3].nNeedNum)
			{
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有达到要求的星数", null, null);
				return;
			}
			if (playerValue.cardBagMax > playerValue.myCards.Count)
			{
				SendMsg.SetRwdId(4);
				SendMsg.SetLoadFBID(CurID);
				SendMsg.SendMsg(MessageAll.StarRewards_C2S);
				objName.transform.FindChild("tishi02").gameObject.SetActive(false);
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜获取" + m_StarRewardData.nStarArticleList[3].ndescribe, null, null);
			}
			else
			{
				CheckPackage.mIns.CheckedPackage("hero");
			}
		}
		else if (objName.name == "Btn_Jianli5")
		{
			if (SelectRwd(5))
			{
				if (m_StarRewardData != null)
				{
					CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "您已经领取过奖励了", null, null);
				}
				return;
			}
			if (CData.SumSatr < m_StarRewardData.nStarArticleList[4].nNeedNum)
			{
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有达到要求的星数", null, null);
				return;
			}
			if (playerValue.cardBagMax > playerValue.myCards.Count)
			{
				SendMsg.SetRwdId(5);
				SendMsg.SetLoadFBID(CurID);
				SendMsg.SendMsg(MessageAll.StarRewards_C2S);
				objName.transform.FindChild("tishi02").gameObject.SetActive(false);
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜获取" + m_StarRewardData.nStarArticleList[4].ndescribe, null, null);
			}
			else
			{
				CheckPackage.mIns.CheckedPackage("hero");
			}
		}
	}

	/// <summary>
	/// Linear search of the claimed reward ids; ids are 1-based, matching the button suffixes.
	/// </summary>
	private bool SelectRwd(int RwdIndex)
	{
		for (int i = 0; i < playerValue.xResultStarRwd.ListStarRwd.Count; i++)
		{
			if (playerValue.xResultStarRwd.ListStarRwd[i] == RwdIndex)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Child names are read as indices into the chapter's stage list. Non-numeric names and
	/// out-of-range indices are skipped. The stars of each stage are added to the star total, which
	/// RefreshFB resets.
	/// </summary>
	private void RefreshGK(Transform GKChild)
	{
		FBData data = new FBData();
		MyData.GetFB(CurID, out data);
		if (data == null)
		{
			return;
		}
		foreach (Transform gksub in GKChild)
		{
			int nValue = -1;
			if (!int.TryParse(gksub.gameObject.name, out nValue) || nValue >= data.GKList.Count)
			{
				continue;
			}
			// 0 means locked, 1 completed, 2 playable but not yet completed.
			int nShowType = IsCanShowByGK((GuanKa)data.GKList[nValue]);
			int nSum = GetSatr(((GuanKa)data.GKList[nValue]).nGKID);
			if (nSum != 0)
			{
				CommonData.mIns.SumSatr += nSum;
				Transform m_Tourn = gksub.FindChild("OB");
				// A star badge built from the "SatrMessage" prefab is added under the group's "OB"
				// child on layer 8, only when the stage has stars.
				GameObject star = AddChild(m_Tourn.gameObject, Resources.Load("SatrMessage") as GameObject).gameObject;
				star.layer = 8;
				star.GetComponent<SatrMeeage>().Init(nSum);
			}
			// The cleared mark is hidden first and turned back on only for completed stages.
			Transform tran1 = gksub.FindChild("OB/Sprite (tongguanbiaozhi)");
			if (tran1 != null)
			{
				tran1.gameObject.SetActive(false);
			}
			// Locked stages get map, boss and name tinted 50% grey, and their path, elite and boss
			// children hidden.
			if (nShowType == 0)
			{
				Transform m_Tran = gksub.FindChild("OB/Sprite(ditu)");
				Color col = new Color(0.5f, 0.5f, 0.5f, 1f);
				if (m_Tran != null)
				{
					m_Tran.GetComponent<UISprite>().color = col;
				}
				Transform m_TranBOSS = gksub.FindChild("OB/Sprite(BOSS)");
				if (m_TranBOSS != null)
				{
					m_TranBOSS.GetComponent<UISprite>().color = col;
				}
				Transform m_TranName = gksub.FindChild("OB/Sprite_name");
				if (m_TranName != null)
				{
					if (m_TranName.GetComponent<UILabel>() != null)
					{
						m_TranName.GetComponent<UILabel>().color = col;
					}
					else if (m_TranName.GetComponent<UISprite>() != null)
					{
						m_TranName.GetComponent<UISprite>().color = col;
					}
					else
					{
						return;
					}
				}
				Transform m_Tran2 = gksub.FindChild("Panel_xian");
				if (m_Tran2 != null)
				{
					m_Tran2.gameObject.SetActive(false);
				}
				Transform m_Tra3 = gksub.FindChild("jingyin");
				if (m_Tra3 != null)
				{
					m_Tra3.gameObject.SetActive(false);
				}
				Transform m_Tra4 = gksub.FindChild("boss");
				if (m_Tra4 != null)
				{
					m_Tra4.gameObject.SetActive(false);
				}
			}
			else if (nShowType == 1 && tran1 != null)
			{
				tran1.gameObject.SetActive(true);
			}
			if (nShowType != 1)
			{
				continue;
			}
			Transform m_TranName2 = gksub.FindChild("OB/Sprite_name");
			if (m_TranName2 == null)
			{
				return;
			}
			UILabel m_UILName = gksub.FindChild("OB/Sprite_name").gameObject.GetComponent<UILabel>();
			// A completed stage counts toward CurrentGKID unless its name label carries one
			// specific text.
			if (!(m_UILName != null) || !(m_UILName.text == "密径"))
			{
				if (CurrentGKID < nValue)
				{
					CurrentGKID = nValue;
				}
			}
		}
		// Runs after every stage group, so reward slots are laid out again with the star total
		// summed so far; the last group leaves the final layout.
		RefShowAward(CurID);
	}

	/// <summary>
	/// Completion is checked first, so a cleared stage always reports 1 and never 2.
	/// </summary>
	private int IsCanShowByGK(GuanKa info)
	{
		if (IsComplete(info.nGKID))
		{
			return 1;
		}
		if (IsCanPlay(ref info))
		{
			return 2;
		}
		return 0;
	}

	/// <summary>
	/// A stage can be entered when it is already completed or its requirements are met.
	/// </summary>
	private bool IsCanJoin(int nGkId)
	{
		GuanKa data = new GuanKa();
		MyData.GetGuanKa(CurID, nGkId, out data);
		if (IsComplete(nGkId))
		{
			return true;
		}
		if (IsCanPlay(ref data))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Requires the player level and the prerequisite stages; when both pass it returns true.
	/// </summary>
	private bool IsCanPlay(ref GuanKa data)
	{
		if (!IsRestrictLV(data.Restrict.nLV))
		{
			return false;
		}
		if (!IsRestrictGK(ref data.Restrict.GKID))
		{
			return false;
		}
		if (IsRestrictGK(ref data.Restrict.GKID))
		{
			return true;
		}
		if (!IsRestrictItem(ref data.Restrict.ItemID))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The chapter's server record keeps parallel lists: cleared stage ids in GKList and their
	/// stars in m_Star. This returns the star count at the matching index, or 0 when the chapter
	/// has no record, the stage is not cleared, or m_Star is empty.
	/// </summary>
	public int GetSatr(int nID)
	{
		if (playerValue.FBList.Count == 0)
		{
			return 0;
		}
		if (playerValue.FBList.ContainsKey(CurID))
		{
			FBInfoFormSever fb = (FBInfoFormSever)playerValue.FBList[CurID];
			for (int i = 0; i < fb.GKList.Count; i++)
			{
				if (nID == fb.GKList[i])
				{
					if (fb.m_Star.Count > 0)
					{
						return fb.m_Star[i];
					}
					return 0;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// True when the stage id appears in the current chapter's cleared list; false when no chapter
	/// data exists.
	/// </summary>
	public bool IsComplete(int nID)
	{
		if (playerValue.FBList.Count == 0)
		{
			return false;
		}
		if (playerValue.FBList.ContainsKey(CurID))
		{
			FBInfoFormSever fb = (FBInfoFormSever)playerValue.FBList[CurID];
			for (int i = 0; i < fb.GKList.Count; i++)
			{
				if (nID == fb.GKList[i] && nID == fb.GKList[i])
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A null list passes and zero entries are skipped; every other id must match a nonzero owned
	/// item id.
	/// </summary>
	private bool IsRestrictItem(ref List<int> ItemList)
	{
		if (ItemList == null)
		{
			return true;
		}
		for (int j = 0; j < ItemList.Count; j++)
		{
			if (ItemList[j] == 0)
			{
				continue;
			}
			bool bHave = false;
			foreach (item itemTemp in playerValue.myItems)
			{
				if (itemTemp.id != 0 && itemTemp.id == ItemList[j])
				{
					bHave = true;
					break;
				}
			}
			if (!bHave)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Passes when the player level is at least nLV, so level 10 meets a requirement of 10.
	/// </summary>
	private bool IsRestrictLV(int nLV)
	{
		if (playerValue.level >= nLV)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A null or empty list passes. With a server record for the chapter, every listed stage must
	/// be cleared. Without one, the list passes only when all entries are 0, so [0] passes and [3]
	/// fails.
	/// </summary>
	private bool IsRestrictGK(ref List<int> GKList)
	{
		if (GKList == null)
		{
			return true;
		}
		if (playerValue.FBList.ContainsKey(CurID))
		{
			FBInfoFormSever fb = (FBInfoFormSever)playerValue.FBList[CurID];
			if (GKList.Count == 0)
			{
				return true;
			}
			for (int i = 0; i < GKList.Count; i++)
			{
				bool bHave = false;
				foreach (int h in fb.GKList)
				{
					if (h == GKList[i])
					{
						bHave = true;
						break;
					}
				}
				if (!bHave)
				{
					return false;
				}
			}
		}
		else
		{
			for (int j = 0; j < GKList.Count; j++)
			{
				if (GKList[j] != 0)
				{
					return false;
				}
			}
		}
		return true;
	}

	private void Update()
	{
		// Detaches the sweep handler, switches to the fight-balance scene and clears the flag set
		// by QuickFightMsg.
		if (bQuickFight)
		{
			MainMsgRecive.ReciveFightMsg -= QuickFightMsg;
			ManagerController.my.Go(scentype.FightBalance);
			bQuickFight = false;
		}
		// The cooldown text advances only while CData reports timing is active.
		if (CData.GetUpdateTime())
		{
			UpdateEndTime();
		}
	}

	/// <summary>
	/// The needed strength is read for CData's current chapter id, not CurID.
	/// </summary>
	private bool IsEnoughStrength(int nGkID)
	{
		int nNeedStrength = MyData.GetGuankaStrength(CData.GetCurFBID(), nGkID);
		return playerValue.nowStrength >= nNeedStrength;
	}

	/// <summary>
	/// True when the stage is missing from the chapter's cleared list, or the chapter has no
	/// record.
	/// </summary>
	private bool IsFirstEnter(int nGKId)
	{
		int nFBID = CData.GetCurFBID();
		if (playerValue.FBList.ContainsKey(nFBID))
		{
			FBInfoFormSever fb = (FBInfoFormSever)playerValue.FBList[nFBID];
			for (int i = 0; i < fb.GKList.Count; i++)
			{
				if (nGKId == fb.GKList[i])
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Chapter types 1 through 6 inclusive count; a missing chapter or any other type does not.
	/// </summary>
	private bool IsWZFb(int nFbId)
	{
		FBData FbData = new FBData();
		MyData.GetFB(nFbId, out FbData);
		if (FbData != null && FbData.nType > 0 && FbData.nType < 7)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows line nClickcount, then advances. An empty speak list or a line equal to "0" jumps the
	/// index to the end so IsEndTalk closes the box. The character and head-icon lists are read at
	/// the same index, so they must be at least as long as strSpeak.
	/// </summary>
	private void SetSpeakShow()
	{
		if (labeltalk != null)
		{
			Debug.Log(nClickcount + " /" + gkData.strSpeak.Count + " /" + gkData.nGKID);
			if (IsEndTalk())
			{
				return;
			}
			string sTalk = ((gkData.strSpeak.Count <= 0) ? "0" : ((string)gkData.strSpeak[nClickcount]));
			if (sTalk == "0")
			{
				nClickcount = gkData.strSpeak.Count;
				if (IsEndTalk())
				{
					return;
				}
			}
			labeltalk.text = sTalk;
		}
		if (labelname != null)
		{
			labelname.text = (string)gkData.strCharacter[nClickcount];
		}
		TalkerIco.mainTexture = (Resources.Load(ClientGlobe.RP_CARD + (string)gkData.strHeadIco[nClickcount]) as Texture2D);
		nClickcount++;
	}

	/// <summary>
	/// Once every line is shown it hides the box and resets the index. If bFight is set it starts
	/// the fight; otherwise it restores bFight, drops gkData and resets the acknowledged pair to
	/// -1, -1.
	/// </summary>
	private bool IsEndTalk()
	{
		if (nClickcount >= gkData.strSpeak.Count)
		{
			TalkBox.SetActive(false);
			nClickcount = 0;
			if (bFight)
			{
				ReadyToFight();
				return true;
			}
			bFight = true;
			gkData = null;
			CData.SetActFBGkId(-1, -1);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Copies each friend's fields into new entries; with no friends, CData fills the list instead.
	/// </summary>
	private void SetPlayerList()
	{
		playerList.Clear();
		if (playerValue.myFriends.Count > 0)
		{
			for (int i = 0; i < playerValue.myFriends.Count; i++)
			{
				RecommendFriendsValue info = new RecommendFriendsValue();
				info.pid = playerValue.myFriends[i].pid;
				info.friendName = playerValue.myFriends[i].friendName;
				info.friendlv = playerValue.myFriends[i].friendlv;
				info.mainCardID = playerValue.myFriends[i].mainCardID;
				info.mainCardLv = playerValue.myFriends[i].mainCardLv;
				info.cardBattleValue = playerValue.myFriends[i].cardBattleValue;
				info.VipLv = playerValue.myFriends[i].VipLv;
				playerList.Add(info);
			}
		}
		else
		{
			CData.GetPlayerList(ref playerList);
		}
	}

	/// <summary>
	/// Writes the stage's monster formation, the stage fight type and the chapter's scene effect
	/// into CData. It goes to battle preparation only when CheckedPackage() returns false.
	/// </summary>
	private void ReadyToFight()
	{
		CData.SetCurGKID(CData.GetCurGKID());
		int[] monster = new int[5];
		MyData.GetGuanKaMonster(CurID, nGkID, out monster);
		if (monster != null)
		{
			for (int i = 0; i < 9; i++)
			{
				CData.SetFormation(i, monster[i]);
			}
		}
		CData.SetFightType((int)EFightType.EFIGHT_GK);
		GameObject sceneEffect = null;
		CData.GetFBEffect(CurID, out sceneEffect);
		CData.SetCurSeceneEffect(sceneEffect);
		ManagerController.my.isshowzdbuton = true;
		if (!CheckPackage.mIns.CheckedPackage())
		{
			ManagerController.my.Go(scentype.battlebefore);
		}
	}

	/// <summary>
	/// The button name must parse as a stage id, or int.Parse throws. Level is checked before
	/// joinability so each case shows its own message. On success it stores the chapter and stage
	/// ids, fills the VIP item fields and opens the stage box with its callbacks.
	/// </summary>
	private void SetGkClick(GameObject obj)
	{
		GuanKa temp = new GuanKa();
		nGkID = int.Parse(obj.name);
		MyData.GetGuanKa(CurID, nGkID, out temp);
		needNumber = temp.nNeedNum;
		if (!IsRestrictLV(temp.Restrict.nLV))
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "等级不足", null, string.Empty);
		}
		else if (!IsCanJoin(nGkID))
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.FinishCurLevel].Content);
		}
		else
		{
			CData.SetCurFBID(CurID);
			CData.SetCurGKID(nGkID);
			MyData.GetGuanKa(CurID, nGkID, out gkData);
			if (gkData.GuanQiaType == (int)EGuanQiaType.EGQ_TYPE_VIP)
			{
				namelist = null;
				NumList = 0;
				int nItemNum = 0;
				int nid = gkData.nNeedItem;
				string Icon = MyData.ItemList[nid].strIcon;
				// With several inventory entries for the required item, the count of the last
				// matching entry is used.
				if (playerValue.ItemsIDs.Contains(nid))
				{
					for (int i = 0; i < playerValue.myItems.Count; i++)
					{
						if (playerValue.myItems[i].id == nid)
						{
							nItemNum = playerValue.myItems[i].num;
						}
					}
					namelist = Icon;
					NumList = nItemNum;
				}
				else
				{
					namelist = Icon;
					NumList = 0;
				}
				IconName = namelist;
				ItemNums = NumList;
			}
			else
			{
				namelist = null;
				NumList = 0;
			}
			int nSatr = GetSatr(int.Parse(obj.name));
			SetShowMessageboxClick(int.Parse(obj.name), nSatr);
		}
	}

	/// <summary>
	/// Closes the level box, refuses while the cooldown is nonzero, then checks the held item count
	/// before joining.
	/// </summary>
	private void ClickMessageBox()
	{
		CData.msgBoxCtr.DisappearHideLevel();
		if (endTime != 0)
		{
			Debug.Log(playerValue.EndTime);
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "冷却时间未到");
			return;
		}
		GuanKa temp = new GuanKa();
		MyData.GetGuanKa(CurID, CommonData.mIns.GetCurGKID(), out temp);
		needNumber = temp.nNeedNum;
		if (NumList < temp.nNeedNum)
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "道具不足");
		}
		else
		{
			SetJoinFightClick();
		}
	}

	/// <summary>
	/// SetGKDrop runs first because DropList and QualityNum are passed into the box. The box sends
	/// "SetJoinFightClick" and "HideMessage" back to this object, and isopen receives the stage's
	/// star count.
	/// </summary>
	private void SetShowMessageboxClick(int _GKID, int isopen)
	{
		if (gkData != null)
		{
			SetGKDrop(gkData.DropId);
			MessageBoxCtr.mIns.LevelInfoMsgBox.IsFalseChongzhi(gkData.ResetGold);
			RewardData tempData = new RewardData();
			LoadData.mIns.GetGuankaReward(CommonData.mIns.GetCurFBID(), CommonData.mIns.GetCurGKID(), out tempData);
			ComChainingDate.mIns.nGuankaShengyuNum = GetLeftTims(gkData.nGKID);
			Debug.Log("ComChainingDate.mIns.nGuankaShengyuNum     " + ComChainingDate.mIns.nGuankaShengyuNum);
			CData.msgBoxCtr.ShowMessageBoxInGate(gameObject, GetSDLeftTims(gkData.nGKID), CurID, _GKID, isopen, tempData.nExp, tempData.nMoney, gkData.strGateIco, QualityNum, DropList, gkData.nJingqi, gkData.strIntro, MsgMain, "SetJoinFightClick", "HideMessage", GetLeftTims(gkData.nGKID), namelist, NumList, needNumber);
		}
	}

	/// <summary>
	/// Resolves three drop ids, checked as card, then equipment, then item; a later match
	/// overwrites an earlier one. A zero id gets the placeholder icon and quality 0. drop needs at
	/// least three entries.
	/// </summary>
	public void SetGKDrop(int[] drop)
	{
		if (drop == null || MyData == null)
		{
			return;
		}
		for (int i = 0; i < 3; i++)
		{
			if (drop[i] == 0 || DropList[i] == null)
			{
				DropList[i] = "zhuangbeisuodiwen";
				QualityNum[i] = 0;
			}
			int id = drop[i];
			if (MyData.CardIDs.Contains(id))
			{
				CardData cardinfo = new CardData();
				MyData.GetCard(id, out cardinfo);
				QualityNum[i] = cardinfo.nStar;
				DropList[i] = cardinfo.strIcon;
			}
			if (MyData.EquipList.ContainsKey(id))
			{
				EquipData equipInfo = new EquipData();
				MyData.GetEquip(id, out equipInfo);
				QualityNum[i] = equipInfo.nQuality;
				DropList[i] = equipInfo.strImg;
			}
			if (MyData.ItemsIDs.Contains(id))
			{
				ItemData temp = new ItemData();
				temp = MyData.ItemList[drop[i]];
				QualityNum[i] = 0;
				DropList[i] = temp.strIcon;
			}
		}
	}

	private void UpdateEndTime()
	{
		// Runs every 30th frame. The assignment takes playerValue.EndTime before its
		// post-decrement, and negative values show as 0. For 3725 seconds, hour = 1 and minute =
		// 62 % 60 = 2, giving "1:02"; seconds are not shown.
		if (Time.frameCount % 30 == 0)
		{
			endTime = playerValue.EndTime--;
			if (endTime < 0)
			{
				endTime = 0;
			}
			string sHours = string.Empty;
			minute = endTime / 60 % 60;
			hour = endTime / 3600;
			if (minute < 10)
			{
				sHours = ":0";
			}
			else
			{
				sHours = ":";
			}
			stringEndTime = "剩余时间" + hour + sHours + minute;
			Debug.Log(stringEndTime);
		}
	}

	/// <summary>
	/// Checks run in order: package state, remaining attempts, item count, strength. After they
	/// pass, the pre-fight stats are recorded and the box is hidden.
	/// </summary>
	private void SetJoinFightClick()
	{
		LocatValue.instance.isShaDang = false;
		if (GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage())
		{
			return;
		}
		if (Application.loadedLevelName.Equals("huodong") || Application.loadedLevelName.Equals("huodong3"))
		{
			nGkID = CData.GetCurGKID();
		}
		else
		{
			nGkID = CData.GetCurGKID();
		}
		if (GetLeftTims(nGkID) < 1)
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有剩余挑战次数");
			return;
		}
		GuanKa temp = new GuanKa();
		MyData.GetGuanKa(CurID, CommonData.mIns.GetCurGKID(), out temp);
		needNumber = temp.nNeedNum;
		if (NumList < temp.nNeedNum)
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "道具不足");
			return;
		}
		if (!IsEnoughStrength(nGkID))
		{
			GameMain.GetComponent<CheckPackage>().ShowJingqiErrMessageBox();
			return;
		}
		NotesInfo();
		CData.msgBoxCtr.SetMessageBoxActive(false);
		// On a first visit to a chapter of types 1 to 6 with a dialogue stage, only the dialogue
		// starts; IsEndTalk calls ReadyToFight when it ends, because bFight is true.
		if (IsWZFb(CurID) && IsFirstEnter(nGkID))
		{
			if (TalkBox != null)
			{
				if (gkData.nType > 0)
				{
					TalkBox.SetActive(true);
					SetSpeakShow();
				}
				else
				{
					CData.SetActFBGkId(CurID, nGkID);
					ReadyToFight();
					CData.SetActFBGkId(CurID, nGkID);
				}
				return;
			}
		}
		else
		{
			CData.SetActFBGkId(CurID, nGkID);
			ReadyToFight();
			CData.SetIsHuodongBack(false);
		}
		ManagerController.my.isshowzdbuton = true;
		if (!CheckPackage.mIns.CheckedPackage())
		{
			ManagerController.my.Go(scentype.battlebefore);
		}
	}

	/// <summary>
	/// Sweeping is refused for stages never cleared. The result handler is subscribed before
	/// Battle_ShaoDang is sent with the chapter and stage ids.
	/// </summary>
	private void SetShaoDangClick()
	{
		if (!GameObject.Find("DontDestory").GetComponent<CheckPackage>().CheckedPackage())
		{
			NotesInfo();
			if (IsFirstEnter(nGkID))
			{
				CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoFinishLevel].Content);
			}
			else
			{
				SendMsg.SetLoadFBID(CurID);
				if ((bool)MainMsgRecive)
				{
					MainMsgRecive.ReciveFightMsg += QuickFightMsg;
				}
				SendMsg.SetGkID(nGkID);
				SendMsg.SendMsg(MessageAll.Battle_ShaoDang);
			}
		}
	}

	/// <summary>
	/// Expects "Drop" to hold dictionaries with numeric "Type" and "Value1"; int.Parse throws on
	/// anything else. A non-empty drop list sets IsShaodao and is handed to CData.
	/// </summary>
	private void GetDrop(Dictionary<string, object> msg)
	{
		if (msg == null)
		{
			return;
		}
		Dictionary<string, object>[] array = msg["Drop"] as Dictionary<string, object>[];
		if (array != null && array.Length > 0)
		{
			List<DropData> list = new List<DropData>();
			for (int i = 0; i < array.Length; i++)
			{
				DropData temp = new DropData();
				Dictionary<string, object> msgtemp = array[i];
				temp.Type = int.Parse(msgtemp["Type"].ToString());
				temp.nID = int.Parse(msgtemp["Value1"].ToString());
				CommonData.mIns.IsShaodao = true;
				list.Add(temp);
			}
			CData.SetFightDrop(list);
		}
	}

	/// <summary>
	/// Only a Battle_Result_ShaoDang message marks a win, stores drops and sets the fight type. The
	/// scene switch itself happens in Update, which reads bQuickFight.
	/// </summary>
	private void QuickFightMsg(Dictionary<string, object> msg)
	{
		int Bgongji = 0;
		if (msg.ContainsKey("GongJi") && msg["GongJi"] != null)
		{
			Bgongji = int.Parse(msg["GongJi"].ToString());
		}
		lock (this)
		{
			if (msg == null)
			{
				return;
			}

			MessageAll messageAll = (MessageAll)(int.Parse(msg["Type"].ToString()));
			if (messageAll == MessageAll.Battle_Result_ShaoDang)
			{
				CommonData.mIns.fightdata.nWin = 1;
				GetDrop(msg);
				bQuickFight = true;
				CData.SetFightType((int)EFightType.EFIGHT_CHALLENGE);
			}
		}
	}

	/// <summary>
	/// Loads the "Gate" scene.
	/// </summary>
	private void GoToFb()
	{
		Application.LoadLevel("Gate");
	}

	/// <summary>
	/// Records gold, level, current exp and full exp into NotesPlayerInfo before a fight or sweep.
	/// </summary>
	private void NotesInfo()
	{
		GameObject dontDestroy = GameObject.Find("DontDestory");
		LocatValue locatValue = dontDestroy.GetComponent<LocatValue>();
		NotesPlayerInfo notes = dontDestroy.GetComponent<NotesPlayerInfo>();
		notes.BeforeMoney = locatValue.gold;
		notes.BeforeLevel = locatValue.level;
		notes.BeforeExp = locatValue.nowExp;
		notes.BeforeFullExp = locatValue.fullExp;
	}

	/// <summary>
	/// Sweep entry: checks sweep attempts, item count, strength and bag space, in that order. It
	/// then shows the sweeping box, whose callback sets isShaDang and calls SetShaoDangClick.
	/// </summary>
	private void HideMessage()
	{
		if (GetSDLeftTims(nGkID) < 1)
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有剩余扫荡次数");
			return;
		}
		GuanKa temp = new GuanKa();
		MyData.GetGuanKa(CurID, CommonData.mIns.GetCurGKID(), out temp);
		needNumber = temp.nNeedNum;
		if (NumList < temp.nNeedNum)
		{
			CData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "道具不足");
		}
		else if (!IsEnoughStrength(nGkID))
		{
			GameMain.GetComponent<CheckPackage>().ShowJingqiErrMessageBox();
		}
		else
		{
			CData.msgBoxCtr.ExitClick();
			if (playerValue.cardBagMax > playerValue.myCards.Count)
			{
				CData.msgBoxCtr.ShowShaoDangZhong(delegate
				{
					LocatValue.instance.isShaDang = true;
					SetShaoDangClick();
				});
			}
			else
			{
				CheckPackage.mIns.CheckedPackage("hero");
			}
		}
	}

	/// <summary>
	/// m_liID and m_liTSLeftTimes are parallel lists; the first matching stage id gives the sweep
	/// count, and stages not listed fall back to the static stage data.
	/// </summary>
	private int GetSDLeftTims(int GKId)
	{
		for (int i = 0; i < playerValue.m_liID.Count; i++)
		{
			if (GKId == playerValue.m_liID[i])
			{
				return playerValue.m_liTSLeftTimes[i];
			}
		}
		GuanKa temp = new GuanKa();
		MyData.GetGuanKa(CurID, GKId, out temp);
		return temp.m_nSDLeftTimes;
	}

	/// <summary>
	/// Updates every matching entry, then assigns the value to the GuanKa that MyData returns for
	/// this stage.
	/// </summary>
	public void SetSaodangLeftTime(int GKId, int val)
	{
		for (int i = 0; i < playerValue.m_liID.Count; i++)
		{
			if (GKId == playerValue.m_liID[i])
			{
				playerValue.m_liTSLeftTimes[i] = val;
			}
		}
		GuanKa temp = new GuanKa();
		MyData.GetGuanKa(CurID, GKId, out temp);
		temp.m_nSDLeftTimes = val;
	}

	/// <summary>
	/// Same lookup as GetSDLeftTims, but reads challenge counts from m_liTHLeftTimes.
	/// </summary>
	private int GetLeftTims(int GKId)
	{
		for (int i = 0; i < playerValue.m_liID.Count; i++)
		{
			if (GKId == playerValue.m_liID[i])
			{
				return playerValue.m_liTHLeftTimes[i];
			}
		}
		GuanKa temp = new GuanKa();
		MyData.GetGuanKa(CurID, GKId, out temp);
		return temp.m_nLeftTimes;
	}

	public void SetLeftTims(int GKId, int val)
	{
		for (int i = 0; i < playerValue.m_liID.Count; i++)
		{
			if (GKId == playerValue.m_liID[i])
			{
				playerValue.m_liTHLeftTimes[i] = val;
			}
		}
		GuanKa temp = new GuanKa();
		MyData.GetGuanKa(CurID, GKId, out temp);
		temp.m_nLeftTimes = val;
	}

	/// <summary>
	/// Returns the text before the first '_', so "abc_1" gives "abc"; an empty name gives null. A
	/// name without '_' makes IndexOf return -1, and Substring then throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	private string GetFBNameStr(ref FBData data)
	{
		if (data.strIcon1Name.Length == 0)
		{
			return null;
		}
		return data.strIcon1Name.Substring(0, data.strIcon1Name.IndexOf('_'));
	}
}
