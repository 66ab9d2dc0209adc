/*
 * Fills the main page's team summary from LocatValue.instance: five formation card slots plus
 * experience, leadership and power labels. Start raises ComChainingDate's HinfoTeamChange flag and
 * refreshes at once. Update then polls HinfoTeamChange and PlayerAttributeChange, clearing each
 * flag before redrawing, so other code triggers a redraw by setting a flag. The RefHinfo handlers
 * record which slot was clicked in ZhuYeMianHinfoClick and switch to the Hinfo scene.
 */
using UnityEngine;

public class InitZhuYe : MonoBehaviour {

    /// <summary>
    /// 领队
    /// </summary>
    public UILabel Leader;
    /// <summary>
    ///    战斗力
    /// </summary>
    public UILabel BattleValue;
    /// <summary>
    /// 经验
    /// </summary>
    public UILabel Exp;
    /// <summary>
    ///0到4 位置索引 位置上的对应着五张卡牌
    /// </summary>
    public GameObject[] Cards;

    private ComChainingDate ComDate;
    private LocatValue playerValue;
    private LoadData cardData;

    public void Awake()
    {
        GameObject gameMain = GameObject.Find("DontDestory");
        ComDate = gameMain.GetComponent<ComChainingDate>();
    }
    public void Start() 
    {
        // Because the flag is set, Update's first frame also runs RefreshFormation, a second
        // refresh after the one below.
        ComDate.HinfoTeamChange = true;
        RefreshFormation();
    }
    /// <summary>
    /// vip相关的修改,现在主页不显示vip
    /// </summary>
    public void RefreshVip() 
    {
    }

    public void RefreshFormation()
    {
        // Cards must hold at least five entries; slot i shows nCard[i], where a negative ID marks
        // an empty slot.
        for (int i = 0; i < 5; i++)
        {
            // Hidden first so that a slot whose card config lookup fails stays blank; LV is left
            // as it was in that case.
            Cards[i].transform.FindChild("Texture_card").gameObject.SetActive(false);
            int id = LocatValue.instance.zxValue.nCard[i];
            if (id >= 0)
            {
                CardValue value = new CardValue();
                LocatValue.instance.GetCardBySeverID(id, ref value);

                CardData data = new CardData();

                // The server ID resolves to a CardValue whose id is the config ID used for the
                // image and whose level feeds LV.
                int cfgID = value.id;

                if (LoadData.mIns.GetCard(cfgID, out data))
                {
                    Cards[i].transform.FindChild("Texture_card").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_CARD + data.strImg) as Texture2D;
                    Cards[i].transform.FindChild("Texture_card").gameObject.SetActive(true);
                    Cards[i].transform.FindChild("LV").transform.gameObject.SetActive(true);
                    Cards[i].transform.FindChild("LV").GetComponent<UILabel>().text = value.level.ToString();
                }                
            }
            else
            {
                Cards[i].transform.FindChild("Texture_card").transform.gameObject.SetActive(false);
                Cards[i].transform.FindChild("LV").transform.gameObject.SetActive(false);
            }
        }
        RefreshExp();
        ReFreshCommander();
        RefreshPower();
        RefreshVip();     
    }

    /// <summary>
    /// 经验
    /// </summary>
    public void RefreshExp() 
    {
        int temp = LocatValue.instance.fullExp;
        // Guards the displayed total: a fullExp of 0 or less shows as 1, e.g. nowExp 0 gives
        // "0/1".
        temp = temp <= 0 ? 1 : temp;

        // Labels are optional; an unassigned one is skipped.
        if (Exp)
        {
            Exp.text = LocatValue.instance.nowExp.ToString()+ "/" + temp.ToString();
        }
    }
    /// <summary>
    /// 领队
    /// </summary>
    public void ReFreshCommander() 
    {
        if (Leader)
        {
            Leader.text = LocatValue.instance.nowlead.ToString()+ "/" +LocatValue.instance.lead.ToString();
        }
    }
    /// <summary>
    /// 战斗力
    /// </summary>
    public void RefreshPower() 
    {
        if (BattleValue)
        {
            BattleValue.text = LocatValue.instance.Power.ToString();
        }
    }

    private void Update()
    {
        if (ComDate.HinfoTeamChange)
        {
            ComDate.HinfoTeamChange = false;
            RefreshFormation();
        }
        if (ComDate.PlayerAttributeChange)
        {
            ComDate.PlayerAttributeChange = false;
            RefreshExp();
            ReFreshCommander();
            RefreshPower();
        }
    }

    void RefHinfo1()
    {
        // Index 0 records that the first slot was clicked before the Hinfo scene loads.
        ComDate.ZhuYeMianHinfoClick[0] = true;
        ManagerController.my.Go(scentype.Hinfo, "Hinfo", 0);
    }
    void RefHinfo2()
    {
        // Slots 2 to 5 are blocked while XinShouYinDao.my.isTrue(2) holds; slot 1 has no such
        // check.
        if (XinShouYinDao.my != null && XinShouYinDao.my.isTrue(2))
            return;
        ComDate.ZhuYeMianHinfoClick[1] = true;
        ManagerController.my.Go(scentype.Hinfo, "Hinfo", 0);
    }
    void RefHinfo3()
    {
        if (XinShouYinDao.my != null && XinShouYinDao.my.isTrue(2))
            return;
        ComDate.ZhuYeMianHinfoClick[2] =true;
        ManagerController.my.Go(scentype.Hinfo, "Hinfo", 0);
    }
    void RefHinfo4()
    {
        if (XinShouYinDao.my != null && XinShouYinDao.my.isTrue(2))
            return;
        ComDate.ZhuYeMianHinfoClick[3] = true;
        ManagerController.my.Go(scentype.Hinfo, "Hinfo", 0);
    }
    void RefHinfo5()
    {
        if (XinShouYinDao.my != null && XinShouYinDao.my.isTrue(2))
            return;
        ComDate.ZhuYeMianHinfoClick[4] = true;
        ManagerController.my.Go(scentype.Hinfo, "Hinfo", 0);
    }
}
