/*
 * Computes a card's combat stats and sets up its visuals from a CardValue, using the rows
 * LoadData.mIns returns for the card, its level, its job and each equipped item. SetInfo assigns
 * the base stats from those tables and then adds equipment bonuses on top. UnloadEquip later
 * subtracts one item's bonuses from the same inherited fields. Reset returns the view to a blank
 * card, and the Get methods only read the stored stats.
 */
using UnityEngine;

public class Card : CardAttribute
{
	public UITexture m_utIcon;    

	public UITexture m_utKuang;     
			
	public UITexture m_utDi;

	public Transform m_trStar;

	public UITexture CardName;

	public UILabel m_ulCardInfo;

	public GameObject m_goXiWuCardEffect;

	public GameObject m_goXiSanCardEffect;

	public GameObject m_goXiSiCardEffect;
	
	public UITexture textureName;

	public UITexture textureType;
	
	public UITexture textureTypeBack;

	public UILabel nType;

	private string nfang = "fang";

	private string nfu = "fu";
	
	private string ngong = "gong";

	private string nliao = "liao";
	
	/// <summary>
	/// Every child of m_trStar is hidden, and the icon and frame fall back to shared textures
	/// (frame variant 1), so a recycled view shows nothing of its previous card until SetInfo runs.
	/// </summary>
	public void Reset()
	{
		foreach(Transform tr in m_trStar)
		{
			tr.gameObject.SetActive(false);
		}

		m_utIcon.mainTexture = Resources.Load( ClientGlobe.RP_PUBLIC + ClientGlobe.RN_CARDDI ) as Texture2D;

		m_utKuang.mainTexture = Resources.Load( ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + "1" ) as Texture2D;

		if(nType != null)
		{
			nType.gameObject.SetActive( false );
		}
		
		textureName.enabled = false;

		textureType.enabled = false;

		if(m_goXiSanCardEffect.active)
		{
			m_goXiSanCardEffect.SetActive(false);
		}

		if(m_goXiSiCardEffect.active)
		{
			m_goXiSiCardEffect.SetActive(false);
		}

		if(m_goXiWuCardEffect.active)
		{
			m_goXiWuCardEffect.SetActive(false);
		}

		if(m_ulCardInfo != null)
		{
			m_ulCardInfo.text = string.Empty;
		}

		textureTypeBack.mainTexture = Resources.Load( ClientGlobe.RP_PUBLIC + "ren" ) as Texture2D;
		
	}
	
	/// <summary>
	/// nStar and nXiYouDu are used as 1-based indexes into the star and rarity arrays, so both must
	/// be at least 1. Stats are assigned rather than accumulated before equipment is added, so
	/// calling this again rebuilds them, except for the attack fields, which are only assigned
	/// inside the nPro bands below.
	/// </summary>
	public void SetInfo(CardValue cardValue)
	{
		CardData cardDate = new CardData();
		
		CardAbilityData cardAbilityDate = new CardAbilityData();
		
		CardJobCoefData cardJobDate = new CardJobCoefData();

		CrdLeaderShipData crdLeaderShipData = new CrdLeaderShipData();
		if(LoadData.mIns.GetCard(cardValue.id , out cardDate))
		{
			if(LoadData.mIns.GetCardAbility(cardValue.level , out cardAbilityDate) && 
			   LoadData.mIns.GetCardJobCoef(cardDate.nPro , out cardJobDate))
			{
				// nPro 1..11 derives physical attack and takes magic attack straight from the card
				// row, and 12..22 does the reverse. Any other nPro leaves both attack fields at
				// their earlier values before equipment is added.
				if(cardDate.nPro > 0 && cardDate.nPro <= 11)
				{
					// Each derived stat is the star base × the job coefficient for the level band
					// × the rarity coefficient, truncated by the cast. For example, base 100,
					// coefficient 1.25 and rarity 1.1 give 137.5, which is stored as 137.
					m_nAtk_w = (int)(cardAbilityDate.m_lStarData[cardDate.nStar - 1].m_nAtk * GetProfession(cardValue.level , cardJobDate , 4) * LoadData.mIns.m_CardRareCoefData.m_fArrRareCoef[cardDate.nXiYouDu - 1]);

					m_nAtk_f = cardDate.nMagAtk;
				}
				else if(cardDate.nPro > 11 && cardDate.nPro <= 22)
				{
					m_nAtk_f = (int)(cardAbilityDate.m_lStarData[cardDate.nStar - 1].m_nAtk * GetProfession(cardValue.level , cardJobDate , 3) * LoadData.mIns.m_CardRareCoefData.m_fArrRareCoef[cardDate.nXiYouDu - 1]);

					m_nAtk_w = cardDate.nPhyAtk;
				}

				m_nLife = (int)(cardAbilityDate.m_lStarData[cardDate.nStar - 1].m_nHp * GetProfession(cardValue.level , cardJobDate , 0) * LoadData.mIns.m_CardRareCoefData.m_fArrRareCoef[cardDate.nXiYouDu - 1]); 
				
				// Both defences start from the same m_nDef base and differ only in the job
				// coefficient picked: 2 for physical, 1 for magic.
				m_nDef_w = (int)(cardAbilityDate.m_lStarData[cardDate.nStar - 1].m_nDef * GetProfession(cardValue.level , cardJobDate , 2) * LoadData.mIns.m_CardRareCoefData.m_fArrRareCoef[cardDate.nXiYouDu - 1]);
				
				m_nDef_f = (int)(cardAbilityDate.m_lStarData[cardDate.nStar - 1].m_nDef * GetProfession(cardValue.level , cardJobDate , 1) * LoadData.mIns.m_CardRareCoefData.m_fArrRareCoef[cardDate.nXiYouDu - 1]);
			}
			else
			{
				Debug.LogError("CardAbility or CardJobCoef Err");
			}

			// These come straight from the card row without level or rarity scaling, and they are
			// set even when the ability or job lookup failed.
			nCrit = cardDate.nCrit;
			nCritDamage = cardDate.nCritDmg;
			fHit = cardDate.fHit;
			nDodge = cardDate.nDodge;
			// Unknown equip ids are skipped. HP from equips is added here, matching the nHP that
			// UnloadEquip subtracts.
			for(int i = 0;i < cardValue.equips.Length;i++)
			{
				EquipData equipData = new EquipData();
				int id = cardValue.equips[i];
				if(!LoadData.mIns.GetEquip(id , out equipData))
				{
					continue;
				}
				m_nAtk_w += equipData.nPhyAtk;
				m_nAtk_f += equipData.nMagAtk;
				m_nDef_w += equipData.nPhyDef;
				m_nDef_f += equipData.nMagDef;
				m_nLife += equipData.nHP;

				nCrit += equipData.nCritical;
				nCritDamage += equipData.nCriticalAtk;
				fHit += equipData.hitpercent;
				nDodge += equipData.dodge;
			}
			if(LoadData.mIns.GetCrdLeaderShipData(cardValue.level , out crdLeaderShipData))
			{
				// Leadership depends only on level and star; equipment never changes it.
				m_nLeader = crdLeaderShipData.CrdLeaderShip[cardDate.nStar - 1];
			}
			else
			{
				Debug.LogError("CardLeaderShip Err");
			}
			print(ClientGlobe.RP_CARD + cardDate.strImg);
			if(m_utIcon)
			{
				m_utIcon.mainTexture = Resources.Load(ClientGlobe.RP_CARD + cardDate.strImg) as Texture2D;
			}

			if(m_utKuang)
			{
				m_utKuang.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + cardDate.nStar) as Texture2D;
			}

			if(nType)
			{
				nType.gameObject.SetActive(true);
				// Role labels group specific nPro values; any nPro not listed, such as 10, 11, 21
				// or 22, hides the label.
				if(cardDate.nPro == 1 || cardDate.nPro == 4 || cardDate.nPro == 7 || cardDate.nPro == 12 || cardDate.nPro == 15 || cardDate.nPro == 18)
				{
					nType.text = "防";
				}
				else if(cardDate.nPro == 2 || cardDate.nPro == 5 || cardDate.nPro == 8 || cardDate.nPro == 13 || cardDate.nPro == 16 || cardDate.nPro == 19)
				{
					nType.text = "攻";
				}
				else if(cardDate.nPro == 3 || cardDate.nPro == 6 || cardDate.nPro == 9)
				{
					nType.text = "辅";
				}
				else if(cardDate.nPro == 14 || cardDate.nPro == 17 || cardDate.nPro == 20)
				{
					nType.text = "疗";
				}
				else
				{
					nType.gameObject.SetActive(false);
				}
			}
			// Rarity 5, 4 or 3 turns on its own effect and hides the other two; any other rarity
			// hides all three.
			if(cardDate.nXiYouDu == 5)
			{
				if(m_goXiWuCardEffect != null)
				{
					m_goXiWuCardEffect.SetActive(true);
				}
				if(m_goXiSiCardEffect.active)
				{
					m_goXiSiCardEffect.gameObject.SetActive(false);
				}
				if(m_goXiSanCardEffect.active)
				{
					m_goXiSanCardEffect.gameObject.SetActive(false);
				}
			}
			else if(cardDate.nXiYouDu == 4)
			{
				if(m_goXiSiCardEffect != null)
				{
					m_goXiSiCardEffect.SetActive(true);
				}
				if(m_goXiWuCardEffect.active)
				{
					m_goXiWuCardEffect.gameObject.SetActive(false);
				}
				if(m_goXiSanCardEffect.active)
				{
					m_goXiSanCardEffect.gameObject.SetActive(false);
				}
			}
			else if(cardDate.nXiYouDu == 3)
			{
				if(m_goXiSanCardEffect != null)
				{
					m_goXiSanCardEffect.SetActive(true);
				}
				if(m_goXiWuCardEffect.active)
				{
					m_goXiWuCardEffect.gameObject.SetActive(false);
				}
				if(m_goXiSiCardEffect.active)
				{
					m_goXiSiCardEffect.gameObject.SetActive(false);
				}
			}
			else
			{
				m_goXiSiCardEffect.SetActive(false);
				m_goXiWuCardEffect.SetActive(false);
				m_goXiSanCardEffect.SetActive(false);
			}
			if(m_trStar)
			{
				string starName = string.Empty;
				// The stars follow rarity, not nStar. A rarity of 3 shows Sprite_1 to Sprite_3 and
				// hides Sprite_4 and Sprite_5.
				for(int i = 1 ; i <= 5 ; i ++)
				{
					starName = "Sprite_" + i;
					if(i <= cardDate.nXiYouDu)
					{
						m_trStar.FindChild(starName).gameObject.SetActive(true);
					}
					else
					{
						m_trStar.FindChild(starName).gameObject.SetActive(false);
					}
				}
			}
			if(CardName)
			{
				CardName.mainTexture = Resources.Load(ClientGlobe.RP_CardName + cardDate.nCardName) as Texture2D;
			}
			if(m_ulCardInfo)
			{
				m_ulCardInfo.text = cardDate.m_strDescribe;
			}
			// The type and type-back textures are only refreshed inside this block, so a view
			// without textureName keeps what Reset set for them.
			if(textureName)
			{
				textureName.enabled = true;
					
				textureName.mainTexture = Resources.Load(ClientGlobe.RP_CardName + cardDate.nCardName) as Texture2D;
					
				textureTypeBack.enabled = true;
				textureTypeBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeBackString( cardDate.nType)) as Texture2D;

				textureType.enabled = true;
				textureType.GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeString( cardDate.nType)) as Texture2D;
			}
		}
		else
		{
			Debug.LogError("Card ID Err:" + cardValue.id);
		}
	}
		
	/// <summary>
	/// Picks a coefficient row by level band: 1..30 uses row 0, 31..60 uses row 1 and 61..100 uses
	/// row 2. Any other level, such as 0 or 150, also uses row 0, and level 45 reads row 1. As
	/// SetInfo passes it, _xishu 0 is used for life, 1 and 2 for magic and physical defence, and 3
	/// and 4 for magic and physical attack. Any other value returns 0.
	/// </summary>
	private float GetProfession(int _lv , CardJobCoefData _cardJobCoefData , int _xishu)
	{
		int pro = 0;
		if(_lv > 0 && _lv <= 30)
		{
			pro = 0;
		}
		else if(_lv > 30 && _lv <= 60)
		{
			pro = 1;
		}
		else if(_lv > 60 && _lv <= 100)
		{
			pro = 2;
		}
		switch(_xishu)
		{
			case 0:
					return _cardJobCoefData.m_lJobCoefData[pro].m_fHpxihu;
			case 1:
					return _cardJobCoefData.m_lJobCoefData[pro].m_fMdxishu;
			case 2:
					return _cardJobCoefData.m_lJobCoefData[pro].m_fPdxishu;
			case 3:
					return _cardJobCoefData.m_lJobCoefData[pro].m_fMaxxishu;
			case 4:
					return _cardJobCoefData.m_lJobCoefData[pro].m_fPaxishu;
		}
			return 0;
	}

	public int GetLife()
	{
		return m_nLife;
	}
	
	public int GetWAtk()
	{
		return m_nAtk_w;
	}
	
	public int GetFAtk()
	{
		return m_nAtk_f;
	}
	
	public int GetWDef()
	{
		return m_nDef_w;
	}
	
	public int GetFDef()
	{
		return m_nDef_f;
	}

	public int GetLeader()
	{
		return m_nLeader;
	}

	/// <summary>
	/// Here id is a slot index into cardValue.equips, not an equip id. The method subtracts exactly
	/// the bonuses SetInfo added for that item, and an unknown equip id changes nothing. The slot
	/// itself is not cleared, so a later SetInfo with the same CardValue adds the item back.
	/// </summary>
	public void UnloadEquip(CardValue cardValue , int id)
	{
		EquipData equipData = new EquipData();
		int equipId = cardValue.equips[id];
		if(!LoadData.mIns.GetEquip(equipId , out equipData))
		{
			return;
		}
		m_nAtk_w -= equipData.nPhyAtk;
		m_nAtk_f -= equipData.nMagAtk;
		m_nDef_w -= equipData.nPhyDef;
		m_nDef_f -= equipData.nMagDef;
		
		nCrit -= equipData.nCritical;
		nCritDamage -= equipData.nCriticalAtk;
		fHit -= equipData.hitpercent;
		nDodge -= equipData.dodge;
		m_nLife -= equipData.nHP;
	}
}
