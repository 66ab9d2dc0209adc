/*
 * Drives a skill awakening screen for one card: it shows the card's three talent skills, the tier
 * icons of the selected skill, the chosen sacrifice card and the gold cost, and checks a request
 * before sending Skill_EatCard_C2S. Selection state is shared through the ComChainingDate
 * component on the DontDestory object: nCrBCardSeverId is the card being awakened,
 * gCurClickSkillIndexOfCard the selected slot (0 to 2, or -1 for none), gCurEatSkillOfCardServerId
 * the sacrifice card (-1 for none), and gSelectedLevelUpSkillID the awakened skill held in the
 * slot. Awake fetches the components and then calls InitSkill. Skill buttons change the slot and
 * redraw through InitShowLightIcon and InitAwakeSkill. Update rebuilds the screen when CommonData
 * flags a finished awakening.
 */
using UnityEngine;
using System;

public class AwakeUpSkill : MonoBehaviour
{
	//1级条件
	private int CardAwakeSkill1_FirstLv = 5;
	private int CardAwakeSkill1_SecondLv = 35;
	private int CardAwakeSkill1_ThirdLv = 65;
	private int CardAwakeSkill1_FourthLv =90;

	/// <summary>
	/// Slot 1 thresholds. For example, a level 50 card meets 15 and 45 but not 70, so it has 2 open
	/// tiers.
	/// </summary>
	private int CardAwakeSkill2_FirstLv = 15;
	private int CardAwakeSkill2_SecondLv = 45;
	private int CardAwakeSkill2_ThirdLv = 70;
	private int CardAwakeSkill2_FourthLv =95;

	/// <summary>
	/// Slot 2 thresholds; the top tier needs level 100.
	/// </summary>
	private int CardAwakeSkill3_FirstLv = 25;
	private int CardAwakeSkill3_SecondLv = 55;
	private int CardAwakeSkill3_ThirdLv = 75;
	private int CardAwakeSkill3_FourthLv = 100;
	public int[] LVMax = new int[3]{5,20,50};
	private LocatValue playerValue;
	private LoadData loadData;
	
	private ComChainingDate comDate;
	private CommonData comDateMsgBox;
	private MsgReceipt msgReceipt;
	private MsgSendHdeploy msgSend;
	private GameObject messageMain;
	public UITexture[] LVIcon;
	public UITexture CardIcon;
	public Press AwakeUpBtn;
	public UITexture[] LevelSkillIcon;
	public UILabel m_ulSkillInfo;
	public Card m_card;
	public UIAtlas m_uaBgAtlas;
	private int clickSkillIndex = -1;
	public UILabel m_ulCost;
	public GameObject m_gFX_SkillPrefab;
	public UILabel m_ulSkillName;

	private GameObject gameobj;

	/// <summary>
	/// Set by OnClickAwake just before the request is sent. The next InitAwakeSkill that draws the
	/// highest lit tier plays the effect once and then clears the flag.
	/// </summary>
	private bool m_bIsAwakeSkill;
	public void Awake()
	{
		gameobj = GameObject.Find("DontDestory");

		msgSend = new MsgSendHdeploy ();
		messageMain=GameObject.Find("JuexingMessageMain");

		// The shared components must be fetched before InitSkill runs, because it reads all of
		// them.
		playerValue=gameobj.GetComponent<LocatValue>();

		loadData=gameobj.GetComponent<LoadData>();
		comDate = gameobj.GetComponent<ComChainingDate>();
		comDateMsgBox=gameobj.GetComponent<CommonData>();
		
		//消息监听类
		msgReceipt = gameobj.GetComponent<MsgReceipt>();
		// A missing MsgReceipt is only logged and does not stop initialisation.
		if (msgReceipt == null) {
			Debug.Log("is null");
		}
	
		InitSkill();
	}

	//初始化界面信息
	private void InitSkill()
	{
		// Rebuilds the screen from ComChainingDate: the three slot icons, the selected slot's
		// tiers, and the sacrifice card with its cost. The card widget is reset only when no
		// sacrifice card is chosen, so a card picked in the bag survives the rebuild.
		if (comDate.gCurEatSkillOfCardServerId == -1) {
			m_card.Reset();
		}
		CardValue cv = new CardValue () ;
		CardData cd= new CardData();
		SkillData sd= new SkillData();
		// The awakened card's static data supplies the TalentSkill ids used for the slot artwork.
		playerValue.GetCardBySeverID(comDate.nCrBCardSeverId,ref cv);
		loadData.GetCard(cv.id,out cd);

		for ( int i=0;i<3;i++ ){
		//根据ID获取技能
		if(!loadData.GetSkillByID(cd.TalentSkill[i],out sd)){
			Debug.LogError("SkillData Err:"+cd.TalentSkill[i]);
		}
			LVIcon[i].mainTexture=Resources.Load(ClientGlobe.RP_ACTIVESKILL+sd.strImgBig) as Texture2D;
			// Each slot starts grey and turns white only when the player's SkillAwakeUpList entry
			// for this card and slot is non-zero.
			LVIcon[i].color = Color.grey;
			
			if(playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][i] != 0)
			{
				LVIcon[i].color = Color.white;
			}
		}
		//选择那个法术
		if (comDate.gCurClickSkillIndexOfCard != -1) {
			// The tier row is redrawn only when a slot is selected.
			InitAwakeSkill (comDate.gCurClickSkillIndexOfCard);
		}
		//选卡
		if (comDate.gCurEatSkillOfCardServerId != -1) {
			CardValue cvc = new CardValue () ;
			if(playerValue.GetCardBySeverID(comDate.gCurEatSkillOfCardServerId,ref cvc))
			{
				m_card.SetInfo(cvc);
			}


			// The cost is for the next tier. The current skill's nWakeUpID gives its successor,
			// and the successor's nLV keys SkillAwakeUpList. For example, a slot whose successor
			// is level 3 shows the Money of key 3. If the current skill lookup yields null, the
			// flat 2000 is shown instead.
			loadData.GetSkillByID(playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][comDate.gCurClickSkillIndexOfCard],out sd);
			
			if(sd != null)
			{
				loadData.GetSkillByID(sd.nWakeUpID,out sd);
				SkillAwakeUp skill = new SkillAwakeUp();
				if(sd != null && loadData.SkillAwakeUpList.TryGetValue(sd.nLV,out skill))
				{
					m_ulCost.text = skill.Money.ToString();
				}
			}
			else
			{
				m_ulCost.text = "2000";
			}
		}
	}
//显示亮的icon
	private void InitShowLightIcon()
	{
		// Runs the same slot-icon pass as InitSkill but leaves the tier row and the sacrifice card
		// alone. Skill buttons call it to reset the three icons before lighting the clicked one.
		CardValue cv = new CardValue () ;
		CardData cd= new CardData();
		SkillData sd= new SkillData();
		playerValue.GetCardBySeverID(comDate.nCrBCardSeverId,ref cv);
		loadData.GetCard(cv.id,out cd);
		
		for ( int i=0;i<3;i++ ){
			//根据ID获取技能
			if(!loadData.GetSkillByID(cd.TalentSkill[i],out sd)){
				Debug.LogError("SkillData Err:"+cd.TalentSkill[i]);
			}
			LVIcon[i].mainTexture=Resources.Load(ClientGlobe.RP_ACTIVESKILL+sd.strImgBig) as Texture2D;
			LVIcon[i].color = Color.grey;
			
			if(playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][i] != 0)
			{
				LVIcon[i].color = Color.white;
			}
		}
	}
	//初始化觉醒技能
	private void InitAwakeSkill(int index)
	{
		// The slot is read from gCurClickSkillIndexOfCard, so callers set that before calling.
		CardValue cv = new CardValue () ;
		SkillData sd= new SkillData();
		CardData cd = new CardData();
		
		playerValue.GetCardBySeverID(comDate.nCrBCardSeverId,ref cv);
		loadData.GetCard(cv.id,out cd);
		
		// The base talent skill gives the default name and description; the loop below overwrites
		// them for each open tier.
		loadData.GetSkillByID(cd.TalentSkill[comDate.gCurClickSkillIndexOfCard],out sd);
		
		m_ulSkillInfo.text = sd.strDsc;
		m_ulSkillName.text = sd.StrName;
		
		// Icons whose index is below the count from GetCanAwakeSkillCount are open tiers, and the
		// rest show a lock. For example, slot 0 with card level 40 gives a count of 2, so icons 0
		// and 1 are open and icons 2 and 3 are locked.
		for (int i=0; i<LevelSkillIcon.Length; ++i)
		{
			if (i < GetCanAwakeSkillCount(cv.level))
			{
				// The slot's awakened skill id is stored in shared state here. OnClickAwake and
				// AwakeUpEvent later read it to pick their tier checks.
				comDate.gSelectedLevelUpSkillID = playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][comDate.gCurClickSkillIndexOfCard];
				
				if(comDate.gSelectedLevelUpSkillID == 0)
				{
					loadData.GetSkillByID(cd.TalentSkill[comDate.gCurClickSkillIndexOfCard],out sd);
					
					LevelSkillIcon[i].color = Color.grey;
				}
				else
				{
					// On the first open tier, sd is still the base talent skill. Once a tier is
					// lit, sd becomes the awakened skill, and its nLV decides the later tiers. For
					// example, with nLV 3, tiers 0 to 2 turn white and tier 3 stays grey.
					if(sd.nLV>i)
					{
						loadData.GetSkillByID(comDate.gSelectedLevelUpSkillID,out sd);
						LevelSkillIcon[i].color = Color.white;

						// The effect appears only on the highest lit tier (nLV - 1), and only once
						// per awakening request, because the flag is cleared here.
						if(sd.nLV-1==i && m_bIsAwakeSkill)
						{
							m_bIsAwakeSkill=false;
							GameObject fx=NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera"),m_gFX_SkillPrefab);
							fx.transform.position=LevelSkillIcon[i].transform.position;
							fx.transform.localPosition-=new Vector3(0f,0f,30000f);

							// The spawned effect is removed after 2 seconds.
							Destroy(fx,2f);
						}
					}
					else
					{
						LevelSkillIcon[i].color = Color.grey;
					}
				}

				// The texture and labels come from whatever sd holds for this tier. After the loop
				// they therefore show the last open tier's skill.
				LevelSkillIcon[i].mainTexture = Resources.Load(ClientGlobe.RP_ACTIVESKILL+sd.strImgBig) as Texture2D;
				m_ulSkillInfo.text = sd.strDsc;
				m_ulSkillName.text = sd.StrName;
			}
			else
			{
				// Tiers beyond the count allowed by the card's level show the lock image at full
				// colour.
				LevelSkillIcon[i].mainTexture=Resources.Load(ClientGlobe.RP_PUBLIC+ClientGlobe.RN_SUO) as Texture2D;
				LevelSkillIcon[i].color = Color.white;
			}
		}
	}

    //获取可以觉醒的技能
	int GetCanAwakeSkillCount(int cardLV)
	{
		// Each call also hides the card widget's three effect objects, so drawing the tier row
		// clears them.
		m_card.m_goXiSanCardEffect.SetActive(false);
		m_card.m_goXiSiCardEffect.SetActive(false);
		m_card.m_goXiWuCardEffect.SetActive(false);
		// Returns how many of the selected slot's four thresholds cardLV meets, from 0 to 4. The
		// checks are nested, so each tier needs all lower ones. For example, slot 2 at level 60
		// passes 25 and 55 but not 75 and returns 2. A slot outside 0 to 2 returns 0.
		switch(comDate.gCurClickSkillIndexOfCard)
		{
		case 0:
			if(cardLV>=CardAwakeSkill1_FirstLv)
			{
				if(cardLV>=CardAwakeSkill1_SecondLv)
				{
					if(cardLV>=CardAwakeSkill1_ThirdLv)
					{
						if(cardLV>=CardAwakeSkill1_FourthLv)
						{	
							return 4;
						}
						
						return 3;
					}
					
					return 2;
				}
				
				return 1;
			}
			else
			{
				return 0;
			}
		case 1:
			if(cardLV>=CardAwakeSkill2_FirstLv)
			{
				if(cardLV>=CardAwakeSkill2_SecondLv)
				{
					if(cardLV>=CardAwakeSkill2_ThirdLv)
					{
						if(cardLV>=CardAwakeSkill2_FourthLv)
						{
							return 4;
						}
						
						return 3;
					}
					
					return 2;
				}
				
				return 1;
			}
			else
			{
				return 0;
			}
		case 2:
			if(cardLV>=CardAwakeSkill3_FirstLv)
			{
				if(cardLV>=CardAwakeSkill3_SecondLv)
				{
					if(cardLV>=CardAwakeSkill3_ThirdLv)
					{
						if(cardLV>=CardAwakeSkill3_FourthLv)
						{
							return 4;
						}
						
						return 3;
					}
					
					return 2;
				}
				
				return 1;
			}
			else
			{
				return 0;
			}
		}


		return 0;
	}

	// Update is called once per frame
	void Update () {


		// Polls the CommonData flag each frame and clears it first, so the rebuild runs only once
		// per result. The rebuild drops the sacrifice card and the cost text, then redraws through
		// InitSkill.
		if (comDateMsgBox.GetUpdateJueXing ()) {
						CardValue cv = new CardValue();
			comDateMsgBox.SetUpdateJueXing(false);
						comDate.gCurEatSkillOfCardServerId = -1;
						m_ulCost.text = string.Empty;
						InitSkill();
				}
	}

	/// <summary>
	/// Icon of the last clicked skill button; it is greyed when a different button is clicked.
	/// </summary>
	private UITexture tempUITexture;
	//技能按钮
	private void BtnSkill1(GameObject obj){
		// Clicking the slot that is already selected does nothing. Otherwise the icons are reset,
		// the clicked icon is lit and the sacrifice card is cleared. The slot index is set before
		// InitAwakeSkill reads it.
		if (comDate.gCurClickSkillIndexOfCard == 0) {
						return;
				}
		if (tempUITexture != null) {
			tempUITexture.color = Color.gray;		
				}
		InitShowLightIcon ();
		tempUITexture = obj.GetComponent<UITexture> ();
		tempUITexture.color = Color.white;
		comDate.gCurEatSkillOfCardServerId = -1;
		comDate.gCurClickSkillIndexOfCard = 0;
        
		InitAwakeSkill(comDate.gCurClickSkillIndexOfCard);

		m_card.Reset();
	}
	//技能按钮
	private void BtnSkill2(GameObject obj){
		// Same steps as BtnSkill1, for slot 1.
		if (comDate.gCurClickSkillIndexOfCard == 1) {
						return;
				}
		if (tempUITexture != null) {
			tempUITexture.color = Color.gray;		
		}
		InitShowLightIcon ();
		tempUITexture = obj.GetComponent<UITexture> ();
		tempUITexture.color = Color.white;
		comDate.gCurEatSkillOfCardServerId = -1;
        comDate.gCurClickSkillIndexOfCard = 1;
		InitAwakeSkill (comDate.gCurClickSkillIndexOfCard);
		m_card.Reset();
	}
	//技能按钮
	private void BtnSkill3(GameObject obj){
		// Same steps as BtnSkill1, for slot 2.
		if (comDate.gCurClickSkillIndexOfCard == 2) {
						return;
				}
		if (tempUITexture != null) {
			tempUITexture.color = Color.gray;		
		}
		InitShowLightIcon ();
		tempUITexture = obj.GetComponent<UITexture> ();
		tempUITexture.color = Color.white;
		comDate.gCurEatSkillOfCardServerId = -1;
				comDate.gCurClickSkillIndexOfCard = 2;
		InitAwakeSkill (comDate.gCurClickSkillIndexOfCard);
		m_card.Reset();
	}

	private void OnClickAwake()
	{
		// Checks the request locally before sending it for nCrBCardSeverId. Each failed check
		// shows an error box and returns without sending. The first requirement is a chosen
		// sacrifice card.
		if (comDate.gCurEatSkillOfCardServerId == -1) 
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox (MessageBoxEnum.Type_Error, "请选择一张相同的卡牌", null, null);
			return;
		}
		SkillData sd= new SkillData();
		CardValue cv = new CardValue () ;
		CardData cd= new CardData();
		playerValue.GetCardBySeverID(comDate.nCrBCardSeverId,ref cv);
		loadData.GetCard(cv.id,out cd);
		
		if(comDate.gSelectedLevelUpSkillID != 0)
		{
			loadData.GetSkillByID(comDate.gSelectedLevelUpSkillID,out sd);
			
			// With an awakened skill in the slot, its nLV selects the next threshold: tier 1 needs
			// the second value, tier 2 the third and tier 3 the fourth. For example, slot 1 at
			// tier 2 with a level 68 card fails because 68 < 70. Any other nLV passes this switch
			// unchecked.
			switch(comDate.gCurClickSkillIndexOfCard)
			{
			case 0:
				if(sd.nLV==1 && cv.level < CardAwakeSkill1_SecondLv)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
					return;
				}
				else if(sd.nLV==2 && cv.level < CardAwakeSkill1_ThirdLv)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
					return;
				}
				else if(sd.nLV==3 && cv.level < CardAwakeSkill1_FourthLv)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
					return;
				}
				break;
			case 1:
				if(sd.nLV==1 && cv.level < CardAwakeSkill2_SecondLv)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
					return;
				}
				else if(sd.nLV==2 && cv.level < CardAwakeSkill2_ThirdLv)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
					return;
				}
				else if(sd.nLV==3 && cv.level < CardAwakeSkill2_FourthLv)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
					return;
				}
				break;
			case 2:
				if(sd.nLV==1 && cv.level < CardAwakeSkill3_SecondLv)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
					return;
				}
				else if(sd.nLV==2 && cv.level < CardAwakeSkill3_ThirdLv)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
					return;
				}
				else if(sd.nLV==3 && cv.level < CardAwakeSkill3_FourthLv)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
					return;
				}
				break;
			default:
				break;
			}
		}
		else
		{
			// The first awakening checks the first threshold of the chosen slot.
			if(cv.level < (comDate.gCurClickSkillIndexOfCard == 1 ? CardAwakeSkill2_FirstLv : comDate.gCurClickSkillIndexOfCard == 2 ? CardAwakeSkill3_FirstLv : CardAwakeSkill1_FirstLv))
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
				return;
			}

			
			// Slots 1 and 2 also require the previous slot to have a non-zero entry, so slots open
			// in order.
			if(comDate.gCurClickSkillIndexOfCard > 0)
			{
				if(playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][comDate.gCurClickSkillIndexOfCard-1] == 0)
				{

					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"前置技能未觉醒\n无法觉醒",null,null);
					return;
				}
			}
		}



		// A current skill with nWakeUpID 0 or no successor data is treated as the top tier. When
		// the successor's nLV has a SkillAwakeUpList entry, gold must reach its Money; with no
		// entry, gold is not checked. If the current skill lookup yields null, the fixed 2000
		// applies, the same figure InitSkill shows.
		loadData.GetSkillByID(playerValue.SkillAwakeUpList[comDate.nCrBCardSeverId][comDate.gCurClickSkillIndexOfCard],out sd);
		
		if(sd != null)
		{
			SkillData nextSkill = new SkillData();
			loadData.GetSkillByID(sd.nWakeUpID,out nextSkill);
			if (sd.nWakeUpID == 0 || nextSkill == null) {
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "技能已到宗师级\n无法觉醒", null, null);	
				return;
			}
			loadData.GetSkillByID(sd.nWakeUpID,out sd);
			SkillAwakeUp skill = new SkillAwakeUp();
			if(loadData.SkillAwakeUpList.TryGetValue(sd.nLV,out skill))
			{
				if(playerValue.gold < skill.Money)
				{
					comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有足够的金钱", null, null);
					return;
				}
			}
		}
		else
		{
			if(playerValue.gold < 2000)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有足够的金钱", null, null);
				return;
			}
		}

		Debug.Log(cv.level);

        
		// The flag is set before sending so that the next InitAwakeSkill plays the tier effect.
		m_bIsAwakeSkill=true;
		// Sends through the MsgSendHdeploy component on this GameObject.
		gameObject.GetComponent<MsgSendHdeploy> ().MsgSendToSever (MessageAll.Skill_EatCard_C2S);
	}

	/// <summary>
	/// Unlike OnClickAwake, this works from gCurrBagClickCardSeverId.
	/// </summary>
	private void AwakeUpEvent(){
		// Checks an awakening of the bag card gCurrBagClickCardSeverId using sacrifice
		// gCurEatSkillOfCardServerId, then sends Skill_EatCard_C2S and clears the sacrifice.
		// skillNvilevel holds the current tier for the gold check and starts at 1.
		CardValue cv = new CardValue () ;
		int skillNvilevel=1;
		//判断是吞噬卡还是技能
		if (comDate.gCurClickSkillIndexOfCard >= 0) {
						SkillData awakenedSkill = new SkillData ();
						Int32 awakenedSkillId = playerValue.SkillAwakeUpList [comDate.gCurrBagClickCardSeverId] [comDate.gCurClickSkillIndexOfCard];
						CardValue bagCard = new CardValue ();
						playerValue.GetCardBySeverID (comDate.gCurrBagClickCardSeverId, ref bagCard);
						loadData.GetSkillByID (awakenedSkillId, out awakenedSkill);

						if (awakenedSkill != null) {
								SkillData nextSkill = new SkillData ();
				
								loadData.GetSkillByID (awakenedSkill.nWakeUpID, out nextSkill);
								if (awakenedSkill.nWakeUpID == 0 || nextSkill == null) {
										comDateMsgBox.msgBoxCtr.ShowMessageBox (MessageBoxEnum.Type_Error, "技能已到宗师级\n无法觉醒", null, null);	
										return;
								}
				
						}

			if(CardIcon.GetComponent<UITexture>().mainTexture.name.Equals(ClientGlobe.RN_CARDDI))
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"请放入要被觉醒的卡牌",null,null);
				return;
			}
				}
		
		// A sacrifice card is required whether or not a slot is selected.
		if (comDate.gCurEatSkillOfCardServerId == -1) 
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox (MessageBoxEnum.Type_Error, "请选择一张卡牌", null, null);
			return;
		}
		if(playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId,ref cv))
		{
			SkillData sd= new SkillData();
			CardData cd= new CardData();
			loadData.GetCard(cv.id,out cd);

			Int32 skillId = playerValue.SkillAwakeUpList[comDate.gCurrBagClickCardSeverId][comDate.gCurClickSkillIndexOfCard];

			loadData.GetSkillByID(skillId,out sd);

			// Uses the same per-slot level thresholds as OnClickAwake, applied to the bag card's
			// level.
			if(comDate.gSelectedLevelUpSkillID != 0)
			{
				loadData.GetSkillByID(comDate.gSelectedLevelUpSkillID,out sd);
	
				//判断卡牌等阶是否符合升阶条件

				skillNvilevel= sd.nLV;
				switch(comDate.gCurClickSkillIndexOfCard)
				{

				case 0:
					if(skillNvilevel==1 && cv.level < CardAwakeSkill1_SecondLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
						return;
					}
					else if(skillNvilevel==2 && cv.level < CardAwakeSkill1_ThirdLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
						return;
					}
					else if(skillNvilevel==3 && cv.level < CardAwakeSkill1_FourthLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
						return;
					}
					break;
				case 1:
					if(skillNvilevel==1 && cv.level < CardAwakeSkill2_SecondLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
						return;
					}
					else if(skillNvilevel==2 && cv.level < CardAwakeSkill2_ThirdLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
						return;
					}
					else if(skillNvilevel==3 && cv.level < CardAwakeSkill2_FourthLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
						return;
					}
					break;
				case 2:
					if(skillNvilevel==1 && cv.level < CardAwakeSkill3_SecondLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
						return;
					}
					else if(skillNvilevel==2 && cv.level < CardAwakeSkill3_ThirdLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
						return;
					}
					else if(skillNvilevel==3 && cv.level < CardAwakeSkill3_FourthLv)
					{
						comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"卡牌等级不够\n无法觉醒",null,null);
						return;
					}
					break;
				default:
					break;
				}
			}
		}



		if (playerValue.GetCardBySeverID (comDate.gCurrBagClickCardSeverId, ref cv)) {
			SkillData sd= new SkillData();
			
			int[] skillIds=playerValue.SkillAwakeUpList [comDate.gCurrBagClickCardSeverId];
			if (skillIds [comDate.gCurClickSkillIndexOfCard] == 0) {
				CardData cd = new CardData ();
				// cv is overwritten here with the sacrifice card. From here on, cv.id is the
				// sacrifice card's id, while cd stays the awakened card's data.
				if (loadData.GetCard (cv.id, out cd) && playerValue.GetCardBySeverID (comDate.gCurEatSkillOfCardServerId, ref cv)) {
				
					if (comDate.gSelectedLevelUpSkillID != 0) {
						loadData.GetSkillByID (comDate.gSelectedLevelUpSkillID, out sd);
						loadData.GetSkillByID (comDate.gSelectedLevelUpSkillID, out sd);
						skillNvilevel = sd.nLV;
					} else {
						// With no selected awakened skill, the tier is 0, so the sacrifice must
						// match nWakeUpIDs[0].
						skillNvilevel = 0;
					}
					// Before the first awakening, the offered card's id must equal the entry for
					// the current tier in the awakened card's nWakeUpIDs.
					if (cv.id != cd.nWakeUpIDs [skillNvilevel]) {
						comDateMsgBox.msgBoxCtr.ShowMessageBox (MessageBoxEnum.Type_Error, "卡牌选择错误", null, null);	
						return;
					}
				}
			}else{
				// After the first awakening, the tier comes from the slot's current skill.
				Int32 skillIndex = playerValue.SkillAwakeUpList[comDate.gCurrBagClickCardSeverId][comDate.gCurClickSkillIndexOfCard];
				loadData.GetSkillByID(skillIndex,out sd);
				skillNvilevel = sd.nLV;
			}
			
		}


		SkillAwakeUp skill = new SkillAwakeUp();
		// Gold is checked against the cost of the next tier, key skillNvilevel + 1. For example,
		// tier 2 looks up key 3. If the key is missing, gold is not checked.
		if(loadData.SkillAwakeUpList.TryGetValue(skillNvilevel+1,out skill))
		{
			Debug.Log(playerValue.gold);
			if(playerValue.gold < skill.Money)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "没有足够的金钱", null, null);
				return;
			}
		}


		gameObject.GetComponent<MsgSendHdeploy> ().MsgSendToSever (MessageAll.Skill_EatCard_C2S);
		// The sacrifice is cleared after sending, so pressing again asks for a new card.
		comDate.gCurEatSkillOfCardServerId = -1;
	}

	private void SelectCard(){
		// A slot must be chosen before the bag opens. The bag state values are set in
		// ComChainingDate before the scene switch.
		if (comDate.gCurClickSkillIndexOfCard == -1) 
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"请选择要升级的技能",null,null);
			return;
		}
		comDate.gCurrBagState = 1;
		comDate.gCurrBagReturnState = 5;
		ManagerController.my.Go (scentype.beibao, "beibao", 0);
	}
	
	private void BtnReturn()
	{
		// Clears the slot selection so the next visit starts with no slot chosen, then returns to
		// the Hdeploy scene.
		comDate.gCurClickSkillIndexOfCard = -1;
		ManagerController.my.Go(scentype.Hdeploy, "Hdeploy",0);
	}
}
