/*
 * Shows the player's name, level, jewel, gold, strength and experience from LocatValue, and on the
 * FightBalance scene animates gold, experience and level from the values held in NotesPlayerInfo
 * to the current ones. Awake snapshots both sets and draws everything once; Start reads the fight
 * result from CommonData to show or hide the star display and place titlebg. Update redraws when
 * ComChainingDate raises GIsChangeAttributePlayer, clearing the flag so each change redraws once,
 * and every frame toggles the two avoid-fight sprites from CommonData.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{   
    public GameObject playerName;
    public GameObject playerMoney;
    public GameObject playerLevel;
    public GameObject playerJewel;
    GameObject playerStrength;
    GameObject playerStrengthLable;
    public GameObject AvoidFightBtn;//免战获取对象

    public GameObject getGold, getExp, expBar, level;

	public SatrMeeage stmg;
	public GameObject titlebg;
    
    GameObject msg_main;
    public FightData fightdata = new FightData();
    
    private LocatValue playerValue;
    private ComChainingDate comDate;
    private CommonData com_data;
    public NotesPlayerInfo notes;
    public int beforeMoney, beforeLevel, beforeExp, beforeMaxExp, curLevel, curEXP, maxEXP, curMoney;
    void Awake()
	{          
        GameObject GameApp = GameObject.Find("DontDestory");
        com_data = GameApp.GetComponent<CommonData>();
        playerValue = GameApp.GetComponent<LocatValue>();
        comDate = GameApp.GetComponent<ComChainingDate>();
        notes = GameApp.GetComponent<NotesPlayerInfo>();

        // These fixed paths must match the hierarchy under DontDestory, because the strength
        // widgets are not assigned in the inspector.
        playerStrength = GameApp.transform.FindChild("UI_Button/Buttons_Camera/Anchor/Buttons/Jiemiantu/Essence").gameObject;
        playerStrengthLable = GameApp.transform.FindChild(
            "UI_Button/Buttons_Camera/Anchor/Buttons/Jiemiantu/Label_jingyan").gameObject;

        if (playerName != null)
        {
            playerName.GetComponent<UILabel>().text = playerValue.myName;
        }

        // The before values and the current values are captured together here so ReFreshMoney can
        // tween between them.
        beforeLevel = notes.BeforeLevel;
        beforeExp = notes.BeforeExp;
        beforeMaxExp = notes.BeforeFullExp;
        beforeMoney = notes.BeforeMoney;
        curLevel = playerValue.level;
        curEXP = playerValue.nowExp;
        maxEXP = playerValue.fullExp;
        curMoney = playerValue.gold;
        ReFreshLevel();
        ReFreshJewel();
        ReFreshMoney();
        RefreshStr();
    }

    void Start()
    {
        GameObject GameApp = GameObject.Find("DontDestory");
        com_data = GameApp.GetComponent<CommonData>();
        com_data.GetFightData(out fightdata);
        // A nonzero Star runs the star display and moves titlebg to x = -140; otherwise the star
        // object is hidden and titlebg sits at x = 0.
        if (stmg != null && fightdata.Star!=0)
        {
            stmg.EInit(fightdata.Star);
			if(titlebg !=null){
				titlebg.transform.localPosition=new Vector3(-140,465,0);
			}
        }
        else
        {
            if (stmg != null)
            {
                stmg.gameObject.SetActive(false);
            }
			 if(titlebg !=null){
				titlebg.transform.localPosition=new Vector3(0,465,0);
			}
        }

    }
	
	void Update () 
	{
		if(comDate && comDate.GIsChangeAttributePlayer)
		{
			comDate.GIsChangeAttributePlayer = false;
			
			ReFreshLevel();
			ReFreshJewel();
			ReFreshMoney();
			RefreshStr();
			// Only with gCurrBagState 2, gCurrBagReturnState 1 and GIsEquipItem set is the flag
			// cleared and ManagerController.my.Go called with Hdeploy.
			if(comDate.gCurrBagState==2 && comDate.gCurrBagReturnState == 1)
			{
				if(comDate.GIsEquipItem)
				{
					comDate.GIsEquipItem = false;
					ManagerController.my.Go(scentype.Hdeploy, "Hdeploy", 0);
				}
			}
		}
        //免战判断
        if (AvoidFightBtn != null)
        {
            // Exactly one of the two child sprites is active, chosen by GetAvoidFight.
            if (com_data.GetAvoidFight())
            {
                AvoidFightBtn.transform.FindChild("Sprite (mianzhan1)").gameObject.SetActive(true);
                AvoidFightBtn.transform.FindChild("Sprite (mianzhan0)").gameObject.SetActive(false);
            }

            else if (!com_data.GetAvoidFight())
            {

                AvoidFightBtn.transform.FindChild("Sprite (mianzhan1)").gameObject.SetActive(false);
                AvoidFightBtn.transform.FindChild("Sprite (mianzhan0)").gameObject.SetActive(true);
            }
        }
	}
	
	public  void RefreshStr()
	{
		int n = playerValue.fullStrength ;
		// A full strength of zero or less becomes 1, so the fill ratio always has a nonzero
		// divisor.
		n = n<=0?1:n;
		
	    if (playerStrength != null)
	    {
	        playerStrength.transform.GetComponent<UIFilledSprite>().fillAmount = (float)playerValue.nowStrength/(float)n;
	    }

	    if (playerStrengthLable != null)
	    {
	        // The label shows the raw fullStrength, not the adjusted divisor.
	        string str = playerValue.nowStrength.ToString()
	                     + "/"
	                     + playerValue.fullStrength.ToString();
	        playerStrengthLable.GetComponent<UILabel>().text = str;
	    }
	}

    public void ReFreshLevel()
    {
        if (playerLevel != null)
        {
            playerLevel.GetComponent<UILabel>().text = playerValue.level.ToString();
        }
    }

    public void ReFreshJewel()
    {
        if (playerJewel != null)
        {
            playerJewel.GetComponent<UILabel>().text = playerValue.jewel.ToString();
        }
    }

    public void ReFreshMoney()
    {
        if (playerMoney != null)
        {
            if (Application.loadedLevelName == "FightBalance")
            {
                // Gold counts from beforeMoney to curMoney over 2 seconds while the gain label
                // counts from 0 to the difference, e.g. 100 to 250 shows a gain of 150.
                iTween.ValueTo(this.gameObject, iTween.Hash("from", beforeMoney, "to", curMoney, "time", 2f, "onUpdate", "GoldAdd"));
                iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", curMoney - beforeMoney, "time", 2f, "onUpdate", "GetGold"));
                if (beforeLevel == curLevel)
                {
                    // Same level: the bar moves from beforeExp/beforeMaxExp to curEXP/maxEXP over
                    // 3 seconds; 1d forces floating-point division.
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", (1d*beforeExp/beforeMaxExp), "to", (1d*curEXP / maxEXP), "time", 3f, "onUpdate", "ChangeEXPBar"));
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", curEXP - beforeExp, "time", 3f, "onUpdate", "GetEXP"));
                }
                else if (curLevel > beforeLevel)
                {
                    // Gained experience is what remained on the old level plus curEXP, e.g. 80 of
                    // 100 then curEXP 30 gives 50 and preTime 20/50 = 0.4, so the bar fills to 1
                    // in 1.2 s and, after a 1.2 s delay, runs from 0 to curEXP/maxEXP in the
                    // remaining 1.8 s.
                    int exp = (beforeMaxExp - beforeExp) + curEXP;
                    float preTime = (1f*(beforeMaxExp - beforeExp)/exp);
                    float lastTime = (1f * curEXP / maxEXP);
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", beforeLevel, "to", curLevel,"time",preTime*3f, "onUpdate", "ChangeLevel"));
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", exp, "time", 3f, "onUpdate", "GetEXP"));
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", (1d * beforeExp / beforeMaxExp), "to",1d, "time", preTime*3f, "onUpdate", "ChangeEXPBar"));
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", lastTime, "time", 3f-preTime*3f,"delay",preTime*3f, "onUpdate", "ChangeEXPBar"));
                }

            }
            else
            {
               // Outside FightBalance the values are set at once, with curEXP and maxEXP refreshed
               // from LocatValue before the bar is drawn.
               playerMoney.GetComponent<UILabel>().text = playerValue.gold.ToString();
               curEXP = playerValue.nowExp;
               maxEXP = playerValue.fullExp;
               ChangeEXPBar((float)curEXP / (float)maxEXP);
            }

        }
    }
    /// <summary>
    /// GoldAdd, GetGold, GetEXP, ChangeEXPBar and ChangeLevel are called by name from the onUpdate
    /// entries above, each receiving the interpolated value.
    /// </summary>
    void GoldAdd(int n)
    {
        playerMoney.GetComponent<UILabel>().text = n.ToString();
    }
    void GetGold(int n)
    {
        getGold.GetComponent<UILabel>().text = n.ToString();
    }
    void GetEXP(int n)
    {
        getExp.GetComponent<UILabel>().text = n.ToString();
    }
    void ChangeEXPBar(float n)
    {
        if (expBar)
        {
            expBar.GetComponent<UIFilledSprite>().fillAmount = n;
        }
    }
    void ChangeLevel(int n)
    {
        level.GetComponent<UILabel>().text = n.ToString();
    }
}
