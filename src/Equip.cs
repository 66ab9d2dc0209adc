/*
 * Shows a card's four equipment slots and attribute labels. A slot click leads either to a message
 * box offering unload or swap, or straight to the beibao scene. State is shared through
 * ComChainingDate: bRefesh makes Update redraw placeholders, reload the card by
 * gCurrBagClickCardSeverId and refresh attributes. gBagEquipType and gCardUnsnatchEquipSeverId
 * carry the chosen slot to the unload request. Unloading takes two steps: XieEquip sets bUnload,
 * and the next Update removes the item from card. AllBattleJisuan and ZDvlaue compute battle
 * values from card and equipment tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Equip : MonoBehaviour
{	
	public UITexture Weapon,Armor,Horse,Treasure;
	public UITexture weaponBack, armorBack, horseBack,TreasureBack;
	public Card card;
	public UILabel Level, HP, Battle,Crit,Leader,Dodge,CritDamage,Hit,PhysicsAttack,MagicAttack,PhysicsDefend,MagicDefend;

	GameObject messageMain;
	LocatValue playerValue;
	LoadData loadData;
	ComChainingDate comDate;
	CommonData comDateMsgBox;
	MsgReceipt msgReceipt;

	CardValue cardValue;
	CardData  cardData;

	/// <summary>
	/// currClickCardLv stays -1 until InitScene loads a card, and the four Select methods refuse to
	/// open a slot while it is -1.
	/// </summary>
	int currClickCardLv;
	/// <summary>
	/// nEquipType holds the slot last chosen. Update passes nEquipType minus one as the slot index,
	/// matching equips[_equipType-1] in HuanZhuang.
	/// </summary>
	int nEquipType=-1;
	/// <summary>
	/// Set by XieEquip and cleared by Update once the unload has been applied to card.
	/// </summary>
	bool bUnload;

	public void Awake()
	{
		messageMain = GameObject.Find("MessageMain");		
		GameObject messageManager = GameObject.Find("DontDestory");
		playerValue = messageManager.GetComponent<LocatValue>();
		loadData = messageManager.GetComponent<LoadData>();
		comDate =  messageManager.GetComponent<ComChainingDate>();
		comDateMsgBox = messageManager.GetComponent<CommonData>();
		msgReceipt=messageManager.GetComponent<MsgReceipt>();
		currClickCardLv=-1;
	}
	public void Init()
	{
		currClickCardLv=-1;
	}
	public void InitLabel()
	{
		Level.text = string.Empty;
		HP.text = string.Empty;
		Battle.text = string.Empty;
		Crit.text = string.Empty;
		Leader.text = string.Empty;
		Dodge.text = string.Empty;
		CritDamage.text = string.Empty;
		Hit.text = string.Empty;
		PhysicsAttack.text = string.Empty;
		MagicAttack.text = string.Empty;
		PhysicsDefend.text = string.Empty;
		MagicDefend.text = string.Empty;
	}
	void Update() {
		if(comDate.bRefesh)
		{
			// The flag is cleared first. Placeholders are drawn before InitScene, so slots that
			// are empty on the card keep them while RefreshEquip overwrites filled ones.
			comDate.bRefesh=false;
			//change weapon, armor,horse,treasure
			InitEquipIcon();
			InitScene();
			RefreshAttribute(cardValue);
		}

		if(bUnload)
		{
			// The unload runs here rather than in XieEquip, and the same cardValue field then
			// feeds RefreshAttribute.
			card.UnloadEquip(cardValue, (nEquipType-1));
			RefreshAttribute(cardValue);
			bUnload = false;
		}
	}
	//选择武将
	private void SelectHero()
	{
		// Sets bag state 1, the IsSelectHeroScene flag and a return state of Ronglian before
		// loading beibao; HZ2Bag uses state 2 instead.
		comDate.gCurrBagState = 1;
		comDate.IsSelectHeroScene = true;
		comDate.gCurrBagReturnState = (int)scentype.Ronglian;
		ManagerController.my.Go( scentype.beibao, "beibao", 0 );
	}
	public void InitScene()
	{
		// Returns early while either card server id is -1.
		if(comDate.nCrBCardSeverId == -1||comDate.gCurrBagClickCardSeverId == -1)
			return ;
		// On success the level is stored, which unlocks the Select methods, and the card view,
		// attributes and slot icons are redrawn from cardValue.
		if(playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId,ref cardValue))
		{
			currClickCardLv=cardValue.level;
			card.SetInfo(cardValue);
			RefreshAttribute(cardValue);
			RefreshEquip(cardValue);
		}
	}
	/// <summary>
	/// Resets all four slots to their placeholder image with the ICON_01 frame.
	/// </summary>
	public void InitEquipIcon()
	{
		Weapon.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+"wuqikuangdiwen")as Texture2D;
		weaponBack.mainTexture =Resources.Load(ClientGlobe.RP_PUBLIC+"ICON_01")as Texture2D;
		Armor.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+"zhuangbeikuangdiwen")as Texture2D;
		armorBack.mainTexture =Resources.Load(ClientGlobe.RP_PUBLIC+"ICON_01")as Texture2D;
		Horse.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+"zuoqinicon")as Texture2D;
		horseBack.mainTexture =Resources.Load(ClientGlobe.RP_PUBLIC+"ICON_01")as Texture2D;
		Treasure.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+"fabao")as Texture2D;
		TreasureBack.mainTexture =Resources.Load(ClientGlobe.RP_PUBLIC+"ICON_01")as Texture2D;
	}

	void RefreshAttribute(CardValue cardValue)
	{
		// The argument is not read; the coroutine fills the labels from the cardValue field and
		// from card.
		StartCoroutine(waitRefreshAttribute());
	}

	IEnumerator waitRefreshAttribute()
	{
		// Labels change 0.3 seconds after the call, and each call in that window starts another
		// coroutine that writes them again.
		yield return new WaitForSeconds(0.3f);
		Level.text = cardValue.level.ToString();
		HP.text = cardValue.life.ToString();
		Battle.text = cardValue.battleValue.ToString();
		Crit.text = card.nCrit.ToString();
		CritDamage.text =  card.nCritDamage.ToString();
		Dodge.text = card.nDodge.ToString();
		Hit.text = card.fHit.ToString();
		Leader.text = card.m_nLeader.ToString();
		PhysicsAttack.text =  card.m_nAtk_w.ToString();
		PhysicsDefend.text = card.m_nDef_w.ToString();
		MagicAttack.text =  card.m_nAtk_f.ToString();
		MagicDefend.text = card.m_nDef_f.ToString();
	}

	/// <summary>
	/// Weights for AllBattleJisuan; ZDvlaue writes 1.05, 1.2, 0.18, 0.25, 0.5 and 0.1 as float
	/// literals instead.
	/// </summary>
	public const double LiftXishu = 0.18;
	public const double ArrXishu = 1.05;
	public const double DefXishu = 1.2;
	public const double SkillXishu = 0.05;
	public const double HitXishu = 0.25;
	public const double SpeetXishu = 0.1;
	public const double BiliXishu = 0.5;
	/// <summary>
	/// Returns 0 for a null card. Otherwise it combines equipment scores, skill levels and the
	/// card's base stats into one truncated integer.
	/// </summary>
	public  int AllBattleJisuan(CardValue JisuanCardValue)
	{
		if(null!=JisuanCardValue)
		{
			double gongfashu=0;
			double yufashu=0;
			double shengmingshu=0;
			double wugongjiacheng=0;
			double wufajiacheng=0;
			double mdebi=0;
			double mhit=0;
			int equiplv =0 ;
			int baoshilv =0 ;
			int fabaolv =0 ;
			double mspeed = 0;
			double mstatic = 0;
			int wPhysicsAttck = 0;
			int wMagicAttack = 0;
			int wPhysicsDefend = 0;
			int wMagicDefend = 0;
			double percentPhyAttck = 0;
			double percentMagAttck = 0;
			double percentPhyDefend = 0;
			double percentMagDefend = 0;
			double percenthit = 0;
			double percentdoge = 0;
			/// <summary>
			///  武器 ,防具,坐骑,法宝,  _________________装备加成
			/// </summary>
			EquipData elData = new EquipData();
			// Each equip id found in loadData is sorted by nType. Types 1 to 3 contribute ZDvlaue
			// scores, and type 4 supplies percent and flat bonuses. A later item of the same type
			// overwrites an earlier one, and ids not found are skipped.
			for(int j=0;j<JisuanCardValue.equips.Length;j++)
			{
				if(loadData.GetEquip(JisuanCardValue.equips[j], out elData))
				{
					switch(elData.nType)
					{
					case 1:
						equiplv =	ZDvlaue(elData);//武器
						break;
					case 2:
						baoshilv =  ZDvlaue(elData); //防具
						break;
					case 3:
						fabaolv =  ZDvlaue(elData);//坐骑
						break;
					case 4:
						percentPhyAttck =  elData.nPapercent;//物理攻击加成
						percentMagAttck =  elData.nMapercent;//法术攻击加成
						percentPhyDefend = elData.nPdpercent;//物理防御加成
						percentMagDefend = elData.nMdpercent;//法术防御加成
						percenthit = elData.nhitpercent;//命中加成
						percentdoge = elData.ndodgepercent;//回避加成
						wPhysicsAttck = elData.nPhyAtk;		//物理攻击
						wMagicAttack = elData.nMagAtk;		 //法术攻击
						wPhysicsDefend = elData.nPhyDef;		  //物理防御
						wMagicDefend = elData.nMagDef;		   //法术防御
						break;
					}
					
				}
			}
			//_________________技能
			int num=0;
			SkillData skillData=new SkillData();
			// num sums nLV over the active skills found; each level adds 5 percent to the final
			// result.
			for(int i=0;i<JisuanCardValue.ActiveSkill.Length;i++)
			{
				if (loadData.GetSkillByID(JisuanCardValue.ActiveSkill[i], out skillData))
				{
					num+=skillData.nLV; //技能等级加成；
				}
			}

			CardData awCardData=new CardData();
			CardAbilityData awCAdata=new CardAbilityData();
			CardRareCoefData awCRdata=new CardRareCoefData();
			CardJobCoefData awCJdata=new CardJobCoefData();
			// Base stats come from the ability row for the card's level, indexed by nStar-1, and
			// from the rarity coefficient at nXiYouDu-1, so both must be at least 1.
			loadData.GetCardAbility(JisuanCardValue.level, out awCAdata);
			loadData.GetCard(JisuanCardValue.id,out awCardData);
			loadData.GetCardJobCoef(awCardData.nPro,out awCJdata);

			//_________________武将物理攻击
			if (awCardData.m_nAtkType==1)
			{
				// m_nAtkType 1 fills gongfashu and 2 fills yufashu; other types leave both at 0.
				// Base attack times rarity and profession factor, plus the flat bonus, times
				// 1+percent: 200*1.5*1+50 with 0.1 gives 385.
				gongfashu=(awCAdata.m_lStarData[awCardData.nStar-1].m_nAtk *loadData.m_CardRareCoefData.m_fArrRareCoef[awCardData.nXiYouDu-1] *playerValue.GetProfession(JisuanCardValue.level,awCJdata,4) + wPhysicsAttck)*(1+percentPhyAttck);//乘以1.05在下面变量的jisuan中
			}
			//_________________武将法术攻击
			else if (awCardData.m_nAtkType==2)
			{
				yufashu=(awCAdata.m_lStarData[awCardData.nStar-1].m_nAtk *loadData.m_CardRareCoefData.m_fArrRareCoef[awCardData.nXiYouDu-1] *playerValue.GetProfession(JisuanCardValue.level,awCJdata,ClientGlobe.PLAYERVALUE_GETPROFESSION_3) + wMagicAttack)*(1+percentMagAttck);
			}
			//_________________武将生命权重
			shengmingshu=(awCAdata.m_lStarData[awCardData.nStar-1].m_nHp *loadData.m_CardRareCoefData.m_fArrRareCoef[awCardData.nXiYouDu-1] *playerValue.GetProfession(JisuanCardValue.level,awCJdata,ClientGlobe.PLAYERVALUE_GETPROFESSION_0));

			//_________________武将物理防御
			wugongjiacheng=(awCAdata.m_lStarData[awCardData.nStar-1].m_nDef*loadData.m_CardRareCoefData.m_fArrRareCoef[awCardData.nXiYouDu-1]*playerValue.GetProfession(JisuanCardValue.level,awCJdata,ClientGlobe.PLAYERVALUE_GETPROFESSION_2) + wPhysicsDefend)*(1 + percentPhyDefend);
			//_________________武将法术防御
			wufajiacheng=(awCAdata.m_lStarData[awCardData.nStar-1].m_nDef*loadData.m_CardRareCoefData.m_fArrRareCoef[awCardData.nXiYouDu-1]*playerValue.GetProfession(JisuanCardValue.level,awCJdata,ClientGlobe.PLAYERVALUE_GETPROFESSION_1) + wMagicDefend)*(1 + percentMagDefend);
			//_________________生命*0.18+物攻*1.05+(物防+法防)*1.2
			mspeed = shengmingshu*LiftXishu + gongfashu*ArrXishu + (wugongjiacheng + wufajiacheng)*DefXishu;
			//_________________武将物攻*(卡格/1000)*(1+卡暴/1000)
			mstatic = gongfashu*ArrXishu*(awCardData.nCrit/1000d)*(1+awCardData.nCritDmg/1000d);
			// 武将物攻*（卡命中+卡回避）/1000)*0.25
			mhit = gongfashu*ArrXishu*(awCardData.fHit + awCardData.nDodge)/1000d*HitXishu;
			// With mspeed+mstatic+mhit at 2000 and nSpeed 500, mdebi is 2000*0.5*1.1 = 1100. Then
			// num 2 and equipment scores 100, 0, 0 give 1.1*1200 = 1320.
			mdebi = (mspeed + mstatic + mhit)*BiliXishu*(1 + awCardData.nSpeed/500d*SpeetXishu);
			//武将总战斗力=(1+技能等级*0.05)*(mdebi+武器+防具+坐骑)
			return  (int)((1+SkillXishu*num)	*(mdebi	+	equiplv	+	baoshilv +	fabaolv));
		}
		return 0;	
	}
	/// <summary>
	/// 装备增加的战斗力
	/// </summary>
	/// <returns>The value.</returns>
	/// <param name="Data">Data.</param>
	public int ZDvlaue(EquipData Data)
	{
		float v =0*1;
		int A;
		// A takes the larger of nPhyAtk and nMagAtk.
		if(Data.nPhyAtk>Data.nMagAtk)
		{
			
			A=Data.nPhyAtk;
		}
		else
		{
			A=Data.nMagAtk;
		}
		
		int S=0;
		// S is m_nAtk of the third star entry in the ability row for the equip level, or 0 when
		// that level is absent. S drives only the crit and hit terms.
		if(LoadData.mIns.CardAbilityList.ContainsKey((int)Data.nequiplevel))
		{
			
			CardAbilityData disCard =LoadData.mIns.CardAbilityList[(int)Data.nequiplevel];
			S=disCard.m_lStarData[2].m_nAtk;
		}
		// Example with A 100, defences 50 and 50, nHP 1000, S 0, speed 0: (105+120+180)*0.5 =
		// 202.5, cast to 202.
		v =	(A*1.05f+(Data.nPhyDef+Data.nMagDef)*1.2f+Data.nHP*0.18f
			+S*1.05f*(Data.nCritical/1000f)*(1+Data.nCriticalAtk)+S*1.05f*(Data.fExact+Data.dodge)/1000f*0.25f)*0.5f
				*	(1+Data.speed/500f*0.1f);
		return (int)v;
	}
	void RefreshEquip(CardValue cardValue)
	{
		EquipData d=new EquipData();
		for(int i=0;i<cardValue.equips.Length;i++)
		{
			// Zero ids mark empty slots and are skipped, so those keep the placeholder from
			// InitEquipIcon.
			if(cardValue.equips[i]!=0)
			{
				// An id missing from loadData logs an error and ends the loop, leaving later slots
				// as they were.
				if(!loadData.GetEquip(cardValue.equips[i], out d))
				{
					Debug.LogError("EquipData Err:"+cardValue.equips[i]);
					return;
				}
				switch(d.nType)
				{
				case ClientGlobe.EQUIP_WEAPON:
					Debug.Log("AAAAAAAAAAAAAAAAAAA");
					// The icon comes from strImg under RP_EQUIP and the frame from RN_SKUANG plus
					// nQuality.
					Weapon.mainTexture = Resources.Load(ClientGlobe.RP_EQUIP+d.strImg)as Texture2D;
					weaponBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+ClientGlobe.RN_SKUANG+d.nQuality)as Texture2D;
					break;
				case ClientGlobe.EQUIP_ARMOR:
					Armor.mainTexture = Resources.Load(ClientGlobe.RP_EQUIP+d.strImg)as Texture2D;
					armorBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+ClientGlobe.RN_SKUANG+d.nQuality)as Texture2D;
					break;
				case ClientGlobe.EQUIP_HORSE:
					Horse.mainTexture = Resources.Load(ClientGlobe.RP_EQUIP+d.strImg)as Texture2D;
					horseBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+ClientGlobe.RN_SKUANG+d.nQuality)as Texture2D;
					break;
				case ClientGlobe.EQUIP_TREASURE:
					Treasure.mainTexture = Resources.Load(ClientGlobe.RP_EQUIP+d.strImg)as Texture2D;
					TreasureBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+ClientGlobe.RN_SKUANG+d.nQuality)as Texture2D;
					break;
				}
			}
		}
		
	}
	


	private void BtnReturn()
	{
		ManagerController.my.Go( scentype.Ronglian, "Ronglian", 0 );
	}
	private void SelectWuQi()
	{
		if(currClickCardLv!=-1)
		{
			// Each Select method records its slot in nEquipType before HuanZhuang, because Update
			// reads it if an unload follows.
			nEquipType=ClientGlobe.EQUIP_WEAPON;
			HuanZhuang(nEquipType);


		}
		else
		{
			// No card is loaded yet, so the AddHeroCard message is shown instead.
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content,null,null);
		}
	}
	private void SelectZhuangBei()
	{
		if(currClickCardLv!=-1)
		{
			nEquipType=ClientGlobe.EQUIP_ARMOR;

			HuanZhuang(nEquipType);
		
		}
		else
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content,null,null);
		}
	}
	private void SelectFaBao()
	{
		if(currClickCardLv!=-1)
		{
			nEquipType=ClientGlobe.EQUIP_TREASURE;
			HuanZhuang(nEquipType);

		}
		else
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content,null,null);
		}
	}
	private void SelectZuoQi()
	{
		if(currClickCardLv!=-1)
		{
			nEquipType=ClientGlobe.EQUIP_HORSE;
			HuanZhuang(nEquipType);

		}
		else
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.AddHeroCard].Content,null,null);
		}
	}
	/// <summary>
	/// 换装状态
	/// 已经有装备卸下装备进行装备，如果没有装备直接进入装备界面
	/// </summary>
	private void HuanZhuang(int _equipType)
	{
		CardValue tempCardValue=new CardValue();
		// The card is looked up again by gCurrBagClickCardSeverId; if it is not found, nothing
		// happens.
		if(playerValue.GetCardBySeverID(comDate.gCurrBagClickCardSeverId,ref tempCardValue))
		{
			// An occupied slot stores its type and equipped id on comDate and opens a Type_HZ box
			// whose choices name XieEquip and HZ2Bag on this GameObject. An empty slot goes
			// straight to the bag.
			if(tempCardValue.equips[_equipType-1]!=0)
			{
				string str=string.Empty;
				switch(_equipType)
				{
				case ClientGlobe.EQUIP_WEAPON:
					str="您可以卸下武器或更换武器";
					comDate.gBagEquipType=_equipType;
					break;
				case ClientGlobe.EQUIP_ARMOR:
					str="您可以卸下防具或更换防具";
					comDate.gBagEquipType=_equipType;
					break;
				case ClientGlobe.EQUIP_HORSE:
					str="您可以卸下坐骑或更换坐骑";
					comDate.gBagEquipType=_equipType;
					break;
				case ClientGlobe.EQUIP_TREASURE:
					str="您可以卸下法宝或更换法宝";
					comDate.gBagEquipType=_equipType;
					break;
				default:
					Debug.LogError("Hdeploy HuanZhuang");
					break;
				}
				comDate.gCardUnsnatchEquipSeverId=tempCardValue.equips[_equipType-1];
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_HZ,str,this.gameObject,"XieEquip",this.gameObject,"HZ2Bag");
			}
			else
			{
				HZ2Bag(_equipType);
			}

		}
	}
	/// <summary>
	/// Opens the bag in state 2, filtered by the card's level and returning to Ronglian. This
	/// parameterless form is the one the message box names, and it relies on gBagEquipType set
	/// earlier in HuanZhuang.
	/// </summary>
	private void HZ2Bag()
	{

		comDate.gCurrBagState = 2;
		comDate.gCurrBagReturnState=(int)scentype.Ronglian;
		comDate.gFilterEquipLv=currClickCardLv;
		ManagerController.my.Go( scentype.beibao, "beibao", 0 );
		comDateMsgBox.msgBoxCtr.SetMessageBoxActive(false);
	}
	private void HZ2Bag(int _equipType)
	{
		comDate.gBagEquipType=_equipType;
		HZ2Bag();
	}
	/// <summary>
	/// The unload request and slot image reset happen at once, while removal from card waits for
	/// the next Update via bUnload.
	/// </summary>
	public void XieEquip()
	{
		ResetDaojuPictrue();
		bUnload=true;
	}
	public void ResetDaojuPictrue()
	{
		comDateMsgBox.msgBoxCtr.SetMessageBoxActive(false);
		// The request goes through MsgSendHdeploy on this GameObject. The slot to reset comes from
		// gBagEquipType; any other value resets none.
		this.gameObject.GetComponent<MsgSendHdeploy>().MsgSendToSever(MessageAll.Card_UnsnatchEquip_C2S);
		switch(comDate.gBagEquipType)
		{
		case ClientGlobe.EQUIP_WEAPON:
			// Emptied slots get their placeholder image and the RN_SKUANG frame with suffix 1.
			Weapon.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+"wuqikuangdiwen")as Texture2D;
			weaponBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+ClientGlobe.RN_SKUANG+"1")as Texture2D;
			break;
		case ClientGlobe.EQUIP_ARMOR:
			Armor.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+"zhuangbeikuangdiwen")as Texture2D;
			armorBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+ClientGlobe.RN_SKUANG+"1")as Texture2D;
			break;
		case ClientGlobe.EQUIP_HORSE:
			Horse.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+"zuoqinicon")as Texture2D;
			horseBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+ClientGlobe.RN_SKUANG+"1")as Texture2D;
			break;
		case ClientGlobe.EQUIP_TREASURE:
			Treasure.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+"fabao")as Texture2D;
			TreasureBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC+ClientGlobe.RN_SKUANG+"1")as Texture2D;
			break;
		default:
			break;
		}

	}
}  
