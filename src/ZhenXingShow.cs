/*
 * Shows one formation card in the formation grid. UpdateInfo fills it from the formation table and
 * the player's formations and items, and chooses which buttons show. Its buttons send requests or
 * open screens. Each handler reads the formation ID by parsing the name of the button's parent,
 * which ZhenXing.InitZhenXing sets to that ID, and stores it in ComChainingDate before calling
 * MsgSendZhenXing or ZhenXing.
 */
using UnityEngine;

/// <summary>
/// 阵形控制器
/// </summary>
public class ZhenXingShow : MonoBehaviour
{

    public UIButton btn_Embattle;                   //上阵按钮
    public UIButton btn_Unlock;                     //解锁按钮
    public UIButton btn_Upgrade;                    //升级按钮
    public UIButton btn_Active;                     //设为默认按钮
    public UISprite spr_ChuZhan;                    //出战标志
    public UISprite spr_ZheDiang;                   //遮挡精灵
    public UISprite spr_zxIco;                      //阵形图标精灵
    public UILabel lab_zxName;                      //阵形名字
    public UILabel lab_zxNeed;                      //阵形解锁所需道具
    public UILabel lab_zxLev;                       //阵形等级
    public UILabel lab_zxExp;                       //阵形熟练度


    // Use this for initialization
    void Start()
    {
        // Each handler is attached only if its button is assigned.
        if (btn_Embattle)
        {
            UIEventListener.Get(btn_Embattle.gameObject).onClick += OnEmbattleClick;
        }
        if (btn_Unlock)
        {
            UIEventListener.Get(btn_Unlock.gameObject).onClick += OnUnlockClick;
        }
        if (btn_Upgrade)
        {
            UIEventListener.Get(btn_Upgrade.gameObject).onClick += OnUpgradeClick;
        }
        if (btn_Active)
        {
            UIEventListener.Get(btn_Active.gameObject).onClick += OnActivateClick;
        }
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="zxData"></param>
    public void UpdateInfo(ZhenXingData zxData)
    {
        lab_zxName.text = zxData.strName;
        spr_zxIco.spriteName = zxData.strIcoName;

        string str = string.Empty;
        ItemData itemData = null;

        // Lists, separated by two spaces, the names of unlock items whose ID is above 0 and is
        // found in the item table.
        for (int i = 0; i < zxData.nUnlockItem.Length; i++)
        {
            if (zxData.nUnlockItem[i] > 0)
            {
                if (LoadData.mIns.GetItem(zxData.nUnlockItem[i], out itemData))
                {
                    str += itemData.strName + "  ";
                }
            }
        }

        lab_zxNeed.text = str;

        int id = zxData.nID;

        ZhenXingValue zhenxinvalue = LocatValue.instance.ZhenXinList.Find(m => m.nID == id);

        // An owned formation shows its level and progress; if it is the active one, the battle
        // flag and the Embattle button replace the Active button.
        if (zhenxinvalue != null)//已解锁
        {
            spr_ZheDiang.gameObject.SetActive(false);
            lab_zxLev.text = zhenxinvalue.nLev.ToString();
            ZhenexpData zhenexpData = LoadData.mIns.GetZhenexp(id, zhenxinvalue.nLev);
            if (zhenexpData != null)
            {
                lab_zxExp.text = zhenxinvalue.nExp + "/" + zhenexpData.nExp;
            }
            if (LocatValue.instance.zxValue.nId == id)
            {
                spr_ChuZhan.gameObject.SetActive(true);
                btn_Active.gameObject.SetActive(false);
                btn_Embattle.gameObject.SetActive(true);
            }
        }
        else                //未解锁
        {


            lab_zxLev.text = "1";
            ZhenexpData zhenexpData = LoadData.mIns.GetZhenexp(id, 1);
            if (zhenexpData != null)
            {
                lab_zxExp.text = "0" + "/" + zhenexpData.nExp;
            }

            // Counts the unlock items the player holds; at two or more, the card shows the Unlock
            // button, disables Upgrade and removes the cover.
            int n = 0;

            for (int i = 0; i < zxData.nUnlockItem.Length; ++i)
            {
                item Item = LocatValue.instance.myItems.Find(m => m.id == zxData.nUnlockItem[i]);
                if (Item != null)
                {
                    n++;
                }
            }

            if (n >= 2)
            {
                btn_Active.gameObject.SetActive(false);
                btn_Unlock.gameObject.SetActive(true);
                btn_Upgrade.isEnabled = false;
                spr_ZheDiang.gameObject.SetActive(false);
            }

        }

        // Each button's Press target is set to the formation screen's MessageMain object.
        btn_Active.GetComponent<Press>().target = ZhenXing.Instance.MessageMain;
        btn_Embattle.GetComponent<Press>().target = ZhenXing.Instance.MessageMain;
        btn_Unlock.GetComponent<Press>().target = ZhenXing.Instance.MessageMain;
        btn_Upgrade.GetComponent<Press>().target = ZhenXing.Instance.MessageMain;
    }

    /// <summary>
    /// 点击上阵
    /// </summary>
    /// <param name="go"></param>
    void OnEmbattleClick(GameObject go)
    {
        // The button's parent is the card, whose name is the formation ID.
        ComChainingDate.mIns.nZhenXingID = int.Parse(go.transform.parent.name.ToString());
        // When the screen was opened from a stage (nBack 2), ZhandouBefore is set to FubenGuanka
        // before going to the pre-battle page.
        if (ComChainingDate.mIns.nBack == 2)
        {
            GameObject.Find("DontDestory").GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.FubenGuanka;
        }
        ManagerController.my.Go(scentype.battlebefore, "battlebefore", 0);
    }

    /// <summary>
    ///  设为默认
    /// </summary>
    /// <param name="go"></param>
    void OnActivateClick(GameObject go)
    {
        btn_Active.gameObject.SetActive(false);
        btn_Embattle.gameObject.SetActive(true);
        spr_ChuZhan.gameObject.SetActive(true);
        int nID = int.Parse(go.transform.parent.name.ToString());

        // Finds the previously active card among the sibling cards by the ID still held in
        // zxValue.nId; this must happen before nId is overwritten below.
        Transform currObj = go.transform.parent.parent.FindChild(LocatValue.instance.zxValue.nId.ToString());

        Debug.Log(LocatValue.instance.zxValue.nId.ToString());


        // Restores the Active button on the old card so only the new one shows as active.
        ZhenXingShow script = currObj.GetComponent<ZhenXingShow>();
        script.btn_Embattle.gameObject.SetActive(false);
        script.btn_Active.gameObject.SetActive(true);
        script.spr_ChuZhan.gameObject.SetActive(false);
        LocatValue.instance.zxValue.nId = nID;
        ComChainingDate.mIns.nZhenXingID = nID;
        // The change request carries the new ID and the layout from ZhenXing.GetFormation.
        MsgSendZhenXing.instance.MsgSendToSever(MessageAll.ZhenXing_ChangeReq_C2S);
    }

    /// <summary>
    /// 点击解锁
    /// </summary>
    /// <param name="go"></param>
    void OnUnlockClick(GameObject go)
    {
        // Must be set before sending, since the unlock request reads nUnlockFormationID.
        ComChainingDate.mIns.nUnlockFormationID = int.Parse(go.transform.parent.name);
        MsgSendZhenXing.instance.MsgSendToSever(MessageAll.ZhenXing_UnlockReq_C2S);
    }

    /// <summary>
    /// 点击升级
    /// </summary>
    /// <param name="go"></param>
    void OnUpgradeClick(GameObject go)
    {
        ComChainingDate.mIns.nZhenXingID = int.Parse(go.transform.parent.name.ToString());
        // The level is parsed from the card's level label, which UpdateInfo and
        // ZhenXing.UpgradeUpdate set as a plain number.
        ComChainingDate.mIns.nZhenXingLv = int.Parse(lab_zxLev.text);
        ZhenXing.Instance.GotoUpgrade();
    }


}
