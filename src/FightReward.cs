/*
 * Builds the after-fight result screen. Awake reads the win state from CommonData and shows the
 * win or lose panel. It fetches the stage reward and this fight's drops from components on the
 * persistent "DontDestory" object, then has SetRewardShow fill a fixed row of icon slots plus the
 * money and experience labels. Start binds the navigation buttons to scene switches. Update polls
 * CommonData flags each frame to leave for the activity or gate scene. A loss whose formation
 * holds one of four listed card ids is still shown on the win panel, using the alternate label
 * layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FightReward : MonoBehaviour
{
    public GameObject LoadEffect;
    public GameObject ItemTile;

    /// <summary>
    /// The three arrays are parallel: slot i uses IconFrame[i] for the border, IconTex[i] for the
    /// picture and CountLable[i] for a stack count. SetRewardShow walks all three up to
    /// IconTex.Length, so each needs the same number of assigned entries.
    /// </summary>
    public GameObject[] IconFrame = new GameObject[(int)ConstValue.CONST_DROP_COUNT];
    public GameObject[] IconTex = new GameObject[(int)ConstValue.CONST_DROP_COUNT];
    public GameObject[] CountLable = new GameObject[(int)ConstValue.CONST_DROP_COUNT];

    /// <summary>
    /// Star row: Awake calls EInit with the fight's star count, or hides the row when the count is
    /// zero.
    /// </summary>
    public SatrMeeage satrmansger;
    private CommonData common;
    private LoadData myData;
    private LocatValue playerValue;
    /// <summary>
    /// Cached in Awake from CommonData.IsWin. RefreshMapName reads it to choose which label gets
    /// the map name. SetRewardShow's parameter of the same name shadows it inside that method.
    /// </summary>
    private bool bWin;
    private SendMsgInFB send;
    public UISprite spriteWin;
    public UISprite  SpriteBattleRewards;
	
    public Transform panelLose;
    public Transform panelWin;
    public GameObject buttonChouKa;
    public GameObject buttonZhenXing;
    public GameObject buttonUpdate;
    public GameObject buttonHploy;
    public GameObject buttonLunhui;
	
	
	public UILabel spriteName;
	public UISprite SpriteZhandouLV;
	public UISprite SpriteJingyancao;
	public UIFilledSprite FilledSpritejingyan;

    public GameObject Xiangmu;	
    public GameObject XiangmuChumo;	
	
	public GameObject FightAgain;
	public GameObject titlebg;
	#region start
	/// <summary>
	/// Filled by GetFightDrop only when the persistent object is found; otherwise it stays an empty
	/// list and SetRewardShow shows just the stage rewards.
	/// </summary>
	List<DropData> fightdrop = new List<DropData>();
    /// <summary>
    /// Replaced through the out parameter of GetGuankaReward, which may hand back null;
    /// SetRewardShow tests for null before reading it.
    /// </summary>
    RewardData GkReward = new RewardData();
    /// <summary>
    /// Overwritten from CommonData inside SetRewardShow and again near the end of Awake, which
    /// decides the star row from its Star value.
    /// </summary>
    public FightData fightdata = new FightData();
	/// <summary>
	/// Order matters here: the reward data must be loaded before SetRewardShow reads it, and
	/// CheckCanAgain reads the myData reference that this branch sets.
	/// </summary>
	public void Awake()
    {
        common = CommonData.mIns;
        bWin = CommonData.mIns.IsWin();
       if (LoadEffect!=null)
        {
            LoadEffect.SetActive(false);
        }
        if (bWin)
        {
			
			panelWin.gameObject.SetActive(true);
		    panelLose.gameObject.SetActive(false);
            GameObject gd = GameObject.Find("DontDestory");
            if (gd != null)
            {
                myData = gd.GetComponent<LoadData>();
                playerValue = gd.GetComponent<LocatValue>();
                common.GetFightDrop(out fightdrop);
                myData.GetGuankaReward(common.GetCurFBID(), common.GetCurGKID(), out GkReward);
            }
            SetRewardShow(bWin, 0);
            send = gameObject.GetComponent<SendMsgInFB>();
            common.ShowBox = true;
            RefreshMapName();
            //检测是否能够再次战斗
            CheckCanAgain();
            ComChainingDate.mIns.IsRewardBattat = true;
			
        }
        else
        {
			//任务战斗界面
			for(int i=0;i<9;i++)
			{
			    int carid = common.GetFormationbyIndex(i);
			    if (carid ==29001 ||carid == 29002||carid == 29003 || carid == 23200)
			    {
                    // Empties the lists of the reward object held so far, before it is reloaded
                    // for the current stage.
                    if (GkReward != null)
                    {
                        GkReward.ItemList.Clear();
                        GkReward.CardList.Clear();
                        GkReward.EquipList.Clear();
                    }

			        panelWin.gameObject.SetActive(true);
			        panelLose.gameObject.SetActive(false);
                    GameObject gd2 = GameObject.Find("DontDestory");
                    if (gd2 != null)
                    {
                        myData = gd2.GetComponent<LoadData>();
                        playerValue = gd2.GetComponent<LocatValue>();
                        common.GetFightDrop(out fightdrop);
                        myData.GetGuankaReward(common.GetCurFBID(), common.GetCurGKID(), out GkReward);

                    }
			        if (LoadEffect != null)
			        {
			            LoadEffect.SetActive(false);
			        }
			        // Passing -1 as IsChumo selects the alternate layout in SetRewardShow. That
			        // layout shows FightData.Gongji and the money total, and hides the level, the
			        // experience bar and the win sprite.
			        SetRewardShow(true, -1);
			        send = gameObject.GetComponent<SendMsgInFB>();
			        common.ShowBox = true;
			        RefreshMapName();
			        FightAgain.SetActive(false);
			        // The return below skips the star setup at the end of Awake, so on this path
			        // the title background keeps its current position.
			        satrmansger.EInit(0);
			        
			        return;
			    }
			}
			// Plain loss: no reward slots are filled and the retry button stays hidden.
			FightAgain.SetActive(false);
			panelWin.gameObject.SetActive(false);
			panelLose.gameObject.SetActive(true);
			RefreshMapName();
        }


		satrmansger.gameObject.SetActive(true);
		
		common.GetFightData(out fightdata);
		// With stars, the title background moves to x -140 to make room beside the star row. With
		// zero stars the row is hidden and the title is centred at x 0.
		if(satrmansger!=null && fightdata.Star!=0)
		{
			satrmansger.EInit (fightdata.Star);
			
			if(titlebg != null)
 				titlebg.transform.localPosition = new Vector3(-140f,465f,0);
		}
		else
		{
			if(satrmansger != null)
			{
				satrmansger.gameObject.SetActive(false);
			}
			if(titlebg != null)
 				titlebg.transform.localPosition = new Vector3(0f,465f,0);
		}
		
	}
    /// <summary>
    /// Hides the retry button for VIP stages, sweep runs and boss fights, and clears the sweep
    /// flag. Without stage data the button shows unless the fight was a boss fight.
    /// </summary>
    private void CheckCanAgain()
    {
        GuanKa guanka = new GuanKa();
        int fbId = common.GetCurFBID();
        int gkId = common.GetCurGKID();
        // guanka comes back through an out parameter and may be null; the two checks below handle
        // each case.
        myData.GetGuanKa(fbId, gkId, out guanka);
        if (guanka != null)
        {
            // The sweep flag is reset here, together with the message-box sweep state, so the next
            // fight does not inherit it.
            if (guanka.GuanQiaType == (int)EGuanQiaType.EGQ_TYPE_VIP || LocatValue.instance.isShaDang
                || common.GetFightType() == (int)EFightType.EFIGHT_BOSS)
            {
                FightAgain.SetActive(false);
                LocatValue.instance.isShaDang = false;
                MessageBoxCtr.mIns.RestShaoDang();
            }
            else
            {
                FightAgain.SetActive(true);
            }
        }
		
		if (guanka == null)
			FightAgain.SetActive(common.GetFightType() != (int)EFightType.EFIGHT_BOSS);
    }
	/// <summary>
	/// Handlers are added with +=, once per Start, so each button fires its handler once per click.
	/// </summary>
	void Start () {
        UIEventListener.Get(buttonChouKa).onClick += ChouKaClick;
        UIEventListener.Get(buttonZhenXing).onClick += ZhenXingClick;
        UIEventListener.Get(buttonUpdate).onClick += UpdateClick;
        UIEventListener.Get(buttonHploy).onClick += HployClick; 
        UIEventListener.Get(buttonLunhui).onClick += LunHuiClick;
	}
   
    private void ChouKaClick(GameObject go)
    {
        ManagerController.my.Go(scentype.kaipaichoujiang, "kaipaichoujiang", 0);
    }
    /// <summary>
    /// Asks the server for formation info before switching scene. The request is a JSON hashtable
    /// ending in a carriage return, the same framing RequireFBInfo uses.
    /// </summary>
    private void ZhenXingClick(GameObject go)
    {
        Hashtable ht = new Hashtable();
        ht["Type"] = (int)MessageAll.ZhenXing_GetInfo_C2S;

        string jsonStr = Manager.WebServer.Json(ht) + "\r";
        ConnectServer.mIns.AsyncSend(jsonStr);
        ManagerController.my.Go(scentype.zhenxing, "zhenxing", 0);
    }
    private void UpdateClick(GameObject go)
    {
        ManagerController.my.Go(scentype.Hupgrade2, "Hupgrade2", 0);
    }
    private void HployClick(GameObject go)
    {
        ManagerController.my.Go(scentype.Hdeploy, "Hdeploy", 0);
    }
    private void LunHuiClick(GameObject go)
    {
        ManagerController.my.Go(scentype.fb, "fb", 0);
    }
    /// <summary>
    /// Gets the map name by fight type: stage fights look up the FB record by current FB id, boss
    /// fights get a fixed caption, and challenge fights zero the star value instead.
    /// </summary>
    private void RefreshMapName()
    {
        if(panelWin == null)
        {
            return;
        }
        switch (common.GetFightType())
        {
		    case (int)EFightType.EFIGHT_CHALLENGE:
                fightdata.Star = 0;
                break;
		    case (int)EFightType.EFIGHT_GK:
                int fbId = common.GetCurFBID();
                UIAtlas atlas;
                common.GetAtlasByName("guanka", out atlas);
                FBData fb = new FBData();
                if (LoadData.mIns.GetFB(fbId, out fb))
                {
                    // Wins write into the win panel's Lbl_dituming child, losses into the
                    // spriteName label.
                    if (bWin)
                    {
                        panelWin.FindChild("Lbl_dituming").GetComponent<UILabel>().text = fb.strName.ToString();
                    }
                    else
                    {
                        spriteName.text = fb.strName.ToString();
                    }
                }
                break;
		    case (int)EFightType.EFIGHT_BOSS:
                UIAtlas atlas1;
                common.GetAtlasByName("boss", out atlas1);
                panelWin.FindChild("Lbl_dituming").GetComponent<UILabel>().text = "除魔";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Sets the experience bar fill to nowExp/fullExp. A fullExp of 0 becomes 1 to avoid dividing
    /// by zero. For example, 30 of 120 gives a fill of 0.25.
    /// </summary>
    private void RefreshLV()
    {
        int nowExp = playerValue.nowExp;
        int fullExp = playerValue.fullExp;
        fullExp = fullExp == 0 ? 1 : fullExp;
        panelWin.FindChild("FilledSprite (Gstiao)").GetComponent<UIFilledSprite>().fillAmount = (float)nowExp / (float)fullExp;
    }
	/// <summary>
	/// Clears every slot, then fills slots in this order: stage items, stage cards, stage
	/// equipment, then fight drops. index always points at the next free slot, and every loop stops
	/// once index reaches CONST_DROP_COUNT. Money and experience build up along the way and go to
	/// the labels at the end. IsChumo[0] must exist; the callers pass 0 or -1.
	/// </summary>
	void SetRewardShow(bool bWin, params int[] IsChumo)
    {
        if(panelWin == null)
        {
            return;
        }
        int money = 0;
        int exe = 0;
        int index = 0;
        for (int i = 0; i < IconTex.Length; i++)
        {
            IconFrame[i].SetActive(false);
            IconTex[i].SetActive(false);
            // A count of "0" marks a slot holding a single copy; the stacking code below reads
            // this marker.
            CountLable[i].transform.FindChild("lblnumber").GetComponent<UILabel>().text = "0";
			CountLable[i].SetActive(false);
        }
        // Challenge fights are filled even when the fight was not won.
        if (bWin || common.GetFightType() == (int)EFightType.EFIGHT_CHALLENGE)
        {
            if (GkReward != null)
            {
                CommonData.mIns.GetFightData(out fightdata);
                if (fightdata != null)
                {
                    int startnum = 0;
                    // A sweep counts as one star and consumes the flag. Otherwise the star count
                    // multiplies the stage money. For example, nMoney 50 with 3 stars gives 150,
                    // and double gold makes it 300.
                    if (common.IsShaodao)
                    {
                        startnum = 1;
                        common.IsShaodao = false;
                    }
                    else
                    {
                        startnum = fightdata.Star;
                    }
                    money += GkReward.nMoney * startnum;
                }
                if (ComChainingDate.mIns.bDoubleGold)
                {
                    money *= 2;
                }
                // Double gold and double experience apply only to the stage reward. Money and
                // experience from fight drops are added later without doubling.
                if (ComChainingDate.mIns.bDoubleExp)
                {
                    exe += GkReward.nExp * 2;
                }
                else
                {
                    exe += GkReward.nExp;
                }
                if (GkReward.ItemList != null)
                {
                    for (int i = 0; i < GkReward.ItemList.Count && index < (int)ConstValue.CONST_DROP_COUNT; i++)
                    {
                        int itemId = GkReward.ItemList[i];
                        ItemData item = new ItemData();
                        myData.GetItem(itemId, out item);
                        // An unknown id is skipped without using up a slot.
                        if (item == null)
                        {
                            continue;
                        }
                        IconFrame[index].SetActive(true);
                        IconTex[index].SetActive(true);
                        UITexture itexture = IconTex[index].GetComponent<UITexture>();
                        UITexture itexture1 = IconFrame[index].GetComponent<UITexture>();
                        // A slot without a UITexture is hidden and skipped. index does not
                        // advance, so the next reward tries the same slot again.
                        if (itexture == null)
                        {
                            IconFrame[index].SetActive(false);
                            IconTex[index].SetActive(false);
                            continue;
                        }
                        string path = ClientGlobe.RP_TOOL + item.strIcon;
                        itexture.mainTexture = Resources.Load(path) as Texture2D;
                        path = ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SNKUANG;

                        itexture1.mainTexture = Resources.Load(path) as Texture2D;
                        index += 1;
                    }
                }
                if (GkReward.CardList != null)
                {
                    for (int i = 0; i < GkReward.CardList.Count && index < (int)ConstValue.CONST_DROP_COUNT; i++)
                    {
                        int cardId = GkReward.CardList[i];
                        CardData card = new CardData();
                        myData.GetCard(cardId, out card);
                        if (card == null)
                        {
                            continue;
                        }
                        // The card's star value is appended to the RN_SKUANG name to pick a
                        // coloured frame, so star 4 loads RN_SKUANG + "4". Items instead use the
                        // single RN_SNKUANG frame.
                        int nQuality = myData.CardList[cardId].nStar;

                        IconFrame[index].SetActive(true);
                        IconTex[index].SetActive(true);
                        UITexture itexture = IconTex[index].GetComponent<UITexture>();
                        UITexture itexture1 = IconFrame[index].GetComponent<UITexture>();
                        if (itexture == null)
                        {
                            IconFrame[index].SetActive(false);
                            IconTex[index].SetActive(false);
                            continue;
                        }
                        string path = ClientGlobe.RP_FACE + card.strIcon;
                        itexture.mainTexture = Resources.Load(path) as Texture2D;
                        path = ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + nQuality;
                        itexture1.mainTexture = Resources.Load(path) as Texture2D;
                        index += 1;
                    }
                }
                if (GkReward.EquipList != null)
                {
                    for (int i = 0; i < GkReward.EquipList.Count && index < (int)ConstValue.CONST_DROP_COUNT; i++)
                    {
                        int equipId = GkReward.EquipList[i];
                        EquipData equip = new EquipData();
                        myData.GetEquip(equipId, out equip);
                        if (equip == null)
                        {
                            continue;
                        }
                        // Equipment frames use nQuality the same way card frames use nStar.
                        int nQuality = myData.EquipList[equipId].nQuality;
                        IconFrame[index].SetActive(true);
                        IconTex[index].SetActive(true);
                        UITexture itexture = IconTex[index].GetComponent<UITexture>();
                        UITexture itexture1 = IconFrame[index].GetComponent<UITexture>();
                        if (itexture == null)
                        {
                            IconFrame[index].SetActive(false);
                            IconTex[index].SetActive(false);
                            continue;
                        }
                        string path = ClientGlobe.RP_EQUIP + equip.strImg;
                        itexture.mainTexture = Resources.Load(path) as Texture2D;
                        path = ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + nQuality;

                        itexture1.mainTexture = Resources.Load(path) as Texture2D;
                        index += 1;
                    }
                }
            }
            // Drop types 0 and 1 carry an amount in nID, added to experience or money without
            // taking a slot. Because the loop also stops when the slots are full, drops after that
            // point add no money or experience either.
            if (fightdrop != null && fightdrop.Count > 0)
            {
                for (int i = 0; i < fightdrop.Count && index < (int)ConstValue.CONST_DROP_COUNT; i++)
                {

                    int nType = fightdrop[i].Type;
                    if (nType == 0)
                    {
                        exe += fightdrop[i].nID;
                    }
                    else if (nType == 1)
                    {
                        money += fightdrop[i].nID;
                    }
                    else if (nType == 2)//card
                    {
                        int nCardId = fightdrop[i].nID;
                        CardData card = new CardData();
                        // Unlike the stage-reward loops, drops test the lookup's return value
                        // rather than a null out value.
                        if (!myData.GetCard(nCardId, out card))
                        {
                            continue;
                        }
                        int nQuality = myData.CardList[nCardId].nStar;
                        IconFrame[index].SetActive(true);
                        IconTex[index].SetActive(true);
                        UITexture itexture = IconTex[index].GetComponent<UITexture>();
                        UITexture itexture1 = IconFrame[index].GetComponent<UITexture>();
                        if (itexture == null)
                        {
                            IconFrame[index].SetActive(false);
                            IconTex[index].SetActive(false);
                            continue;
                        }

                        string path = ClientGlobe.RP_FACE + card.strIcon;
                        itexture.mainTexture = Resources.Load(path) as Texture2D;
                        path = ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + nQuality;
                        itexture1.mainTexture = Resources.Load(path) as Texture2D;
                        index += 1;
                    }
                    else if (nType == 3 || nType == (int)EDropType.EDT_MAT)
                    {
                        int nItemId = fightdrop[i].nID;//item
                        ItemData item = new ItemData();
                        if (!myData.GetItem(nItemId, out item))
                        {
                            continue;
                        }
                        int thesame = 0;
                        for (int j = 0; j < index; j++)
                        {
                            // This assumes every filled slot below index already has a loaded
                            // texture.
                            UITexture uit = IconTex[j].GetComponent<UITexture>();
                            if (uit.mainTexture.name == item.strIcon)
                            {
                                CountLable[j].SetActive(true);
                                if (CountLable[j].transform.FindChild("lblnumber").GetComponent<UILabel>().text == "0")
                                {
                                    CountLable[j].transform.FindChild("lblnumber").GetComponent<UILabel>().text = "2";
                                }
                                else
                                {
                                    int tempitemnumber = int.Parse(CountLable[j].transform.FindChild("lblnumber").GetComponent<UILabel>().text);
                                    tempitemnumber++;
                                    CountLable[j].transform.FindChild("lblnumber").GetComponent<UILabel>().text = tempitemnumber.ToString();

                                }
                                thesame = 1;
                                break;
                            }
                        }
                        if (thesame == 0)
                        {
                            IconFrame[index].SetActive(true);
                            IconTex[index].SetActive(true);
                            UITexture itexture = IconTex[index].GetComponent<UITexture>();
                            UITexture itexture1 = IconFrame[index].GetComponent<UITexture>();
                            if (itexture == null)
                            {
                                IconFrame[index].SetActive(false);
                                IconTex[index].SetActive(false);
                                continue;
                            }

                            string path = ClientGlobe.RP_TOOL + item.strIcon;
                            itexture.mainTexture = Resources.Load(path) as Texture2D;
                            path = ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SNKUANG;

                            itexture1.mainTexture = Resources.Load(path) as Texture2D;
                            index += 1;
                        }
                    }
                    else if (nType == (int)EDropType.EDT_EQUIP)//equip
                    {
                        int nEquipId = fightdrop[i].nID;
                        EquipData equip = new EquipData();
                        if (!myData.GetEquip(nEquipId, out equip))
                        {
                            continue;
                        }
                        int nQuality = myData.EquipList[nEquipId].nQuality;
                        IconFrame[index].SetActive(true);
                        IconTex[index].SetActive(true);
                        UITexture itexture = IconTex[index].GetComponent<UITexture>();
                        UITexture itexture1 = IconFrame[index].GetComponent<UITexture>();
                        if (itexture == null)
                        {
                            IconFrame[index].SetActive(false);
                            IconTex[index].SetActive(false);
                            continue;
                        }

                        string path = ClientGlobe.RP_EQUIP + equip.strImg;
                        itexture.mainTexture = Resources.Load(path) as Texture2D;
                        path = ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + nQuality;
                        itexture1.mainTexture = Resources.Load(path) as Texture2D;
                        index += 1;
                    }
                }
            }
        }
        // When nothing was placed, boss fights hide the whole ItemTile. Other fights show the
        // "kongd" placeholder in slot 0.
        if (index == 0)
        {
            if (common.GetFightType() == (int)EFightType.EFIGHT_BOSS)
            {
                if (ItemTile != null)
                {
                    ItemTile.SetActive(false);
                }
            }
            else
            {
                IconFrame[index].SetActive(true);
                IconTex[index].SetActive(true);
                UITexture itexture = IconTex[index].GetComponent<UITexture>();
                UITexture itexture1 = IconFrame[index].GetComponent<UITexture>();
                if (itexture == null)
                {
                    IconFrame[index].SetActive(false);
                    IconTex[index].SetActive(false);
                }
                else
                {
                    string path = ClientGlobe.RP_PUBLIC + "kongd";
                    itexture.mainTexture = Resources.Load(path) as Texture2D;
                    path = ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SNKUANG;
                    itexture1.mainTexture = Resources.Load(path) as Texture2D;
                    index++;
                }
            }

        }

        if (panelWin != null)
        {
            // -1 is the alternate layout requested by Awake; any other value gives the normal
            // level, money and experience layout.
            if (IsChumo[0] == -1)
            {
                panelWin.FindChild("Label_dengji").gameObject.SetActive(false);
                panelWin.FindChild("Label_jinbiOrGongxun").GetComponent<UILabel>().text = FightData.Gongji.ToString();
                panelWin.FindChild("Label_jingyan").GetComponent<UILabel>().text = money.ToString();
				Xiangmu.SetActive(false);
				XiangmuChumo.SetActive(true);
				SpriteZhandouLV.gameObject.SetActive(false);
				SpriteJingyancao.gameObject.SetActive(false);
				FilledSpritejingyan.gameObject.SetActive(false);
				SpriteBattleRewards.gameObject.SetActive(true);
				spriteWin.gameObject.SetActive(false);
            }
            else
            {
			    // In integer division money/2 is 1 only for money 2 or 3. With double gold on, 1
			    // is added, so 2 becomes 3.
			    if(money/2 == 1 && ComChainingDate.mIns.bDoubleGold)
			    {
				     money+= 1;
			    }
                panelWin.FindChild("Label_dengji").GetComponent<UILabel>().text = playerValue.level.ToString();
                panelWin.FindChild("Label_jinbiOrGongxun").GetComponent<UILabel>().text = money.ToString();
                panelWin.FindChild("Label_jingyan").GetComponent<UILabel>().text = exe.ToString();
				Xiangmu.SetActive(true);
				XiangmuChumo.SetActive(false);
				RefreshLV();
            }
        }
        // Swaps the title sprite for the defeat sprite and resizes it to the sprite's native pixel
        // size.
        if (!bWin)
        {
            spriteWin.spriteName = "zhandoushibai";
            spriteWin.MakePixelPerfect();
        }
    }
	#endregion
    /// <summary>
    /// Returns to the map the fight came from. The listed tutorial steps block leaving and also
    /// skip the fight-type reset at the end.
    /// </summary>
    private void GoGKScene()
    {
        if (XinShouYinDao.my != null)
        {
            if (XinShouYinDao.my.sequence == 28 || XinShouYinDao.my.sequence == 27)
            {
                return;
            }
        }
        switch (common.GetFightType())
        {
		case (int)EFightType.EFIGHT_GK:
		case (int)EFightType.EFIGHT_CHALLENGE:
		    int nFBID = common.GetCurFBID();//剧情副本或者人物BOSS副本
		    // The five listed FB ids request FB data directly and go to the huodong3 scene. All
		    // other ids load through SendMsgInFB.
		    if(nFBID==70010 || nFBID==70011 ||nFBID==70012 ||nFBID==70013 ||nFBID==70014)
		    {
				RequireFBInfo(CommonData.mIns.GetCurFBID());
				LocatValue.instance.sencename = "huodong3";
				ManagerController.my.Go(scentype.huodong3, "huodong3", 0);
			}
		    else
		    {
		        send.SetLoadFBID(common.GetCurFBID());
			    send.SendMsg(MessageAll.FB_Load);
                Debug.Log(common.GetCurFBID());
		    }
			break;
		case (int)EFightType.EFIGHT_FB:
		    break;
		case (int)EFightType.EFIGHT_BOSS:
                ManagerController.my.Go(scentype.shijieboss, "shijieboss", 0);
			break;
        }
        // Cleared to -1 so later screens do not see the type of the fight just finished.
        common.SetFightType(-1);
    }

	/// <summary>
	/// Sends an FB_Load request for the given FB id over the ConnectServer component on the
	/// persistent object.
	/// </summary>
	void RequireFBInfo(int _FBID) 
	{
		string jsonStr = string.Empty;
		Hashtable ht = new Hashtable();
		ht["Type"] = (int)MessageAll.FB_Load;
		ht["FBID"] = _FBID;
		jsonStr = Manager.WebServer.Json(ht) + "\r";
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(jsonStr);
	}
	void Update () {
        // Clearing the update-GK flag here stops the second check from also switching scene in the
        // same frame.
        if (CommonData.mIns.IsHuodongBack())
        {
            CommonData.mIns.SetIsHuodongBack(false);
            CommonData.mIns.SetIsUpdateGK(false);
            ManagerController.my.Go(scentype.huodong, "huodong", 0);
        }
        if (CommonData.mIns.IsUpdateGK())
        {
            CommonData.mIns.SetIsUpdateGK(false);
            ManagerController.my.Go(scentype.Gate, "Gate", 0);
        }
	}
   
    /// <summary>
    /// Replays the current stage. The checks run in order: package space, remaining tries for
    /// normal FB ids up to EGFBID_NORMAL_MAX, then strength against the stage cost. Only after all
    /// pass does it set the scene effect and fight type and go to the pre-battle scene.
    /// </summary>
    private void OnAgainClick()
    {
        if(CheckPackage.mIns.CheckedPackage())
        {
            return;
        }
        int gkId = common.GetCurGKID();
        int fbId = common.GetCurFBID();
        int nCount;
        GuanKa guanka = new GuanKa();
        LoadData.mIns.GetGuanKa(fbId, gkId, out guanka);
        if (fbId <= (int)EGFBID.EGFBID_NORMAL_MAX)
        {
            // The counter holds the tries left when the stage box opened, before the fight just
            // played, so that fight's try is spent before the counter is tested.
            if ((nCount = --ComChainingDate.mIns.nGuankaShengyuNum) < 1)
            {
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "没有剩余挑战次数", null, null);
                return;
            }
        }

        int strenth = LoadData.mIns.GetGuankaStrength(fbId, gkId);
        if (playerValue.nowStrength < strenth)
        {
            CheckPackage.mIns.ShowJingqiErrMessageBox();
            return;
        }
        GameObject scenEffect = null;
        int nFBId = CommonData.mIns.GetCurFBID();
        // scenEffect stays null for FB ids of 0 or below, and that null is what gets stored.
        if (nFBId > 0)
        {
            CommonData.mIns.GetFBEffect(nFBId, out scenEffect);
        }
        CommonData.mIns.SetCurSeceneEffect(scenEffect);
        common.SetFightType((int)EFightType.EFIGHT_GK);
        ManagerController.my.isshowzdbuton = true;
        ManagerController.my.Go(scentype.battlebefore, "battlebefore", 0);
    }
    
}
