/*
 * Fills a card detail panel with level, life, leader, attack, source text and skill icons. Awake
 * gets the shared components from the persistent "DontDestory" object and reads ComChainingDate
 * state. From that state it fills the panel either from an owned card (InitHdeploy) or, for return
 * state 7, from template data with interaction turned off (ShowInitData). Update runs InitHdeploy
 * again whenever another component sets IsInitJIemian. The button handlers write ComChainingDate
 * fields and then call ManagerController.my.Go. BtnReturn chooses its destination from
 * gHdeployReturnState.
 */
using UnityEngine;

public class Hdeploy2 : MonoBehaviour
{
    GameObject messageMain;
    LocatValue playerValue;
    LoadData loadData;
    ComChainingDate comDate;
	CommonData comDateMsgBox;
	MsgReceipt msgReceipt;
	CardValue cardValue;
	CardData cardData;
	SkillData skillData;
	
	public Card m_card;
	public UILabel m_ulLv;
	public UILabel m_ulHp;
	public UILabel m_ulLeader;
	public UILabel m_ulAtk;
	public UILabel m_ulSource;
	
	public UITexture[] m_utActSkills;
	public UITexture[] m_utTilSkills;
	
	public GameObject goHelp;
	public GameObject goKapai;
	public GameObject[] goActSkills;
	public GameObject[] goTilSkills;
	
	public GameObject ObjLabel_juexing;//觉醒信息
	public GameObject Btn_ChangeZhuangbei;
	private string nfang = "fang";//类型
	private string nfu = "fu";
	private string ngong = "gong";
	private string nliao = "liao";
	
	public void Awake()
	{
        messageMain = GameObject.Find("MessageMain");
		
        GameObject objMD = GameObject.Find("DontDestory");
        playerValue = objMD.GetComponent<LocatValue>();
        loadData = objMD.GetComponent<LoadData>();
        comDate = objMD.GetComponent<ComChainingDate>();
		comDateMsgBox = objMD.GetComponent<CommonData>();
		msgReceipt = objMD.GetComponent<MsgReceipt>();

        // This is reset on every entry so no skill slot is selected. MsgSendHdeploy uses this
        // value as an index into SkillAwakeUpList when it sends awakening requests.
        comDate.gCurClickSkillIndexOfCard = -1; //觉醒技能编号

        // Only hdeploy states 2 and 3, or return states 1 and 4, load the owned card. Any other
        // combination leaves the panel as the scene authored it, unless return state 7 applies
        // below.
        if (comDate.gCurHdeployState == 3 || comDate.gCurHdeployState == 2 || comDate.gHdeployReturnState == 1 || comDate.gHdeployReturnState == 4)
        {
             InitHdeploy();
        }

        if (comDate.gHdeployReturnState == 7) //从图鉴进入初始化数据  选择界面不需要
		{
			ShowInitData();
		}

        comDate.gCurrBagReturnState = 0; //默认为战士阵容选择卡牌

	}
	
	public void Start()
	{
		// This uses the same return-state test as ShowInitData, so the awakening label is hidden
		// exactly when template data is shown.
		if(comDate.gHdeployReturnState == 7)
		{
			ObjLabel_juexing.SetActive(false);
		}
	}
	
	private void Update()
    {
        // The flag is consumed, so each setting causes one refresh. Because the selected server id
        // is cleared first, InitHdeploy then runs its lookup with server id -1.
        if (comDate.IsInitJIemian == true)
        {               
            comDate.gCurrBagClickCardSeverId = -1; 
            InitHdeploy();
            comDate.IsInitJIemian = false;
        }
    }
	
	/// <summary>
	/// The bag flags must be written before Go. The bag scene reads them to know it was opened to
	/// pick a hero and where to return.
	/// </summary>
	private void SelectHero()
	{
        comDate.gCurrBagState = 1;
        comDate.IsSelectHeroScene = true;
        comDate.gCurrBagReturnState = 1;

        ManagerController.my.Go(scentype.beibao, "beibao", 0);
	}

    /// <summary>
    /// The box colliders are turned back on first, because ShowInitData turns them off. The three
    /// active-skill slots assume goActSkills has at least three entries.
    /// </summary>
    private void InitHdeploy()
    {
        goKapai.GetComponent<BoxCollider>().enabled = true;
        for (int index = 0; index < 3; ++index)
        {
            goActSkills[index].GetComponent<BoxCollider>().enabled = true;
        }

        // State 3 checks nCrBCardSeverId and state 2 checks gCurrBagClickCardId. The lookup below
        // still uses gCurrBagClickCardSeverId.
        if (((comDate.nCrBCardSeverId == -1) && (comDate.gCurHdeployState == 3))
            || ((comDate.gCurrBagClickCardId == -1) && (comDate.gCurHdeployState == 2)))
        {
            // Returning here leaves every label and texture with whatever it showed before.
            return;
        }

		// GetCardBySeverID fills cardValue through ref. Success fills the panel; failure clears it
		// in the else branch.
		if(playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId, ref cardValue))
		{
			m_card.SetInfo(cardValue);
			Btn_ChangeZhuangbei.SetActive(true);
			
			m_ulLv.text = cardValue.level.ToString();
			m_ulHp.text = cardValue.life.ToString();
			// GetLeader is read from m_card, so SetInfo must run first or the leader value comes
			// from the previous card.
			m_ulLeader.text = m_card.GetLeader().ToString();
			m_ulAtk.text = cardValue.battleValue.ToString();
			comDate.gSkillRestCardSeverId = cardValue.index;
			
			if(loadData.GetCard(cardValue.id, out cardData))
			{
				m_ulSource.text = cardData.strSource.ToString();
				
				// The three slots use the template card's TalentSkill ids. A slot whose id is not
				// found keeps its old texture and color.
				for(int i = 0; i < 3; ++i)
				{
					if (loadData.GetSkillByID(cardData.TalentSkill[i], out skillData))
					{
						m_utActSkills[i].mainTexture = Resources.Load(ClientGlobe.RP_ACTIVESKILL + skillData.strImgBig) as Texture2D;
                        m_utActSkills[i].color = Color.grey;
                        // The awakening list is indexed by the same gCurrBagClickCardSeverId
                        // used to fetch the card; a non-zero entry means
                        // the slot is awakened and is drawn white, otherwise grey.
                        if (playerValue.SkillAwakeUpList[comDate.gCurrBagClickCardSeverId][i] != 0)
                        {
                            m_utActSkills[i].color = Color.white;
                        }
					}
				}

                
				
				// Talent icons follow the length of the owned card's Skill array, so m_utTilSkills
				// needs at least that many entries.
				for(int i = 0; i < cardValue.Skill.Length; ++i)
				{
					if(loadData.GetSkillByID(cardValue.Skill[i], out skillData))
					{
						m_utTilSkills[i].mainTexture = Resources.Load(ClientGlobe.RP_TILANTSKILL + skillData.strImgBig) as Texture2D;
						m_utTilSkills[i].color = Color.white;
					}
				}
			    
            
		
		    }
		}
        else
        {
			// The labels are emptied and the active slots get a placeholder texture. The
			// talent-skill textures are not changed here.
			m_card.Reset();
			Btn_ChangeZhuangbei.SetActive(false);
			m_ulLv.text = null;
			m_ulHp.text = null;
			m_ulLeader.text = null;
			m_ulAtk.text = null;
			m_ulSource.text = null;
			
            for (int i = 0; i < m_utActSkills.Length; ++i)
			{
				m_utActSkills[i].mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "rongliansuiji") as Texture2D;
                m_utActSkills[i].color = Color.grey;
			}
		    
		}

    }
	/// <summary>
	/// This runs only when the template for nCardID exists and gCurHdeployState is 4. It shows
	/// level-1 template values, not an owned card's values.
	/// </summary>
	private void ShowInitData()
  	{
		if(loadData.GetCard(comDate.nCardID, out cardData) && comDate.gCurHdeployState == 4)
		{
			m_card.CardName.mainTexture = Resources.Load(ClientGlobe.RP_CardName + cardData.nCardName) as Texture2D;
			m_card.m_utKuang.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + cardData.nStar) as Texture2D;
			m_card.m_utIcon.mainTexture = Resources.Load(ClientGlobe.RP_CARD + cardData.strImg) as Texture2D;
			m_card.m_ulCardInfo.text = cardData.m_strDescribe;			
		    if (m_card.nType) 
		    {
                //从图鉴获取卡牌类型
                m_card.nType.gameObject.SetActive(true);
				// nPro values 1, 4, 7, 12, 15 and 18 show "防". Values 2, 5, 8, 13, 16 and 19 show
				// "攻". Values 3, 6 and 9 show "辅". Values 14, 17 and 20 show "疗". For example,
				// nPro 13 gives "攻", and nPro 10 hides the label.
				if(cardData.nPro == 1 || cardData.nPro == 4 || cardData.nPro == 7|| cardData.nPro == 12 || cardData.nPro == 15 || cardData.nPro == 18)
				{
					m_card.nType.text = "防";
				}
				else if(cardData.nPro == 2 || cardData.nPro == 5 || cardData.nPro == 8 || cardData.nPro == 13 || cardData.nPro == 16 || cardData.nPro == 19)
				{
					m_card.nType.text = "攻";
				}
				else if(cardData.nPro == 3 || cardData.nPro == 6 || cardData.nPro == 9)
				{
					m_card.nType.text = "辅";
				}
				else if(cardData.nPro == 14 || cardData.nPro == 17 || cardData.nPro == 20)
				{
					m_card.nType.text = "疗";
				}
				else
				{
					m_card.nType.gameObject.SetActive(false);
				}
						
			}

            // Rarity 5 turns on one effect object, 4 turns on another and 3 turns a third off.
            // Other values leave all three effect objects as they were.
            if (cardData.nXiYouDu == 5)
            {
                m_card.m_goXiWuCardEffect.SetActive(true);
            }
            else if (cardData.nXiYouDu == 4)
            {
                //播放4稀有紫卡特效
                m_card.m_goXiSiCardEffect.SetActive(true);
            }
            else if (cardData.nXiYouDu == 3)
            {
                m_card.m_goXiSanCardEffect.SetActive(false);
                //蓝卡没有特效
            }
			
			m_ulLv.text = "1";
			m_ulHp.text = cardData.nLife.ToString();
			// The larger of the two attacks is shown. For example, nPhyAtk 120 and nMagAtk 150
			// give "150"; on a tie, nMagAtk is used.
			m_ulAtk.text = (cardData.nPhyAtk > cardData.nMagAtk ? cardData.nPhyAtk.ToString() : cardData.nMagAtk.ToString());
			m_ulSource.text = cardData.strSource.ToString();
			// The texture is set only when the skill is found. Color and collider are set for all
			// three slots regardless.
			for(int i = 0; i < 3; ++i)
			{
				if (loadData.GetSkillByID(cardData.TalentSkill[i], out skillData))
				{
					m_utActSkills[i].mainTexture = Resources.Load(ClientGlobe.RP_ACTIVESKILL + skillData.strImgBig) as Texture2D;
				}
				m_utActSkills[i].color = Color.white;
				goActSkills[i].GetComponent<BoxCollider>().enabled = false;
			}
			
			goHelp.SetActive(false);
			goKapai.GetComponent<BoxCollider>().enabled = false;
			Btn_ChangeZhuangbei.SetActive(false);
			// Exactly five talent slots get fixed textures and no click handling, so goTilSkills
			// and m_utTilSkills need at least five entries.
			for(int i = 0; i < 5; ++i)
			{
				goTilSkills[i].GetComponent<BoxCollider>().enabled = false;
			}
			m_utTilSkills[0].mainTexture = Resources.Load(ClientGlobe.RP_TILANTSKILL + "luzhongjin") as Texture2D;
		    m_utTilSkills[1].mainTexture = Resources.Load(ClientGlobe.RP_TILANTSKILL + "wenrutaishan") as Texture2D;
			m_utTilSkills[2].mainTexture = Resources.Load(ClientGlobe.RP_TILANTSKILL + "yichangkangfen") as Texture2D;
			m_utTilSkills[3].mainTexture = Resources.Load(ClientGlobe.RP_TILANTSKILL + "cibeirenxin") as Texture2D;
			m_utTilSkills[4].mainTexture = Resources.Load(ClientGlobe.RP_TILANTSKILL + "jianrenbuqu") as Texture2D;

            // The Unity object test checks whether textureName is assigned. This block also
            // expects textureTypeBack and textureType to be assigned.
            if (m_card.textureName)
            {
                m_card.textureName.enabled = true;
                m_card.textureName.mainTexture = Resources.Load(ClientGlobe.RP_CardName + cardData.nCardName) as Texture2D;

                m_card.textureTypeBack.enabled = true;
                m_card.textureTypeBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeBackString(cardData.nType)) as Texture2D;

                m_card.textureType.enabled = true;
                m_card.textureType.GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeString(cardData.nType)) as Texture2D;
            }

		}
	}
	
	/// <summary>
	/// This only shows an error box; nothing else changes.
	/// </summary>
	private void OnClickTalentReset()
	{	
		comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"此功能暂未开放",null,null);
	}
		
	private void OnClickToZhuangbei()
	{
		// bRefesh is set before the scene switch so the equipment scene can see it on load.
		comDate.bRefesh = true;
        ManagerController.my.Go(scentype.zhuangbei, "zhuangbei", 0);
	}
	
	private void OnClickSkill()
	{
		// A negative server id means no card is selected, so a message from MsgBoxInfoList is
		// shown instead of opening the awakening scene.
		if(comDate.gCurrBagClickCardSeverId < 0 )
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content,null,null);
		}
		else
		{
			// The eat-card id is cleared and the return state is set to 1 before Go, so the
			// awakening scene starts with no card chosen to consume.
			comDate.gCurEatSkillOfCardServerId = -1;
			comDate.gCurrBagReturnState = 1;
            ManagerController.my.Go(scentype.Juexing, "Juexing", 0);
		}
	}
	
	private void BtnReturn()
	{
		// The selection is cleared before leaving, so the next entry does not load the old card.
		comDate.IsSelectHeroScene = false; //选择界面停止招募，刷新数据
		comDate.gCurrBagClickCardSeverId = -1;
		// Return states 0 and 2 both go to zhuye; state 2 also sets the bag flags. State 3 and any
		// unlisted value stay in this scene.
		switch (comDate.gHdeployReturnState)
		{
			case 0:
                ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
				break;
			case 1:
                ManagerController.my.Go(scentype.Hinfo, "Hinfo", 0);
				break;
			case 2:
				comDate.gCurrBagState = 1;
                comDate.gCurrBagReturnState = 1;
                ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
				break;
			case 3:
				break;
			case 4:
                ManagerController.my.Go(scentype.friend, "friend", 0);
				break;
			case 5:
                ManagerController.my.Go(scentype.Addfriend, "Addfriend", 0);
				break;
			case 6:
                ManagerController.my.Go(scentype.Recommendfriend, "Recommendfriend", 0);
				break;
			case 7:
                ManagerController.my.Go(scentype.tujian, "tujian", 0);
				break;
			case 8:
                ManagerController.my.Go(scentype.Ronglian, "Ronglian", 0);
				break;
			default:
				break;
		}
	}
	

}
