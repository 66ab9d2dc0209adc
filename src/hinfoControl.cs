/*
 * Drives the hero-list screen, which shows the player's cards in one of two panels. The main panel
 * picks a card, either to lead the formation or to pass it to the upgrade, bag or 融练 scenes. The
 * member panel uses checkboxes to fill up to five team slots. Awake pulls shared components from
 * the persistent "DontDestory" object and copies the saved formation into a working array. It then
 * picks a panel from flags on ComDate and builds that panel's card list. Each rebuild destroys the
 * old card objects, creates one per card that passes the star, page and icon filters with current
 * team members first, pads the list to four entries and updates the counters. Changes are
 * committed only after the summed leadership of the working formation is checked against the
 * player's limit: a change request is sent, then one message per slot that differs, and the main
 * scene is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class hinfoControl : MonoBehaviour
{

	//吕布 公式 : 生命 * 0.18 + 物理攻击力 * 1.05 + ( 物理防御力 + 魔法防御力 ) * 1.2
	public const double LiftXishu = 0.18;//生命
	public const double ArrXishu = 1.05;//攻击
	public const double DefXishu = 1.2;//物理防御和魔法攻击
	/// <summary>
	/// SkillXishu scales the summed levels of active skills, HitXishu weights the hit and dodge
	/// term, SpeetXishu weights speed and BiliXishu halves the combined score, all inside
	/// AllBattleJisuan.
	/// </summary>
	public const double SkillXishu = 0.05;//技能系数
	public const double HitXishu = 0.25;
	public const double SpeetXishu = 0.1;
	public const double BiliXishu = 0.5;
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened screen.
	/// </summary>
	public static hinfoControl Instance = null;
	private ComChainingDate ComDate = null;
	private HinfoMsgCtoS HinfoMsg;
	public GameObject hinfoZhuJiangparent = null;
	public GameObject HinfoZhuJiangPrefab = null;
	public Transform HinfoZhuJiangPrefabFather = null;
    UIGrid HinfoZhuJiangGrid = null;
	public SpringPanel ZhuJiangPanel = null;
	public SpringPanel DuiYuanPanel = null;
	public GameObject hinfoDuiYuanparent = null;
	public GameObject HinfoDuiYuanPrefab = null;
	public Transform HinfoDuiYuanPrefabFather = null;
    UIGrid HinfoDuiYuanGrid = null;
	/// <summary>
	/// Every card object built for the current page, blank padding cards included; each rebuild
	/// destroys and clears it before refilling.
	/// </summary>
	private List<GameObject> allHinfoCards = new List<GameObject>();
	private CommonData comDateBox = null;
	//数据交互
	private LocatValue playerValue;
	private LoadData MyData;
	public GameObject messagemain;
	private MsgReceipt myReceipt = null;
	public UICheckbox[] m_ucSelectCard;
	public GameObject m_goArr_Left;
	public GameObject m_goArr_Right;
	public GameObject m_HinfoXiaobiaoqian;
	private Transform ItemSum = null;
	//本页选择了几个卡
	public int ISelect;
	//是否是添加到上阵队列
	private bool IsAdd = false;
	/// <summary>
	/// Working copy of the five formation slots, holding card server ids with -1 for an empty slot.
	/// Slot 0 is the leader, which OnActivate will not remove. Edits stay here until
	/// OnSureButtenClick sends them.
	/// </summary>
	private int[] CurrentFormation = new int[5];
	/// <summary>
	/// Rebuilt by ReFreshDuiYuanChengYuan with keys 1..n and each occupied slot's server id as the
	/// value; a count of 5 means the team is full.
	/// </summary>
	public Dictionary<int, int> DMySelectHinfo = new Dictionary<int, int>();
	public int SelectHinfo;//选中的伙伴数量;
	public int IHinfoIndex;//卡片下标
	/// <summary>
	/// Gate for ReFreshDuiYuanCardHinfo: callers set it before a rebuild, and the rebuild clears it
	/// once it has run.
	/// </summary>
	public bool bIsReflash = false;
	public  UIScrollBar ScorllBar = null;
	public void Awake()
	{
		for (int i = 0; i < allHinfoCards.Count; i++)
		{
			DestroyImmediate(this.allHinfoCards[i].gameObject);
		}
		allHinfoCards.Clear();
		bIsReflash = true;
		Instance = this;
		if (HinfoZhuJiangPrefabFather != null)
		{
			HinfoZhuJiangGrid = HinfoZhuJiangPrefabFather.GetComponent<UIGrid>();
		}
		if (HinfoDuiYuanPrefabFather != null)
		{
			HinfoDuiYuanGrid = HinfoDuiYuanPrefabFather.GetComponent<UIGrid>();
		}
		// Persistent scene object that carries the player data, config tables, shared page state
		// and message box used throughout this screen.
		GameObject goHinfo = GameObject.Find("DontDestory");
       
		playerValue = goHinfo.GetComponent<LocatValue>();
		MyData = goHinfo.GetComponent<LoadData>();
		ComDate = goHinfo.GetComponent<ComChainingDate>();
		// Starts on page 1. The page count is zeroed here and again before every rebuild, and
		// RefreshItemCount reads it afterwards to compute the page total.
		ComDate.m_nCurPage = 1;
		ComDate.m_nCurPageCount = 0;
		comDateBox = goHinfo.GetComponent<CommonData>();
		if (goHinfo != null)
		{
			myReceipt = goHinfo.GetComponent<MsgReceipt>();
		}
		if (messagemain != null)
		{
			HinfoMsg = messagemain.GetComponent<HinfoMsgCtoS>();
		}
		// Copies the saved formation values, so toggling cards changes only the working array
		// until it is committed.
		playerValue.zxValue.nCard.CopyTo(this.CurrentFormation, 0);
		this.allHinfoCards.Clear();

		// The main panel is used when arriving from a main-page slot click, from a level-up pick,
		// or from the 融练 screen (index 6); every other entry shows the member panel.
		if (ComDate.ZhuYeMianHinfoClick[0] || ComDate.IsClickHinfoLvUp || ComDate.RonglianUIClickIndex == 6)
		{
			hinfoZhuJiangparent.SetActive(true);
			hinfoDuiYuanparent.SetActive(false);
		}
		else
		{
			hinfoZhuJiangparent.SetActive(false);
			hinfoDuiYuanparent.SetActive(true);
		}
		if (hinfoZhuJiangparent.activeSelf)
		{
			ReFreshZhuJiangCardHinfo();
			ReFreshZhuJiangTongShuaiLi();
		}
		else if (hinfoDuiYuanparent.activeSelf)
		{
			ReFreshDuiYuanCardHinfo();
			ReFreshDuiYuanTongShuaiLi();
			ReFreshDuiYuanChengYuan();
		}
		if (PlayerPrefs.GetString("XinShouYinDao") == "true")
		{
			SelectType.GetInstance().ResetSelectCard(m_ucSelectCard);
		}
		else
		{
			SelectType.GetInstance().InitSelectCard(m_ucSelectCard);
		}
		// Sets the list scroll bar to a value of 1 after the list is built.
		ScorllBar.scrollValue = 1;
	}
	//筛选英雄列表
	private void OnClickSelectCard(bool isCheck)
	{
		// The checkbox's parent is named with a 1-based filter number, so a parent named "3"
		// updates entry 2 of m_arrCardSelect.
		Transform trans = UICheckbox.current.transform.parent;
		bIsReflash = true;
		for (int nIndex = 0; nIndex < m_ucSelectCard.Length; nIndex++)
		{
			if (int.Parse(trans.name) - 1 == nIndex)
			{
				// Stores 0 for checked and 1 for unchecked; the card builders skip any card whose
				// star entry (index 5 - nStar) is 1.
				SelectType.GetInstance().m_arrCardSelect[nIndex] = isCheck ? 0 : 1;
				// Persists the choice under that entry's PlayerPrefs key, then rebuilds whichever
				// panel is active.
				PlayerPrefs.SetInt(SelectType.PR_CARDSELECT[nIndex], SelectType.GetInstance().m_arrCardSelect[nIndex]);
				if (hinfoZhuJiangparent.activeSelf)
				{
					ReFreshZhuJiangCardHinfo();
					ReFreshZhuJiangTongShuaiLi();
				}
				else if (hinfoDuiYuanparent.activeSelf)
				{
					ReFreshDuiYuanCardHinfo();
					ReFreshDuiYuanTongShuaiLi();
					ReFreshDuiYuanChengYuan();
				}
				break;
			}
		}
	}

	public void SelectOneHinfo(GameObject Obj)
	{
        // Card objects are named with the card's server id when built, so the clicked object's
        // name identifies the card.
        int nId = int.Parse(Obj.name);
		// The flags are tested in order and only the first one that is set acts; that branch
		// clears its own flag after starting the scene change.
		if (ComDate.IsClickHinfoLvUp == true)//如果是伙伴列表升级，选中某一个伙伴就转到升级界面
		{
			ComDate.SetSelectHinfoServerID(nId);
			ComDate.m_nArrSelectEatCardUID.Clear();
			ManagerController.my.Go(scentype.Hupgrade2, "Hupgrade2", 0);
			ComDate.IsClickHinfoLvUp = false;
		}
		else if (ComDate.IsClickHinfoLvUpItem1 == true)//选择道具1的列表里一个伙伴以后跳转到背包
		{
			ComDate.LvUpHinfoItem1ServerID = nId;
			ManagerController.my.Go(scentype.beibao, "beibao", 0);
			ComDate.IsClickHinfoLvUpItem1 = false;
		}
		else if (ComDate.IsClickHinfoLvUpItem2 == true)
		{
			ComDate.LvUpHinfoItem2ServerID = nId;
			ManagerController.my.Go(scentype.beibao, "beibao", 0);
			ComDate.IsClickHinfoLvUpItem2 = false;
		}
		else if (ComDate.IsClickHinfoLvUpItem3 == true)
		{
			ComDate.LvUpHinfoItem2ServerID = nId;
			ManagerController.my.Go(scentype.beibao, "beibao", 0);
			ComDate.IsClickHinfoLvUpItem3 = false;
		}
		else if (ComDate.RonglianUIClickIndex == 6)//如果是从融练界面点过来的
		{
			ComDate.ShengXingCardServerID = nId;
			ComDate.WhereToShengXing = 7;//从融练界面点击过来
			ManagerController.my.Go(scentype.Ronglian, "Ronglian", 0);
			ComDate.RonglianUIClickIndex = -1;
		}
		else
		{
			// Only a pick that started from the main-page leader slot changes the formation; with
			// no flag set the click does nothing.
			if (ComDate.ZhuYeMianHinfoClick[0])
			{//如果是主阵队列
				ComDate.ZhuYeMianHinfoClick[0] = false;
				// Builds the proposed formation: the picked card is removed from any slot it holds
				// and then written into slot 0, replacing the old leader. With {10,11,12,-1,-1}
				// and a pick of 12 this gives {12,11,-1,-1,-1}, so 10 leaves the team.
				int[] arrSelectZhu = new int[5];
				playerValue.zxValue.nCard.CopyTo(arrSelectZhu, 0);
				for (int i = 0; i < arrSelectZhu.Length; i++)
				{
					if (arrSelectZhu[i] == nId)
					{
						arrSelectZhu[i] = -1;
					} 
				}
				arrSelectZhu[0] = nId;
				// Sums the leadership cost of each proposed slot; ids with no matching card, such
				// as -1, add nothing.
				int TempLeader = 0;
				for(int i=0;i<5;i++)
				{
					int InFormationID = arrSelectZhu[i];
					for(int j=0;j<playerValue.myCards.Count;j++)
					{
						int Index = playerValue.myCards[j].index;
						if(Index == InFormationID)
						{
							float TempValue = playerValue.GetCardLeaderBySeverID(Index, playerValue.myCards[j].level);
							TempLeader += (int)TempValue;
							break;
						}
					}
				}
				// If the total is over the player's lead, an error box is shown and the entry flag
				// is restored, so the player can pick again on this screen.
				if(TempLeader > playerValue.lead)//统帅不够
				{
					comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoLeader].Content, null, null);
					ComDate.ZhuYeMianHinfoClick[0] = true;
					return;
				}
				if (!CheckFirstSectect(CurrentFormation))//如果伙伴为空 给第一个上主阵队列位置附值
				{
					this.CurrentFormation[0] = nId;
				}
				// The change request goes first, then one change message per slot whose id differs
				// from the saved formation, from slot 4 down to slot 0.
				HinfoMsg.SendMsg(MessageAll.ZhenXing_ChangeReq_C2S);
				for (int i = 4; i >= 0; i--)
				{
					int NewIndex = arrSelectZhu[i];
					int OldIndex = playerValue.zxValue.nCard[i];
					if (NewIndex != OldIndex)
					{
						HinfoMsg.SetHinfoChangeIndex(i);
						HinfoMsg.SetHinfoServerId(NewIndex);
						HinfoMsg.SendMsg(MessageAll.Team_Hinfo_Change_C2S);
					}
				}
				ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
			}
		}
	}
	//<summary>
	//显示卡数量
	//</summary>
	private void RefreshItemCount(int nCount, int nMax)
	{
		// Writes "count/max  页: page/pages", where count includes blank padding cards and max is
		// raised to count if it is smaller.
		ItemSum = m_HinfoXiaobiaoqian.transform.FindChild("Sum");
		nMax = (nCount > nMax) ? nCount : nMax;
		int Maxpage;
		// The page total is m_nCurPageCount divided by MN_PAGECOUNT, rounded up. With a page size
		// of 10, a count of 23 gives 3, 20 gives 2 and 0 gives 0.
		if (ComDate.m_nCurPageCount % ComChainingDate.MN_PAGECOUNT == 0)
		{
			Maxpage = ComDate.m_nCurPageCount / ComChainingDate.MN_PAGECOUNT;
		}
		else
		{
			Maxpage = ComDate.m_nCurPageCount / ComChainingDate.MN_PAGECOUNT + 1;
		}
		string sCount = string.Empty + nCount.ToString() + "/" + nMax.ToString() + "  页: " + ComDate.m_nCurPage + "/" + Maxpage;
		ItemSum.GetComponent<UILabel>().text = sCount;
		ItemSum.gameObject.SetActive(true);
	}

	// <summary>
	// 检查主阵队列第一个是否为空
	// </summary>
	private bool CheckFirstSectect(int[] arr)
	{
		// Only values above 0 count as filled, so both -1 and 0 read as empty; the array needs at
		// least five entries.
		for (int i = 0; i < 5; i++)
		{
			if (arr[i] > 0)
			{
				return true;
			}
		}
		return false;
	}
	//给主阵插队列排序
	private void SortInZhuJiang()
	{
		List<CardValue> ListSortCard = new List<CardValue>();
		int vIndex = 0;
		for (int i = 0; i < LocatValue.instance.myCards.Count; i++)
		{
			CardValue InMyCard = LocatValue.instance.myCards.Find(delegate(CardValue m) { return m.index == LocatValue.instance.zxValue.nCard[vIndex]; });
			if (InMyCard != null)
			{
				ListSortCard.Add(InMyCard); 
				vIndex++;
			}
			ListSortCard.Add(LocatValue.instance.myCards[i]);
		}
		foreach (CardValue card in ListSortCard)
		{
			print(card.index + "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		}
		foreach (CardValue card in LocatValue.instance.myCards)
		{
			print(card.index + "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		}
	}
	/// <summary>
	/// 重新加载主阵伙伴列表
	/// </summary>
	public void ReFreshZhuJiangCardHinfo()
	{
        // Clears the page count and destroys the previous page's objects before rebuilding the
        // main panel.
        ComDate.m_nCurPageCount = 0;
        for (int i = 0; i < this.allHinfoCards.Count; i++)
        {
            DestroyImmediate(this.allHinfoCards[i].gameObject);
        }
        allHinfoCards.Clear();
		
		// When picking a card for 融练 or for level-up, the panel title reads "选择英雄" instead of its
		// default.
		if (ComDate.RonglianUIClickIndex == 6 || ComDate.IsClickHinfoLvUp)//如果是从融练界面过来
		{
			Transform title = hinfoZhuJiangparent.transform.FindChild("TopPanel/Sprite (yingxiong2)");
			if (title != null)
			{
				title.GetComponent<UILabel>().text = "选择英雄";
			}

		}
		
		// Two passes over myCards put formation members first, keeping myCards order within each
		// group.
		for (int i = 0; i < playerValue.myCards.Count; i++)
		{
			bool bLock = IsBattleHinfo(i);
			if (bLock == true)
			{
				RefreshZhujianHinfoShow(i);
			}
		}
		for (int i = 0; i < playerValue.myCards.Count; i++)
		{
			bool bLock = IsBattleHinfo(i);
			if (bLock == false)
			{
				RefreshZhujianHinfoShow(i);
			}
		}

		// Pads with blank prefab copies, every child hidden, until four entries exist.
		if (allHinfoCards.Count < 4)
		{
			int nMax = 4 - allHinfoCards.Count;
			for (int i = 0; i < nMax; i++)
			{
				GameObject g = Instantiate(HinfoZhuJiangPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				for (int j = 0; j < g.transform.childCount; j++)
				{
					g.transform.GetChild(j).gameObject.SetActive(false);
				}
				g.transform.FindChild("Label_lv").gameObject.SetActive(false);
				g.transform.parent = HinfoZhuJiangPrefabFather;
				g.transform.localScale = new Vector3(1f, 1f, 1f);
				allHinfoCards.Add(g);
			}
		}
		ComDate.CheckPage(m_goArr_Left, m_goArr_Right);

		// Resets the spring panel target to y = 0 so the list springs back to the top.
		ZhuJiangPanel.target.y = 0f;
		for (int i = 0; i < this.allHinfoCards.Count; i++)
		{
			// Stacks entries downward 221 units apart; entry 2 sits at y = -442.
			this.allHinfoCards[i].transform.localPosition = new Vector3(0f, (float)(0 - 221 * i), 0f);
		}
		RefreshItemCount(allHinfoCards.Count, playerValue.cardBagMax);
	}
	//显示主阵伙伴卡片信息
	private void RefreshZhujianHinfoShow(int MyIndex)
	{
		// Takes a position in myCards, not a server id; the card is skipped on an unknown config
		// id, a hidden star filter, a failed CheckRange or the icon filter.
		int nID = playerValue.myCards[MyIndex].id;
		int nIndex = playerValue.myCards[MyIndex].index;
		CardData cardData = new CardData();
		if (!MyData.GetCard(nID, out cardData))
		{
			return ;
		}
		// Maps star count to filter entry as 5 - nStar, so 5 stars reads entry 0 and 1 star reads
		// entry 4; nStar must be between 1 and 5.
		if (SelectType.GetInstance().m_arrCardSelect[5 - cardData.nStar] == 1)
		{
			return ;
		}
		// Runs after the star check, so cards dropped by the star filter never reach CheckRange.
		if (!ComDate.CheckRange())
		{
			return;
		}
		// With an empty hinfoFilter every card passes. Otherwise only cards whose icon matches the
		// filter pass, and even those are dropped when they have exactly 3 stars.
		if (!string.IsNullOrEmpty(LocatValue.instance.hinfoFilter) &&
			LocatValue.instance.hinfoFilter != cardData.strIcon
			||
			!string.IsNullOrEmpty(LocatValue.instance.hinfoFilter) &&
			LocatValue.instance.hinfoFilter == cardData.strIcon &&
			cardData.nStar == 3
			)
		{
			return;
		}
		int nTeamDecrease = playerValue.GetCardLeaderBySeverID(nIndex, playerValue.myCards[MyIndex].level);
		int nStar = cardData.nStar;
		GameObject g = Instantiate(HinfoZhuJiangPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// The server id as the object name is what the click handlers parse back.
		g.name = nIndex.ToString();
		//加载Icon
		g.transform.FindChild("Sprite_touxiang").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + cardData.strIcon) as Texture2D;
		g.transform.FindChild("Label_name").GetComponent<UILabel>().text = cardData.strName;
		//设置名字
		g.transform.FindChild("Label_lv").GetComponent<UILabel>().text = playerValue.myCards[MyIndex].level.ToString();
		//设置等级
		g.transform.FindChild("Label_xueliang").GetComponent<UILabel>().text = playerValue.myCards[MyIndex].life.ToString();
		//设置血量
		g.transform.FindChild("Label_lingdaoli").GetComponent<UILabel>().text = nTeamDecrease.ToString();
		//设置领导力
		g.transform.FindChild("Label_zhanli").GetComponent<UILabel>().text = playerValue.myCards[MyIndex].battleValue.ToString();
		//设置战力

		int Level = MyData.CardList[nID].nStar;
		// The frame texture is picked by the card's star count appended to the frame name prefix.
		g.transform.FindChild("Sprite (biankuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + Level) as Texture2D;//显示背景
		// Press events on the frame and on the card root are routed to messagemain.
		g.transform.FindChild("Sprite (biankuang)").GetComponent<Press>().target = messagemain;
		g.transform.GetComponent<Press>().target = messagemain;
		//显示是否上锁

		Transform unlockObj = g.transform.FindChild("Sprite (suotou)");
		if (playerValue.myCards[MyIndex].locket == 1)//表示为锁定
		{
			unlockObj.gameObject.SetActive(false);
		}
		else
		{
			unlockObj.gameObject.SetActive(false);
		}
		//show出战或者灰太狼
		if (IsInTeam(nIndex))
		{
			g.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().spriteName = "chuzhanzhong";
			g.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().gameObject.SetActive(true);

		}
		else
		{
			g.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().gameObject.SetActive(false);

		}
		// The in-battle marker is hidden when the list is used only to pick a card for 融练 or
		// level-up.
		if (ComDate.RonglianUIClickIndex == 6 || ComDate.IsClickHinfoLvUp)//如果是从融练界面过来的  或者是请选择英雄
		{
			g.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").gameObject.SetActive(false);
		}
		//显示星星
		string star = string.Empty;
		// Turns on star sprites 1..nStar and hides the rest; a 3-star card shows Sprite_1 to
		// Sprite_3.
		for (int i = 1; i < 6; i++)
		{
			star = "xingxing/Sprite_" + i.ToString();
			if (i < nStar + 1)
			{
				g.transform.FindChild(star).gameObject.SetActive(true);
			}
			else
			{
				g.transform.FindChild(star).gameObject.SetActive(false);
			}
		}
		g.transform.parent = HinfoZhuJiangPrefabFather;
		g.transform.localScale = new Vector3(1f, 1f, 1f);
		g.gameObject.SetActive(true);
		allHinfoCards.Add(g);
	}
	/// <summary>
	/// 重新加载上阵伙伴列表
	/// </summary>
	public void ReFreshDuiYuanCardHinfo()
	{
		// Returns without doing anything unless bIsReflash was set, so repeat calls without a
		// trigger keep the current objects.
		if (bIsReflash)
		{
            ComDate.m_nCurPageCount = 0;
            for (int i = 0; i < this.allHinfoCards.Count; i++)
            {
                DestroyImmediate(this.allHinfoCards[i].gameObject);
            }
            allHinfoCards.Clear();
		}
		else
		{
			return;
		}
        ComDate.m_nCurPageCount = 0;
        for (int i = 0; i < this.allHinfoCards.Count; i++)
        {
            DestroyImmediate(this.allHinfoCards[i].gameObject);
        }
        allHinfoCards.Clear();
		// Same members-first ordering as the main panel; RefreshHinfoShow also leaves out the
		// saved leader.
		for (int i = 0; i < playerValue.myCards.Count; i++)
		{
			bool bLock = IsBattleHinfo(i);
			if (bLock == true)
			{
				RefreshHinfoShow(i);
			}
		}
		for (int i = 0; i < playerValue.myCards.Count; i++)
		{
			bool bLock = IsBattleHinfo(i);
			if (bLock == false)
			{
				RefreshHinfoShow(i);
			}
		}
		bIsReflash = false;
		//补足伙伴列表空格
		if (allHinfoCards.Count < 4)
		{
			int nMax = 4 - allHinfoCards.Count;
			for (int i = 0; i < nMax; i++)
			{
				GameObject g = Instantiate(HinfoDuiYuanPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				for (int j = 0; j < g.transform.childCount; j++)
				{
					g.transform.GetChild(j).gameObject.SetActive(false);
				}
				g.transform.FindChild("Label_lv").gameObject.SetActive(false);
				g.transform.parent = HinfoDuiYuanPrefabFather;
				g.transform.localScale = new Vector3(1f, 1f, 1f);
				allHinfoCards.Add(g);
			}
		}
        ComDate.CheckPage(m_goArr_Left, m_goArr_Right);
		// Resets the scroll target only; entry positions are set by ReFreshDuiYuanChengYuan, so
		// that method must run after this one.
		DuiYuanPanel.target.y = 0f;
		RefreshItemCount(allHinfoCards.Count, playerValue.cardBagMax);
	}
	/// <summary>
	/// 重新计算主阵统帅力
	/// </summary>
	public void ReFreshZhuJiangTongShuaiLi()
	{
		// Totals the leadership cost of the working formation's cards and shows it as
		// "total/lead".
		int TempLeader = 0;
        for (int i = 0; i < 5; i++)
        {
            int InFormationID = CurrentFormation[i];
            for (int j = 0; j < playerValue.myCards.Count; j++)
            {
                int Index = playerValue.myCards[j].index;
                if (Index == InFormationID)
                {
                    float TempValue = playerValue.GetCardLeaderBySeverID(Index, playerValue.myCards[j].level);
                    TempLeader += (int)TempValue;
                    break;
                }
            }
        }
		UILabel label = hinfoZhuJiangparent.transform.FindChild("TopPanel/Label_tongshuaili").GetComponent<UILabel>();
		string strTongshuaili = TempLeader.ToString() + "/" + playerValue.lead.ToString();
		label.text = strTongshuaili;
		label.gameObject.SetActive(true);
	}
	//加载当前是否是出战伙伴(判断条件是此伙伴是否在上阵位置上)
	private bool IsBattleHinfo(int IndexBattle)
	{
		// Takes a position in myCards and checks that card's server id against the saved
		// formation.
		int nIndex = playerValue.myCards[IndexBattle].index;
		if (IsInTeam(nIndex))
		{
			return true;
		}
		return false;
	}
	///非主阵伙伴列表信息显示（非战斗显示候补队列）
	private void RefreshHinfoShow(int IndexHinfo)
	{
		int nID = playerValue.myCards[IndexHinfo].id;
		int nIndex = playerValue.myCards[IndexHinfo].index;
		// The saved leader in slot 0 gets no entry, so the leader cannot be toggled from the
		// member panel.
		if(playerValue.zxValue.nCard[0] == nIndex)//主阵上第一个人
		{
			return;
		}
		CardData oneData = new CardData();
		if (!MyData.GetCard(nID, out oneData))
		{
			return ;
		}
		if (SelectType.GetInstance().m_arrCardSelect[5 - oneData.nStar] == 1)
		{
			return ;
		}
		if (!ComDate.CheckRange())
		{
			return;
		}
		if (!string.IsNullOrEmpty(LocatValue.instance.hinfoFilter) &&
		    LocatValue.instance.hinfoFilter != oneData.strIcon
		    ||
		    !string.IsNullOrEmpty(LocatValue.instance.hinfoFilter) &&
		    LocatValue.instance.hinfoFilter == oneData.strIcon &&
		    oneData.nStar == 3
		    )
		{
			return;
		}
		int nTeamDecrease = playerValue.GetCardLeaderBySeverID(nIndex, playerValue.myCards[IndexHinfo].level);
		int nStar = oneData.nStar;
		GameObject g = Instantiate(HinfoDuiYuanPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		g.name = nIndex.ToString();
		//加载Icon
		g.transform.FindChild("Sprite_touxiang").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + oneData.strIcon) as Texture2D;
		g.transform.FindChild("Label_name").GetComponent<UILabel>().text = oneData.strName;
		//设置名字
		g.transform.FindChild("Label_lv").GetComponent<UILabel>().text = playerValue.myCards[IndexHinfo].level.ToString();
		//设置等级
		g.transform.FindChild("Label_xueliang").GetComponent<UILabel>().text = playerValue.myCards[IndexHinfo].life.ToString();
		//设置血量
		g.transform.FindChild("Label_lingdaoli").GetComponent<UILabel>().text = nTeamDecrease.ToString();
		//设置领导力
		g.transform.FindChild("Label_zhanli").GetComponent<UILabel>().text = playerValue.myCards[IndexHinfo].battleValue.ToString();
		//设置战力

		int Level = MyData.CardList[nID].nStar;
		g.transform.FindChild("Sprite (biankuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + Level) as Texture2D;//显示背景
		// Frame presses and checkbox events are routed to messagemain only when it is assigned.
		if (messagemain != null)
		{
			g.transform.FindChild("Sprite (biankuang)").GetComponent<Press>().target = messagemain;
			g.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messagemain;
		}
		//显示是否上锁

		Transform unlockObj = g.transform.FindChild("Sprite (suotou)");
		if (playerValue.myCards[IndexHinfo].locket == 1)//表示为锁定
		{
			unlockObj.gameObject.SetActive(false);
		}
		else
		{
			unlockObj.gameObject.SetActive(false);
		}
		//show出战或者灰太狼
		if (IsInTeam(nIndex))
		{
			g.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().spriteName = "chuzhanzhong";
			g.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().gameObject.SetActive(true);
			// Each checkbox starts checked exactly when its card is in the saved formation.
			g.transform.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked = true;
		}
		else
		{
			g.transform.FindChild("chuzhan/Sprite (chuzhanzhong)").GetComponent<UISprite>().gameObject.SetActive(false);
			g.transform.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked = false;
		}
		//显示星星
		string star = string.Empty;
		for (int i = 1; i < 6; i++)
		{
			star = "xingxing/Sprite_" + i.ToString();
			if (i < nStar + 1)
			{
				g.transform.FindChild(star).gameObject.SetActive(true);
			}
			else
			{
				g.transform.FindChild(star).gameObject.SetActive(false);
			}
		}
		g.transform.parent = HinfoDuiYuanPrefabFather;
		g.transform.localScale = new Vector3(1f, 1f, 1f);
		g.gameObject.SetActive(true);
		allHinfoCards.Add(g);
	}
	/// <summary>
	/// Returns a combat-power score for one card, or 0 for null. The score combines the card's base
	/// stats, the value of its first three equipment types, the bonuses from a type-4 item, and a
	/// multiplier from its active skill levels.
	/// </summary>
	public int AllBattleJisuan(CardValue JisuanCardValue)
	{
		if (JisuanCardValue != null)
		{
			int ZbSkilllv = 0;//装备技能
			double Atk = 0;//物理攻击
			double Mtk = 0;//魔法攻击
			double Pdef = 0;//物理防御
			double Mdef = 0;//魔法防御
			double Hp = 0;//体力

			double TotalValue = 0;//综合战力
			double BaseValue = 0;//基础战力
			double CritValue = 0;//暴击
			double HitValue = 0;//命中闪避

			//装备属性加成
			double rPaper = 0;//物理百分比加成
			double rMaper = 0;//魔法百分比加成
			double rPdPercent = 0;//物理防御百分比加成
			double rMdpercent = 0;//魔法防御百分比加成
			double rHitpercent = 0;//命中百分比
			double rDodgepercent = 0;//闪避百分比
			int rPhyAtk = 0;//固定物理攻击
			int rMgaAtk = 0;//固定魔法攻击
			int rPhyDef = 0;//固定物理防御
			int rMagDef = 0;//固定魔法防御
			double rHp = 0;//固定生命

			int n = 0;
			int p = 0;
			int r = 0;

			//1:武器 2：饰品 3：防具

			EquipData equipData = new EquipData();
			// Types 1 to 3 each store ZDvlaue of their equipment, and a later item of the same
			// type overwrites an earlier one. Type 4 supplies percentage and flat stat bonuses.
			// Other types are ignored, as are ids GetEquip cannot resolve.
			for (int i = 0; i < JisuanCardValue.equips.Length; i++)
			{
				if (!MyData.GetEquip(JisuanCardValue.equips[i], out equipData))
					continue;
				switch (equipData.nType)
				{
				case 1:
					n = ZDvlaue(equipData);
					break;
				case 2:
					p = ZDvlaue(equipData);
					break;
				case 3:
					r = ZDvlaue(equipData);
					break;
				case 4:
					rPaper = equipData.nPapercent;
					rMaper = equipData.nMapercent;
					rPdPercent = equipData.nPdpercent;
					rMdpercent = equipData.nMdpercent;
					rHitpercent = equipData.nhitpercent;
					rDodgepercent = equipData.ndodgepercent;
					rPhyAtk = equipData.nPhyAtk;
					rMgaAtk = equipData.nMagAtk;
					rPhyDef = equipData.nPhyDef;
					rMagDef = equipData.nMagDef;
					rHp = equipData.nHP;
					break;

				}
			}
			//统计装备和智谋的加成
			SkillData skillData = new SkillData();
			// Adds up the levels of every resolvable active skill; each level raises the final
			// score by 5 percent.
			for (int i = 0; i < JisuanCardValue.ActiveSkill.Length; i++)
			{
				if (!MyData.GetSkillByID(JisuanCardValue.ActiveSkill[i], out skillData))
					continue;
				ZbSkilllv += skillData.nLV;//装备技能
			}
			CardData TempData = new CardData();
			CardAbilityData TempCardAblity = new CardAbilityData();
			CardRareCoefData tempCardRare = new CardRareCoefData();
			CardJobCoefData tempJob = new CardJobCoefData();
			MyData.GetCardAbility(JisuanCardValue.level, out TempCardAblity);//得到等级属性
			MyData.GetCard(JisuanCardValue.id, out TempData);
			MyData.GetCardJobCoef(TempData.nPro, out tempJob);//得到职业数据
			// Attack-type 1 fills Atk with physical values and type 2 fills Mtk with magic values.
			// Star and rarity are used as 1-based indices, so both must be at least 1.
			if (TempData.m_nAtkType == 1)
			{
				Atk = ((TempCardAblity.m_lStarData[TempData.nStar - 1]).m_nAtk * MyData.m_CardRareCoefData.m_fArrRareCoef[TempData.nXiYouDu-1] * playerValue.GetProfession(JisuanCardValue.level, tempJob, 4) + rPhyAtk) * (1 + rPaper);//((当前物攻 * 稀有度系数 * 职业系数) + 装备) * 百分比
			}
			else if (TempData.m_nAtkType == 2)
			{
				Mtk = ((TempCardAblity.m_lStarData[TempData.nStar - 1].m_nAtk) * MyData.m_CardRareCoefData.m_fArrRareCoef[TempData.nXiYouDu-1] * playerValue.GetProfession(JisuanCardValue.level, tempJob, 3) + rMgaAtk) * (1 + rMaper);//((当前物攻 * 稀有度系数 * 职业系数) + 装备) * 百分比
			}
			Hp = (TempCardAblity.m_lStarData[TempData.nStar - 1].m_nHp) * MyData.m_CardRareCoefData.m_fArrRareCoef[TempData.nXiYouDu-1] * playerValue.GetProfession(JisuanCardValue.level, tempJob, 0) + rHp;
			Pdef = ((TempCardAblity.m_lStarData[TempData.nStar - 1].m_nDef) * MyData.m_CardRareCoefData.m_fArrRareCoef[TempData.nXiYouDu-1] * playerValue.GetProfession(JisuanCardValue.level, tempJob, 2) + rPhyDef) * (1 + rPdPercent);//((当前防御 * 稀有度系数 * 职业系数) + 装备) * 百分比
			Mdef = ((TempCardAblity.m_lStarData[TempData.nStar - 1].m_nDef) * MyData.m_CardRareCoefData.m_fArrRareCoef[TempData.nXiYouDu-1] * playerValue.GetProfession(JisuanCardValue.level, tempJob, 1) + rMagDef) * (1 + rMdpercent);//((当前防御 * 稀有度系数 * 职业系数) + 装备) * 百分比
			// Example with Hp 1000, Atk 200, Pdef 100 and Mdef 100: 180 + 210 + 240 = 630.
			BaseValue = Hp * LiftXishu + Atk * ArrXishu + (Pdef + Mdef) * DefXishu;
			// nCrit and nCritDmg are per-mille, so 100 and 500 give a 0.1 rate and a 1.5 damage
			// factor.
			CritValue = Atk * ArrXishu * (TempData.nCrit / 1000d) * (1d + TempData.nCritDmg / 1000d);
			HitValue = Atk * ArrXishu * (TempData.fHit + TempData.nDodge) / 1000d * HitXishu;
			// Speed adds 0.1 per 500 points. Continuing the example with no crit, hit or speed,
			// the total is 630 * 0.5 = 315.
			TotalValue = (BaseValue + CritValue + HitValue) * BiliXishu * (1d + TempData.nSpeed / 500d * SpeetXishu);
			// With four skill levels and no equipment value, (1 + 0.2) * 315 truncates to 378.
			return (int)((1d + SkillXishu * ZbSkilllv) * (TotalValue + n + p + r));
		}
		else
			return 0;
	}

	/// <summary>
	/// Returns the larger argument; a tie returns the physical value.
	/// </summary>
	public int MaxPhyOrMargArr(int PhyArr, int MargArr)
	{
		if (PhyArr >= MargArr)
			return PhyArr;
		else
			return MargArr;
	}
	/// <summary>
	/// Scores one piece of equipment with the same weights as the card formula, using whichever of
	/// its physical and magic attack is larger.
	/// </summary>
	public int ZDvlaue(EquipData Data)
	{
		float MaxValue = 0;//是否是最大的攻击力
		int nMaxValue = Data.nPhyAtk > Data.nMagAtk ? Data.nPhyAtk : Data.nMagAtk;
		int Atk = 0;
		// The reference attack for the crit and hit terms is the third star entry at the
		// equipment's level; a missing level leaves it at 0, which zeroes those terms.
		if (LoadData.mIns.CardAbilityList.ContainsKey((int)Data.nequiplevel))
		{
			CardAbilityData CardAblityData = LoadData.mIns.CardAbilityList[(int)Data.nequiplevel];
			Atk = CardAblityData.m_lStarData[2].m_nAtk;
		}
		// Example with physical attack 100, magic attack 50, defences 20 + 20, no HP, crit, hit or
		// speed and no level entry: (105 + 48) * 0.5 = 76.5, returned as 76.
		MaxValue = (nMaxValue * 1.05f + (Data.nPhyDef + Data.nMagDef) * 1.2f + Data.nHP * 0.18f + Atk * 1.05f * (Data.nCritical / 1000f) * (1 + Data.nCriticalAtk) + Atk * 1.05f * (Data.fExact + Data.dodge) / 1000f * 0.25f) * 0.5f * (1 + Data.speed / 500f * 0.1f);
		return (int)MaxValue;
	}
	/// <summary>
	/// 重新计算上阵统帅力
	/// </summary>
	public void ReFreshDuiYuanTongShuaiLi()
	{
		// Same leadership sum as the main panel, but a total over the limit is wrapped in NGUI
		// colour tags so it shows in red.
		int TempLeader = 0;
		for (int i = 0; i < 5; i++)
		{
			int InFormationID = CurrentFormation[i];//上阵队列里的ID
			for (int j = 0; j < playerValue.myCards.Count; j++)
			{
				int Index = playerValue.myCards[j].index;
				if (Index == InFormationID)
				{
					float TempValue = playerValue.GetCardLeaderBySeverID(Index, playerValue.myCards[j].level);
					TempLeader += (int)TempValue;
					break;
				}
			}
		}

		UILabel label = hinfoDuiYuanparent.transform.FindChild("TopPanel/Label_tongshuaili").GetComponent<UILabel>();
		string strTongshuaili = string.Empty;
		if (TempLeader > playerValue.lead)
		{
			strTongshuaili = "[FF0000]" + TempLeader.ToString() + "[-]/" + playerValue.lead.ToString();
		}
		else
		{
			strTongshuaili = TempLeader.ToString() + "/" + playerValue.lead.ToString();
		}
		label.text = strTongshuaili;
		label.gameObject.SetActive(true);
	}
	/// <summary>
	/// 重新计算上阵成员
	/// </summary>
	public void ReFreshDuiYuanChengYuan()
	{
		// Counts slots that are not -1, shows "n/5" and numbers the members from key 1.
		int TempMember = 0;
		DMySelectHinfo.Clear();
		for (int i = 0; i < 5; i++)
		{
			int Index = CurrentFormation[i];
			if (Index != -1)
			{
				TempMember++;
				DMySelectHinfo.Add(TempMember, Index);
			}
		}
		SelectHinfo = TempMember;
		UILabel label = hinfoDuiYuanparent.transform.FindChild("TopPanel/Label_chengyuan").GetComponent<UILabel>();
		string strTongshuaili = string.Empty + TempMember.ToString() + "/5";
		label.text = strTongshuaili;
		label.gameObject.SetActive(true);
		// While fewer than five slots are filled, every real card shows its checkbox; blank
		// padding entries have names that do not parse as numbers, so they are skipped.
		if (DMySelectHinfo.Count < 5)
		{
			for (int i = 0; i < this.allHinfoCards.Count; i++)
			{
				int index;
				if (int.TryParse(this.allHinfoCards[i].gameObject.transform.name, out index))
				{
				}
				else
				{
					continue;
				}
			
				this.allHinfoCards[i].gameObject.transform.FindChild("Checkbox").gameObject.SetActive(true);
			}
		}

		// When the team is full, checkboxes are hidden on cards outside the formation, so no sixth
		// card can be checked.
		if (DMySelectHinfo.Count == 5)
		{


			for (int i = 0; i < this.allHinfoCards.Count; i++)
			{
				int index;
				if (int.TryParse(this.allHinfoCards[i].gameObject.transform.name, out index))
				{
				}
				else
				{
					continue;
				}
				if (DMySelectHinfo.ContainsValue(index))
				{
					if (allHinfoCards[i].gameObject.transform.FindChild("Checkbox").gameObject.active)
						this.allHinfoCards[i].gameObject.transform.FindChild("Checkbox").gameObject.SetActive(true);
				}
				else
				{
					this.allHinfoCards[i].gameObject.transform.FindChild("Checkbox").gameObject.SetActive(false);
				}
			}
		}
		// Positions entries 225 units apart, because ReFreshDuiYuanCardHinfo does not place them.
		for (int i = 0; i < this.allHinfoCards.Count; i++)
		{
			this.allHinfoCards[i].transform.localPosition = new Vector3(0f, (float)(0 - 225 * i), 0f);
		}
	}
	/// <summary>
	/// 是否在上阵队列中
	/// </summary>
	public bool IsInTeam(int nServerid)
	{
		// Checks the saved formation held by playerValue, not the working copy.
		for (int i = 0; i < 5; i++)
		{
			int NewIndex = playerValue.zxValue.nCard[i];
			if (NewIndex == nServerid)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Checkbox handler for the member panel; it updates CurrentFormation and then refreshes the
	/// labels and checkbox visibility.
	/// </summary>
	public void OnActivate(bool bChecked)
	{
		if (XinShouYinDao.my != null)
			print(XinShouYinDao.my.sequence + ">>>>>>>>>>>>>");
		// At these tutorial steps the toggle is always treated as a check.
		if (XinShouYinDao.my != null && XinShouYinDao.my.sequence != 0)
		{
			//新手引导主阵上阵
			if (XinShouYinDao.my.sequence == 3 || XinShouYinDao.my.sequence == 4 || XinShouYinDao.my.sequence == 5
				|| XinShouYinDao.my.sequence == 16 || XinShouYinDao.my.sequence == 17 || XinShouYinDao.my.sequence == 18)
			{
				bChecked = true;
			}
		}
		bool IsOn = bChecked;
		Debug.Log(DMySelectHinfo.Count);
		// When the team is already full, checkboxes on non-member cards are hidden before the
		// change is applied.
		if (DMySelectHinfo.Count == 5)
		{
			for (int i = 0; i < this.allHinfoCards.Count; i++)
			{
				int Num;
				if (!int.TryParse(this.allHinfoCards[i].gameObject.transform.name, out Num))
					continue;
				if (DMySelectHinfo.ContainsValue(Num))
				{
					if (allHinfoCards[i].gameObject.transform.FindChild("Checkbox").parent.active)
						this.allHinfoCards[i].gameObject.transform.FindChild("Checkbox").gameObject.SetActive(true);
				}
				else
				{
					this.allHinfoCards[i].gameObject.transform.FindChild("Checkbox").gameObject.SetActive(false);
				}
			}
		}
		Transform trans = UICheckbox.current.transform.parent;
		int nID = int.Parse(trans.name);
		// Stays -2 if the clicked id matches none of the player's cards, so it can never match a
		// slot value.
		int Index = -2;
		for (int i = 0; i < playerValue.myCards.Count; i++)
		{
			int nCardIndex = playerValue.myCards[i].index;
			if (nCardIndex == nID)
			{
				Index = playerValue.myCards[i].index;
				break;
			}
		}
		// A check adds the card to the first free (-1) slot unless it is already present; with no
		// free slot nothing changes.
		if (IsOn)
		{
			bool bHave = false;
			for (int i = 0; i < 5; i++)
			{
				int nCardIndex = CurrentFormation[i];
				if (Index == nCardIndex)
				{
					bHave = true;
					break;
				}
			}
			if (!bHave)
			{
				for (int i = 0; i < 5; i++)
				{
					int nCardIndex = CurrentFormation[i];
					if (nCardIndex == -1)
					{
						CurrentFormation[i] = Index;
						break;
					}
				}
			}
		}
		else
		{
			// An uncheck frees the card's slot, except slot 0, whose checkbox is set back to
			// checked so the leader stays.
			for (int i = 0; i < 5; i++)
			{
				int nCardIndex = CurrentFormation[i];
				if (Index == nCardIndex)
				{
					if (i == 0)
					{
						if (UICheckbox.current != null)
						UICheckbox.current.isChecked = true;
					}
					else
						CurrentFormation[i] = -1;
					break;
				}
			}
		}
		ReFreshDuiYuanTongShuaiLi();
		ReFreshDuiYuanChengYuan();
	}
	public void OnSureButtenClick()
	{
		// Commits the working formation. An over-limit total only shows the error box, leaving the
		// edits in place so the player can adjust them.
		int TempLeader = 0;
		for (int i = 0; i < 5; i++)
		{
			int InFormationID = CurrentFormation[i];
			for (int j = 0; j < playerValue.myCards.Count; j++)
			{
				int Index = playerValue.myCards[j].index;
				if (Index == InFormationID)
				{
					float TempValue = playerValue.GetCardLeaderBySeverID(Index, playerValue.myCards[j].level);
					TempLeader += (int)TempValue;
					break;
				}
			}
		}
		if (TempLeader > playerValue.lead)
		{
			comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoLeader].Content, null, null);
			return;
		}
		// Sends the change request first, then one change message for each slot that differs from
		// the saved formation, from slot 0 to slot 4, before returning to the main scene.
		HinfoMsg.SendMsg(MessageAll.ZhenXing_ChangeReq_C2S);
		for (int i = 0; i < 5; i++)
		{
			int NewIndex = CurrentFormation[i];
			int OldIndex = playerValue.zxValue.nCard[i];
			if (NewIndex != OldIndex)
			{
				HinfoMsg.SetHinfoChangeIndex(i);
				HinfoMsg.SetHinfoServerId(NewIndex);
				HinfoMsg.SendMsg(MessageAll.Team_Hinfo_Change_C2S);
			}
		}
		ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
	}
	private void ClickFaceZhuJiang(GameObject objGame)
	{
        // The face sprite's parent carries the card's server id. Both fields get that id, and the
        // Hdeploy state is set to the info view with this screen as the return target.
        ComDate.gIsLookProperty = 0;
        ComDate.gCurHdeployState = (int)HdeployStateEnum.HIfoState;
        ComDate.gHdeployReturnState = (int)HdeployReturnStateEnum.Hinfo;
        ComDate.nCrBCardSeverId = int.Parse(objGame.transform.parent.name);
        ComDate.gCurrBagClickCardSeverId = int.Parse(objGame.transform.parent.name);
        ManagerController.my.Go(scentype.Hdeploy, "Hdeploy", 0);
	}
	private void ClickFaceDuiYuan(GameObject objGame)
	{
        // Same state setup as ClickFaceZhuJiang, for faces in the member panel.
        ComDate.gIsLookProperty = 0;
        ComDate.gCurHdeployState = (int)HdeployStateEnum.HIfoState;
        ComDate.gHdeployReturnState = (int)HdeployReturnStateEnum.Hinfo;
        ComDate.nCrBCardSeverId = int.Parse(objGame.transform.parent.name);
        ComDate.gCurrBagClickCardSeverId = int.Parse(objGame.transform.parent.name);
        ManagerController.my.Go(scentype.Hdeploy, "Hdeploy", 0);
	}

	private void OnPageDown()
	{
		// Sets bIsReflash so the member panel actually rebuilds for the new page.
		bIsReflash = true;
		ComDate.m_nCurPage--;
		if (hinfoZhuJiangparent.activeSelf)
		{
			ReFreshZhuJiangCardHinfo();
			ReFreshZhuJiangTongShuaiLi();
		}
		else if (hinfoDuiYuanparent.activeSelf)
		{
			ReFreshDuiYuanCardHinfo();
			ReFreshDuiYuanTongShuaiLi();
			ReFreshDuiYuanChengYuan();
		}
	}
	private void OnPageUp()
	{
		// Sets bIsReflash so the member panel actually rebuilds for the new page.
		bIsReflash = true;
		ComDate.m_nCurPage++;
		if (hinfoZhuJiangparent.activeSelf)
		{
			ReFreshZhuJiangCardHinfo();
			ReFreshZhuJiangTongShuaiLi();
		}
		else if (hinfoDuiYuanparent.activeSelf)
		{
			ReFreshDuiYuanCardHinfo();
			ReFreshDuiYuanTongShuaiLi();
			ReFreshDuiYuanChengYuan();
		}
	}

	/// <summary>
	/// 获取阵型布局
	/// </summary>
	public int[] GetFormationPos(int nID)
	{
		ZhenXingData zhenxingData = new ZhenXingData();
		int[] arrInfo = new int[9];
		// If the layout id is unknown, the array stays all zeros and every cell becomes -1.
		if (MyData.GetZhenXing(nID, out zhenxingData))
		{
			arrInfo = (int[])zhenxingData.nPailie.Clone();
		}
		// Zero cells in the layout become -1 (unused) and non-zero cells become -2 (open).
		for (int i = 0; i < 9; i++)
		{
			if (arrInfo[i] == 0)
			{
				arrInfo[i] = -1;
			}
			else
			{
				arrInfo[i] = -2;
			}
		}

		// Each of the five slots claims the next open cell in order. The cell gets the slot index
		// if that slot holds a card and -1 if it is empty. With layout {1,0,1,0,1,0,1,0,1} and
		// formation {5,8,-1,-1,-1}, the result is {0,-1,1,-1,-1,-1,-1,-1,-1}.
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 9; j++)
			{
				if (arrInfo[j] == -2)
				{
					if (CurrentFormation[i] >= 0)
					{
						arrInfo[j] = i;
						break;
					}
					else
					{
						arrInfo[j] = -1;
						break;
					}
				}
				else
				{
					continue;
				}
			}
		}
		return arrInfo;
	}
}
