/*
 * Drives a card level-up screen: the player picks a target card and up to six cards to consume.
 * The screen then previews the resulting level, stats and gold cost, and sends a request through
 * HinfoMsgCtoS. Shared state lives on the persistent DontDestory object: ComChainingDate holds the
 * chosen target and the list of consumed card indices, LocatValue holds the player's cards and
 * gold, and LoadData holds the card tables. InitHinfoLvUp fills the current stats first, then
 * InitEatCard fills the slots and calls SetPrivewInfo for the preview. When MsgReceipt reports
 * changed card attributes, Update plays the bar animation and then rebuilds both views.
 */
using System.Collections.Generic;
using UnityEngine;

public class HinfoLvUpControl : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the instance that woke last, giving other scripts static access to the
    /// screen.
    /// </summary>
    public static HinfoLvUpControl my;
    private ComChainingDate ComDate;
    private LocatValue playerValue;
    private LoadData MyData;
    private HinfoMsgCtoS HinfoMsg;
    private MsgReceipt myReceipt;
    public Card m_card;
    private CommonData comDateBox;

    public UILabel m_ulLevel, m_ulHp, m_ulAtk_w, m_ulAtk_f;
    public UIFilledSprite m_ufsExp_current, m_ufsExp_privew;
    public UILabel m_ulExp, m_ulMaxLevelExp;
    public HifoCard[] m_HifoCards;

    public UILabel m_ulCostMoney;

    /// <summary>
    /// Gold cost of the current preview, four per experience point; it is compared against
    /// playerValue.gold before any level-up request is sent.
    /// </summary>
    private int NeedMoney = 0;

    /// <summary>
    /// Level the bar animation has reached; SetPrivewInfo starts it at the card's level and
    /// StartLevelUp steps it until it equals m_nPrivewLv.
    /// </summary>
    private int m_nCurrentLv;
    private int m_nPrivewLv;
    /// <summary>
    /// Bar fraction recorded when the preview was built: the card's current experience ratio if no
    /// level is gained, otherwise 0. The last animation phase stops once the bar reaches it.
    /// </summary>
    private float m_fExpPre;
    public List<HifoCard> allHinfoCards = new List<HifoCard>();
    /// <summary>
    /// Becomes true when the bar animation has finished; Update then clears the effect and reloads
    /// the view instead of animating again.
    /// </summary>
    private bool m_bSwitchLevelUp;
    public GameObject m_gFX_levelupPrefab;
    private GameObject m_gFX_levelup;
    /// <summary>
    /// Set by SetPrivewInfo when the preview level reaches 10 above the player's level; both send
    /// paths refuse while it is set, and InitTx clears it.
    /// </summary>
    bool IsTrueShengjiCard;//是否吞噬到神将了

    /// <summary>
    /// Set by SetPrivewInfo when the target is at level 120; InitEatCard resets it before each
    /// preview.
    /// </summary>
    bool IsManji;   //满级卡牌已经不能升级的判断
    public GameObject Kapaishengji;

    public GameObject xObjKuaisuSJ;
    //选择吞噬卡牌
    public GameObject xButton_shengji;
    //快速吞噬

    string Str_m_ulLevel;
    /// <summary>
    /// Last plain numeric texts of the stat labels. Once a preview has appended a coloured "+N"
    /// suffix, int.TryParse fails on the label, so these saved values supply the base number for
    /// the next preview.
    /// </summary>
    string Str_m_ulHp;
    string Str_m_ulAtk_w;
    string Str_m_ulAtk_f;
    string Str_m_ulExp;
    string Str_m_ulMaxLevelExp;

    public void Awake()
    {
        my = this;
        m_bSwitchLevelUp = false;
        m_ufsExp_current.fillAmount = 0; //初始卡牌经验条为空
        // All shared components come from the persistent object found by this exact name.
        GameObject xObjDontDestroy = GameObject.Find("DontDestory");
        HinfoMsg = GameObject.Find("Hupgrade2MessageMain").GetComponent<HinfoMsgCtoS>();
        playerValue = xObjDontDestroy.GetComponent<LocatValue>();
        MyData = xObjDontDestroy.GetComponent<LoadData>();
        ComDate = xObjDontDestroy.GetComponent<ComChainingDate>();
        comDateBox = xObjDontDestroy.GetComponent<CommonData>();
        if (xObjDontDestroy)
        {
            myReceipt = xObjDontDestroy.GetComponent<MsgReceipt>();
        }

        // -1 marks each consumed-card slot as holding no bag entry.
        for (int i = 0; i < m_HifoCards.Length; ++i)
        {
            m_HifoCards[i].m_nBagIndex = -1;
        }
        Kapaishengji.SetActive(false);
        if (m_gFX_levelup != null)   //消除升级残留特效
        {
            Destroy(m_gFX_levelup);
        }
        m_nPrivewLv = 0;
        // Starts the two-state quick button in its auto-select state; OnSelectCardUpLevel branches
        // on this exact label text.
        xObjKuaisuSJ.gameObject.GetComponentInChildren<UILabel>().text = "快速升级";
        // Current stats must be filled first, because SetPrivewInfo (reached through InitEatCard)
        // reads the plain numbers back from these labels.
        InitHinfoLvUp();
        InitEatCard();
    }

    /// <summary>
    /// Returns effects, the cost label and the level-limit flag to their idle state.
    /// </summary>
    public void InitTx()
    {
        m_card.m_goXiSiCardEffect.gameObject.SetActive(false);
        m_card.m_goXiSiCardEffect.gameObject.SetActive(false);
        m_card.m_goXiWuCardEffect.gameObject.SetActive(false);
        // NGUI colour tags: [rrggbb] starts a colour and [-] ends it; the cost part shows 0.
        m_ulCostMoney.text=playerValue.gold+"  [00ffff]/[-]  [00ff10]0[-]";
        if (Kapaishengji != null)
        {
            Kapaishengji.gameObject.SetActive(false);
        }
        IsTrueShengjiCard = false;
    }

    void Update()
    {
        // Polled each frame. The flag stays set across frames, so StartLevelUp keeps advancing the
        // bar until m_bSwitchLevelUp turns true, and only a later frame clears the flag and
        // reloads the view.
        if (myReceipt.CardAttrChange == true) //是否收到后台消息
        {
            xObjKuaisuSJ.gameObject.GetComponentInChildren<UILabel>().text = "快速升级";
            m_ufsExp_privew.fillAmount = 0;         //经验预览净化
            if (!m_bSwitchLevelUp)                  //准备升级动画
            {
                StartLevelUp();
            }
            else                                    //清除动画
            {
                if (m_gFX_levelup != null)
                {
                    Destroy(m_gFX_levelup);
                    m_gFX_levelup = null;
                }
                myReceipt.CardAttrChange = false;
                InitHinfoLvUp();
                InitEatCard();
            }
        }

        // This flag is raised on ComChainingDate by other code; both bars are emptied once and the
        // flag is consumed.
        if (ComDate.IsShengjiBtnClick)
        {
            m_ufsExp_current.fillAmount = 0;
            m_ufsExp_privew.fillAmount = 0;
            ComDate.IsShengjiBtnClick = false;
        }
    }

    /// <summary>
    /// Advances the experience bar by one frame. While levels remain to gain, the bar fills in a
    /// quarter second per level, wrapping to 0 and counting a level each time it is full. On the
    /// final level it fills at one unit per second until it reaches m_fExpPre. Example: current
    /// level 4 and preview level 6 give two quarter-second sweeps, then the last phase.
    /// </summary>
    void StartLevelUp()
    {
        if (m_nPrivewLv > m_nCurrentLv)
        {
            m_ufsExp_current.fillAmount += Time.deltaTime * 4;
            if (m_ufsExp_current.fillAmount >=1)
            {
                m_nCurrentLv += 1;
                m_ufsExp_current.fillAmount = 0;
            }
        }
        else if (m_nPrivewLv == m_nCurrentLv)
        {
            m_ufsExp_current.fillAmount += Time.deltaTime;
            if (m_ufsExp_current.fillAmount >=m_fExpPre)
            {
                m_bSwitchLevelUp = true;
            }
        }
    }


    /// <summary>
    /// Finds the target among the player's cards by server index and writes its level, experience,
    /// experience left to maximum, life and attacks to the labels. It returns without changes if
    /// nothing is selected or the card data is missing.
    /// </summary>
    public void InitHinfoLvUp()
    {
        int nSelectHinfoId = ComDate.GetSelectHinfoServerID();
        if (nSelectHinfoId == -1)
        {
            return;
        }
        for (int i = 0; i < playerValue.myCards.Count; ++i)
        {
            int nSelectIndex = playerValue.myCards[i].index;
            if (nSelectHinfoId == nSelectIndex)
            {
                int nId = playerValue.myCards[i].id;
                CardData cardData = new CardData();
                CardAbilityData cardAbilityData = new CardAbilityData();
                CardJobCoefData cardJobCoefData = new CardJobCoefData();
                if (MyData.GetCard(nId, out cardData) == false)
                {
                    return;
                }
                m_card.SetInfo(playerValue.myCards[i]);
                int currentNeedExp = playerValue.GetLvExpByAttr(playerValue.myCards[i].level, cardData.nXiYouDu);
                // Clamped to 1 so the fill division below never divides by zero or by a negative
                // requirement.
                currentNeedExp = currentNeedExp <= 0 ? 1 : currentNeedExp;
                int nPhyAtk = cardData.nPhyAtk;
                int nMagAtk = cardData.nMagAtk;
                int nLife = cardData.nLife;

                m_ulLevel.text = playerValue.myCards[i].level.ToString();
                m_ulExp.text = playerValue.myCards[i].experience.ToString();
                // Level 120 shows nothing left to earn.
                if (playerValue.myCards[i].level == 120)
                {
                    m_ulMaxLevelExp.text = "0";
                }
                else
                {
                    m_ulMaxLevelExp.text = GetMaxLvNeedExp(cardData, playerValue.myCards[i].level, playerValue.myCards[i].experience).ToString();
                }
                m_ulHp.text = playerValue.myCards[i].life.ToString();
                m_ulAtk_w.text = m_card.GetWAtk().ToString();
                m_ulAtk_f.text = m_card.GetFAtk().ToString();
                // Star ranks 1 to 5 at levels 20, 35, 50, 65 and 80 show a full bar instead of the
                // experience ratio.
                if (
                    (cardData.nStar == 1 && playerValue.myCards[i].level == 20) ||
                    (cardData.nStar == 2 && playerValue.myCards[i].level == 35) ||
                    (cardData.nStar == 3 && playerValue.myCards[i].level == 50) ||
                    (cardData.nStar == 4 && playerValue.myCards[i].level == 65) ||
                    (cardData.nStar == 5 && playerValue.myCards[i].level == 80)
                    )
                {
                    m_ufsExp_current.fillAmount = 1;
                }
                else
                {
                    m_ufsExp_current.fillAmount = (float)playerValue.myCards[i].experience / currentNeedExp;
                }
                m_ufsExp_privew.fillAmount = 0;
                break;
            }
        }
    }

    /// <summary>
    /// Fills the consumed-card slots in list order. Filled slots get the card icon and a frame
    /// chosen by star count; the rest get the empty frame. With at least one card chosen, it then
    /// rebuilds the preview for the target.
    /// </summary>
    public void InitEatCard()
    {

             IsManji = false;
        for (int i = 0; i < m_HifoCards.Length; ++i)
        {
            if (i < ComDate.m_nArrSelectEatCardUID.Count)
            {
                m_HifoCards[i].m_usIcon.gameObject.SetActive(true);
                CardData cardData = new CardData();
                int index = GetCardIndex(ComDate.m_nArrSelectEatCardUID[i]);
                if (MyData.GetCard(playerValue.myCards[index].id, out cardData))
                {
                    m_HifoCards[i].m_usIcon.mainTexture = Resources.Load<Texture2D>(ClientGlobe.RP_FACE + cardData.strIcon);
                    m_HifoCards[i].m_usKuang.mainTexture = Resources.Load<Texture2D>(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + cardData.nStar);
                }
            }
            else
            {
                m_HifoCards[i].m_usIcon.gameObject.SetActive(false);
                m_HifoCards[i].m_usKuang.mainTexture = Resources.Load<Texture2D>(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SNKUANG);
            }
        }
        // With no consumed cards, the preview and cost labels are left as they are.
        if (ComDate.m_nArrSelectEatCardUID.Count == 0)
        {
            return;
        }
        CardData cardData2 = new CardData();
        int index2 = GetCardIndex(ComDate.GetSelectHinfoServerID());
        if (MyData.GetCard(playerValue.myCards[index2].id, out cardData2))	//设置预览效果
        {
            SetPrivewInfo(index2, cardData2);
        }
    }

    /// <summary>
    /// Maps a server index to a position in playerValue.myCards, or -1 when no card carries it;
    /// callers here use the result directly as a list index.
    /// </summary>
    private int GetCardIndex(int uID)
    {
        for (int i = 0; i < playerValue.myCards.Count; ++i)
        {
            if (uID == playerValue.myCards[i].index)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Computes the level the target would reach after consuming the chosen cards, the stats at
    /// that level and the gold cost, then rewrites the labels as "value +delta". Example: one
    /// consumed card at level 3, with level needs of 10 and 20 and a base exp of 50, is worth 80.
    /// The target's own 5 exp makes 85, so the cost is 340.
    /// </summary>
    private void SetPrivewInfo(int index, CardData m_CardData)
    {
        CardData CD = new CardData();
        CardAbilityData cardAbilityData = new CardAbilityData();
        CardJobCoefData cardJobCoefData = new CardJobCoefData();
        int getExp = 0;
        int myExp = 0;
        int nLv = playerValue.myCards[index].level;
        // A level-120 card gets no preview; only IsManji is set.
        if (nLv == 120)
        {
            IsManji = true;
            return;
        }
        int nPhyAtk = m_CardData.nPhyAtk;
        int nMagAtk = m_CardData.nMagAtk;
        int nLife = m_CardData.nLife;

        foreach (int uID in ComDate.m_nArrSelectEatCardUID)
        {
            if (MyData.GetCard(playerValue.myCards[GetCardIndex(uID)].id, out CD))
            {
                // A consumed card is worth every experience requirement below its level plus its
                // base nExp value.
                getExp += GetCardAllExp(CD, playerValue.myCards[GetCardIndex(uID)].level) + CD.nExp;
            }
        }
        myExp = getExp + playerValue.myCards[index].experience;
        // getExp now also includes the target's own experience, so both the cost and the "+N"
        // experience label count it.
        getExp += playerValue.myCards[index].experience;
        // Spends experience level by level. Continuing the example from level 1 with needs of 10,
        // 20, 30 and 40: 85 becomes 75, 55 and then 25, and the loop stops at level 4 because 25
        // is below 40. Reaching nLvMax ends the loop with myExp set to the last requirement.
        while (true)
        {
            int needExp = playerValue.GetLvExpByAttr(nLv, m_CardData.nXiYouDu);
            if (myExp < needExp)
            {
                break;
            }
            myExp -= needExp;
            ++nLv;
            //升级后卡牌等级不能超过玩家等级
            if (nLv >= 10 + playerValue.level)
            {
                IsTrueShengjiCard = true;
            }
            if (CheckLv(m_CardData.nLvMax, nLv))
            {
                myExp = needExp;
                break;
            }
        }
        //升级后卡牌等级不能超过玩家等级
        if (nLv >= 10 + playerValue.level)
        {
            IsTrueShengjiCard = true;
        }
        Debug.Log("玩家等级" + playerValue.level);
        Debug.Log("卡牌升级后卡牌等级" + nLv);
        // StartLevelUp reads this as the level the animation climbs to.
        m_nPrivewLv = nLv;
        if (MyData.GetCardAbility(nLv, out cardAbilityData) == false
            || MyData.GetCardJobCoef(m_CardData.nPro, out cardJobCoefData) == false)
        {
            Debug.LogError("卡牌能力或者职业系数表读取错误");
            return;
        }
        int xi;
        // Each label is saved only while it still holds a plain number, before any preview suffix
        // was appended.
        if (int.TryParse(m_ulExp.text, out xi))
        {
            Str_m_ulExp = m_ulExp.text;
        }
        if (int.TryParse(m_ulLevel.text, out xi))
        {
            Str_m_ulLevel = m_ulLevel.text;
        }
        if (int.TryParse(m_ulAtk_w.text, out xi))
        {
            Str_m_ulAtk_w = m_ulAtk_w.text;
        }
        if (int.TryParse(m_ulAtk_f.text, out xi))
        {
            Str_m_ulAtk_f = m_ulAtk_f.text;
        }
        if (int.TryParse(m_ulHp.text, out xi))
        {
            Str_m_ulHp = m_ulHp.text;
        }
        // Professions up to Doctor scale physical attack, and those after it up to Abirthrone
        // scale magic attack; life is scaled for every card. Star and rarity are used as 1-based
        // indices, so both must be at least 1.
        if (m_CardData.nPro > 0 && m_CardData.nPro <= (int)E_Profession.Doctor)
        {
            nPhyAtk = (int)(int.Parse(cardAbilityData.m_lStarData[m_CardData.nStar - 1].m_nAtk.ToString()) * playerValue.GetProfession(nLv, cardJobCoefData, 4) * MyData.m_CardRareCoefData.m_fArrRareCoef[m_CardData.nXiYouDu - 1]);
        }
        else if (m_CardData.nPro > (int)E_Profession.Doctor && m_CardData.nPro <= (int)E_Profession.Abirthrone)
        {
            nMagAtk = (int)(int.Parse(cardAbilityData.m_lStarData[m_CardData.nStar - 1].m_nAtk.ToString()) * playerValue.GetProfession(nLv, cardJobCoefData, 3) * MyData.m_CardRareCoefData.m_fArrRareCoef[m_CardData.nXiYouDu - 1]);
        }
        nLife = (int)(int.Parse(cardAbilityData.m_lStarData[m_CardData.nStar - 1].m_nHp.ToString()) * playerValue.GetProfession(nLv, cardJobCoefData, 0) * MyData.m_CardRareCoefData.m_fArrRareCoef[m_CardData.nXiYouDu - 1]);

        // Equipment adds attack only, while life comes from the tables alone. Equip ids that the
        // table lacks are skipped.
        for (int i = 0; i < playerValue.myCards[index].equips.Length; i++)
        {
            EquipData equipData = new EquipData();
            int equipIndex = playerValue.myCards[index].equips[i];
            if (MyData.GetEquip(equipIndex, out equipData) == false)
            {
                continue;
            }
            nPhyAtk += equipData.nPhyAtk;
            nMagAtk += equipData.nMagAtk;
        }
        // Four gold per experience point counted in getExp.
        NeedMoney = getExp * 4;
        m_ulCostMoney.text = playerValue.gold + "  [00ffff]/[-]  [00ff10]" + (getExp * 4) + "[-]";
        // The base number comes from the label while it is still plain, otherwise from the saved
        // copy, so repeated previews do not stack suffixes.
        if (int.TryParse(m_ulExp.text, out xi))
        {
            m_ulExp.text = int.Parse(m_ulExp.text) + "[00ff10] +" + getExp + "[-]";
        }
        else
        {
            m_ulExp.text = int.Parse(Str_m_ulExp) + "[00ff10] +" + getExp + "[-]";
        }
        if (int.TryParse(m_ulLevel.text, out xi))//要升的等级是多少
        {
            m_ulLevel.text = int.Parse(m_ulLevel.text) + "[00ff10] +" + (nLv - playerValue.myCards[index].level) + "[-]";
        }
        else
        {
            m_ulLevel.text = int.Parse(Str_m_ulLevel) + "[00ff10] +" + (nLv - playerValue.myCards[index].level) + "[-]";
        }
        // With no level gained, the current bar keeps the card's experience ratio; otherwise it
        // starts empty so the animation can sweep from 0.
        if (nLv == playerValue.myCards[index].level)
        {
            m_ufsExp_current.fillAmount = (float)playerValue.myCards[index].experience / playerValue.GetLvExpByAttr(playerValue.myCards[index].level, m_CardData.nXiYouDu);
        }
        else
        {
            m_ufsExp_current.fillAmount = 0;
        }
        m_fExpPre = m_ufsExp_current.fillAmount; //可能存放进度条的预备值
        m_nCurrentLv = playerValue.myCards[index].level;
        // The preview bar shows the experience left over at the preview level as a fraction of
        // that level's requirement.
        m_ufsExp_privew.fillAmount = (float)myExp / playerValue.GetLvExpByAttr(nLv, m_CardData.nXiYouDu);
        if (int.TryParse(m_ulAtk_w.text, out xi))
        {
            // Displayed as the base value plus the difference to the recomputed value, which may
            // be negative.
            m_ulAtk_w.text = int.Parse(m_ulAtk_w.text) + "[00ff10] +" + (nPhyAtk - int.Parse(m_ulAtk_w.text)) + "[-]";
        }
        else
        {
            m_ulAtk_w.text = int.Parse(Str_m_ulAtk_w) + "[00ff10] +" + (nPhyAtk - int.Parse(Str_m_ulAtk_w)) + "[-]";
        }
        if (int.TryParse(m_ulAtk_f.text, out xi))
        {
            m_ulAtk_f.text = int.Parse(m_ulAtk_f.text) + "[00ff10] +" + (nMagAtk - int.Parse(m_ulAtk_f.text)) + "[-]";
        }
        else
        {
            m_ulAtk_f.text = int.Parse(Str_m_ulAtk_f) + "[00ff10] +" + (nMagAtk - int.Parse(Str_m_ulAtk_f)) + "[-]";
        }
        if (int.TryParse(m_ulHp.text, out xi))
        {
            m_ulHp.text = int.Parse(m_ulHp.text) + "[00ff10] +" + (nLife - int.Parse(m_ulHp.text)) + "[-]";
        }
        else
        {
            m_ulHp.text = int.Parse(Str_m_ulHp) + "[00ff10] +" + (nLife - int.Parse(Str_m_ulHp)) + "[-]";
        }
    }

    /// <summary>
    /// True once _lv has reached or passed _maxLv.
    /// </summary>
    bool CheckLv(int _maxLv, int _lv)
    {
        if (_lv >= _maxLv)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Marks that the card screen is entered from level-up, then switches scene.
    /// </summary>
    public void OnKapaiClick()
    {
        if (ComDate != null)
        {
            ComDate.IsClickHinfoLvUp = true;
        }
        ManagerController.my.Go(scentype.Hinfo, "Hinfo");
    }

    public void OnBackClick()
    {
        if (ComDate)
        {
            // Clears the level-up target before returning to the main scene.
            ComDate.LvUpHinfoServerID = -1;
        }
        ManagerController.my.Go(scentype.zhuye, "zhuye");
    }


    /// <summary>
    /// Experience still needed to reach nLvMax: what remains of the current level plus every
    /// requirement from lv+1 through nLvMax-1. Example: level 5 with 30 exp, needs of 100 and 120
    /// for levels 5 and 6, and nLvMax 7 give 70 + 120 = 190.
    /// </summary>
    private int GetMaxLvNeedExp(CardData cardData, int lv, int currentExp)
    {
        int needExp = 0;
        needExp = playerValue.GetLvExpByAttr(lv, cardData.nXiYouDu) - currentExp;
        for (int i = lv + 1; i < cardData.nLvMax; ++i)
        {
            needExp += playerValue.GetLvExpByAttr(i, cardData.nXiYouDu);
        }
        return needExp;
    }

    /// <summary>
    /// Total experience spent reaching currentLv, summing the requirements of levels 1 to
    /// currentLv-1. A level-1 card gives 0, and level 3 gives need(1) + need(2).
    /// </summary>
    public int GetCardAllExp(CardData cardData, int currentLv)
    {
        int myCardExp = 0;
        for (int i = 1; i < currentLv; ++i)
        {
            myCardExp += playerValue.GetLvExpByAttr(i, cardData.nXiYouDu);
        }
        return myCardExp;
    }

    /// <summary>
    /// Opens the bag scene to choose cards to consume, with a return state that leads back to card
    /// level-up. Any pending receipt and leftover effect are dropped first.
    /// </summary>
    void OnClickCard()
    {
        myReceipt.CardAttrChange = false;
        if (m_gFX_levelup != null)   //消除升级残留特效
        {
            Destroy(m_gFX_levelup);
            m_gFX_levelup = null;
        }
        const int nHinfoType = (int)BagReturnStateEnum.CardLevelup;
        if (ComDate.GetSelectHinfoServerID() == -1)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择要升级的卡牌!", null, null);
        }
        else
        {
            ComDate.gCurrBagReturnState = nHinfoType;
            ComDate.gCurrBagState = (int)BagStateEnum.BagCardState;
            ManagerController.my.Go(scentype.beibao, "beibao");
        }
    }

    /// <summary>
    /// Checks in order: not at maximum level, target chosen, consumed cards chosen, enough gold,
    /// target below its nLvMax, and preview within the player-level limit. On success it sends
    /// Card_LvUp_C2S and spawns the level-up effect; the result arrives later through MsgReceipt
    /// and is handled in Update.
    /// </summary>
    void OnLvUpButtonClick()
    {
        Debug.Log("点了升级");
        if (IsManji)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "已经满级了!", null, null);
            return;
        }
        if (ComDate.GetSelectHinfoServerID() == -1)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择要升级的卡牌!", null, null);
            return;
        }

        if (ComDate.m_nArrSelectEatCardUID.Count == 0)
        { 
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择要吞噬的卡牌!", null, null);
            return;
        }
        if (playerValue.gold < NeedMoney)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有足够的金钱!", null, null);
            return;
        }
        ///检测吞噬等级是否达到升级后等级上曾

        for (int i = 0; i < playerValue.myCards.Count; ++i)
        {
            if (ComDate.GetSelectHinfoServerID() == playerValue.myCards[i].index)
            {
                CardData cardData = new CardData();
            
                if (MyData.GetCard(playerValue.myCards[i].id, out cardData))
                {
                    //返回是否是满级卡牌
                    if (playerValue.myCards[i].level >= cardData.nLvMax)
                    {
                        comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "等级已经达到满级!", null, null);
                        return;
                    }
                    if (IsTrueShengjiCard)
                    {
                        comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "升级后神将等级不能高\n于角色等级10级!", null, null);
                        return;
                    }
                    // The index must be set right before SendMsg, which uses it and then resets it
                    // to -1.
                    HinfoMsg.SetHinfoChangeIndex(ComDate.GetSelectHinfoServerID());
                    HinfoMsg.SendMsg(MessageAll.Card_LvUp_C2S);
                    m_gFX_levelup = NGUITools.AddChild(m_card.transform.parent.gameObject, m_gFX_levelupPrefab);
                    // Subtracting (0, -400, 200) moves the effect 400 units up and 200 units lower
                    // on z.
                    m_gFX_levelup.transform.localPosition -= new Vector3(0, -400, 200);
                    if (Kapaishengji != null) {
                        Kapaishengji.SetActive(true);
                    }
                }
            }
        }
        // The cost label is shown as already paid: remaining gold with zero cost.
        m_ulCostMoney.text = (playerValue.gold - NeedMoney) + "  [00ffff]/[-]  [00ff10]0[-]";
    }

    /// <summary>
    /// A two-state button told apart by its label text. In the auto-select state it picks up to six
    /// consumable cards and switches to the confirm state. In the confirm state it runs the same
    /// checks as OnLvUpButtonClick and sends the request.
    /// </summary>
    void OnSelectCardUpLevel(GameObject ObjKuaisuSJ)
    {
        // Keeps the first button object passed in when none was assigned, so Update can reset its
        // label.
        if (xObjKuaisuSJ == null)
        {
            xObjKuaisuSJ = ObjKuaisuSJ;  
        }
        Debug.Log("点了快速升级     " + ObjKuaisuSJ.name);
        if (ObjKuaisuSJ.gameObject.GetComponentInChildren<UILabel>().text == "确定升级")
        {
            if (IsManji)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "已经满级了!", null, null);
                return;
            }
            if (ComDate.GetSelectHinfoServerID() == -1)
            {
                ObjKuaisuSJ.gameObject.GetComponentInChildren<UILabel>().text = "快速升级";
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择要升级的卡牌!", null, null);
                return;
            }
            if (playerValue.gold < NeedMoney)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有足够的金钱!", null, null);
                return;
            }
            if (ComDate.m_nArrSelectEatCardUID.Count == 0)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择要吞噬的卡牌!", null, null);
                return;
            }
         
            for (int i = 0; i < playerValue.myCards.Count; ++i)
            {
                if (ComDate.GetSelectHinfoServerID() == playerValue.myCards[i].index)
                {
                    CardData cardData = new CardData();

                    if (MyData.GetCard(playerValue.myCards[i].id, out cardData))
                    {
                        //返回是否是满级卡牌
                        if (playerValue.myCards[i].level >= cardData.nLvMax)
                        {
                            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "等级已经达到满级!", null, null);
                            return;
                        }
                        if (IsTrueShengjiCard)
                        {
                            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "升级后神将等级不能高\n于角色等级10级!", null, null);
                            return;
                        }
                        HinfoMsg.SetHinfoChangeIndex(ComDate.GetSelectHinfoServerID());
                        HinfoMsg.SendMsg(MessageAll.Card_LvUp_C2S);
                        m_gFX_levelup = NGUITools.AddChild(m_card.transform.parent.gameObject, m_gFX_levelupPrefab);
                        m_gFX_levelup.transform.localPosition -= new Vector3(0, -400, 200);
                        if (Kapaishengji != null) //快速升级特效
                        {
                            // Toggled off and on so the effect restarts even when it was already
                            // active.
                            Kapaishengji.SetActive(false);
                            Kapaishengji.SetActive(true);
                        }
                    }
                }
            }

  }
        else if (ObjKuaisuSJ.gameObject.GetComponentInChildren<UILabel>().text == "快速升级")
        {
            if (ComDate.GetSelectHinfoServerID() == -1)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择要升级的卡牌!", null, null); return;
            }
            // Auto-selection replaces any manual choice, and m_bSwitchLevelUp is reset so the next
            // receipt animates again.
            ComDate.m_nArrSelectEatCardUID.Clear(); //吞噬序列清空
            m_bSwitchLevelUp = false;
            // The first pass takes cards with the listed data IDs. The second pass below takes
            // star-1 cards with nXiYouDu below 3 that are not among those IDs. Locked cards, cards
            // placed in the formation and the target itself are skipped.
            for (int i = 0; i < playerValue.myCards.Count; ++i)  //遍历吞噬自动选择
            {
                CardData cardData = new CardData();
                if (MyData.GetCard(playerValue.myCards[i].id, out cardData))
                {
                    if (cardData.nID == 10032 || cardData.nID == 10033 || cardData.nID == 10034)
                    {
                        bool _isZXCard = false;
                        for (int n = 0; n < playerValue.zxValue.nCard.Length; n++)
                        {
                            if (playerValue.zxValue.nCard[n] == playerValue.myCards[i].index)
                            {
                                _isZXCard = true;
                            }
                        }
                        if (playerValue.myCards[i].locket == 1 || _isZXCard || playerValue.myCards[i].index == ComDate.GetSelectHinfoServerID())
                            continue;
                        // Once six are chosen, the next candidate ends the selection at once, so
                        // the list never exceeds six.
                        if (ComDate.m_nArrSelectEatCardUID.Count < 6)
                        {
                            ComDate.m_nArrSelectEatCardUID.Add(playerValue.myCards[i].index);
                        }
                        else
                        {
                            ObjKuaisuSJ.gameObject.GetComponentInChildren<UILabel>().text = "确定升级";
                            InitEatCard();
                            return;
                        }
                    }
                }
            }
            for (int i = 0; i < playerValue.myCards.Count; ++i)  //遍历吞噬自动选择
            {
                CardData cardData = new CardData();
                if (MyData.GetCard(playerValue.myCards[i].id, out cardData))
                {
                    if (cardData.nXiYouDu < 3 && cardData.nStar == 1 && cardData.nID != 10035 && cardData.nID != 10032 && cardData.nID != 10033 && cardData.nID != 10034)
                    {
                        bool _isZXCard = false;
                        for (int n = 0; n < playerValue.zxValue.nCard.Length; n++)
                        {
                            if (playerValue.zxValue.nCard[n] == playerValue.myCards[i].index)
                            {
                                _isZXCard = true;
                            }
                        }
                        if (playerValue.myCards[i].locket == 1 || _isZXCard || playerValue.myCards[i].index == ComDate.GetSelectHinfoServerID())
                            continue;
                        if (ComDate.m_nArrSelectEatCardUID.Count < 6)
                        {
                            ComDate.m_nArrSelectEatCardUID.Add(playerValue.myCards[i].index);
                        }
                        else
                        {
                            ObjKuaisuSJ.gameObject.GetComponentInChildren<UILabel>().text = "确定升级";
                            InitEatCard();
                            return;
                        }
                    }
                   
                }
               
            }
            // With nothing found, the button stays in the auto-select state.
            if (ComDate.m_nArrSelectEatCardUID.Count == 0)
            {  
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "没有合适的卡牌可吞噬\n可自行添加!", null, null);
                ObjKuaisuSJ.gameObject.GetComponentInChildren<UILabel>().text = "快速升级";
            }
            else
            {
                ObjKuaisuSJ.gameObject.GetComponentInChildren<UILabel>().text = "确定升级";
            }

            // Refreshes the slots and the preview, so NeedMoney is ready for the confirm step.
            InitEatCard();
        }
  

    }
}
