/*
 * Builds and runs a bag screen with three tabs: cards, equipment and items. Each owned entry gets
 * one row object, made from a prefab and placed under a UIGrid, and each list is padded with blank
 * rows up to four. Awake takes shared state from the persistent "DontDestory" object and a fixed
 * UI path, Start applies the saved filters and builds the lists, and Update polls the player's
 * collections and one-shot flags on ComChainingDate to rebuild them. Two shared values decide
 * every list: gCurrBagState (0 means plain browsing with selling) and gCurrBagReturnState, which
 * picks the filter for the selection lists and the scene a row click leads to. Row buttons,
 * checkboxes and message-box confirmations are routed to messageMain or to this object, and
 * confirmations are passed as method-name strings.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LoadLocalBag = BagReturnStateEnum;
/// <summary>
/// LoadLocalBag is an alias for BagReturnStateEnum, and its values are compared against both
/// comDate.gCurrBagReturnState (for example ShengHun, Ronglian, BagNone) and comDate.gCurrBagState
/// (Card, Equip, GemOnEquip). A maintainer adding a mode must check both kinds of use.
/// </summary>
public class BagControl : MonoBehaviour
{
    //卡片预制
    public GameObject CardPre;
    //道具预制
    public GameObject ItemPre;
    //装备预制
    public GameObject EquipPre;
    //卡片滚轴
    public Transform CardFather;
    //道具滚轴
    public Transform ItemFather;
    //装备滚轴
    public Transform EquipFather;

    //获取道具个数
    private Transform ItemSum = null;

    /// <summary>
    /// Each grid is fetched only when its parent Transform is assigned. The refresh methods set
    /// repositionNow on these grids after adding rows, so the grid lays the rows out again.
    /// </summary>
    private UIGrid CardGrid = null;
    private UIGrid ItemGrid = null;
    private UIGrid EquipGrid = null;

    /// <summary>
    /// The persistent scene object that Awake looks up by name. LocatValue, LoadData,
    /// ComChainingDate, CommonData, CheckPackage and ConnectServer are all read from it.
    /// </summary>
    private GameObject gameMain = null;
    private GameObject BagTopPanel = null;

    //信息提示框
    public GameObject messageMain;
    /// <summary>
    /// Root of the bag UI, found by a fixed hierarchy path. GetActiveBag and SetBagActive find the
    /// "Card", "Equipment" and "daoju" tab nodes under it.
    /// </summary>
    private GameObject Bagparent = null;

    //预先加载图集
    public UIAtlas uiAtlasPrefab;

    /// <summary>
    /// The sell button is switched on and off many times during a card rebuild; in browse state
    /// (gCurrBagState 0) the last switch per row turns it on.
    /// </summary>
    public GameObject btnSale = null;
    /// <summary>
    /// Player inventory holder. myCards, myItems and myEquips hold entries whose index is the
    /// server ID and whose id is the template ID.
    /// </summary>
    private LocatValue playerValue = null;
    /// <summary>
    /// Template data tables, looked up by template ID through GetCard, GetItem, GetEquip and the
    /// indexed lists.
    /// </summary>
    private LoadData MyData = null;
    /// <summary>
    /// Taken from messageMain in Awake, so it stays null if messageMain is unassigned. Lock, use
    /// and sell requests set their fields on it before sending.
    /// </summary>
    private MsgSendBag msgSendToServer = null;
    /// <summary>
    /// Shared bag state across scenes: the current page, the bag and return states, the selected
    /// card lists and the one-shot flags that Update polls.
    /// </summary>
    private ComChainingDate comDate = null;
    private CommonData comDateMsgBox = null;

    //信息提示框
    private GameObject MessageBox = null;
    /// <summary>
    /// Controller of the shared message box. Only UseAvoidFightCard uses it; every other path goes
    /// through comDateMsgBox.msgBoxCtr.
    /// </summary>
    private MessageBoxCtr msgCtr = null;

    /// <summary>
    /// allCards, allItems and allEquips hold every row of the browse lists, blank padding rows
    /// included, so the next rebuild can destroy them. allShowItems and allShowEquips do the same
    /// for the selection-mode lists.
    /// </summary>
    [HideInInspector]
    private List<GameObject> allItems = new List<GameObject>();
    [HideInInspector]
    private List<GameObject> allEquips = new List<GameObject>();
    [HideInInspector]
    private List<GameObject> allCards = new List<GameObject>();
    [HideInInspector]
    private List<GameObject> allShowCards = new List<GameObject>();
    [HideInInspector]
    private List<GameObject> allShowItems = new List<GameObject>();
    [HideInInspector]
    private List<GameObject> allShowEquips = new List<GameObject>();
    [HideInInspector]
    private List<int> CardIDList = new List<int>();

    //出售列表
	public List<int> sellKaPaiList = new List<int>();
    /// <summary>
    /// The sell lists hold server IDs (the entry's index), not template IDs. The checkbox handlers
    /// add to them, Update drops IDs the player no longer owns, and ChuShou checks them before
    /// asking for confirmation.
    /// </summary>
    public List<int> sellDaoJuList = new List<int>();
    public List<int> sellZhuangBeiList = new List<int>();

    /// <summary>
    /// Not read or written by any method in this class.
    /// </summary>
    private int nTotalPage = 0;

    //卡牌总个数
    private int currKaPaiCounter = 0;
    /// <summary>
    /// currDaoJuCounter, currKaPaiCounter and currZhuangBeiCounter keep the last seen size of each
    /// player collection. Update rebuilds a list only when the live count differs, so a change that
    /// keeps the count the same goes unseen.
    /// </summary>
    private int currDaoJuCounter = 0;
    private int currZhuangBeiCounter = 0;

    //卡牌显示个数
    private int showKaPaiCounter = 0;
    /// <summary>
    /// showKaPaiCounter, showDaoJuCounter and showZhuangBeiCounter hold the number of real rows,
    /// without padding, built by the last rebuild of each list. They feed the count label through
    /// SetbagNumShow.
    /// </summary>
    private int showDaoJuCounter = 0;
    private int showZhuangBeiCounter = 0;

    /// <summary>
    /// Added as a component in Awake and used only by OnSure to send the leave-protection message.
    /// </summary>
    private RobberySendMsg rob_send_msg=null;	//掠夺界面中发消息
    //卡牌按钮选择框
    public UICheckbox[] m_ucSelectCard;
    //装备按钮选择框
    public UICheckbox[] m_ucSelectEquip;
    //道具按钮选择框
    public UICheckbox[] m_ucSelectItem;

    /// <summary>
    /// Confirm button. It is shown only in the ShengHun and KaIPaiFenJie card selection modes, and
    /// OnClickQueding moves to the matching scene.
    /// </summary>
    public GameObject m_goQueding;
    //当前状态
    public GameObject m_goCardButton;
    /// <summary>
    /// The three tab buttons. Selection modes turn their colliders off so the tab can't be changed,
    /// and Update turns them back on when ManagerController.my.isreset is set.
    /// </summary>
    public GameObject m_goItemButton;
    public GameObject m_goEquipButton;

    /// <summary>
    /// Page arrows, handed to comDate.CheckPage at the end of every rebuild.
    /// </summary>
    public GameObject m_goArr_Left;
    public GameObject m_goArr_Right;

    public GameObject m_goEquiupInfo;
    public GameObject BeiBaoPanel;
    public GameObject CardPanel;
    public GameObject ItemPanel;
    public GameObject EquipPanel;
    public GameObject TopPanel;

    /// <summary>
    /// Static handle to the most recent instance; each Awake overwrites it.
    /// </summary>
    public static BagControl my;

    /// <summary>
    /// Awake must run before Start and Update, because they read every cached reference set here. A
    /// missing "DontDestory" object or a wrong bag path stops initialisation at the first lookup.
    /// </summary>
    public void Awake()
    {
        my = this;
        // CardGrid, ItemGrid and EquipGrid stay null when their parent Transform is unassigned,
        // and the refresh methods use them without a check.
        if (CardFather)
        {
            CardGrid = CardFather.GetComponent<UIGrid>();
        }
        if (ItemFather)
        {
            ItemGrid = ItemFather.GetComponent<UIGrid>();
        }
        if (EquipFather)
        {
            EquipGrid = EquipFather.GetComponent<UIGrid>();
        }

        gameMain = GameObject.Find("DontDestory");
        playerValue = gameMain.GetComponent<LocatValue>();
        MyData = gameMain.GetComponent<LoadData>();

        comDate = gameMain.GetComponent<ComChainingDate>();
		// The page resets to 1 and the page row count to 0 every time the bag component wakes, so
		// a reopened bag starts on the first page.
		comDate.m_nCurPage = 1;
		comDate.m_nCurPageCount = 0;

        comDateMsgBox = gameMain.GetComponent<CommonData>();
        MessageBox = comDateMsgBox.msgBox;
        msgCtr = MessageBox.GetComponent<MessageBoxCtr>();

        // The bag must sit at exactly this path. The "xiaobiaoqian" node holds the "Sum" count
        // label, and "TopPanel" holds the three tab buttons that SetBagActive changes.
        Bagparent = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Bag");
        Transform fatherChild = Bagparent.transform.FindChild("xiaobiaoqian");
        BagTopPanel = Bagparent.transform.FindChild("TopPanel").gameObject;

        ItemSum = fatherChild.FindChild("Sum");

        if (messageMain)
        {
            msgSendToServer = messageMain.GetComponent<MsgSendBag>();
        }
        // A new RobberySendMsg component is added on every Awake of this object.
        rob_send_msg = gameObject.AddComponent<RobberySendMsg>();

        // gCurrBagState doubles as the first tab to open: 0 or 1 opens cards, 2 equipment and 3
        // items, and a negative value leaves the tabs unchanged. The card case already builds the
        // card list here, before Start builds it again.
        SetBagActive(comDate.gCurrBagState);

        // The counters start at the live counts so that the first Update does not see a change and
        // rebuild every list at once.
        currDaoJuCounter = playerValue.myItems.Count;
        currKaPaiCounter = playerValue.myCards.Count;
        currZhuangBeiCounter = playerValue.myEquips.Count;

        showKaPaiCounter = playerValue.myCards.Count;
        showDaoJuCounter = playerValue.myItems.Count;
        showZhuangBeiCounter = playerValue.myEquips.Count;
    }
    public void Start()
    {
        // Start runs after every Awake, so the filter arrays in SelectType are set from the
        // checkboxes before ReFreshBag applies them. The handlers are added only after this first
        // build, so setting up the checkboxes here does not start extra rebuilds.
        gameMain.GetComponent<CheckPackage>().CheckedPackage("hero");
        SelectType.GetInstance().InitSelectCard(m_ucSelectCard);
        SelectType.GetInstance().InitSelectCard(m_ucSelectEquip);
        SelectType.GetInstance().InitSelectCard(m_ucSelectItem);
        ReFreshBag();

        // Only the card and equipment filter checkboxes get handlers here.
        foreach (UICheckbox uc in m_ucSelectCard)
        {
            uc.onStateChange += OnClickSelectCard;
        }
        foreach (UICheckbox uc in m_ucSelectEquip)
        {
            uc.onStateChange += OnClickSelectEquip;
        }
    }

    // Update is called once per frame
    void Update()
    {  
        // The order is a shared delete flag, then the bag-size flag, then one count check per
        // collection, then the item-unusable flag, and last the tab reset. Each flag is cleared
        // before it is acted on, so it fires once per set.
        CheckDelItem();
        OnCheckBagMaxCount();
        // When the item count changes, the item list is rebuilt first, and then every server ID in
        // sellDaoJuList that GetDaoJuBySeverID no longer finds is removed, so a sale can't name an
        // item that is gone.
        if (currDaoJuCounter != playerValue.myItems.Count)
        {
            currDaoJuCounter = playerValue.myItems.Count;
            ReFreshItemBag();
            if (sellDaoJuList.Count > 0)
            {
                item it = null;
                for (int i = 0; i < sellDaoJuList.Count; i++)
                {
                    if (!playerValue.GetDaoJuBySeverID(sellDaoJuList[i], ref it))
                    {
                        sellDaoJuList.RemoveAt(i);
                    }
                }
            }
        }
        // Same pattern for cards: the list is rebuilt with the filtered builder, and then
        // sellKaPaiList drops server IDs that GetCardBySeverID no longer resolves.
        if (currKaPaiCounter != playerValue.myCards.Count)
        {
            currKaPaiCounter = playerValue.myCards.Count;
            NewReFreshCardBag();
            if (sellKaPaiList.Count > 0)
            {
                CardValue card = null;
                for (int i = 0; i < sellKaPaiList.Count; i++)
                {
                    if (!playerValue.GetCardBySeverID(sellKaPaiList[i], ref card))
                    {
                        sellKaPaiList.RemoveAt(i);
                    }
                }
            }
        }
        // Same pattern for equipment, pruning sellZhuangBeiList against GetZhuangBeiBySeverID.
        if (currZhuangBeiCounter != playerValue.myEquips.Count)
        {
            currZhuangBeiCounter = playerValue.myEquips.Count;
            RefreshEuqipBag();
            if (sellZhuangBeiList.Count > 0)
            {
                equip eq = null;
                for (int i = 0; i < sellZhuangBeiList.Count; i++)
                {
                    if (!playerValue.GetZhuangBeiBySeverID(sellZhuangBeiList[i], ref eq))
                    {
                        sellZhuangBeiList.RemoveAt(i);
                    }
                }
            }
        }

        // A one-shot flag, set elsewhere, that shows the "item unusable" message once and is
        // cleared before the box opens.
        if (ComChainingDate.mIns.bUsable == true)
        {
            ComChainingDate.mIns.bUsable = false;
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "道具不可用", null, null);
        }

        // Restores all three tab buttons to clickable with the normal label colour after a mode
        // that locked them. For the item and equipment tabs it also shows the "Sprite (kapai)"
        // child, and for the item tab it hides "Sprite (kapai1)". The flag is then cleared.
        if (ManagerController.my.isreset)
        {
            m_goCardButton.collider.enabled = true;
            m_goCardButton.transform.FindChild("Sprite (kapai)").GetComponent<UILabel>().color = LocatValue.instance.CollorNorm;
            m_goItemButton.collider.enabled = true;
            m_goItemButton.transform.FindChild("Sprite (kapai)").gameObject.SetActive(true);
            m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
            m_goItemButton.transform.FindChild("Sprite (kapai)").GetComponent<UILabel>().color = LocatValue.instance.CollorNorm;
            m_goEquipButton.collider.enabled = true;
            m_goEquipButton.transform.FindChild("Sprite (kapai)").gameObject.SetActive(true);
            m_goEquipButton.transform.FindChild("Sprite (kapai)").GetComponent<UILabel>().color = LocatValue.instance.CollorNorm;
            ManagerController.my.isreset = false;
        }
    }
    private void CheckDelItem()
    {
        // Rebuilds the active tab once when another part of the game sets m_bDelItem, and clears
        // the flag first so that the rebuild happens once.
        if (comDate.m_bDelItem == false) return;
        comDate.m_bDelItem = false;

        ReFreshBag();
    }
    private void OnCheckBagMaxCount()
    {
        // When the bag maximums change, the count label is refreshed from the stored row counts
        // without rebuilding. Tab 1 uses the card maximum, tab 2 the equipment maximum and tab 3
        // the item maximum; -1 (no tab active) does nothing.
        if (comDate.m_bUpdatePlayerBagCount == false) return;
        comDate.m_bUpdatePlayerBagCount = false;
        int nIndexType = GetActiveBag();
        switch (nIndexType)
        {
            case 1: SetbagNumShow(showKaPaiCounter, playerValue.cardBagMax); break;
            case 2: SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax); break;
            case 3: SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax); break;
        }
    }
    /// <summary>
    /// 刷新背包信息
    /// </summary>
    public void ReFreshBag()
    {
        // Browse state (gCurrBagState 0) rebuilds the active tab and turns on its SpringPanel so
        // the list scrolls back: the card and equipment panels aim at y = 0 and the item panel at
        // y = 1. Any other state hides the sell button and calls the selection builder for the
        // active tab instead.
        if (comDate.gCurrBagState == 0)
        {
            switch(GetActiveBag())
            {
                case 1:
                    NewReFreshCardBag();
                    SpringPanel sCard = CardPanel.GetComponent<SpringPanel>();
                    sCard.enabled = true;
                    sCard.target.y = 0;
                    break;
                case 2:
                    RefreshEuqipBag();
                    SpringPanel sEquip = EquipPanel.GetComponent<SpringPanel>();
                    sEquip.enabled = true;
                    sEquip.target.y = 0;
                    break;
                case 3:
                    ReFreshItemBag();
                    SpringPanel sItem = ItemPanel.GetComponent<SpringPanel>();
                    sItem.enabled = true;
                    sItem.target.y = 1;
                    break;
            }
        }
        else
        {
            if (btnSale)
            {
                btnSale.SetActive(false);
            }
            switch(GetActiveBag())
            {
                case 1:
                    ShowSelectCard();
                    // In card selection the card tab's own collider is also turned off, so all
                    // three tabs are locked; ShowSelectCard has already locked the other two.
                    m_goCardButton.collider.enabled = false;
                    break;
                case 2:
					ShowSelectEquip();
                    break;
                case 3:
				   ShowSelectProps();
                    break;
            }
        }
    }

    /// <summary>
    /// Entry point used by Update, SetBagActive and ShowSelectCard to rebuild the card list.
    /// </summary>
    public void NewReFreshCardBag()
    {
        ReFreshCardBag(true);
    }

    /// <summary>
    /// Coroutine that builds the card list, waits one frame, then builds it again with the flag set
    /// to false.
    /// </summary>
    public IEnumerator WaitNewReFreshCardBag()
    {
        ReFreshCardBag(true);
        yield return 0;
        ReFreshCardBag(false);
    }

    //刷新卡片列表
    //true过滤 false不过滤
    public void ReFreshCardBag(bool flag)
    {
        //此时要确定 页数的问题
		comDate.m_nCurPageCount = 0;

        // m_nCurPageCount was zeroed just before; RefreshItemCount later divides it by
        // MN_PAGECOUNT to show the page total. The sell button starts visible and the confirm
        // button hidden, and the mode checks below can change both.
        btnSale.SetActive(true);

        m_goQueding.SetActive(false);

        // All old rows are destroyed at once, including padding rows, before new ones are made, so
        // allCards never holds rows from two builds.
        for (int i = 0; i < allCards.Count; i++)
        {
            DestroyImmediate(allCards[i]);
        }
        allCards.Clear();

        CardIDList.Clear();
        // Each owned card is checked against the current mode and the filters. Cards that pass get
        // a row whose name is the card's server ID, which every click handler later parses back
        // with int.Parse.
        for (int i = 0; i < playerValue.myCards.Count; ++i)
        {
             int nSeverCardId = playerValue.myCards[i].index;
            int nCardID = playerValue.myCards[i].id;
            bool bInTeam = false;
            
            // bInTeam is true when the card's server ID sits in one of the team slots in
            // zxValue.nCard. Team cards keep their row but lose the sell checkbox and are left out
            // of the ShengHun and KaIPaiFenJie selections.
            for (int j = 0; j < playerValue.zxValue.nCard.Length; j++)
            {
                if (playerValue.zxValue.nCard[j] == nSeverCardId)
                {
                    bInTeam = true;  
                    break;
                }
            }

            // JueXing mode locks all three tabs and shows only cards that are neither the clicked
            // card nor in the team, and whose template ID equals GetCanEatCardID(). If that
            // returns 0, only a card with template ID 0 would pass. These button changes sit
            // inside the loop, so they happen only when the player owns at least one card.
            if (comDate.gCurrBagReturnState == (int)LoadLocalBag.JueXing)//吃卡
            {
                btnSale.SetActive(false);
                m_goCardButton.SetActive(true);
                m_goCardButton.collider.enabled = false;
                m_goItemButton.collider.enabled = false;
                m_goEquipButton.collider.enabled = false;
                
                m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
                m_goEquipButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);

                int clickCardSeveID = comDate.gCurrBagClickCardSeverId;

                List<int> Nmlist = new List<int>();
                Nmlist.AddRange(playerValue.zxValue.nCard);
                if (clickCardSeveID == nSeverCardId || Nmlist.Contains(nSeverCardId))
                {
                    continue;
                }
                else if (playerValue.myCards[i].id != GetCanEatCardID())
                {
                    continue;
                }
            }

            // ShengHun mode locks the tabs, shows the confirm button and highlights the card tab.
            // It then leaves out locked cards, team cards and the card whose server ID
            // GetSelectHinfoServerID() returns.
            if (comDate.gCurrBagReturnState == (int)LoadLocalBag.ShengHun)//卡牌升魂
            {
                btnSale.SetActive(false);
                m_goQueding.SetActive(true);
                m_goCardButton.SetActive(true);
                m_goCardButton.collider.enabled = false;
                m_goItemButton.collider.enabled = false;
                m_goEquipButton.collider.enabled = false;

                m_goCardButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
                m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
                m_goEquipButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);

                if (playerValue.myCards[i].locket == 1 || bInTeam || nSeverCardId==comDate.GetSelectHinfoServerID())continue;

            }
            // KaIPaiFenJie mode sets up the buttons the same way and leaves out the same three
            // kinds of card: locked, in the team, or the currently selected card.
            if (comDate.gCurrBagReturnState == (int)LoadLocalBag.KaIPaiFenJie)//卡牌分解
            {
                btnSale.SetActive(false);
                m_goQueding.SetActive(true);
                m_goCardButton.SetActive(true);
                m_goCardButton.collider.enabled = false;
                m_goItemButton.collider.enabled = false;
                m_goEquipButton.collider.enabled = false;
                m_goCardButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
                m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
                m_goEquipButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);

                if (playerValue.myCards[i].locket == 1 || bInTeam || nSeverCardId == comDate.GetSelectHinfoServerID()) continue;

            }

            // The card is looked up again by server ID and then by template. A card that fails
            // either lookup gets no row and is not counted.
            CardValue xCardValue = new CardValue();
            if (playerValue.GetCardBySeverID(nSeverCardId, ref xCardValue) == false)continue;
            CardData xCardData = new CardData();
            if (!MyData.GetCard(xCardValue.id, out xCardData)) continue;
            // Star filter slots run in reverse order of stars: a 5-star card reads slot 0 and a
            // 1-star card slot 4. A slot value of 1 hides those cards; OnClickSelectCard writes 1
            // when its checkbox is unchecked.
            if (SelectType.GetInstance().m_arrCardSelect[5 - xCardData.nStar] == 1) continue;
            // comDate.CheckRange() decides per card whether it belongs on the current page; a card
            // it rejects is skipped like a filtered one.
            if (!comDate.CheckRange()) continue;
            GameObject go;
 
            //新手引导创建卡牌
            if (XinShouYinDao.my != null && XinShouYinDao.my.sequence == 46)
            {
                if (xCardData.strName == "唐僧")
                {
                    go = Instantiate(CardPre, new Vector3(0, 0, 50), Quaternion.identity) as GameObject;
                }
                else
                {
                    go = null;
                }
            }
            else
            {
                go = Instantiate(CardPre, new Vector3(0, 0, 50), Quaternion.identity) as GameObject;
            }

            if (go==null)
            {
                continue;
            }

            //卡牌服务器ID
            go.name = nSeverCardId.ToString();
            //图片
            go.transform.FindChild("Face").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + xCardData.strIcon) as Texture2D;
            //卡牌名字
            go.transform.FindChild("Label(name)").GetComponent<UILabel>().text = xCardData.strName;
            //卡牌等级
            go.transform.FindChild("Label(LV)").GetComponent<UILabel>().text = xCardValue.level.ToString();
            //价格
            go.transform.FindChild("Label(money)").GetComponent<UILabel>().text = xCardData.nPrice.ToString();
            //选择组件
            go.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messageMain;
            // The checkbox is hidden in any selection state and for team cards, and each such row
            // also hides the sell button. In browse state the next check turns the sell button
            // back on, so for a team card in state 0 the button ends up visible while the checkbox
            // stays hidden.
            if (comDate.gCurrBagState != 0 || bInTeam)
            {
                go.transform.FindChild("Checkbox").gameObject.SetActive(false);
                btnSale.SetActive(false);
            }
            if (comDate.gCurrBagState == 0)
            {
                btnSale.SetActive(true);
            }
            // ShengHun and KaIPaiFenJie need multi-select, so the checkbox comes back even though
            // the state is not browse. This is why those modes rely on the row checkboxes instead
            // of on clicks.
            if (comDate.gCurrBagReturnState == (int)LoadLocalBag.KaIPaiFenJie || comDate.gCurrBagReturnState == (int)LoadLocalBag.ShengHun)
            {
                go.transform.FindChild("Checkbox").gameObject.SetActive(true);
            }
            // Rows whose server ID is already in m_nArrSelectEatCardUID are checked again, so a
            // ShengHun selection survives a rebuild. The KaIPaiFenJie list is not used for this.
            for (int j = 0; j < comDate.m_nArrSelectEatCardUID.Count; j++)
            {
                if (nSeverCardId == comDate.m_nArrSelectEatCardUID[j])
                {
                    go.transform.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked = true;
                    break;
                }
            }
            // Coming back from the hero scene outside ShengHun, the selected hero card's checkbox
            // is shown, checked and then disabled. It stays marked and the player can't untick it.
            if (comDate.HeroCardSelected != null && comDate.gCurrBagReturnState != (int)LoadLocalBag.ShengHun && comDate.IsSelectHeroScene && nSeverCardId == comDate.HeroCardSelected.index)
            {
 
                GameObject check = null;
                check = go.transform.FindChild("Checkbox").gameObject;
                check.SetActive(true);
                UICheckbox box = check.GetComponent<UICheckbox>();
                box.isChecked = true;
                box.enabled = false;

            }

            //锁定
            if (go.transform.FindChild("Button_suo").GetComponent<Press>())
            {
                go.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
            }            
            if (playerValue.myCards[i].locket == 1)
            {
                go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "suo";
            }
            else
            {
                go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "kaisuo";
            }
            //品质
            int enjieID = MyData.CardList[nCardID].nStar;
            go.transform.FindChild("ditu").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+ ClientGlobe.RN_SKUANG + enjieID) as Texture2D;
            //组件按钮
            go.transform.GetComponent<Press>().target = messageMain;

            go.transform.GetComponent<UIButton>().tweenTarget = go.transform.FindChild("Sprite (tuodongtiao)").gameObject;

            go.transform.FindChild("ditu").GetComponent<Press>().target = messageMain;

            //星标
            SetCardStar(ref go, xCardData.nXiYouDu);

            //appear 
            go.transform.parent = CardFather;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
  
             
            go.SetActive(true);
            CardGrid.repositionNow = true;
            allCards.Add(go);
        }
        // The count is taken before padding, so the label shows real cards only. Padding brings
        // small lists up to four rows: with one card, three blank rows are added and allCards
        // holds four objects.
        showKaPaiCounter = allCards.Count;
        SetbagNumShow(showKaPaiCounter, playerValue.cardBagMax);
        if (allCards.Count < 4)
        {
            int tt = 4 - allCards.Count;
            for (int i = 0; i < tt; i++)
            {
				// A padding row is a fresh prefab with every child hidden except "Label(LV)". Its
				// name is the prefab name plus "(Clone)". CheckEatCardCount and CheckKaPai skip
				// rows named "carditem(Clone)", which matches these rows only while the card
				// prefab is named carditem.
				GameObject obj= Instantiate(CardPre, Vector3.zero,Quaternion.identity) as GameObject;     
              
                for (int j = 0; j < obj.transform.childCount;++j )
                {
                    obj.transform.GetChild(j).gameObject.SetActive( false );
                }
                obj.transform.FindChild("Label(LV)").gameObject.SetActive(true);
                obj.transform.parent = CardFather;
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                CardGrid.repositionNow = true;
                allCards.Add(obj);
            }
        }

		// Scrolls the card panel back to the top after the rebuild.
		CardFather.parent.GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
		CardFather.parent.GetComponent<SpringPanel>().enabled=true;

        //更新切换页
        comDate.CheckPage(m_goArr_Left, m_goArr_Right);


        // Padding ensures allCards has at least four entries, so index 0 exists. When no card
        // matched the tutorial name, the coroutine receives a padding row.
        if (XinShouYinDao.my != null && XinShouYinDao.my.sequence == 46)
        {
            StartCoroutine(XinShouYinDao.my.Index46(allCards[0]));
        }
    }

    /// <summary>
    /// 获取barDanId 卡牌是否能吃 Bar卡id 返回能吃的cardid
    /// </summary>
    /// <returns></returns>
    private int GetCanEatCardID()
    {
        // Returns the template ID the clicked card can absorb at its current skill level, or 0
        // when the clicked card isn't found or the level is past the end of nWakeUpIDs. skillLV
        // stays 0 when no skill is selected, so the first entry is used. Example: skill level 2
        // with three wake-up IDs returns nWakeUpIDs[2], and level 3 returns 0.
        CardValue clickCardValue = new CardValue();
        if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref clickCardValue))
        {
            SkillData xSkillOfCardData = new SkillData();
            CardData xCardData = new CardData();
            MyData.GetCard(clickCardValue.id, out xCardData);
            int skillId = comDate.gSelectedLevelUpSkillID;
            int skillLV = 0;
            if (skillId!=0)
            {
                MyData.GetSkillByID(skillId, out xSkillOfCardData);
                skillLV = xSkillOfCardData.nLV;
            }
            if (skillLV < xCardData.nWakeUpIDs.Count)
            {
                return xCardData.nWakeUpIDs[skillLV];
            }
        }
      
        return 0;
    }
    /// <summary>
    /// 卡牌信息筛选
    /// </summary>
    private void ShowSelectCard()
    {
		// Locks the item and equipment tabs, highlights the card tab and rebuilds. The
		// mode-specific filtering happens inside the card builder itself.
		m_goItemButton.collider.enabled = false;
		m_goEquipButton.collider.enabled = false;

		m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
		m_goCardButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
		m_goEquipButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);

		
		NewReFreshCardBag();


    }

    /// <summary>
    /// 卡牌按星星级数填充
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="nStar"></param>
    private void SetCardStar(ref GameObject obj, int nStar)
    {
        // Shows "Sprite1" to "SpriteN" under "Xingxing" and hides the rest up to "Sprite5". With
        // nStar 3, sprites 1–3 are shown and 4–5 hidden; with 0 or less all five are hidden. A row
        // without "Xingxing" is left unchanged.
        Transform xingxing = obj.transform.FindChild("Xingxing");
        if (xingxing)
        {
            int i = 0;
            for (; i < nStar; i++)
            {
                string spriteName = "Sprite" + (i + 1);
                xingxing.FindChild(spriteName).gameObject.SetActive(true);
            }
            for (; i < 5; i++)
            {
                string spriteName = "Sprite" + (i + 1);
                xingxing.FindChild(spriteName).gameObject.SetActive(false);
            }
        }
    }

    //刷新道具列表
    public void  ReFreshItemBag()
    {
		//此时要确定 页数的问题
		comDate.m_nCurPageCount = 0;
        // Item rows are built only in browse state. In a selection state the counter is zeroed and
        // the old rows are left for ShowSelectProps to deal with.
        if (comDate.gCurrBagState != 0)
        {
            showDaoJuCounter = 0;
            return;
        }
        for (int i = 0; i < allItems.Count; i++)
        {
            DestroyImmediate(allItems[i]);
        }
        allItems.Clear();

        // The build runs in two passes. The first pass sorts filtered items into usable and
        // not-usable groups; the second makes rows in that order. Usable items therefore always
        // come first.
        List<item> HaveUSEitem = new List<item>();
        List<item> NotUSEitem = new List<item>();
        List<item> SUMitem = new List<item>();

        for (int i = 0; i < playerValue.myItems.Count; ++i)
        {
            int nDaoJuID = playerValue.myItems[i].id;
            ItemData xItemData = new ItemData();
            if (!MyData.GetItem(nDaoJuID, out xItemData)) continue;
            // Item filter slot 0 set to 1 hides everything except types 11 and 12, and slot 1 set
            // to 1 hides types 11 and 12. With both set, no item passes.
            if (SelectType.GetInstance().m_arrItemSelect[0] == 1 && xItemData.nType != 11 && xItemData.nType != 12) continue;
            if (SelectType.GetInstance().m_arrItemSelect[1] == 1 && (xItemData.nType == 11 || xItemData.nType == 12)) continue;

            // For templates with nNum above 1, a usable item goes first. A type 11 or 12 item goes
            // first only when the owned amount reaches the exchange Quantity: with Quantity 10,
            // owning 12 puts it in the first group and owning 7 in the second. Other materials go
            // second. For nNum of 1 or less, only bUse decides.
            if (xItemData.nNum > 1)
            {
                //道具可使用
                if (xItemData.bUse)
                {
                    HaveUSEitem.Add(playerValue.myItems[i]);
                }
                //碎片
                else if (xItemData.nType == 11 || xItemData.nType == 12)
                {

                    ChuMoDuiHuanData ChumoData = new ChuMoDuiHuanData();
                    MyData.ChuMoDuiHuanList.TryGetValue(xItemData.nID, out ChumoData);
                    if (playerValue.myItems[i].num >= ChumoData.Quantity)
                    {
                        HaveUSEitem.Add(playerValue.myItems[i]);
                    }
                    else
                    {
                        NotUSEitem.Add(playerValue.myItems[i]);
                    }
                }
                //材料
                else
                {
                    NotUSEitem.Add(playerValue.myItems[i]);
                }
            }
            else
            {
                if (xItemData.bUse)
                {
                    HaveUSEitem.Add(playerValue.myItems[i]);
                }
                else
                {
                    NotUSEitem.Add(playerValue.myItems[i]);
                }
            }
        }
        // order numbers the combined list: with 2 usable and 3 other items, the usable ones get 0
        // and 1 and the rest 2, 3 and 4. The row name is set to this order, not to the server ID.
        for (int i = 0; i < HaveUSEitem.Count; i++)
        {
            HaveUSEitem[i].order = i;
            SUMitem.Add(HaveUSEitem[i]);
        }
        for (int i = 0; i < NotUSEitem.Count; i++)
        {
            NotUSEitem[i].order = (HaveUSEitem.Count + i);
            SUMitem.Add(NotUSEitem[i]);
        }

        // The filters are checked again, and comDate.CheckRange() limits the rows to the current
        // page.
        for (int i = 0; i < SUMitem.Count; ++i)
        {
            int nDaoJuID = SUMitem[i].id;
            ItemData xItemData = new ItemData();
            if (!MyData.GetItem(nDaoJuID, out xItemData)) continue;
            if (SelectType.GetInstance().m_arrItemSelect[0] == 1 && xItemData.nType != 11 && xItemData.nType != 12) continue;
            if (SelectType.GetInstance().m_arrItemSelect[1] == 1 && (xItemData.nType == 11 || xItemData.nType == 12)) continue;
            if (!comDate.CheckRange()) continue;
            GameObject go = Instantiate(ItemPre, new Vector3(0, 0, 50), Quaternion.identity) as GameObject;
            go.name = SUMitem[i].order.ToString();
            //图片
            go.transform.FindChild("Sprite_ID").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_TOOL + xItemData.strIcon) as Texture2D;
            //服务器位置ID
            go.transform.FindChild("LblIndex").GetComponent<UILabel>().text =SUMitem[i].index.ToString();
            //货物名称
            go.transform.FindChild("Label_Name").GetComponent<UILabel>().text = xItemData.strName;
            //价格
            go.transform.FindChild("Label_cost").GetComponent<UILabel>().text = xItemData.nCost.ToString();
            go.transform.FindChild("Label_Info").GetComponent<UILabel>().text = xItemData.strIntro;
            //选择组件
            go.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messageMain;
            // For templates with nNum above 1, the use button follows bUse and the count label is
            // shown. Types 11 and 12 show "*" plus the owned amount and turn on the exchange
            // button, aimed at this object, once the amount reaches the exchange Quantity. Types
            // 3, 6, 8 and 10 also show "*" plus the amount; other types keep the prefab's label
            // text. Templates with nNum of 1 or less show the use button and hide the count.
            if (xItemData.nNum > 1)
            {
                if (xItemData.bUse)
                {
                    go.transform.FindChild("Button").gameObject.SetActive(true);
                }
                else
                {
                    go.transform.FindChild("Button").gameObject.SetActive(false);
                }
                go.transform.FindChild("Count/Label_Count").gameObject.SetActive(true);
                if (xItemData.nType == 11 || xItemData.nType == 12)
                {
                    ChuMoDuiHuanData ChumoData = new ChuMoDuiHuanData();

                    MyData.ChuMoDuiHuanList.TryGetValue(xItemData.nID, out ChumoData);
                    go.transform.FindChild("Count/Label_Count").GetComponent<UILabel>().text = "*" + SUMitem[i].num.ToString();
                    if (SUMitem[i].num >= ChumoData.Quantity)
                    {
                        go.transform.FindChild("Button_duihuan").gameObject.SetActive(true);
                        go.transform.FindChild("Button_duihuan").GetComponent<Press>().target = this.gameObject;
                    }
                }
                if (xItemData.nType == 3 || xItemData.nType == 6 ||xItemData.nType==10||xItemData.nType==8)
                {
                    go.transform.FindChild("Count/Label_Count").GetComponent<UILabel>().text = "*" + SUMitem[i].num.ToString();

                }
            }
            else
            {
                go.transform.FindChild("Button").gameObject.SetActive(true);
                go.transform.FindChild("Count/Label_Count").gameObject.SetActive(false);

            }
            //锁定  
            go.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
            if (SUMitem[i].locket == 1)
            {
                go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "suo";
            }
            else
            {
                go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "kaisuo";
            }
            //组件按钮
            go.transform.GetComponent<Press>().target = messageMain;

            go.transform.GetComponent<UIButton>().tweenTarget = go.transform.FindChild("Sprite (tuodongtiao)").gameObject;
            // This final check hides the use button for any item whose template is not usable,
            // overriding the choices above.
            if (xItemData.bUse)
            {
                go.transform.FindChild("Button").GetComponent<Press>().target = messageMain;
            } 
            else
            {
                go.transform.FindChild("Button").gameObject.SetActive(false);
            }

            //appear 
            go.transform.parent = ItemFather;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.gameObject.SetActive(true);

            ItemGrid.repositionNow = true;
            // sorted = false keeps the grid in child order instead of sorting children by name, so
            // the usable-first order survives.
            ItemGrid.sorted = false;

            allItems.Add(go);
        }
        showDaoJuCounter = allItems.Count;
        SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax);
        // Item padding rows keep only "Label_cost" visible.
        if (allItems.Count < 4)
        {
            int tt = 4 - allItems.Count;
            for (int i = 0; i < tt; i++)
            {
				GameObject obj = Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
                for (int j = 0; j < obj.transform.childCount; ++j)
                {
                    obj.transform.GetChild(j).gameObject.SetActive(false);
                }
                obj.transform.FindChild("Label_cost").gameObject.SetActive(true);
                obj.transform.parent = ItemFather;
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                ItemGrid.repositionNow = true;
                ItemGrid.sorted = false;

                allItems.Add(obj);
            }
        }
        //更新切换页
        comDate.CheckPage(m_goArr_Left, m_goArr_Right);
    }


    /// <summary>
    /// 刷新道具筛选信息
    /// </summary>
    private void ShowSelectProps()
    {
		// Selection mode for items. The fragment-hide slot is forced to 1 and its checkbox
		// component disabled, so types 11 and 12 never appear. The value is held in the SelectType
		// singleton without being saved to PlayerPrefs. All three tabs are locked with the item
		// tab highlighted.
		comDate.m_nCurPageCount = 0;

        SelectType.GetInstance().m_arrItemSelect[1] = 1;
        m_ucSelectItem[1].enabled = false;
        m_goCardButton.collider.enabled = false;
        m_goEquipButton.collider.enabled = false;
        m_goItemButton.collider.enabled = false;

        m_goCardButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
        m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
        m_goEquipButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);

        // Only the earlier selection rows are destroyed; browse rows in allItems are left as they
        // are.
        for (int i = 0; i < allShowItems.Count; ++i)
        {
            DestroyImmediate(allShowItems[i]);
        }
        allShowItems.Clear();

        // walk and empty go up together, so the loop stops after at most 100 entries. With 150
        // items, those at positions 100 to 149 are never considered.
        int walk = 0; //已经展示的数据
        int empty = 0;//判断是否循环了100次都没有找到数据
        for (; walk < playerValue.myItems.Count && empty < 100; walk++, empty++)
        {
            int barForInt = -1;
            int barDaoJuID = playerValue.myItems[walk].id;
            int barServierId = playerValue.myItems[walk].index;
            ItemData barItemData = new ItemData();
            if (!MyData.GetItem(barDaoJuID, out barItemData))
            {
                continue;
            }

            // ShengXing keeps only UpgradeStar and LuckBag items. UpgradeStar items must also have
            // exactly the level in gFilterPropsLv, while LuckBag items pass at any level.
            if (comDate.gCurrBagReturnState == (int)LoadLocalBag.ShengXing)//升星： 只有宝石(3)或灵石(4)能被选择且灵石不受等级限制
            {
                if ((barItemData.nType != (int)PropsType.UpgradeStar) && (barItemData.nType != (int)PropsType.LuckBag))
                {
                    continue;
                }

                if ((barItemData.nType == (int)PropsType.UpgradeStar) && (barItemData.lv != comDate.gFilterPropsLv))
                {
                    continue;
                }
            }
            // In Ronglian mode the source item itself (server ID RonglianSID) is skipped. When
            // RonglianSID is not -1, the source item's level sets a level band.
            if (comDate.gCurrBagReturnState == (int)LoadLocalBag.Ronglian)//熔炼
            {
     
                bool  bIfMe = false;
                if (comDate.RonglianSID == barServierId)
                {
                    bIfMe = true;
                }

                if (comDate.RonglianSID != -1)//不是自回春，限制级别在自己的范围以内
                {
                    for (int i = 0; i < playerValue.myItems.Count; ++i)
                    {
                        int barDaoJuID2 = playerValue.myItems[i].id;
                        int barServierId2 = playerValue.myItems[i].index;
                        if (comDate.RonglianSID == barServierId2)
                        {
                            ItemData barItemData2 = new ItemData();
                            if (!MyData.GetItem(barDaoJuID2, out barItemData2))
                            {
                                continue;
                            }

                            // Band ceiling by source level: above 15 gives 20, above 10 gives 15,
                            // above 5 gives 10, otherwise 5.
                            if (barItemData2.lv > 15)
                            {
                                barForInt = 20;
                            }
                            else if (barItemData2.lv > 10)
                            {
                                barForInt = 15;
                            }
                            else if (barItemData2.lv > 5)
                            {
                                barForInt = 10;
                            }
                            else
                            {
                                barForInt = 5;
                            }
                            break;
                        }
                    }
                }
                if (bIfMe)
                {
                    continue;
                }
            }
		
			//道具等级显示范围
            if (barForInt != -1 && (barItemData.lv > barForInt || barItemData.lv < barForInt - 4))
            {
                continue;
            }
			
            // The item type must equal one of the two shared type slots, gBagPropsType or
            // gBagPropsType2.
            if (barItemData.nType != comDate.gBagPropsType && barItemData.nType != comDate.gBagPropsType2)
            {
                continue;
            }
            if (SelectType.GetInstance().m_arrItemSelect[0] == 1 && barItemData.nType != 11 && barItemData.nType != 12) continue;
            if (SelectType.GetInstance().m_arrItemSelect[1] == 1 && (barItemData.nType == 11 || barItemData.nType == 12)) continue;
            if (!comDate.CheckRange()) continue;
            //七星炼气道具过滤
            if (MyData.IStateStartChipGrade == -1)
            {
                StartChipGardeFiltrate(walk, ref barItemData);
            }
            else
            {
                if (MyData.IStateStartChipGrade == barItemData.nID)
                {
                    StartChipGardeFiltrate(walk, ref barItemData);
                }
                else
                {
                    continue;
                }
            }
        }
        // Counting, the label update, padding to four rows and the page arrows follow the browse
        // list, but here rows go into allShowItems.
        showDaoJuCounter = allShowItems.Count;
        SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax);
        if (allShowItems.Count < 4)
        {
            int tt = 4 - allShowItems.Count;
            for (int i = 0; i < tt; i++)
            {
                GameObject obj = Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
                for (int j = 0; j < obj.transform.childCount; ++j)
                {
                    obj.transform.GetChild(j).gameObject.SetActive(false);
                }
                obj.transform.FindChild("Label_cost").gameObject.SetActive(true);
                obj.transform.parent = ItemFather;
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                ItemGrid.repositionNow = true;
                allShowItems.Add(obj);
            }
        }
        comDate.CheckPage(m_goArr_Left, m_goArr_Right);
    }
    /// <summary>
    /// Builds one selection row for the item at position ForInt in myItems. The row is named by
    /// server ID, which BtnDaoJuHorizontal parses back; "LblIndex" is left as the prefab has it.
    /// The checkbox and sell button are hidden because a selection needs a single click, not a
    /// multi-select.
    /// </summary>
    private void StartChipGardeFiltrate(int ForInt, ref ItemData Data)
    {
        GameObject go = Instantiate(ItemPre, Vector3.zero, Quaternion.identity) as GameObject;
        go.name = playerValue.myItems[ForInt].index.ToString();
        go.transform.FindChild("Sprite_ID").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_TOOL + Data.strIcon) as Texture2D;
        go.transform.FindChild("Label_Name").GetComponent<UILabel>().text = Data.strName;
        go.transform.FindChild("Label_cost").GetComponent<UILabel>().text = Data.nCost.ToString();
        go.transform.FindChild("Label_Info").GetComponent<UILabel>().text = Data.strIntro;
        go.transform.FindChild("Checkbox").gameObject.SetActive(false);
        btnSale.SetActive(false);
        //锁定  
        go.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
        if (playerValue.myItems[ForInt].locket == 1)
        {
            go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "suo";
        }
        else
        {
            go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "kaisuo";
        }
        //组件按钮
        go.transform.GetComponent<Press>().target = messageMain;
        go.transform.GetComponent<UIButton>().tweenTarget = go.transform.FindChild("Sprite (tuodongtiao)").gameObject;
        if (Data.bUse)
        {
            go.transform.FindChild("Button").GetComponent<Press>().target = messageMain;
        }
        else
        {
            go.transform.FindChild("Button").gameObject.SetActive(false);
        }

        go.transform.parent = ItemFather;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.gameObject.SetActive(true);
        ItemGrid.repositionNow = true;
        allShowItems.Add(go);
    }

    /// <summary>
    /// Gets the equipment power score shown on each row. It uses the larger of physical and magic
    /// attack times 1.05, total defence times 1.20 and HP times 0.18, plus crit and hit terms; the
    /// sum is halved and raised by speed, as for a card. highAtk comes from the ability table for
    /// the equipment level and stays 0 if that level has no entry. With attack 100, defences 50
    /// and 50 and HP 1000, the first three terms give 105 + 120 + 180 = 405 before the crit term.
    /// </summary>
    public int  ZDvlaue(EquipData Data)
    {
        float zdf = 0;
        int tempAtk = Data.nPhyAtk > Data.nMagAtk ? Data.nPhyAtk : Data.nMagAtk;
        int highAtk = 0;
        if (LoadData.mIns.CardAbilityList.ContainsKey((int)Data.nequiplevel))
        {
            CardAbilityData cad = LoadData.mIns.CardAbilityList[(int)Data.nequiplevel];
			highAtk = cad.m_lStarData[2].m_nAtk;
        }
       
        // Speed adds a tenth of speed/500: speed 500 multiplies the score by 1.1, speed 0 by 1.
        // With highAtk 1000, nCritical 200 and nCriticalAtk 0, the crit term adds 1000 × 1.05 ×
        // 0.2 × 1 = 210. Crit and hit rates are read as parts per thousand.
        zdf = (tempAtk * 1.05f + (Data.nPhyDef + Data.nMagDef) * 1.20f + Data.nHP * 0.18f + highAtk * 1.05f * (Data.nCritical / 1000f) * (1 + Data.nCriticalAtk) + highAtk * 1.05f * (Data.fExact + Data.dodge) / 1000f * 0.25f) * 0.5f * (1 + Data.speed / 500f * 0.1f);

            // The cast cuts off the fraction toward zero, so 202.9 shows as 202.
            return (int)zdf;
    }



    /// <summary>
    /// 装备列表刷新
    /// </summary>
    public void RefreshEuqipBag()
    {
		//此时要确定 页数的问题
		comDate.m_nCurPageCount = 0;
        // Equipment browse rows are built only in browse state; otherwise the counter is zeroed
        // and nothing is rebuilt.
        if (comDate.gCurrBagState != 0)
        {
            showZhuangBeiCounter = 0;
            return;
        }
        for (int i = 0; i < allEquips.Count; i++)
        {
            DestroyImmediate(allEquips[i]);
        }
        allEquips.Clear();
        for (int i = 0; i < playerValue.myEquips.Count; ++i)
        {
            int nZhuangBeiID = playerValue.myEquips[i].id;
            EquipData xEquipData = new EquipData();
            if (!MyData.GetEquip(nZhuangBeiID, out xEquipData)) continue;
            // Quality filter slots run in reverse like the card stars: quality 5 reads slot 0 and
            // quality 1 slot 4. A slot value of 1 hides that quality.
            if (SelectType.GetInstance().m_arrEquipSelect[5 - xEquipData.nQuality] == 1) continue;
            if (!comDate.CheckRange()) continue;

            // Equipment rows are named by server ID. CheckZhuangBei, ZhuangBeiSuo and
            // BtnZhuangBeiHorizontal all parse the row name back.
            GameObject go = Instantiate(EquipPre, new Vector3(0, 0, 50), Quaternion.identity) as GameObject;
            //服务器位置ID
            go.name = playerValue.myEquips[i].index.ToString();
            //货物名称
            go.transform.FindChild("Label_Name").GetComponent<UILabel>().text = xEquipData.strName;
            //价格
            go.transform.FindChild("Label_cost").GetComponent<UILabel>().text = xEquipData.nPrice.ToString();
            //战斗力
            go.transform.FindChild("Label_DF").GetComponent<UILabel>().text = "  战斗力: " + ZDvlaue(xEquipData);
            //装备图片               
            go.transform.FindChild("btn_icon/Background").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_EQUIP + xEquipData.strImg) as Texture2D;
            go.transform.FindChild("Checkbox").GetComponent<UICheckbox>().eventReceiver = messageMain;
            //锁定  
            go.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
            if (playerValue.myEquips[i].locket == 1)
            {
                go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "suo";
            }
            else
            {
                go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "kaisuo";
            }

            //品质
            int enjieID = MyData.EquipList[nZhuangBeiID].nQuality;
            // The frame texture uses the same name scheme as card frames, keyed by nQuality, and
            // EquipList is indexed directly by the template ID.
            go.transform.FindChild("Sprite(waikuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + enjieID) as Texture2D;
            //组件按钮
            go.transform.GetComponent<Press>().target = messageMain;

            go.transform.GetComponent<UIButton>().tweenTarget = go.transform.FindChild("Sprite (tuodongtiao)").gameObject;
            //星标
            SetCardStar(ref go, xEquipData.nQuality);

            go.transform.parent = EquipFather;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.gameObject.SetActive(true);
            EquipGrid.repositionNow = true;
            // sorted = true has the grid order rows by name, so equipment is laid out by server ID
            // compared as text, not by the order it was added.
            EquipGrid.sorted = true;
            allEquips.Add(go);
        }
        showZhuangBeiCounter = allEquips.Count;
        SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax);
        // Equipment padding rows have every child hidden, with no label left visible.
        if (allEquips.Count < 4)
        {
            int tt = 4 - allEquips.Count;
            for (int i = 0; i < tt; i++)
            {
               GameObject obj = Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;
                for (int j = 0; j < obj.transform.childCount; ++j)
                {
                    obj.transform.GetChild(j).gameObject.SetActive(false);
                }
                obj.transform.parent = EquipFather;
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                EquipGrid.repositionNow = true;
                EquipGrid.sorted = true;
                allEquips.Add(obj);
            }
        }
        comDate.CheckPage(m_goArr_Left, m_goArr_Right);
    }

    /// <summary>
    ///  显示装备筛选
    /// </summary>
    private void ShowSelectEquip()
    {
        // Equipment selection mode locks all three tabs and turns off the card and item
        // highlights; the equipment tab highlight is left unchanged.
        print("ShowSelectEquip");
		comDate.m_nCurPageCount = 0;

        m_goCardButton.collider.enabled = false;
        m_goItemButton.collider.enabled = false;
        m_goEquipButton.collider.enabled = false;

        m_goItemButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);
        m_goCardButton.transform.FindChild("Sprite (kapai1)").gameObject.SetActive(false);

        for (int i = 0; i < allShowEquips.Count; ++i)
        {
            DestroyImmediate(allShowEquips[i]);
        }
        allShowEquips.Clear();

        int walk = 0; //已经展示的数据
        int empty = 0;//判断是否循环了100次都没有找到数据
        // The clicked card's template is loaded once before the loop so that each item's attack
        // type can be compared with it. If the clicked card is not found, the freshly created
        // CardData is used.
        CardData clickCardData = new CardData();
        CardValue clickCardValue = new CardValue();//获取选中卡牌服务器ID
        if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref clickCardValue))
        {
            MyData.GetCard(clickCardValue.id, out clickCardData);
        }
        // Like the item selection, this loop stops after at most 100 entries.
        for (; walk < playerValue.myEquips.Count && empty < 100; walk++, empty++)
        {
            int barDaoJuID = playerValue.myEquips[walk].id;

            EquipData barItemData = new EquipData();
            if (!MyData.GetEquip(barDaoJuID, out barItemData))
            {
                continue;
            }
            if (SelectType.GetInstance().m_arrEquipSelect[5 - barItemData.nQuality] == 1) continue;
            
            // An item is kept when its natktype matches the card's m_nAtkType or is 0; type 0 fits
            // any card.
            if (barItemData != null && clickCardData != null)
                if (barItemData.natktype == clickCardData.m_nAtkType || barItemData.natktype == 0)
                {
                }
                else continue;
            // The slot type must equal gBagEquipType, and the required level must not exceed
            // gFilterEquipLv: with a filter of 30, an item needing 31 is left out.
            if (barItemData.nType != comDate.gBagEquipType || barItemData.nLvNeed > comDate.gFilterEquipLv)
            {
                continue;
            }
            //医生只能装给医生、电技师只能装给电技师、术士只能装给术士
            if (comDate.gBagCardPro > 0 && comDate.gBagCardPro <= (int)E_Profession.Doctor && barItemData.m_natktype == 2) continue;
            if (comDate.gBagCardPro > (int)E_Profession.Doctor && comDate.gBagCardPro <= (int)E_Profession.Abirthrone && barItemData.m_natktype == 1) continue;

            if (!comDate.CheckRange()) continue;

            print(barItemData.strImg + "************************************");
            // When LocatValue.instance.bagFilter is set, only items whose strImg equals it are
            // kept; an empty or null filter keeps all.
            if (!string.IsNullOrEmpty(LocatValue.instance.bagFilter))
                if (LocatValue.instance.bagFilter != barItemData.strImg) continue;

            GameObject go = Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;


            //服务器位置ID
            go.name = playerValue.myEquips[walk].index.ToString();
            //货物名称
            go.transform.FindChild("Label_Name").GetComponent<UILabel>().text = barItemData.strName;
            //价格
            go.transform.FindChild("Label_cost").GetComponent<UILabel>().text = barItemData.nPrice.ToString();
            //战斗力
            go.transform.FindChild("Label_DF").GetComponent<UILabel>().text = "  战斗力: " + ZDvlaue(barItemData);
            //装备图片               
            go.transform.FindChild("btn_icon/Background").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_EQUIP + barItemData.strImg) as Texture2D;
            Debug.Log("777");
            //不需要多选 
            go.transform.FindChild("Checkbox").gameObject.SetActive(false);
            btnSale.SetActive(false);
            //锁定  
            go.transform.FindChild("Button_suo").GetComponent<Press>().target = messageMain;
            if (playerValue.myEquips[walk].locket == 1)
            {
                go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "suo";
            }
            else
            {
                go.transform.FindChild("Button_suo").FindChild("Sprite (suo)").GetComponent<UISprite>().spriteName = "kaisuo";
            }

            //品质
            int enjieID = MyData.EquipList[barDaoJuID].nQuality;
            go.transform.FindChild("Sprite(waikuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + enjieID) as Texture2D;
            //组件按钮
            go.transform.GetComponent<Press>().target = messageMain;
            //组件按钮
            go.transform.GetComponent<UIButton>().tweenTarget = go.transform.FindChild("Sprite (tuodongtiao)").gameObject;

            //星标
            SetCardStar(ref go, barItemData.nQuality);

            go.transform.parent = EquipFather;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.gameObject.SetActive(true);

            EquipGrid.repositionNow = true;
            EquipGrid.sorted = true;
            allShowEquips.Add(go);
        }
        // Counting, the label update, padding and the page arrows follow the browse equipment
        // list, but the rows go into allShowEquips.
        showZhuangBeiCounter = allShowEquips.Count;
        SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax);
        if (allShowEquips.Count < 4)
        {
            int tt = 4 - allShowEquips.Count;
            for (int i = 0; i < tt; i++)
            {
                GameObject obj = Instantiate(EquipPre, Vector3.zero, Quaternion.identity) as GameObject;
                for (int j = 0; j < obj.transform.childCount; ++j)
                {
                    obj.transform.GetChild(j).gameObject.SetActive(false);
                }

                obj.transform.parent = EquipFather;
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                EquipGrid.repositionNow = true;
                EquipGrid.sorted = true;
                allShowEquips.Add(obj);
            }
        }
        comDate.CheckPage(m_goArr_Left, m_goArr_Right);
    }

    /// <summary>
    /// Every builder ends here with its real row count and the matching bag maximum, so the label
    /// always shows the tab just built.
    /// </summary>
    private void SetbagNumShow(int nCount, int nMax)
    {
        RefreshItemCount(nCount, nMax);
        RefreshPageShow(nMax);
    }
    /// <summary>
    /// Once six or more cards are chosen for ShengHun, every real row not among them loses its
    /// checkbox, so no further card can be added. For each row the list is scanned: a match breaks
    /// out, and reaching the last index without a match hides the checkbox. With six chosen, a row
    /// not in the list is hidden at index 5.
    /// </summary>
    private void CheckEatCardCount()
    {
        if (comDate.m_nArrSelectEatCardUID.Count >= 6)
        {
            foreach (GameObject tempGo in allCards)
            {
                if (tempGo.name.Equals("carditem(Clone)")) continue;
                for (int j = 0; j < comDate.m_nArrSelectEatCardUID.Count; j++)
                {
                    if (comDate.m_nArrSelectEatCardUID[j] == int.Parse(tempGo.name))
                    {
                        break;
                    }
                    else
                    {
                        if (j == comDate.m_nArrSelectEatCardUID.Count - 1)
                        {
                            tempGo.transform.FindChild("Checkbox").gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// UID
    /// </summary>
    private void CheckFenjieCardCount()
    {
        // Same cap as CheckEatCardCount, applied to the KaIPaiFenJie selection list.
        if (comDate.m_nArrSelectFenjieCardUID.Count >= 6)
        {
            foreach (GameObject tempGo in allCards)
            {
                if (tempGo.name.Equals("carditem(Clone)")) continue;
                for (int j = 0; j < comDate.m_nArrSelectFenjieCardUID.Count; j++)
                {
                    if (comDate.m_nArrSelectFenjieCardUID[j] == int.Parse(tempGo.name))
                    {
                        break;
                    }
                    else
                    {
                        if (j == comDate.m_nArrSelectFenjieCardUID.Count - 1)
                        {
                            tempGo.transform.FindChild("Checkbox").gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 卡牌出售增加卡牌
    /// </summary>
    /// <param name="isCheck"></param>
    private void CheckKaPai(bool isCheck)
    {
        // Tutorial steps 32, 33 and 34 force the checkbox state to checked, whatever the click
        // did.
        if (XinShouYinDao.my != null)
        {
            if (XinShouYinDao.my.sequence != 0)
            {
                if (XinShouYinDao.my.sequence == 32 || XinShouYinDao.my.sequence == 33 || XinShouYinDao.my.sequence == 34)
                {
                    isCheck = true;
                }
            }
        }
        // The cap is checked before the new choice is recorded, so the sixth addition is capped
        // again further down.
        CheckEatCardCount();

        CardValue xCardValue = null;
        // The checkbox's parent row name is the card's server ID, as set by ReFreshCardBag.
        Transform pNode = UICheckbox.current.transform.parent;
        if (playerValue.GetCardBySeverID(int.Parse(pNode.name), ref xCardValue))
        {
            // In any mode other than BagNone a locked card is unticked again and a message shown.
            // In BagNone a locked card can be ticked for sale, and ChuShou rejects it later.
            if (xCardValue.locket == 1 && comDate.gCurrBagReturnState!=(int)LoadLocalBag.BagNone )
            {
                pNode.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked = false;
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "物品已锁,请开锁后操作", null, null);
                return;
            }
            int nPosition = xCardValue.index;
            // Checking adds the server ID to the list for the mode: ShengHun and KaIPaiFenJie
            // ignore duplicates and then apply the six-card cap. Every other mode, BagNone and
            // JueXing included, adds to the sell list without a duplicate check.
            if (isCheck)
            {
                if (comDate.gCurrBagReturnState == (int)LoadLocalBag.ShengHun)//吃卡
                {
                    foreach (int temp in comDate.m_nArrSelectEatCardUID)
                    {
                        if (temp == nPosition)
                        {
                            return;
                        }
                    }
                    comDate.m_nArrSelectEatCardUID.Add(nPosition);

                    CheckEatCardCount();
                }
                else if (comDate.gCurrBagReturnState == (int)LoadLocalBag.KaIPaiFenJie)//卡牌分解
                {
                    foreach (int temp in comDate.m_nArrSelectFenjieCardUID)
                    {
                        if (temp == nPosition)
                        {
                            return;
                        }
                    }
                    comDate.m_nArrSelectFenjieCardUID.Add(nPosition);

                    CheckFenjieCardCount();
                }
                else
                {
                    sellKaPaiList.Add(nPosition);
                }
            }
            else
            {
                // Unchecking removes the first match. In ShengHun and KaIPaiFenJie it also brings
                // back every hidden checkbox, which lifts the cap. The return right after Remove
                // ends the foreach before it moves over a changed List, which List<T> rejects with
                // an exception.
                if (comDate.gCurrBagReturnState == (int)LoadLocalBag.ShengHun)
                {
                    foreach (int temp in comDate.m_nArrSelectEatCardUID)
                    {
                        if (temp == nPosition)
                        {
                            comDate.m_nArrSelectEatCardUID.Remove(temp);

                            foreach (GameObject tempGo in allCards)
                            {

                                if (tempGo.name.Equals("carditem(Clone)")) continue;
                                
                                if (tempGo.transform.FindChild("Checkbox").gameObject.activeSelf == false)
                                {
                                    tempGo.transform.FindChild("Checkbox").gameObject.SetActive(true);
                                }
                            }

                            return;
                        }
                    }
                }
                else if (comDate.gCurrBagReturnState == (int)LoadLocalBag.KaIPaiFenJie)
                {
                    foreach (int temp in comDate.m_nArrSelectFenjieCardUID)
                    {
                        if (temp == nPosition)
                        {
                            comDate.m_nArrSelectFenjieCardUID.Remove(temp);

                            foreach (GameObject tempGo in allCards)
                            {

                                if (tempGo.name.Equals("carditem(Clone)")) continue;

                                if (tempGo.transform.FindChild("Checkbox").gameObject.activeSelf == false)
                                {
                                    tempGo.transform.FindChild("Checkbox").gameObject.SetActive(true);
                                }
                            }

                            return;
                        }
                    }
                }
                else
                {
                    foreach (int temp in sellKaPaiList)
                    {
                        if (temp == nPosition)
                        {
                            sellKaPaiList.Remove(temp);
                            return;
                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// Item rows are named by display order, so the server ID is read from "LblIndex" instead.
    /// Checking adds it to sellDaoJuList with no duplicate check; unchecking removes the first
    /// match.
    /// </summary>
    private void CheckDaoJu(bool isCheck)
    {
        item xItemData = null;
        Transform pBack = UICheckbox.current.transform.parent;
        if (playerValue.GetDaoJuBySeverID(int.Parse(pBack.FindChild("LblIndex").GetComponent<UILabel>().text), ref xItemData))
        {
            int nPosition = xItemData.index;
            if (isCheck)
            {
                sellDaoJuList.Add(nPosition);
            }
            else
            {
                foreach (int temp in sellDaoJuList)
                {
                    if (temp == nPosition)
                    {

                        sellDaoJuList.Remove(temp);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Equipment rows are named by server ID. Checking adds to sellZhuangBeiList and unchecking
    /// removes the first match.
    /// </summary>
    private void CheckZhuangBei(bool isCheck)
    {
        equip xEquipData = null;
        Transform pNode = UICheckbox.current.transform.parent;
        if (playerValue.GetZhuangBeiBySeverID(int.Parse(pNode.name), ref xEquipData))
        {
            int nPosition = xEquipData.index;
            if (isCheck)
            {
                sellZhuangBeiList.Add(nPosition);
            }
            else
            {
                foreach (int temp in sellZhuangBeiList)
                {
                    if (temp == nPosition)
                    {

                        sellZhuangBeiList.Remove(temp);
                        return;
                    }
                }
            }
        }
    }
    //设置卡牌锁定状态
    private void KaPaiSuo(GameObject objGame)
    {
        // The lock button's parent row name gives the card's server ID. The lock can't change
        // while the card is in the sell list or either ShengHun or KaIPaiFenJie selection.
        CardValue xCardValue = null;
        if (playerValue.GetCardBySeverID(int.Parse(objGame.transform.parent.name), ref xCardValue))
        {
            for (int i = 0; i < sellKaPaiList.Count; i++)
            {
                if (xCardValue.index == sellKaPaiList[i])
                {
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "已经选择,不能进行此操作", null, null);
                    return;
                }
            }
            for (int i = 0; i < comDate.m_nArrSelectEatCardUID.Count; i++)
            {
                if (xCardValue.index == comDate.m_nArrSelectEatCardUID[i])
                {
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "已经选择,不能进行此操作", null, null);
                    return;
                }
            }
            for (int i = 0; i < comDate.m_nArrSelectFenjieCardUID.Count; i++)
            {
                if (xCardValue.index == comDate.m_nArrSelectFenjieCardUID[i])
                {
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "已经选择,不能进行此操作", null, null);
                    return;
                }
            }

            // The target and the new lock value are put on msgSendToServer before sending: a
            // locked card (1) gets 0, any other gets 1. The row's "Button_suo" sprite is flipped
            // to match.
            msgSendToServer.KaPaiLockSeverId = xCardValue.index;
            if (xCardValue.locket == 1)
            {
                msgSendToServer.KaPaiIsLock = 0;
                foreach (UIButton temp in objGame.transform.parent.GetComponentsInChildren<UIButton>())
                {
                    if (temp.name == "Button_suo")
                    {
                        temp.transform.GetComponentInChildren<UISprite>().spriteName = "kaisuo";
                    }
                }
            }
            else
            {
                msgSendToServer.KaPaiIsLock = 1;
                foreach (UIButton temp in objGame.transform.parent.GetComponentsInChildren<UIButton>())
                {
                    if (temp.name == "Button_suo")
                    {
                        temp.transform.GetComponentInChildren<UISprite>().spriteName = "suo";
                    }
                }
            }
            // The local card's locket is set to the new value in the same call that sends the
            // request, so the next rebuild already shows the new state.
            for (int i = 0; i < playerValue.myCards.Count; i++)
            {
                if (playerValue.myCards[i].index == xCardValue.index)
                {
                    playerValue.myCards[i].locket = msgSendToServer.KaPaiIsLock;
                }
            }
            if (msgSendToServer)
            {
                msgSendToServer.MsgSendToSever(MessageAll.Bag_KaPaiSetLock_C2S);
            }
        }
    }
    //设置装备锁定状态
    private void ZhuangBeiSuo(GameObject objGame)
    {
        // Same flow as KaPaiSuo for equipment, except that no selection lists are checked before
        // toggling.
        equip xEquipData = null;
        if (playerValue.GetZhuangBeiBySeverID(int.Parse(objGame.transform.parent.name), ref xEquipData))
        {
            msgSendToServer.ZhuangBeiLockSeverId = xEquipData.index;
            if (xEquipData.locket == 1)
            {
                msgSendToServer.ZhuangBeiIsLock = 0;
                foreach (UIButton temp in objGame.transform.parent.GetComponentsInChildren<UIButton>())
                {
                    if (temp.name == "Button_suo")
                    {
                        temp.transform.GetComponentInChildren<UISprite>().spriteName = "kaisuo";
                    }
                }
            }
            else
            {
                msgSendToServer.ZhuangBeiIsLock = 1;
                foreach (UIButton temp in objGame.transform.parent.GetComponentsInChildren<UIButton>())
                {
                    if (temp.name == "Button_suo")
                    {
                        temp.transform.GetComponentInChildren<UISprite>().spriteName = "suo";
                    }
                }
            }
            for (int i = 0; i < playerValue.myEquips.Count; i++)
            {
                if (playerValue.myEquips[i].index == xEquipData.index)
                {
                    playerValue.myEquips[i].locket = msgSendToServer.ZhuangBeiIsLock;
                }
            }
            if (msgSendToServer)
            {
                msgSendToServer.MsgSendToSever(MessageAll.Bag_ZhuangBeiSetLock_C2S);
            }
        }
    }

    //设置道具锁定状态
    private void DaoJuSuo(GameObject objGame)
    {
        // Item lock toggling looks the item up by the server ID in the row's LblIndex (the row name is the display order).
        item xItemData = null;
        if (playerValue.GetDaoJuBySeverID(int.Parse(objGame.transform.parent.FindChild("LblIndex").GetComponent<UILabel>().text), ref xItemData))
        {
            msgSendToServer.DaoJuLockSeverId = xItemData.index;
            if (xItemData.locket == 1)
            {
                msgSendToServer.DaoJuIsLock = 0;
                foreach (UIButton temp in objGame.transform.parent.GetComponentsInChildren<UIButton>())
                {
                    if (temp.name == "Button_suo")
                    {
                        temp.transform.GetComponentInChildren<UISprite>().spriteName = "kaisuo";
                    }
                }
            }
            else
            {
                msgSendToServer.DaoJuIsLock = 1;
                foreach (UIButton temp in objGame.transform.parent.GetComponentsInChildren<UIButton>())
                {
                    if (temp.name == "Button_suo")
                    {
                        temp.transform.GetComponentInChildren<UISprite>().spriteName = "suo";
                    }
                }
            }
            for (int i = 0; i < playerValue.myItems.Count; i++)
            {
                if (playerValue.myItems[i].index == xItemData.index)
                {
                    playerValue.myItems[i].locket = msgSendToServer.DaoJuIsLock;
                }
            }
            if (msgSendToServer)
            {
                msgSendToServer.MsgSendToSever(MessageAll.Bag_DaoJuSetLock_C2S);
            }
        }
    }

    //使用道具
    private void UseDaoJu(GameObject objGame)
    {
        //——————————————————使用道具01(魂匣碎片,宝箱)会造成背包中物品数量发生变化, 所以在这里需要注意
        int num = playerValue.myItems.Count;
        // Using an item needs at least one free item slot: with ItemBagMax 100, owning 100 items
        // refuses the use before any lookup.
        Debug.Log(num + "     " + playerValue.ItemBagMax);
        if (num >= playerValue.ItemBagMax)//是否代表背包中已经放满了物品
        {
            Debug.Log(num + "  背包爆满了   " + playerValue.ItemBagMax);
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "乾坤袋已满，请先清理乾坤袋", null, null);
            return;
        }
        //检查结束
        item xItemData = null;

        //是否在背包中存在选中的道具
        if (playerValue.GetDaoJuBySeverID(int.Parse(objGame.transform.parent.FindChild("LblIndex").GetComponent<UILabel>().text), ref xItemData))
        {
            // Locked items only show the unlock prompt, and nothing is sent.
            if (xItemData.locket == 1)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.PleaseUnlock].Content, null, null);
            }
            else
            {
                //--------------------------------------金钻符道具ID --> 49512~49519
                int itemID = xItemData.id;
                // These eight template IDs check the item bag capacity again with the same rule.
                if (itemID == 49512 || itemID == 49513 || itemID == 49514 || itemID == 49515 || itemID == 49516 || itemID == 49517 || itemID == 49518 || itemID == 49519)
                {
                    int itemMax = playerValue.ItemBagMax;
                    int itemCount = playerValue.myItems.Count;
                    if (itemCount >= itemMax)
                    {
                        comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请先清理包裹再使用道具", null, null);
                        return;
                    }
                }//--------------------------------------精气丹

                // JingQi_dan and JingQi_dan_hp are refused when current strength is at or above
                // full strength.
                if (itemID == (int)PROP.JingQi_dan || itemID == (int)PROP.JingQi_dan_hp)
                {
                    if (LocatValue.instance.nowStrength >= LocatValue.instance.fullStrength)
                    {
                        comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "精气已满不能使用精气丹", null, null);
                        return;
                    }
                }
                int vCard = 0;
                int vItem = 0;
                int vEquip = 0;
                msgSendToServer.UseDaoJuSeverId = xItemData.index;
                if (msgSendToServer)
                {
                    GiftbagDate data = new GiftbagDate();

                    // For items with a gift-bag entry, each article is counted by type, and every
                    // bag must have that many free slots. Example: card max 100 with 98 cards
                    // leaves 2 slots, so a bag with 3 card articles is refused.
                    if (MyData.GetGiftBag(xItemData.id, out data))
                    {
                        Debug.Log(num + "     " + playerValue.ItemBagMax);
                        for (int i = 0; i < data.ArticleList.Count; i++)
                        {
                            if (data.ArticleList[i].m_ArtType == (int)AllCardType.CardType)
                            {
                                vCard++;
                            }
                            if (data.ArticleList[i].m_ArtType == (int)AllCardType.PropsType)
                            {
                                vItem++;
                            }
                            if (data.ArticleList[i].m_ArtType == (int)AllCardType.EquipType)
                            {
                                vEquip++;
                            }
                        }
                        if (playerValue.cardBagMax - playerValue.myCards.Count < vCard)
                        {
                            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "卡牌槽少于" + vCard + "个\n不能使用此物品", null, null);
                            return;

                        }
                        if (playerValue.ItemBagMax - playerValue.myItems.Count < vItem)
                        {
                            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "卡牌槽少于" + vItem + "个\n不能使用此物品", null, null);
                            return;

                        }
                        if (playerValue.equipBagMax - playerValue.myEquips.Count < vEquip)
                        {
                            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "卡牌槽少于" + vEquip + "个\n不能使用此物品", null, null);
                            return;

                        }
                        Debug.Log(vCard + "      " + vItem + "    " + vEquip);
                        // Builds the reward message from article names, skipping names that read
                        // "0". Each name is followed by " ,", and TrimEnd removes only the last
                        // comma, leaving its space.
                        string getGift = "恭喜获得：";
                        for (int i = 0; i < data.ArticleList.Count; i++)
                        {
                            if (data.ArticleList[i].m_ArtName.ToString() == "0")
                                continue;
                            getGift = getGift + data.ArticleList[i].m_ArtName.ToString() + " ,";
                            Debug.Log(getGift);
                        }
                        if (getGift.EndsWith(","))
                        {
                            getGift = getGift.TrimEnd(new char[] { ',' });
                        }
                        comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, getGift, null, null);
                    }
                    // The use request is sent for every unlocked item that passes the checks,
                    // whether or not it has a gift-bag entry.
                    msgSendToServer.MsgSendToSever(MessageAll.Bag_UseDaoJu_C2S);



                }
            }
        }
    }

    //确认出售卡牌
    private void ConfirmSellCard()
    {
        // Called by name from the sell confirmation box. It sends only when the list is non-empty,
        // closes the box and scrolls the card panel back to the top.
        if (msgSendToServer)
        {
            if (sellKaPaiList.Count > 0)
            {
                msgSendToServer.MsgSendToSever(MessageAll.Bag_SellCard_C2S);
            }
        }
        comDateMsgBox.msgBoxCtr.ExitClick();
        SpringPanel springC=CardFather.parent.GetComponent<SpringPanel>();
        springC.target.y = 0;
       springC.enabled = true;
    }
    //确认出售道具
    private void ConfirmSellItem()
    {
        // Confirmation callback for items: sends when sellDaoJuList has entries, closes the box
        // and scrolls the item panel to the top.
        if (msgSendToServer)
        {
            if (sellDaoJuList.Count > 0)
            {
                msgSendToServer.MsgSendToSever(MessageAll.Bag_SellItem_C2S);
            }
        }
        comDateMsgBox.msgBoxCtr.ExitClick();
        SpringPanel springI=ItemFather.parent.GetComponent<SpringPanel>();
        springI.target.y = 0;
        springI.enabled = true;
    }
    //确认出售装备
    private void ConfirmSellEquip()
    {
        // Confirmation callback for equipment, with the same steps using sellZhuangBeiList and the
        // equipment panel.
        if (msgSendToServer)
        {
            if (sellZhuangBeiList.Count > 0)
            {
                msgSendToServer.MsgSendToSever(MessageAll.Bag_SellEquip_C2S);
            }
        }
        comDateMsgBox.msgBoxCtr.ExitClick();
        SpringPanel springE=EquipFather.parent.GetComponent<SpringPanel>();
        springE.target.y = 0;
        springE.enabled = true;
    }
    //按钮出售
    private void ChuShou()
    {
        // Checks the active tab's sell list before asking for confirmation. The first locked
        // entry, the first team card or the first type 7 item stops with a message; an empty list
        // shows the "select an item" prompt. The confirmation names ConfirmSellCard,
        // ConfirmSellEquip or ConfirmSellItem on messageMain.
        switch (GetActiveBag())
        {
            case 1:
                if (sellKaPaiList.Count > 0)
                {
                    for (int i = 0; i < sellKaPaiList.Count; i++)
                    {
                        CardValue xCardValue = null;
                        if (playerValue.GetCardBySeverID(sellKaPaiList[i], ref xCardValue))
                        {
                            if (xCardValue.locket == 1)
                            {
                                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.LockItemCanntSale].Content, null, null);
                                return;
                            }
                        }
                        // Only the first five team slots are compared, so zxValue.nCard must hold
                        // at least five entries.
                        for (int j = 0; j < 5; j++)
                        {
                            if (sellKaPaiList[i] == playerValue.zxValue.nCard[j])
                            {
                                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.HeroFightingCanntSale].Content, null, null);
                                return;
                            }
                        }
                    }
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "你确定要出售已选择的物品吗?", messageMain, "ConfirmSellCard");
                }
                else
                {
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectSaledItem].Content, null, null);
                }
                break;
            case 2:
                if (sellZhuangBeiList.Count > 0)
                {
                    for (int i = 0; i < sellZhuangBeiList.Count; i++)
                    {
                        equip xEquipData = null;
                        if (playerValue.GetZhuangBeiBySeverID(sellZhuangBeiList[i], ref xEquipData))
                        {
                            if (xEquipData.locket == 1)
                            {
                                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.LockItemCanntSale].Content, null, null);
                                return;
                            }
                        }
                    }
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "你确定要出售已选择的物品吗?", messageMain, "ConfirmSellEquip");
                }
                else
                {
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectSaledItem].Content, null, null);
                }
                break;
            case 3:
                if (sellDaoJuList.Count > 0)
                {
                    for (int i = 0; i < sellDaoJuList.Count; i++)
                    {
                        item xItemData = null;
                        if (playerValue.GetDaoJuBySeverID(sellDaoJuList[i], ref xItemData))
                        {
                            ItemData item = new ItemData();
                            if (MyData.GetItemDataID(xItemData.id, out item))
                            {
                                Debug.Log(item.nType + "   xItemData.nType");
                                if (item.nType == 7)
                                {
                                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "宝箱不能出售", null, null);
                                    return;
                                }
                            }
                            if (xItemData.locket == 1)
                            {
                                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.LockItemCanntSale].Content, null, null);
                                return;
                            }
                        }
                    }
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "你确定要出售已选择的物品吗?", messageMain, "ConfirmSellItem");
                }
                else
                {
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectSaledItem].Content, null, null);
                }
                break;
        }
    }
    /// <summary>
    /// Clicking a card face forces the Hdeploy return state and the Card bag state before handing
    /// over the whole row. The BagNone check in BtnKaPaiHorizontal therefore passes, and the click
    /// always leads to the Hdeploy scene.
    /// </summary>
    private void ClickCardFace(GameObject objGame)
    {
        comDate.gIsLookProperty = 0;
        comDate.gHdeployReturnState = 2;
        comDate.gCurHdeployState = 2;//默认为正常从 bag ->Hdeploy
        comDate.gCurrBagReturnState = (int)LoadLocalBag.Hdeploy;
        comDate.gCurrBagState = (int)LoadLocalBag.Card;
        comDate.gCurHdeployState = 2;
        BtnKaPaiHorizontal(objGame.transform.parent.gameObject);
    }
    /// <summary>
    /// 卡牌窗口水平切换
    /// </summary>
    /// <param name="objGame"></param>
    private void BtnKaPaiHorizontal(GameObject objGame)
    {
        // A card row click does nothing in BagNone and KaIPaiFenJie. A locked card shows a message
        // and stops. HeroCardSelected is set even when the lookup fails, and then it is null.
        if (comDate.gCurrBagReturnState == (int)LoadLocalBag.BagNone || comDate.gCurrBagReturnState == (int)LoadLocalBag.KaIPaiFenJie) return;
        CardValue xCardValue = null;
        CardData cd = new CardData();
        comDate.IsSelectHeroScene = true;      //传递道具窗口信息时需要 动态刷新拖动条s
        if (playerValue.GetCardBySeverID(int.Parse(objGame.name), ref xCardValue))
        {
            MyData.GetCard(xCardValue.id, out cd);
            if (xCardValue.locket == 1)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.ItemLock].Content, null, null);
                return;
            }
            
        }
        comDate.HeroCardSelected = xCardValue;
        if (comDate.gCurrBagReturnState != (int)LoadLocalBag.BagNone)
        {
                   
            // In Card bag state the clicked server ID and template ID are recorded, except in
            // JueXing, where the earlier clicked card must stay the eating target. The return
            // state then picks the scene to load and the shared fields it needs.
            if (comDate.gCurrBagState == (int)LoadLocalBag.Card)
            {
                if (comDate.gCurrBagReturnState != (int)LoadLocalBag.JueXing)//不是觉醒窗口 记录被点击卡牌ID
                {
                    CardValue clickCardValue = new CardValue();
                    comDate.gCurrBagClickCardSeverId = int.Parse(objGame.name);
                    comDate.nCrBCardSeverId = int.Parse(objGame.name);
                    if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref clickCardValue))
                    {
                        comDate.gCurrBagClickCardId = clickCardValue.id;
                    }
                }
                switch (comDate.gCurrBagReturnState)
                {
                    case (int)LoadLocalBag.Hdeploy:
                      
                            comDate.gCurHdeployState = 2;
                            comDate.gBagCardPro = cd.nPro;
                            ManagerController.my.Go(scentype.Hdeploy, "Hdeploy", 0);
                        
					    break;
                    case (int)LoadLocalBag.Zhuangbei:
                        {
                            comDate.bRefesh = true;
                            ManagerController.my.Go(scentype.zhuangbei, "zhuangbei", 0);
                        }
                        break;
                    case (int)LoadLocalBag.Ronglian:
                        {
                            comDate.WhereToLianHua = 2;
                            comDate.RonglianSID = int.Parse(objGame.name);
                            ManagerController.my.Go(scentype.Ronglian, "Ronglian", 0);
                        }
                        break;
                    case (int)LoadLocalBag.ShengXing:
                        {
                            comDate.WhereToShengXing = 2;
                            comDate.ShengXingItemSID = int.Parse(objGame.name);
                            ManagerController.my.Go(scentype.Ronglian, "Ronglian", 0);
                        }
                        break;
                    case (int)LoadLocalBag.JueXing:
                        {
                            comDate.gCurEatSkillOfCardServerId = int.Parse(objGame.name);
                            ManagerController.my.Go(scentype.Juexing, "Juexing", 0);
                        }
                        break;
        
                }
            }
            else
            {
                // In other bag states the clicked ID is still recorded, but the player is only
                // told to pick equipment or an item.
                comDate.gCurrBagClickCardSeverId = int.Parse(objGame.name);
                comDate.nCrBCardSeverId = int.Parse(objGame.name);
                if (comDate.gCurrBagState == (int)LoadLocalBag.Equip)
                {
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectEquip].Content, null, null);
                }
                else if (comDate.gCurrBagState == (int)LoadLocalBag.GemOnEquip)
                {
                    comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectItem].Content, null, null);
                }
            }
        }
    }
    /// <summary>
    /// 装备窗口垂直切换
    /// </summary>
    /// <param name="objGame"></param>
    private void BtnZhuangBeiHorizontal(GameObject objGame)
    {
        // A locked equipment row shows a message and stops. In Equip state with the Zhuangbei
        // return state, the equip request is sent and the scene changes. In Card or GemOnEquip
        // state a prompt is shown instead.
        equip xEquipData = null;
        if (playerValue.GetZhuangBeiBySeverID(int.Parse(objGame.name), ref xEquipData))
        {
            if (xEquipData.locket == 1)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.ItemLock].Content, null, null);
                return;
            }
        }
        if (comDate.gCurrBagReturnState != (int)LoadLocalBag.BagNone)
        {
            int EID = int.Parse(objGame.name);
            if (comDate.gCurrBagState == (int)LoadLocalBag.Equip)
            {
                comDate.gCurrBagClickZhuangBeiId = EID;
                if (comDate.gCurrBagReturnState == (int)LoadLocalBag.Zhuangbei)
                {
                    if (msgSendToServer)
                    {
                        msgSendToServer.MsgSendToSever(MessageAll.Card_AddEquip_C2S);
                    }
                    comDate.bRefesh = true;

                    //此段代码主要完成刷新spa属性加成
                    CardValue xCardValue = new CardValue();
                    if (playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref xCardValue))
                    {
                        EquipData xEquipData2 = new EquipData();
                        if (MyData.GetEquip(xEquipData.id, out xEquipData2))
                        {
                            // Writes the equipment's template ID into the card's equips array at
                            // slot type minus one: an item of type 1 goes to slot 0, so the
                            // bonuses show before the server replies.
                            xCardValue.equips[xEquipData2.nType - 1] = xEquipData.id;
                        }
                    }
                    ManagerController.my.Go(scentype.zhuangbei, "zhuangbei", 0);
                }
            }
            else if (comDate.gCurrBagState == (int)LoadLocalBag.Card)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectCard].Content, null, null);
            }
            else if (comDate.gCurrBagState == (int)LoadLocalBag.GemOnEquip)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectItem].Content, null, null);
            }
        }
    }
    /// <summary>
    /// 道具窗口水平切换
    /// </summary>
    /// <param name="objGame"></param>
    private void BtnDaoJuHorizontal(GameObject objGame)
    {
        // The row name is read as the item's server ID, as in the selection rows from
        // StartChipGardeFiltrate. Only GemOnEquip state acts, storing the ID and moving to the
        // scene for the current return state.
        item xItemData = null;
        if (playerValue.GetDaoJuBySeverID(int.Parse(objGame.name), ref xItemData))
        {
            if (xItemData.locket == 1)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.ItemLock].Content, null, null);
                return;
            }
        }
        if (comDate.gCurrBagReturnState != (int)LoadLocalBag.BagNone)
        {
            if (comDate.gCurrBagState == (int)LoadLocalBag.GemOnEquip)
            {
                comDate.gCurrBagClickDaoJuId = int.Parse(objGame.name);
                switch (comDate.gCurrBagReturnState)
                {
                    case (int)LoadLocalBag.Hdeploy:
                        comDate.gCurHdeployState = 2;
                        ManagerController.my.Go(scentype.Hdeploy, "Hdeploy", 0);
                        break;
                    case (int)LoadLocalBag.Ronglian:
                        {
                            comDate.WhereToLianHua = 2;
                            comDate.RonglianSID = int.Parse(objGame.name);
                            ManagerController.my.Go(scentype.Ronglian, "Ronglian", 0);
                        }
                        break;
                    case (int)LoadLocalBag.ShengXing:
                        {
                            comDate.WhereToShengXing = 2;
                            comDate.ShengXingItemSID = int.Parse(objGame.name);
                            ManagerController.my.Go(scentype.Ronglian, "Ronglian", 0);
                        }
                        break;
                    case (int)LoadLocalBag.SkillReset:
                        comDate.gCurrBagClickDaoJuId = int.Parse(objGame.name);
                        ManagerController.my.Go(scentype.SkillReset, "SkillReset", 0);
                        break;
                }
            }
            else if (comDate.gCurrBagState == (int)LoadLocalBag.Equip)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectEquip].Content, null, null);
            }
            else if (comDate.gCurrBagState == (int)LoadLocalBag.Card)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectCard].Content, null, null);
            }
        }
    }
    /// <summary>
    /// 更新道具、卡牌、装备数量显示
    /// </summary>
    /// <param name="nCount"></param>
    /// <param name="nMax"></param>
    private void RefreshItemCount(int nCount, int nMax)
    {
        // The shown maximum is raised to the count when the count is larger: 120 cards with a max
        // of 100 shows "120/120". The page total is the ceiling of m_nCurPageCount / MN_PAGECOUNT:
        // with 23 and 10, 23 % 10 > 0 gives 23 / 10 + 1 = 3.
        nMax = nCount > nMax ? nCount : nMax;

		int barPageCountMax = comDate.m_nCurPageCount % ComChainingDate.MN_PAGECOUNT > 0 ? comDate.m_nCurPageCount / ComChainingDate.MN_PAGECOUNT + 1 : comDate.m_nCurPageCount / ComChainingDate.MN_PAGECOUNT;

        string text = string.Empty + nCount.ToString() + "/" + nMax.ToString() + " 页: " + comDate.m_nCurPage + "/"
			+ barPageCountMax;
        ItemSum.GetComponent<UILabel>().text = text;

        ItemSum.gameObject.SetActive(true);
    }

    private void RefreshPageShow(int nMax)
    {
    }
    /// <summary>
    /// Moves the page down by one and rebuilds; this method does not check the range. OnPageUp
    /// below does the same upward.
    /// </summary>
    private void OnPageDown()
    {
        comDate.m_nCurPage--;
        ReFreshBag();
    }
    private void OnPageUp()
    {
        comDate.m_nCurPage++;
        ReFreshBag();
    }

    //获取当前激活背包
    //1 card 2 equip 3 items
    private int GetActiveBag()
    {
        // The first active tab node wins, checked in the order cards (1), equipment (2), items
        // (3). -1 means none is active, and the callers then do nothing.
        Transform pNode = Bagparent.transform.FindChild("Card");
        if (pNode && pNode.gameObject.activeSelf)
        {
            return 1;
        }

        pNode = Bagparent.transform.FindChild("Equipment");
        if (pNode && pNode.gameObject.activeSelf)
        {
            return 2;
        }

        pNode = Bagparent.transform.FindChild("daoju");
        if (pNode && pNode.gameObject.activeSelf)
        {
            return 3;
        }
        return -1;
    }
    /// <summary>
    /// 背包窗口切换
    /// </summary>
    /// <param name="target"></param>
    public void BagQiehuan(GameObject target)
    {
        // The tab button's name picks the tab and the package type. An unknown name gives -1, so
        // SetBagActive returns early, but the page is still reset, CheckedPackage gets null and
        // the sell button is shown.
        int index = -1; string type = null;
        switch (target.name)
        {
            case "Card_B_Button":
                type = "hero";
                index = 1;
                break;
            case "Item_B_Button":
                type = "item";
                index = 3;
                break;
            case "Equip_Button":
                type = "equip";
                index = 2;
                break;
        }
        SetBagActive(index);
        comDate.m_nCurPage = 1;
        gameMain.GetComponent<CheckPackage>().CheckedPackage(type);
        btnSale.SetActive(true);
    }
    /// <summary>
    /// 设置背包窗口处于激活状态
    /// </summary>
    /// <param name="index"></param>
    private void SetBagActive(int index)
    {
        // Index 0 and 1 both open the card tab. Equipment and item tabs use the selection builder
        // whenever the return state isn't BagNone, and the browse builder otherwise. Each case
        // then updates the label from the counter its builder just set.
        if (index < 0) return;
        comDate.m_nCurPage = 1;
        Transform pCardNode = Bagparent.transform.FindChild("Card");
        Transform pEquipNode = Bagparent.transform.FindChild("Equipment");
        Transform pDaoJuNode = Bagparent.transform.FindChild("daoju");

        Transform pCardBtnObj = BagTopPanel.transform.FindChild("Card_B_Button");
        Transform pDaojuBtnObj = BagTopPanel.transform.FindChild("Item_B_Button");
        Transform pEquipBtnObj = BagTopPanel.transform.FindChild("Equip_Button");
        switch (index)
        {
            case 0:
            case 1:
                pCardNode.gameObject.SetActive(true);
                pEquipNode.gameObject.SetActive(false);
                pDaoJuNode.gameObject.SetActive(false);
                pDaojuBtnObj.FindChild("Sprite (kapai)").GetComponent<UILabel>().enabled = true;
                pCardBtnObj.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = true;
                pCardBtnObj.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
                pDaojuBtnObj.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = false;
                pEquipBtnObj.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = false;
				NewReFreshCardBag();
                SetbagNumShow(showKaPaiCounter, playerValue.cardBagMax);
                break;
            case 2:
                pCardNode.gameObject.SetActive(false);
                pEquipNode.gameObject.SetActive(true);
                pDaoJuNode.gameObject.SetActive(false);
                pEquipBtnObj.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = true;
                pEquipBtnObj.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
                pDaojuBtnObj.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = false;
                pDaojuBtnObj.FindChild("Sprite (kapai)").GetComponent<UILabel>().enabled = true;
                pCardBtnObj.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = false;
                if (comDate.gCurrBagReturnState != (int)LoadLocalBag.BagNone) ShowSelectEquip();
                else RefreshEuqipBag();
                SetbagNumShow(showZhuangBeiCounter, playerValue.equipBagMax);
                break;
            case 3:
                pCardNode.gameObject.SetActive(false);
                pEquipNode.gameObject.SetActive(false);
                pDaoJuNode.gameObject.SetActive(true);
                pDaojuBtnObj.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = true;
                pDaojuBtnObj.FindChild("Sprite (kapai)").GetComponent<UILabel>().enabled = false;
                pDaojuBtnObj.FindChild("Sprite (kapai1)").gameObject.SetActive(true);
                pEquipBtnObj.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = false;
                pCardBtnObj.FindChild("Sprite (kapai1)").GetComponent<UILabel>().enabled = false;
                if (comDate.gCurrBagReturnState != (int)LoadLocalBag.BagNone) ShowSelectProps();
                else ReFreshItemBag();
                SetbagNumShow(showDaoJuCounter, playerValue.ItemBagMax);
                break;
        }
    }
    private void OnDestory()
    {
        Debug.Log("OnDestory");
    }
    /// <summary>
    /// Only writes a log line when the component is disabled.
    /// </summary>
    private void OnDisable()
    {
        Debug.Log("OnDisable");
    }

    /// <summary>
    /// 免战符
    /// </summary>
    private void UseAvoidFightCard()
    {

        // When avoid-fight protection is off, the usage prompt is shown. When it is on, a
        // confirmation with the end time is shown, and it calls OnSure on messageMain when
        // accepted. Nothing is shown when msgCtr is null.
        if (!comDateMsgBox.GetAvoidFight())
        {     //使用免战符
            if (msgCtr != null)
            {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.MianZhan].Content, null, string.Empty);
                return;
            }

        }
        else if (comDateMsgBox.GetAvoidFight())
        {  //退出免战
            if (msgCtr != null)
            {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, string.Format(MyData.MsgBoxInfoList[MsgBoxInfo.QuitMianZhan_1].Content, comDateMsgBox.stringEndTime), messageMain, "OnSure");
                return;
            }
        }
    }
    /// <summary>
    /// Confirmation callback: asks the server to end the protection and hides the shared message
    /// box.
    /// </summary>
    private void OnSure()
    {
        rob_send_msg.SendToServer(MessageAll.Exit_Avoid);
        MessageBox.SetActive(false);
    }

    private void OnClickQueding()
    {
        // Unlocks the three tabs before leaving, then goes to the ShengHun or KaIPaiFenJie scene;
        // in other modes only the tabs are unlocked.
        m_goCardButton.collider.enabled = true; m_goItemButton.collider.enabled = true;
        m_goEquipButton.collider.enabled = true;

        if (comDate.gCurrBagReturnState == (int)LoadLocalBag.ShengHun)
        {
            ManagerController.my.Go(scentype.Hupgrade2, "Hupgrade2", 0);
        }
        else if (comDate.gCurrBagReturnState == (int)LoadLocalBag.KaIPaiFenJie)
        {
            ManagerController.my.Go(scentype.kapaifenjie, "kapaifenjie", 0);
        }
    }
    /// <summary>
    /// 卡牌选择 
    /// </summary>
    /// <param name="isCheck"></param>
    private void OnClickSelectCard(bool isCheck)
    {
        // The checkbox's parent is named by a 1-based slot number: "3" maps to slot 2. Checked
        // stores 0 (show) and unchecked 1 (hide), the value is saved to PlayerPrefs under the
        // slot's key, and the bag is rebuilt. A name outside the array leaves everything
        // unchanged.
        Transform pUI = UICheckbox.current.transform.parent;

        for (int i = 0; i < m_ucSelectCard.Length; ++i)
        {
            if (int.Parse(pUI.name) - 1 == i)
            {
                SelectType.GetInstance().m_arrCardSelect[i] = isCheck ? 0 : 1;
                PlayerPrefs.SetInt(SelectType.PR_CARDSELECT[i], SelectType.GetInstance().m_arrCardSelect[i]);
                ReFreshBag();
                break;
            }
        }
    }
    /// <summary>
    /// 装备选择
    /// </summary>
    /// <param name="isCheck"></param>
    private void OnClickSelectEquip(bool isCheck)
    {
        // Same mapping for equipment quality slots, saved under PR_EQUIPSELECT.
        Transform pUI = UICheckbox.current.transform.parent;

        for (int i = 0; i < m_ucSelectEquip.Length; ++i)
        {
            if (int.Parse(pUI.name) - 1 == i)
            {
                SelectType.GetInstance().m_arrEquipSelect[i] = isCheck ? 0 : 1;
                PlayerPrefs.SetInt(SelectType.PR_EQUIPSELECT[i], SelectType.GetInstance().m_arrEquipSelect[i]);
                ReFreshBag();
                break;
            }
        }
    }
    /// <summary>
    /// 物品选择
    /// </summary>
    /// <param name="isCheck"></param>
    private void OnClickSelectItem(bool isCheck)
    {
        // Same mapping for the item filter slots, saved under PR_ITEMSELECT.
        Transform pUI = UICheckbox.current.transform.parent;

        for (int i = 0; i < m_ucSelectItem.Length; ++i)
        {
            if (int.Parse(pUI.name) - 1 == i)
            {
                SelectType.GetInstance().m_arrItemSelect[i] = isCheck ? 0 : 1;
                PlayerPrefs.SetInt(SelectType.PR_ITEMSELECT[i], SelectType.GetInstance().m_arrItemSelect[i]);
                ReFreshBag();
                break;
            }
        }
    }


    /// <summary>
    /// Exchange entry ID chosen by OnDuiHuanClick and sent later by Exchange or ExchangeAll once
    /// the dialog is confirmed.
    /// </summary>
    private int nid = 0;
    private void OnDuiHuanClick(GameObject obj)
    {
        // Nothing happens when CheckedPackage() returns true. Otherwise the item's server ID is
        // read from "LblIndex" and the first exchange entry whose DemandItemId equals the item's
        // template ID is used. Type 1 rewards need a free card slot and type 2 rewards a free
        // equipment slot. The dialog calls Exchange on this object, and nid is stored before the
        // player answers.
        if (gameMain.GetComponent<CheckPackage>().CheckedPackage())
        {
            return;
        }
        int severID = int.Parse(obj.transform.parent.FindChild("LblIndex").GetComponent<UILabel>().text);
        for (int i = 0; i < playerValue.myItems.Count; i++)
        {
            if (severID == playerValue.myItems[i].index)
            {
                //依次遍历兑换表
                foreach (KeyValuePair<int, ChuMoDuiHuanData> kvs in MyData.ChuMoDuiHuanList)
                {
                    ChuMoDuiHuanData data = kvs.Value;
                    //查找兑换所需id是所选择的道具id时
                    if (data.DemandItemId == playerValue.myItems[i].id)
                    {
                        if (data.nType == 1)
                        {
                            if (playerValue.myCards.Count >= playerValue.cardBagMax)
                            {
                                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "卡片已满", null, null);
                                return;
                            }
                        }
                        if (data.nType == 2)
                        {
                            if (playerValue.myEquips.Count >= playerValue.equipBagMax)
                            {
                                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "装备已满", null, null);
                                return;
                            }
                        }
                        comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_DuiHuang, "兑换", this.gameObject, "Exchange");
                        nid = data.nId;
                        return;
                    }
                }
            }
        }
    }

    private void Exchange()
    {
        // The request is a JSON object with Type and ID followed by "\r". The success message is
        // shown in the same call, before any reply comes back.
        Hashtable send = new Hashtable();
        send["Type"] = (int)MessageAll.Boss_DuiHuanJiangLi_C2S;
        send["ID"] = nid;
        string str_Msg = Manager.WebServer.Json(send) + "\r";
        gameMain.GetComponent<ConnectServer>().AsyncSend(str_Msg);
        comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜您兑换成功", null, null);
    }
    private void ExchangeAll()
    {
        // Same request shape as Exchange, but with the exchange-all message type.
        Hashtable send = new Hashtable();
        send["Type"] = (int)MessageAll.Boss_DuiHuanJiangLiAll_C2S;
        send["ID"] = nid;
        string str_Msg = Manager.WebServer.Json(send) + "\r";
        gameMain.GetComponent<ConnectServer>().AsyncSend(str_Msg);
        comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "恭喜您全部兑换成功", null, null);
    }

    /// <summary>
    /// 卡牌排序
    /// </summary>
    /// <param name="pba1"></param>
    /// <param name="pba2"></param>
    /// <returns></returns>
    private int SortCard(CardValue pba1, CardValue pba2)
    {
        // Comparison for sorting cards: a higher star count comes first (5 against 3 returns -1),
        // and at equal stars the lower nXiYouDu comes first. Null handling: both null returns 1,
        // only the first null returns 0, only the second null returns 1. Team slot positions are
        // written to nPosition but do not affect the result.
        if (pba1 == null)
        {
            if (pba2 == null)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        if (pba2 == null)
        {
            return 1;
        }

        CardData cd1 = new CardData();
        MyData.GetCard(pba1.id, out cd1);
        for (int i = 0; i < playerValue.zxValue.nCard.Length; i++)
        {
            if (playerValue.zxValue.nCard[i] == pba1.index)
            {
                cd1.nPosition = i;
                break;
            }
        }

        CardData cd2 = new CardData();
        MyData.GetCard(pba2.id, out cd2);
        for (int i = 0; i < playerValue.zxValue.nCard.Length; i++)
        {
            if (playerValue.zxValue.nCard[i] == pba2.index)
            {
                cd2.nPosition = i;
                break;
            }
        }

        if (cd1.nStar != cd2.nStar)
        {
            print(cd1.nStar + "++++++++++++++++++++" + cd2.nStar);
            if (cd1.nStar > cd2.nStar)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        if (cd1.nXiYouDu != cd2.nXiYouDu)
        {
            if (cd1.nXiYouDu > cd2.nXiYouDu)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        return 0;
    }







}
