/*
 * Shows the details of an equipment item the player owns when it is clicked. EquipClick takes a
 * server ID from the name of the clicked object's parent and finds the player's item with
 * LocatValue. It then fetches that item's template data from LoadData. SetEquipData copies the
 * data into the shared PannalPinZhi panel and into the sub-panel that matches the item type. Start
 * must run before EquipClick, because it caches the components that EquipClick uses.
 */
using UnityEngine;

/// <summary>
///
/// 装备点击事件
/// 
/// 
/// 
/// EquipInfo.cs
/// 
/// 装备信息类
/// </summary>
public class EquipInfo : MonoBehaviour
{
    public GameObject PanelXMB;    //  装备信息面板
    GameObject zhuangbeixinxi;     //  装备信息
    UILabel xuQiuLV;               //  需求等级
    UILabel wuQiLV;                //  武器等级
    UILabel leiXing;               //  类型
    UILabel wuLiGongJi;            //  物理攻击
    UILabel wulifangyu;            //  物理防御
    UILabel fasugongji;            //  法术攻击
    UILabel fasufangyu;            //  法术防御
    UILabel mingzhong;             //  命中
    UILabel sudu;                  //  速度
    UILabel miaoshu;               //  描述
    UILabel mingzi;                //  名字
    UISprite pinZhi;               //  品质
    string iconnName;              //  图片的名字

    LocatValue playerValue;
    LoadData MyData;

    BagControl bagControl;

    /// <summary>
    /// Caches components from the persistent DontDestory object and the bag's BagControl. If
    /// GameObject.Find returns null for either name, the GetComponent call throws.
    /// </summary>
    void Start()
    {
        GameObject GO = GameObject.Find("DontDestory");
        playerValue = GO.GetComponent<LocatValue>();
        MyData = GO.GetComponent<LoadData>();
        bagControl = GameObject.Find("beibaoMessageMain").GetComponent<BagControl>();
    }

    /// <summary>
    ///  装备点击事件
    /// </summary>
    void EquipClick(GameObject obj)
    {
        // Set to true here and to false in EquipInfoShow, so this shared flag records which click
        // handler opened the panel.
        ManagerController.my.TipsIsBag = true;
        // The row object's name holds the item's server ID, so the clicked object must be a direct
        // child of that row.
        Transform row = obj.transform.parent;
        equip bagEquip = null;
        // Because GetEquip takes this argument as out, the value it assigns always replaces this
        // new instance.
        EquipData data = new EquipData();
       
        // The detail panel opens and the user and bag panels are hidden before the lookup, so this
        // happens whether or not the lookup succeeds.
        PannalPinZhi.instance.Open();
        ManagerController.my.UserMessage.SetActive(false);
        bagControl.BeiBaoPanel.SetActive(false);

        // int.Parse throws FormatException if the row name is not an integer. Only an item found
        // in the player's inventory has its data shown.
        if (playerValue.GetZhuangBeiBySeverID(int.Parse(row.name), ref bagEquip))
        {
            // The owned item's template id, not its server ID, selects the template data to
            // display.
            MyData.GetEquip(bagEquip.id, out data);

            SetEquipData(data);
        }
    }

    void SetEquipData(EquipData data)
    {
        // All four type sub-panels are hidden first, so only the one matching nType stays visible.
        // A type outside 1–4 leaves all four hidden, but the common fields below are still filled
        // in.
        PannalPinZhi.instance.xinxiwuqi.SetActive(false);
        PannalPinZhi.instance.xinxifangju.SetActive(false);
        PannalPinZhi.instance.xinxizuoji.SetActive(false);
        PannalPinZhi.instance.xinxizuoji4.SetActive(false);

        if (data.nType == 1)
        {
            PannalPinZhi.instance.xinxiwuqi.SetActive(true);
            PannalWuqi.instance.wuligongji.text = data.nPhyAtk.ToString();
            PannalWuqi.instance.fashugongji.text = data.nMagAtk.ToString();
            PannalWuqi.instance.mingzhong.text = data.fExact.ToString();
            PannalWuqi.instance.baojijilv.text = data.nCritical.ToString();
            PannalWuqi.instance.baojishanghai.text = data.nCriticalAtk.ToString();
            PannalWuqi.instance.wuligongji.text = data.nPhyAtk.ToString();
        }
        else if (data.nType == 2)
        {
            PannalPinZhi.instance.xinxifangju.SetActive(true);
            PannalFangju.instance.wulifangyu.text = data.nPhyDef.ToString();
            PannalFangju.instance.fashufangyu.text = data.nMagDef.ToString();
            PannalFangju.instance.shengming.text = data.nHP.ToString();
            PannalFangju.instance.shanbi.text = data.dodge.ToString();
        }
        else if (data.nType == 3)
        {
            PannalPinZhi.instance.xinxizuoji.SetActive(true);
            PannalZuoji.instance.sudu.text = data.speed.ToString();
            PannalZuoji.instance.mingzhong.text = data.hitpercent.ToString();
            PannalZuoji.instance.shanbi.text = data.dodge.ToString();
            PannalZuoji.instance.baojishanghai.text = data.nCriticalAtk.ToString();
        }
        else if (data.nType == 4)
        {
            PannalPinZhi.instance.xinxizuoji4.SetActive(true);
            PannalWuqi4.instance.label1.text = data.nPhyDef.ToString();
            PannalWuqi4.instance.label2.text = data.nMagDef.ToString();
            // The modulo wraps each percentage below 100: 25 shows as "25%", and 135 shows as
            // "35%".
            PannalWuqi4.instance.label3.text = data.nPapercent % 100 + "%";
            PannalWuqi4.instance.label4.text = data.nMapercent % 100 + "%";
            PannalWuqi4.instance.label5.text = data.hitpercent % 100 + "%";
            PannalWuqi4.instance.label6.text = data.ndodgepercent % 100 + "%";
            PannalWuqi4.instance.label7.text = data.nCriticalAtk.ToString();
        }

        PannalPinZhi.instance.Icon.mainTexture = Resources.Load(ClientGlobe.RP_EQUIP + data.strImg) as Texture2D;
        PannalPinZhi.instance.xuQiuLV.text = data.nLvNeed.ToString();
        // The displayed weapon level is always four above the required level: nLvNeed 10 shows 14.
        PannalPinZhi.instance.wuQiLV.text = (data.nLvNeed + 4).ToString();
        PannalPinZhi.instance.miaoshu.text = data.describe.ToString();
        PannalPinZhi.instance.mingzi.text = data.strName.ToString();

        // The quality frame texture name ends with the quality number, so nQuality 3 loads the
        // asset named by RP_PUBLIC + RN_SKUANG + "3". If no such Texture2D exists, the result is
        // null.
        PannalPinZhi.instance.pinZhi.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + data.nQuality) as Texture2D; 
    }
}
