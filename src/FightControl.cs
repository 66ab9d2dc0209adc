/*
 * Builds and opens a card battle over slot numbers 0–17: the player holds 0–2, 6–8 and 12–14, and
 * the enemy holds 3–5, 9–11 and 15–17. Awake creates one card object per filled slot and stores it
 * in memberlist, keyed by slot number; enemy slots hold player cards or monsters depending on the
 * fight type. Update runs a three-state machine. In ready it starts the drop coroutine, which
 * lands the cards row by row, shows both formations and the formation counter result, then
 * switches to fighting. The fighting and end states each start a FightIng coroutine once, and
 * Time.timeScale follows the chosen battle speed until the component is disabled.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class FightControl : MonoBehaviour {
	
	public enum BattleState
	{	
		ready,
		fighting,
		end
	}
	
	private LocatValue playValue;
	
	private LoadData myData;
	private GameObject GameMain;
	public GameObject shake;
	public GameObject BattleParent;
	public GameObject battleobj;
	public Transform positionDown;
	public Transform positionUp;
	private Vector3 vecCenterPos;
	CommonData common;
	
	public GameObject FightCardPre;
	FightIng fight;
	public Transform goSpeedSprite;
	
	
	/// <summary>
	/// Maps slot number to its card object, for both sides; entries are only added by Setformation
	/// and removed by ClearMemberList.
	/// </summary>
	public Dictionary<int,GameObject> memberlist;//
	/// <summary>
	/// The three selectable battle speeds, filled in Awake; FightSpeedUp cycles through them and
	/// Start finds the stored speed's index here by exact comparison.
	/// </summary>
	float[] speed = new float[3];
	
	public float TimeScale = 1f;
	
	//战斗阵型
	private int[] Self;
	/// <summary>
	/// Self and Enemy are parallel: index i of each is the same formation index, mapped to the
	/// player's slot and the enemy's slot, e.g. i = 4 gives slots 7 and 10.
	/// </summary>
	private int[] Enemy;
	
	//最终落下位置
	private Vector3[] SelfCard;
	/// <summary>
	/// Drop targets per formation index, computed by GetCardNextPos from each card's parent slot.
	/// </summary>
	private Vector3[] EnemyCard;
	
	//波斯王
	private int nBossIndex;
	
	/// <summary>
	/// Index into speed; the label shows it plus one, so 0, 1, 2 display as X 1, X 2, X 3 even
	/// though the multipliers are 1.0, 1.5 and 2.0.
	/// </summary>
	private int curSpeedIndex = 0;
	
	public Transform transformRestraint;
	
	#region 获取某个位置的Cartid类型
	/// <summary>
	/// Returns 0 for a player slot, 1 for an enemy slot and -1 outside 0–17; e.g. slot 7 matches
	/// Self[4] and gives 0, slot 9 matches nothing in Self and gives 1.
	/// </summary>
	public int GetCampByPos(int nPos)
	{
		//根据位置取类型
		
		if(nPos < 0 || nPos > 17)
		{
			return -1;
		}
		
		for(int i = 0;i <9;i++)
		{
			if(Self[i] == nPos)
			{
				return 0;
			}
		}
		return 1;
	}
	#endregion
	
	#region 根据位置获取当前索引
	/// <summary>
	/// Returns the formation index of a player slot, or -1 for any enemy or out-of-range slot.
	/// </summary>
	public int GetCurIndexByPos(int nPos)
	{
		for(int i = 0;i <9;i++)
		{
			if(nPos == Self[i])
			{
				return i;
			}
		}
		
		return -1;
	}
	#endregion
	
	void Awake()
	{
		speed[0] = 1.0f;
		speed[1] = 1.5f;
		speed[2] = 2.0f;
		
		Time.timeScale = TimeScale;
		fight = base.gameObject.GetComponent<FightIng>();
		memberlist = new Dictionary<int, GameObject>();
		// Setformation at the end of Awake depends on these arrays, on memberlist and on common,
		// so they must be assigned first.
		Self = new int[]{0,1,2,6,7,8,12,13,14};
		Enemy = new int[]{3,4,5,9,10,11,15,16,17};
		SelfCard = new Vector3[9];
		EnemyCard = new Vector3[9];
		nBossIndex = -1;
		GameMain =GameObject.Find("DontDestory");
		myData = GameMain.GetComponent<LoadData>();
		playValue = GameMain.GetComponent<LocatValue>();
		common = GameMain.GetComponent<CommonData>();
		Setformation();
      

     }
	
	/// <summary>
	/// Destroys every card object before emptying the map, so that rebuilding the formation cannot
	/// leave orphaned cards in the scene.
	/// </summary>
	void ClearMemberList()
	{
		if(memberlist == null)
		{
			return;
		}
		
		foreach(KeyValuePair<int,GameObject> key in memberlist)
		{
			Destroy(key.Value);
		}
		
		memberlist.Clear();
	}
	
	/// <summary>
	/// The key is a slot number; obj comes back null when that slot has no card.
	/// </summary>
	public void GetMemberById(int nID,out GameObject obj)
	{
		memberlist.TryGetValue(nID,out obj);
	}
	
	/// <summary>
	/// Reads the current stage from the current dungeon and stage ids and returns its formation id;
	/// when no stage is found it falls back to the player's own formation id.
	/// </summary>
	public int GetFBZhenxingID()
	{
		//怪物阵型
		GuanKa gk = new GuanKa();
		var fbid = CommonData.mIns.GetCurFBID();
		var gkid = CommonData.mIns.GetCurGKID();		
		LoadData.mIns.GetGuanKa(fbid, gkid, out gk);
		if(gk!=null)
		{
		return gk.ZhenXingID;
		}
		else 
		{
			return LocatValue.instance.zxValue.nId;	
		}

	}
	
	/// <summary>
	/// Advances the speed index cyclically, 0→1→2→0, writes the X label on the given button if one
	/// is passed, and stores the speed in CommonData so that Start can restore it next battle.
	/// </summary>
	private void FightSpeedUp(GameObject obj)
	{
		curSpeedIndex++;
		if(curSpeedIndex > 2)
			curSpeedIndex = 0;

		if(obj != null)
			obj.transform.FindChild("Background").GetComponent<UILabel>().text = "X " + (curSpeedIndex+1);

		common.FightSpeed = speed[curSpeedIndex];
		Time.timeScale = common.FightSpeed;
	}
	
	#region 根据阵型设置出场
	/// <summary>
	/// For each formation index it first places the enemy card (cardId &gt; 0) and then the
	/// player's own card (server id &gt;= 0). Adding to memberlist would throw on a repeated slot,
	/// which is why the list is cleared first.
	/// </summary>
	private void Setformation()
	{
		ClearMemberList();

	
		int useLead = GetCurIndexByPos(common.GetTeamLeader());

		
		
		#region 敌方阵型 
		for(int i = 0;i <9;i++)
		{
			int cardId = common.GetFormationbyIndex(i); //阵型索引 -- cardid
			print(cardId + "************-----------------------------");
			if(cardId > 0)//index表示格子
			{
				
				Transform pos = BattleParent.transform.FindChild(Enemy[i].ToString());
				GameObject obj = Instantiate(FightCardPre,Vector3.zero,Quaternion.identity) as GameObject;
				string ImgHead = "job_";
				string ImgLog = String.Empty;
				Transform SpheadTr = obj.transform.FindChild("Sprite_touxiang");
				int quality = 0;//品质
				Vector3 cardScale = new Vector3(0.5f,0.5f,1);
				// Fight type 2 and challenge fights use player cards as enemies, with stars and
				// race art; stage, dungeon and boss fights use monsters. If the data lookup fails,
				// the switch is left early but the slot still gets a card with quality 0.
				switch(common.GetFightType())
				{
				case 2:
				case (int)EFightType.EFIGHT_CHALLENGE:
					CardData card = new CardData();
					myData.GetCard(cardId,out card);
					if(card == null)
					{
						break;
					}
					// AllCardIDList records every id in this battle; the value is 0 for a card and
					// 1 for a monster.
					if(!common.AllCardIDList.ContainsKey(card.nID))
					{
						common.AllCardIDList.Add(card.nID, 0);
					}
					if(card != null)
					{
						ImgHead = ImgHead + card.nPro;
						ImgLog = card.strImg;
					}
					Transform xingQuality = obj.transform.FindChild("PanelXing/xingxing");
					// Turns on one star sprite per rarity point, named Sprite_1, Sprite_2 and so
					// on, so the prefab needs at least that many.
					for(int j = 0;j < card.nXiYouDu;j++)
					{
						string spriteName = "Sprite_" + (j+1);
						xingQuality.FindChild(spriteName).gameObject.SetActive(true);
					}
                    quality = card.nStar;
                    // Clamps the frame quality to at least 1, so a zero-star card still gets a
                    // valid frame sprite name.
                    quality = quality < 1 ? 1 : quality;
					print("对战！");
					Transform type = obj.transform.FindChild("TextureType");
					if(type != null)
					{
						 type.GetComponent<UISlicedSprite>().spriteName =TypeString(card.nType);
					}
				 
					Transform typeback = obj.transform.FindChild("Panelditu/Sprite_kapaiditu");
					if(typeback != null)
					{
						typeback.GetComponent<UISlicedSprite>().spriteName =TypeBackString(card.nType);
					}
					
					
					Transform Name =  obj.transform.FindChild("TextureName");
					if(Name!=null)
					{
					}
					break;
				case (int)EFightType.EFIGHT_GK:
				case (int)EFightType.EFIGHT_FB:
				case (int)EFightType.EFIGHT_BOSS:
					// Monster fights record the stage's formation id as the enemy formation;
					// PlayerCardDown later loads its effect and uses it in the counter check.
					ComChainingDate.mIns.nOtherZhenXingID=GetFBZhenxingID();
						
					MonsterData mon = new MonsterData();
					myData.GetMonsterByID(cardId,out mon);
					if(!common.AllCardIDList.ContainsKey(cardId))
					{
						common.AllCardIDList.Add(cardId, 1);
					}
					
					UnityEngine.Debug.Log("monster:" + cardId);
					
					if(mon != null)
					{
						ImgLog = mon.strImg;
					}
					
					//怪物按类型使用固定星级
					if(mon == null)
					{
						break;
					}
					// Monster type fixes the frame quality and head art: type 1 uses quality 1 and
					// its profession head, type 2 uses quality 4 with head 4, and type 3 uses
					// quality 4 with head 5 and records this slot as the boss slot.
					switch(mon.nType)
					{
					case 1:
						quality = 1;
						ImgHead = ImgHead + mon.nPro;
						break;
					case 2:
						quality = 4;
						ImgHead = ImgHead + "4";
						break;
					case 3:
						quality = 4;
						ImgHead = ImgHead + "5";
						nBossIndex = Enemy[i];
						break;
					default:
						break;
					}
					GameObject imgType = obj.transform.FindChild("PanelXing").gameObject;
					{
						// Star rarity only applies to cards, so the star panel is hidden on
						// monsters.
						imgType.SetActive(false);
					}
					Transform type2 = obj.transform.FindChild("TextureType");
					if(type2 != null)
					{
						type2.GetComponent<UISlicedSprite>().spriteName =TypeString(mon.nMType);
					}
				 
					Transform typeback2 = obj.transform.FindChild("Panelditu/Sprite_kapaiditu");
					if(typeback2 != null)
					{
						typeback2.GetComponent<UISlicedSprite>().spriteName =TypeBackString(mon.nMType);
					}
					
					
					Transform Name2 =  obj.transform.FindChild("TextureName");
					if(Name2!=null)
					{
					}
					break;
				default:
					break;
				}
				
				UISlicedSprite su = obj.transform.FindChild("Sprite_pinzhi").GetComponent<UISlicedSprite>();
				// The frame sprite name is the prefix plus quality, e.g. quality 4 gives prefix +
				// "4".
				su.spriteName =ClientGlobe.RN_KUANG + quality;

				
				if(SpheadTr != null)
				{
					UISlicedSprite headTexture = SpheadTr.GetComponent<UISlicedSprite>();
					headTexture.spriteName = ImgLog;
				}
				

				// With no parent yet, local position equals world position, so the card sits on
				// the slot; assigning the parent afterwards keeps that world position.
				obj.transform.localPosition = pos.position;
				obj.transform.parent = pos;
				// Enemy cards are drawn at 0.5 scale and player cards at 0.6.
				obj.transform.localScale = cardScale;
				
				obj.SetActive(true);
					memberlist.Add(Enemy[i],obj);
				
				
				
			}
			
			int myCardId = common.GetMyFormationIndex(i);	//阵型索引 -- cardid
			if( myCardId >= 0)
			{
				CardValue value = new CardValue();
				CardData card = new CardData();
				// The server-id lookup is skipped for the friend's formation index.
				if(i != common.GetFriendIndex())
				{ 
				playValue.GetCardBySeverID(myCardId,ref value);
				if(value == null)
				{
					continue;
				}
				else
				{
					myData.GetCard(value.id,out card);
					if(!common.AllCardIDList.ContainsKey((int)value.id))
					{
						common.AllCardIDList.Add((int)value.id,0);
					}
					
				}
				}
				
				if(card != null)
				{
					Transform posme = BattleParent.transform.FindChild(Self[i].ToString());
					GameObject obj = Instantiate(FightCardPre,Vector3.zero,Quaternion.identity) as GameObject;
					if(obj == null)
					{
						continue;
					}
					
					 
				  	UISlicedSprite su = obj.transform.FindChild("Sprite_pinzhi").GetComponent<UISlicedSprite>();
				  	su.spriteName =ClientGlobe.RN_KUANG + card.nStar;
				
					
					Transform head = obj.transform.FindChild("Sprite_touxiang");
					
				
					
					if(head != null)
					{
						UISlicedSprite headTexture = head.GetComponent<UISlicedSprite>();
						headTexture.spriteName = card.strImg;
					}
					
					Transform xingQuality = obj.transform.FindChild("PanelXing/xingxing");
					for(int j = 0;j < card.nXiYouDu;j++)
					{
						string spriteName = "Sprite_" + (j+1);
						xingQuality.FindChild(spriteName).gameObject.SetActive(true);
					}
					
					Transform type = obj.transform.FindChild("TextureType");
					if(type != null)
					{
						type.GetComponent<UISlicedSprite>().spriteName =TypeString(card.nType);
					}
				 
					Transform typeback = obj.transform.FindChild("Panelditu/Sprite_kapaiditu");
					if(typeback != null)
					{
					   typeback.GetComponent<UISlicedSprite>().spriteName =TypeBackString(card.nType);
					}
					
					Transform Name =  obj.transform.FindChild("TextureName");
					if(Name!=null)
					{
					}
					
					obj.transform.localPosition = posme.position;
					obj.transform.parent = posme;
					obj.transform.localScale = new Vector3(0.6f,0.6f,1);
					obj.SetActive(true);
					 // Player cards are keyed by their own slot, so the drop coroutine and skill
					 // code find them through Self[i].
					 memberlist.Add(Self[i],obj);
				}
			}
		}
		#endregion
	}
	
	/// <summary>
	/// Maps race type 1–4 to its badge sprite name; any other value falls back to the type-1 name.
	/// TypeBackString does the same for the card background.
	/// </summary>
	public static string TypeString(int type)
	{
		System.String ImgDuilie = "renzu";
		switch(type)
		{
		case 1:
			ImgDuilie ="renzu";
			break;
		case 2:
			ImgDuilie ="mozu";
			break;
		case 3:
			ImgDuilie ="xianzu";
			break;
		case 4:
			ImgDuilie ="fozu" ;
			break;
				
		}
		return ImgDuilie;
		
	}
	
	public static string TypeBackString(int type)
	{
		System.String ImgDuilie = "ren";
		switch(type)
		{
		case 1:
			ImgDuilie ="ren";
			break;
		case 2:
			ImgDuilie ="mo";
			break;
		case 3:
			ImgDuilie ="xian";
			break;
		case 4:
			ImgDuilie ="fo" ;
			break;
				
		}
		return ImgDuilie;
		
	}
	#endregion
	/// <summary>
	/// Each flag stops Update from starting its state's coroutine more than once.
	/// </summary>
	private bool m_bIsCardsDown;
	private bool m_bIsStartFight;
	private bool m_bIsFinishedBattle;
	// Use this for initialization
	
	void Start () 
	
	{
		m_bIsCardsDown = false;
		m_bIsStartFight = false;
		m_bIsFinishedBattle = false;
		GameObject seceneparticle = common.GetCurSeceneEFfect();
		if(seceneparticle != null)
		{
			// The scene effect is parented under battleobj and kept in shake, so that player cards
			// can shake it when they land.
			GameObject obj  = Instantiate(seceneparticle,new Vector3(0.0f,0.0f,443.0f),Quaternion.identity) as GameObject;
			if(obj != null)
			{
				obj.transform.parent = battleobj.transform;
				obj.transform.localScale = new Vector3(0.00119f,0.00053f,1.0f);
				obj.SetActive(true);
				shake = obj;
			}
		}
		// The effect is consumed here and cleared, so it is not spawned again by a later battle.
		common.SetCurSeceneEffect(null);
		
		// If the stored speed matches none of the table entries, tempIndex stays 0 and the label
		// reads X 0.
		int tempIndex = 0;
		for(int i=0; i<3; i++)
		{
			if(common.FightSpeed == speed[i])
			{
				curSpeedIndex = i;
				tempIndex = i + 1;
			}
		}
		goSpeedSprite.FindChild("Background").GetComponent<UILabel>().text = "X " + tempIndex;
		
		Time.timeScale = common.FightSpeed;
	}
	
	/// <summary>
	/// Puts game time back to normal so that the battle speed-up does not carry over after the
	/// battle object is disabled.
	/// </summary>
	void OnDisable()
	{
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Each card's target is its parent slot's world position, moved up by 1400 for player cards
	/// and down by 1100 for enemy cards.
	/// </summary>
	private void GetCardNextPos()
	{
		for(int i = 0;i < 9;i++)
		{
			if(memberlist.ContainsKey(Self[i]))
			{
				GameObject obj = null;
				memberlist.TryGetValue(Self[i],out obj);
				if(obj == null)
					continue;
				SelfCard[i]  = obj.transform.parent.position;
				SelfCard[i].y += 1400;
			}
			if(memberlist.ContainsKey(Enemy[i]))
			{
				GameObject obj = null;
				memberlist.TryGetValue(Enemy[i],out obj);
				if(obj == null)
					continue;
				
				EnemyCard[i] = obj.transform.parent.position;
				EnemyCard[i].y -= 1100;
			}
		}
	}
	
	//卡片掉落
	private IEnumerator PlayerCardDown()
	{
		// StartCoroutine runs this body up to the first yield immediately, so setting the flag
		// here stops Update from starting a second drop on the next frame.
		m_bIsCardsDown = true;
		GetCardNextPos();
		
		yield return new WaitForSeconds(0.5f);
		
		// Player cards fall in three passes of formation indexes 0–2, 3–5 and 6–8, 0.2 s apart per
		// card, followed by the enemy cards in the same order; only the player's second and third
		// passes get the shake object.
		for(int i = 0;i < 3;i++)
		{
			if(memberlist.ContainsKey(Self[i]))
			{
				GameObject obj = null;
				memberlist.TryGetValue(Self[i],out obj);
				if(obj == null)
					continue;
				Vector3 pos = SelfCard[i];
				pos.y += 20;
				CardScale card = obj.GetComponent<CardScale>();
				card.SetData(obj.transform.parent.gameObject,new Vector3(0.49f,0.49f,1f),pos,3);
				yield return new WaitForSeconds(0.2f);
			}
		}
		for(int i = 3;i < 6;i++)
		{
			if(memberlist.ContainsKey(Self[i]))
			{
				GameObject obj = null;
				memberlist.TryGetValue(Self[i],out obj);
				if(obj == null)
					continue;
				Vector3 pos = SelfCard[i];
	pos.y -= 900 ;
				CardScale card = obj.GetComponent<CardScale>();
				card.SetData(obj.transform.parent.gameObject,new Vector3(0.49f,0.49f,1f),SelfCard[i],3);
				card.SetShakeObj(shake);
				yield return new WaitForSeconds(0.2f);
			}
		}
		for(int i = 6;i < 9;i++)
		{
			if(memberlist.ContainsKey(Self[i]))
			{
				GameObject obj = null;
				memberlist.TryGetValue(Self[i],out obj);
				if(obj == null)
					continue;
				Vector3 pos = SelfCard[i];
				pos.y -= 20;
				CardScale card = obj.GetComponent<CardScale>();
				card.SetData(obj.transform.parent.gameObject,new Vector3(0.49f,0.49f,1f),pos,3);
				card.SetShakeObj(shake);
				yield return new WaitForSeconds(0.2f);
			}
		}
		
		for(int i = 0;i < 3;i++)
		{
			if(memberlist.ContainsKey(Enemy[i]))
			{
				GameObject obj = null;
				memberlist.TryGetValue(Enemy[i],out obj);
				if(obj == null)
					continue;
				Vector3 pos = EnemyCard[i];
				pos.y-= 20;
				CardScale card = obj.GetComponent<CardScale>();
				if(nBossIndex != -1 && nBossIndex == Enemy[i])
				{
					card.SetData(obj.transform.parent.gameObject,new Vector3(0.49f,0.49f,1f),pos,3);
				}
				else
				{
					card.SetData(obj.transform.parent.gameObject,new Vector3(0.49f,0.49f,1f),pos,3);
				}
				card.SetShakeObj(null);
				yield return new WaitForSeconds(0.2f);
			}
		}
		for(int i = 3;i < 6;i++)
		{
			if(memberlist.ContainsKey(Enemy[i]))
			{
				GameObject obj = null;
				memberlist.TryGetValue(Enemy[i],out obj);
				if(obj == null)
					continue;
				Vector3 pos = EnemyCard[i];
				CardScale card = obj.GetComponent<CardScale>();
				if(nBossIndex != -1 && nBossIndex == Enemy[i])
				{
					card.SetData(obj.transform.parent.gameObject,new Vector3(0.49f,0.49f,1f),pos,3);
				}
				else
				{
					card.SetData(obj.transform.parent.gameObject,new Vector3(0.49f,0.49f,1f),pos,3);
				}
				card.SetShakeObj(null);
				yield return new WaitForSeconds(0.2f);
			}
		}
		for(int i = 6;i < 9;i++)
		{
			if(memberlist.ContainsKey(Enemy[i]))
			{
				GameObject obj = null;
				memberlist.TryGetValue(Enemy[i],out obj);
				if(obj == null)
					continue;
				Vector3 pos = EnemyCard[i];
				pos.y += 20;
				CardScale card = obj.GetComponent<CardScale>();
				if(nBossIndex != -1 && nBossIndex == Enemy[i])
				{
				card.SetData(obj.transform.parent.gameObject,new Vector3(0.49f,0.49f,1f),pos,3);
				}
				else
				{
			card.SetData(obj.transform.parent.gameObject,new Vector3(0.49f,0.49f,1f),pos,3);
				}
				card.SetShakeObj(null);
				yield return new WaitForSeconds(0.2f);
			}
		}

		
		// The counter result is positive when the player's formation counters the enemy's and
		// negative when it is countered; its magnitude is 2 or 1.
		int add = CheckZXAdd(playValue.zxValue.nId, playValue.zxValue.nLev, ComChainingDate.mIns.nOtherZhenXingID);
		GameObject myZX = Instantiate(Resources.Load("qitatexiao/fazhen/ZX" + playValue.zxValue.nId)) as GameObject;
		// Enemy formation id 0 means none has been set yet, so the current stage's formation is
		// used before its effect prefab is loaded.
		if(ComChainingDate.mIns.nOtherZhenXingID == 0)
		{
			ComChainingDate.mIns.nOtherZhenXingID=GetFBZhenxingID();
		}
		GameObject otherZX = Instantiate(Resources.Load("qitatexiao/fazhen/ZX" + ComChainingDate.mIns.nOtherZhenXingID)) as GameObject;
		myZX.transform.parent = positionDown;
		myZX.transform.localPosition = new Vector3(0f,0f,0f);
		myZX.transform.localEulerAngles = new Vector3(0f,0f,0f);
		otherZX.transform.parent = positionUp;
		otherZX.transform.localPosition= new Vector3(0f,0f,0f);
		otherZX.transform.localEulerAngles = new Vector3(0f,0f,0f);
		
		// Each card shows the particle of its own side's formation, whatever the counter result.
		if(add > 0)
		{
			print("bbbb");
			foreach(int i in Self)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetPartical(ComChainingDate.mIns.nZhenXingID);
			}
			
			foreach(int i in Enemy)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetPartical(ComChainingDate.mIns.nOtherZhenXingID);
			}

		}
		else if(add < 0)
		{
			foreach(int i in Self)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetPartical(ComChainingDate.mIns.nZhenXingID);
			}
			foreach(int i in Enemy)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetPartical(ComChainingDate.mIns.nOtherZhenXingID);
			}
		}
		else 
		{
			foreach(int i in Self)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetPartical(ComChainingDate.mIns.nZhenXingID);
			}
			foreach(int i in Enemy)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetPartical(ComChainingDate.mIns.nOtherZhenXingID);
			}
		}
		
		
		// Waits 1.5 s for the formation effects before showing the counter result.
		yield return new WaitForSeconds(1.5f);
		
		// The countering side gets true and a positive amount and the other side gets false. With
		// add = -2, player cards get (false, -2) and enemy cards get (true, 2); a draw gives the
		// player false and the enemy true, both with 0.
		if(add > 0)
		{
			IsRestraint(true);
			foreach(int i in Self)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetRestraint(true,add);
			}
			foreach(int i in Enemy)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetRestraint(false,-add);
			}
		}
		else if(add < 0)
		{
			IsRestraint(false);
			foreach(int i in Self)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetRestraint(false,add	);
			}
			foreach(int i in Enemy)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetRestraint(true,-add);
			}
		}
		else 
		{
			foreach(int i in Self)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetRestraint(false,add);
			}
			foreach(int i in Enemy)
			{
				GameObject go = null;
				memberlist.TryGetValue(i, out go);
				if(go)
					go.GetComponent<CardFight>().SetRestraint(true,-add);
			}
		}
		
		yield return new WaitForSeconds(0.2f);
		// Switching state lets Update start the actual fight on its next frame.
		battleState = BattleState.fighting;
	}
	
	/// <summary>
	/// Shows the counter banner when true and the countered banner when false, placed at z = -150
	/// under transformRestraint.
	/// </summary>
	private void IsRestraint(bool isRestraint)
	{
		string restraintStr = isRestraint ? "kezhiPrefeb" : "beikezhiPrefeb";
		GameObject obj = Instantiate(Resources.Load("qitatexiao/fazhenbuff/" + restraintStr)) as GameObject;
		obj.transform.parent = transformRestraint;
		obj.transform.localPosition = new Vector3(0f,0f,-150f);
		obj.transform.localEulerAngles = new Vector3(0f,0f,0f);
		obj.transform.localScale = new Vector3(1f,1f,1f);
	}
	
	public int GetBossIndex()
	{
		return nBossIndex;
	}
	
	public BattleState battleState;
	
	/// <summary>
	/// battleState starts at ready by default, so the first Update begins the card drop.
	/// </summary>
	void Update()
	{
		switch(battleState)
		{
		case BattleState.ready:
			if(!m_bIsCardsDown)
			{
				StartCoroutine(PlayerCardDown());
				
			}
			break;
		case BattleState.fighting:
			if(!m_bIsStartFight)
			{
				m_bIsStartFight = true;
				StartCoroutine(fight.Fighting(fight.fightdata));
			}
			break;
		case BattleState.end:
			if(!m_bIsFinishedBattle)
			{
				m_bIsFinishedBattle = true;
				StartCoroutine(fight.FinishBattle(fight.fightdata));
			}
			break;
		}
	}
	
	#region 计算找相生相克
	/// <summary>
	/// The table-based check for the player's formation at its level is tried first; only when it
	/// gives 0 does the fixed reverse check run, negated. For example, with the player on 80002 and
	/// the enemy on 80000 and no table match, CheckAdd(80000, 80002) = 2, so the result is -2.
	/// </summary>
	public int CheckZXAdd(int myZX,int myZXLevel, int otherZX)
	{
		int nResult = 0;
		nResult = CheckAdd(myZX,myZXLevel,otherZX);

		if(nResult == 0)
		{
			nResult = -CheckAdd(otherZX,myZX);
		}
		return nResult;
	}
	
	/// <summary>
	/// Reads the formation data at myZXLevel + 1 and scans its list of weakened formations for
	/// otherZX. A match gives 2 when typeid is 0 and 1 otherwise, and a later match overwrites an
	/// earlier one. Ids outside 80000–80005 or missing data give 0.
	/// </summary>
	private int CheckAdd(int myZX, int myZXLevel, int otherZX)
	{
		int nResult = 0;	
		ZhenexpData tmpData = new ZhenexpData();

		tmpData = myData.GetZhenexp(myZX, myZXLevel+1);	
		if(tmpData == null)
			return 0;
		switch(myZX)
		{
		case 80000:
			for (int i = 0; i < tmpData.ListweakenZX.Count; i++)
			{
				if (tmpData.ListweakenZX[i].nweakenId == otherZX)
				{
					if (tmpData.ListweakenZX[i].typeid == 0)
					{
						nResult = 2;
					}
					else
					{
						nResult = 1;
					}
				}
			}
			break;
		case 80001:
			for (int i = 0; i < tmpData.ListweakenZX.Count; i++)
			{
				if (tmpData.ListweakenZX[i].nweakenId == otherZX)
				{
					if (tmpData.ListweakenZX[i].typeid == 0)
					{
						nResult = 2;
					}
					else
					{
						nResult = 1;
					}
				}
			}
			break;
		case 80002:
			for (int i = 0; i < tmpData.ListweakenZX.Count; i++)
			{
				if (tmpData.ListweakenZX[i].nweakenId == otherZX)
				{
					if (tmpData.ListweakenZX[i].typeid == 0)
					{
						nResult = 2;
					}
					else
					{
						nResult = 1;
					}
				}
			}
			break;
		case 80003:
			for (int i = 0; i < tmpData.ListweakenZX.Count; i++)
			{
				if (tmpData.ListweakenZX[i].nweakenId == otherZX)
				{
					if (tmpData.ListweakenZX[i].typeid == 0)
					{
						nResult = 2;
					}
					else
					{
						nResult = 1;
					}
				}
			}
			break;
		case 80004:
			for (int i = 0; i < tmpData.ListweakenZX.Count; i++)
			{
				if (tmpData.ListweakenZX[i].nweakenId == otherZX)
				{
					if (tmpData.ListweakenZX[i].typeid == 0)
					{
						nResult = 2;
					}
					else
					{
						nResult = 1;
					}
				}
			}
			break;
		case 80005:
			for (int i = 0; i < tmpData.ListweakenZX.Count; i++)
			{
				if (tmpData.ListweakenZX[i].nweakenId == otherZX)
				{
					if (tmpData.ListweakenZX[i].typeid == 0)
					{
						nResult = 2;
					}
					else
					{
						nResult = 1;
					}
				}
			}
			break;
		default:
			break;
		}
		
		return nResult;
	}
	
	/// <summary>
	/// Fixed counter table: each formation scores 2 against one formation and 1 against another,
	/// e.g. 80000 gives 2 against 80002, 1 against 80004, and 0 for everything else.
	/// </summary>
	private int CheckAdd(int myZX,int otherZX)
	{
		int nResult = 0;
		switch (myZX)
		{
		case 80000:
			if (otherZX == 80002)
			{
				nResult =2;
			}
			else if (otherZX == 80004)
			{
				nResult = 1;
			}
			break;
		case 80001:
			if (otherZX == 80000)
			{
				nResult = 2;
			}
			else if (otherZX == 80005)
			{
				nResult = 1;
			}
			break;
		case 80002:
			if (otherZX == 80001)
			{
				nResult = 2;
			}
			else if (otherZX == 80003)
			{
				nResult = 1;
			}
			break;
		case 80003:
			if (otherZX == 80005)
			{
				nResult = 2;
			}
			else if (otherZX == 80000)
			{
				nResult = 1;
			}
			break;
		case 80004:
			if (otherZX == 80003)
			{
				nResult = 2;
			}
			else if (otherZX == 80001)
			{
				nResult = 1;
			}
			break;
		case 80005:
			if (otherZX == 80004)
			{
				nResult = 2;
			}
			else if (otherZX == 80002)
			{
				nResult = 1;
			}
			break;
		default:
			break;
		}
		
		return nResult;
	}
	#endregion

}
