/*
 * Runs the formation screen. It builds one ZhenXingShow card per formation in LoadData's table,
 * shows a formation's level-up panel, checks level-up costs and sends level-up, unlock and shop
 * requests through MsgSendZhenXing. Server results reach it as flags on ComChainingDate and
 * LocatValue that Update polls and clears each frame. A refresh rebuilds the cards, and an upgrade
 * or unlock updates the matching card, found by its ID-named GameObject. Level-up costs are cached
 * by ShowUpgrade, so it must run first, as GotoUpgrade does, before CheckCanUpgrade or
 * CheckZhenXinUp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 阵型
/// </summary>
public class ZhenXing : MonoBehaviour
{
    public UILabel zxDesc;                                                  //阵形描述
    public UILabel zxLev;                                                   //阵形等级
    public UILabel zxRequre;                                                //阵形熟练度
    public UILabel Name;                                                    //阵形名字
    public UISprite zxIco;                                                  //背景图

    public UILabel LV;
    public UILabel NeedItem;                                                //消耗道具
    public UILabel NeedGold;                                                //消耗金币

    public UILabel[] AttributeFront;
    public UILabel[] AttributeMid;
    public UILabel[] AttributeBack;

    public GameObject btn_Upgrade;                                          //升级按钮

    /// <summary>
    /// Set in Awake; ZhenXingShow cards use it to reach MessageMain and GotoUpgrade.
    /// </summary>
    public static ZhenXing Instance;

    public ZhenXingShow zxPrefeb;
    public Transform GrideParent;
    public UIGrid Gride;

    /// <summary>
    /// Cards built by InitZhenXing; each is named after its formation ID, which every lookup by
    /// name depends on.
    /// </summary>
    public List<ZhenXingShow> MyListObjZX = new List<ZhenXingShow>();
    /// <summary>
    /// Cost fields cached by ShowUpgrade and read by the level-up checks; nCurZXExp keeps its
    /// previous value when the shown formation is not in the player's list.
    /// </summary>
    int nCurZXExp;                                                          //当前阵型熟练度
    int nMaxZXExp;                                                          //最高熟练度
    int nNeedMoney;                                                         //消耗的金钱
    int nNeedItemID;                                                        //消耗的道具ID
    int nNeedGood;                                                          //需要的元宝

    public GameObject ZhenXingPanel;                                      //阵形主画面
    public GameObject JinJiePanel;                                          //阵型进阶画面

    private CommonData comDateBox;                           //存储数据的公共类
    LocatValue playValue;
    private LoadData loadData;
    private GameObject GameMain;
    private GameObject MessageBox;
    ComChainingDate comdata;
    public GameObject MessageMain;
    
    MsgSendZhenXing sendMsg;

    bool bUsed;

    List<GameObject> allDatas;


    public void Awake()
    {

        Instance = this;
        allDatas = new List<GameObject>();  
        GameMain = GameObject.Find("DontDestory");
        // Awake needs both DontDestory and zhenxingMessageMain to exist; Find returns null
        // otherwise and the GetComponent calls below throw.
        MessageMain = GameObject.Find("zhenxingMessageMain");

        loadData = GameMain.GetComponent<LoadData>();
        sendMsg = MessageMain.GetComponent<MsgSendZhenXing>();
        playValue = GameMain.GetComponent<LocatValue>();
        comdata = GameMain.GetComponent<ComChainingDate>();
        playValue.isJinjieItemBuy = false;
        comDateBox = GameMain.GetComponent<CommonData>();
        GameObject.Find("DontDestory").GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.ZhenXing;//新增上阵确认返回阵形
    }

    // Update is called once per frame
    void Update()
    {
        if (comdata.bRefesh == true)
        {
            // Clearing the flag first makes the rebuild happen once per request.
            comdata.bRefesh = false;
            InitZhenXing();
            // InitZhenXing already repositions the grid; this asks for another layout pass one
            // frame later.
            StartCoroutine(YieldReposition());
        }

        if (ComChainingDate.mIns.bUpgrade == true)
        {
            // After a level-up, asks the server for fresh formation data and shows the next level
            // in the panel with progress starting at zero.
            comdata.bUpgrade = false;
            MsgSendZhenXing.instance.MsgSendToSever(MessageAll.ZhenXing_GetInfo_C2S);
            ShowUpgrade(comdata.nZhenXingLv + 1, true);
            UpgradeUpdate();
        }
        if (ComChainingDate.mIns.bUnlock == true)
        {
            ComChainingDate.mIns.bUnlock = false;
            UnlockUpdate();
        }
        if (playValue.isJinjieItemBuy)
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "购买道具成功", null);
            playValue.isJinjieItemBuy = false;
            MsgReceipt.mIns.isComing = false;
        }
    }

    /// <summary>
    /// 解锁阵形
    /// </summary>
    void UnlockUpdate()
    {
        int nID = ComChainingDate.mIns.nUnlockFormationID;

        // Cards are named by formation ID, so the unlocked card is found among the grid's children
        // by that name and its Unlock button is swapped for the Active button.
        Transform lockObj = GrideParent.FindChild(nID.ToString());//解锁的阵形对象

        ZhenXingShow script = lockObj.GetComponent<ZhenXingShow>();

        script.btn_Unlock.gameObject.SetActive(false);
        script.btn_Active.gameObject.SetActive(true);
        script.btn_Upgrade.isEnabled = true;
    }

    /// <summary>
    /// 升级完成，更新
    /// </summary>
    void UpgradeUpdate()
    {
        int nID = comdata.nZhenXingID;
        Transform upObj = GrideParent.FindChild(nID.ToString());
        ZhenXingShow script = upObj.GetComponent<ZhenXingShow>();
        // Example: from level 3 the card shows 4 and 0/exp, where exp is the level-4 threshold
        // from GetZhenexp.
        script.lab_zxLev.text = (comdata.nZhenXingLv + 1).ToString();
        ZhenexpData zhenexpData = LoadData.mIns.GetZhenexp(nID, comdata.nZhenXingLv + 1);
        if (zhenexpData != null)
        {
            script.lab_zxExp.text = "0" + "/" + zhenexpData.nExp;
        }
    }

    IEnumerator YieldReposition()
    {
        // Yielding a value waits one frame, the same as yielding null.
        yield return 1;
        Gride.repositionNow = true;
    }

    void InitZhenXing()
    {
        for (int i = 0; i < MyListObjZX.Count; ++i)
        {
            // DestroyImmediate removes the old cards at once, so the new cards with the same ID
            // names are the only matches for FindChild afterwards.
            UnityEngine.Object.DestroyImmediate(MyListObjZX[i].gameObject);
        }
        MyListObjZX.Clear();

        ZhenXingData zxData = null;

        foreach (KeyValuePair<int, ZhenXingData> pair in LoadData.mIns.ZhenXingDatas)
        {
            int id = pair.Key;

            ZhenXingShow idShow = Instantiate(zxPrefeb) as ZhenXingShow;
            idShow.name = id.ToString();
            // Parented under GrideParent with unit scale so the grid lays it out; the name must
            // stay the plain ID because the click handlers parse it with int.Parse.
            idShow.transform.parent = GrideParent;
            idShow.transform.localScale = new Vector3(1, 1, 1);
            // A card whose data is not found is still added, just left unfilled.
            if (LoadData.mIns.GetZhenXing(id, out zxData))
            {
                idShow.UpdateInfo(zxData);
            }
            MyListObjZX.Add(idShow);

        }

        Gride.Reposition();

        if (XinShouYinDao.my != null)
        {
            // During tutorial steps 6 and 7, an arrow points at Button_buzheng on the card for
            // formation 80000.
            if (XinShouYinDao.my.sequence == 6 || XinShouYinDao.my.sequence == 7)
            {
                StartCoroutine(XinShouYinDao.my.waitAddArrows(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/zhenxing/zhenxing/GridePanel/Grid/80000/Button_buzheng"), "Sprite", new Vector3(0, 150, 0), new Vector3(0, -50, 0), Quaternion.identity));
            }
        }
    }

    void onBackClick()
    {
        // nBack records where the screen was opened from: 1 or any unknown value returns to the
        // main page, 2 goes to the pre-battle page for a stage and 3 to the pre-battle page for an
        // event, each after setting ZhandouBefore to match.
        switch (comdata.nBack)
        {
            case 1: ManagerController.my.Go(scentype.zhuye, "zhuye", 0); break;
            case 2://新增上阵确认返回阵形
                {
                    GameObject.Find("DontDestory").GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.FubenGuanka;
                    ManagerController.my.isshowzdbuton = true;
                    ManagerController.my.Go(scentype.battlebefore, "battlebefore", 0);
                }
                break; //战斗页面跳转阵形返回
            case 3:
                {
                    GameObject.Find("DontDestory").GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.HuoDong;//新增上阵确认返回阵形
                    ManagerController.my.isshowzdbuton = true;
                    ManagerController.my.Go(scentype.battlebefore, "battlebefore", 0);
                }
                break;//活动界面跳转阵形返回
            default: ManagerController.my.Go(scentype.zhuye, "zhuye", 0); break;
        }
    }

    /// <summary>
    /// 显示阵形信息
    /// </summary>
    void OnReturnClick()
    {
        ZhenXingPanel.SetActive(true);
        JinJiePanel.SetActive(false);
    }

    /// <summary>
    /// 显示阵形进阶信息
    /// </summary>
    /// <param name="nLv">阵形等级</param>
    /// <param name="bLevUp">true为升级，false为显示</param>
    public void ShowUpgrade(int nLv, bool bLevUp)
    {

        // Fills the panel for formation comdata.nZhenXingID at level nLv; if no exp row exists for
        // that level, it stops after the name, description, icon and level labels, leaving costs
        // and attributes from the previous display.
        ZhenXingData zxData = null;
        ZhenexpData zhenexpData = null;
        StatusData statusData = null;
        ItemData itemData = null;
        int id = comdata.nZhenXingID;

        if (loadData.GetZhenXing(id, out zxData))
        {
            zxDesc.text = zxData.strDes;
            Name.text = zxData.strZXName;
            zxIco.spriteName = zxData.strBackground;
            LV.text = nLv.ToString();
            zxLev.text = nLv.ToString();

            zhenexpData = loadData.GetZhenexp(id, nLv);
            if (zhenexpData == null)
            {
                return;
            }

            // Current experience comes from the player's formation list; the required experience,
            // gold, item and yuanbao costs come from the level row.
            ZhenXingValue zxValue = LocatValue.instance.ZhenXinList.Find(m => m.nID == id);
            if (zxValue != null)
            {
                nCurZXExp = zxValue.nExp;
            }
            nNeedGood = zhenexpData.yuanbao;
            nMaxZXExp = zhenexpData.nExp;
            nNeedMoney = zhenexpData.nMoney;
            nNeedItemID = zhenexpData.nItemID;
            NeedGold.text = nNeedMoney.ToString();

            if (LoadData.mIns.GetItem(nNeedItemID, out itemData))
            {
                NeedItem.text = itemData.strName;
            }

            // bLevUp is true right after a level-up, when progress restarts from zero.
            if (!bLevUp)
            {
                zxRequre.text = nCurZXExp + "/" + nMaxZXExp;
            }
            else
            {
                zxRequre.text = "0" + "/" + nMaxZXExp;
            }

            // The front, middle and back status rows go to label rows 1, 2 and 3.
            if (loadData.GetStatus(zhenexpData.nFrontstatus, out statusData))
            {
                SetAttribute(statusData, 1);
            }

            if (loadData.GetStatus(zhenexpData.nMidstatus, out statusData))
            {
                SetAttribute(statusData, 2);
            }

            if (loadData.GetStatus(zhenexpData.nBackstatus, out statusData))
            {
                SetAttribute(statusData, 3);
            }

        }

    }

    /// <summary>
    /// 检测是否可以升级
    /// </summary>
    void CheckCanUpgrade()
    {
        // Checks experience, then gold, then whether the player holds the item; the first
        // shortfall stops with a message, and a missing item leads to the purchase offer instead.
        if (nCurZXExp < nMaxZXExp)
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "熟练度不足！", null);
            return;
        }

        if (playValue.gold < nNeedMoney)
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "金钱不足！", null);
            return;
        }

        item Item = playValue.myItems.Find(m => m.id == nNeedItemID);
        if (Item != null)
        {
            // isGold 0 marks the item-and-gold level-up in the request built by MsgSendZhenXing.
            ComChainingDate.mIns.isGold = 0;
            sendMsg.MsgSendToSever(MessageAll.ZhenXing_LevelUpReq_C2S);
        }
        else
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Buy, "道具不足！", this.gameObject, "BuyItemAsk");
        }

    }

    /// <summary>
    /// 检测是否可以进阶
    /// </summary>
    void CheckZhenXinUp()
    {
        if (LocatValue.instance.jewel < nNeedGood)
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "元宝不足！", null);
            return;
        }
        // After confirmation the box calls UpZhenXin by name, which sends the same level-up
        // request with isGold 1.
        comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "确定要花费" + nNeedGood +
            "元宝进阶阵形吗？", this.gameObject, "UpZhenXin");
    }

    private void UpZhenXin()
    {
        comDateBox.msgBoxCtr.ExitClick();
        ComChainingDate.mIns.isGold = 1;
        sendMsg.MsgSendToSever(MessageAll.ZhenXing_LevelUpReq_C2S);
    }
    /// <summary>
    /// 道具不足，弹出购买窗口
    /// </summary>
    private void BuyItemAsk()
    {
        ShopData shopData = new ShopData();
        if (loadData.GetMyBuyGoodsByID(nNeedItemID, out shopData))
        {
            // The price shown here and the one checked in BuyItem both come from Ingot[0].
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Buy, "你确定要花费" + shopData.Ingot[0] + "元宝购买道具吗？",
            this.gameObject, "BuyItem");
        }

    }
    /// <summary>
    /// 购买道具请求
    /// </summary>
    void BuyItem()
    {
        CommonData.mIns.msgBoxCtr.ExitClick();
        ShopData shop = new ShopData(); 
        if (loadData.GetMyBuyGoodsByID(nNeedItemID, out shop))
        {
            if (LocatValue.instance.jewel < shop.Ingot[0])
            {
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "元宝不足！", null);
                return;
            }
            // The mall ID sent is the shop entry's GoodsID, not the item ID.
            sendMsg.SetMallShopId(shop.GoodsID);
            sendMsg.MsgSendToSever(MessageAll.Shop_Buy_C2S);
        }


    }
    /// <summary>
    ///现阶段属性
    /// </summary>
    /// <param name="statusData">流程数据</param>
    /// <param name="nPos">1为前,2为中,3为后</param>
    void SetAttribute(StatusData statusData, int nPos)
    {
        // Each status row has four slots.
        for (int i = 0; i < 4; i++)
        {
            ShowAttribute(i, statusData, nPos);//显示各个属性前中后
        }
    }
    /// <summary>
    /// 显示阵形属性数据
    /// </summary>
    void ShowAttribute(int nSlot, StatusData statusData, int nPos)
    {
        // -1 marks an empty slot; its label is left untouched and keeps whatever text it had.
        if (statusData.nArrtibute[nSlot] == -1)
        {
            return;
        }

        UILabel desText = new UILabel();
        // nPos 1, 2 and 3 pick the front, middle or back row of labels; the slot index picks the
        // label within it.
        switch (nPos)
        {
            case 1:
                desText = AttributeFront[nSlot];
                break;
            case 2:
                desText = AttributeMid[nSlot];
                break;
            case 3:
                desText = AttributeBack[nSlot];
                break;
        }

        // Fix values are shown as stored; any other style is treated as a ratio and shown as a
        // percentage, so 0.5 becomes 50%.
        switch (statusData.nArrtibute[nSlot])
        {
            case (int)AttributeType.Crit:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "暴击概率" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "暴击概率" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }
                break;
            case (int)AttributeType.CritDamage:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "暴击伤害" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "暴击伤害" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }
                break;
            case (int)AttributeType.Dodge:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "闪避" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "闪避" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }
                break;
            case (int)AttributeType.Hit:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "命中" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "命中" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }
                break;
            case (int)AttributeType.HP:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "生命" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "生命" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }
                break;
            case (int)AttributeType.MagicAttack:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "法术攻击" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "法术攻击" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }

                break;
            case (int)AttributeType.MagicDefine:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "法术防御" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "法术防御" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }
                break;
            case (int)AttributeType.PhysicsAttack:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "物理攻击" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "物理攻击" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }
                break;
            case (int)AttributeType.PhysicsDefine:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "物理防御" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "物理防御" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }
                break;
            case (int)AttributeType.Speed:
                if (statusData.nType[nSlot] == (int)AttributeStyle.Fix)
                {
                    desText.text = "速度" + "：" + statusData.fValue[nSlot];
                }
                else
                {
                    desText.text = "速度" + "：" + statusData.fValue[nSlot] * 100 + "%";
                }
                break;

        }

    }

    /// <summary>
    /// 点击升级
    /// </summary>
    /// <param name="go"></param>
    void UpgradeClick(GameObject go)
    {
        CheckCanUpgrade();
    }

    /// <summary>
    /// 点击元宝进阶
    /// </summary>
    /// <param name="go"></param>
    void YbUpgradeClick(GameObject go)
    {
        CheckZhenXinUp();
    }

    /// <summary>
    /// 前往升级
    /// </summary>
    public void GotoUpgrade()
    {
        ZhenXingPanel.SetActive(false);
        JinJiePanel.SetActive(true);
        // Uses the level stored by ZhenXingShow.OnUpgradeClick.
        ShowUpgrade(ComChainingDate.mIns.nZhenXingLv, false);
    }

    /// <summary>
    /// 获取当前阵形排列
    /// </summary>
    /// <param name="nID">当前配置阵形ID</param>
    /// <returns></returns>
    public int[] GetFormation(int nID)
    {
        // nPailie marks open slots with 1. Each open slot becomes -2, then each card whose nCard
        // value is 0 or more places its index i into the next open slot from left to right, and
        // unused open slots become -1. Example: open slots 1, 3 and 4 with nCard [5, -1, 7] give
        // [-1, 0, -1, 2, -1, -1, -1, -1, -1]. If the formation is not found, all nine slots become
        // -1.
        int[] arrRow = new int[9];
        ZhenXingData zxData = new ZhenXingData();
        if (loadData.GetZhenXing(nID, out zxData))
        {
            // Cloned so the marking below does not change LoadData's table.
            arrRow = (int[])zxData.nPailie.Clone();
        }
        for (int i = 0; i < 9; ++i)//TIPS 英雄上阵标志
        {
            if (arrRow[i] == 1)
            {
                arrRow[i] = -2;
            }
            else
            {
                arrRow[i] = -1; 
            }
        }

        for (int i = 0; i < playValue.zxValue.nCard.Length; i++)
        {
            if (playValue.zxValue.nCard[i] >= 0)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (arrRow[j] == -2)
                    {
                        arrRow[j] = i;
                        break;
                    }
                }

            }
        }
        //剩余出阵位置用-1补齐
        for (int i = 0; i < 9; i++)
        {
            if (arrRow[i] == -2)
            {
                arrRow[i] = -1;
            }
        }

        // A copy is stored in zxValue.nPos, so each call also rewrites the player's slot
        // positions.
        playValue.zxValue.nPos = (int[])arrRow.Clone();
        return arrRow;
    }
}
