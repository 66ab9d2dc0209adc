/*
 * Shows the template details of an equipment item when its UI object is clicked, in a screen
 * reached outside the bag. Start registers EquipClick as the click handler of this object.
 * EquipClick reads an equipment id from the parent's name and looks it up in LoadData. It then
 * fills PannalPinZhi and one type sub-panel through SetEquipData, which does the same display work
 * as EquipInfo.
 */
using UnityEngine;

/// <summary>
///
/// 装备点击事件2
/// 
/// 
/// 
/// EquipInfoShow.cs
/// 
/// 装备信息类
/// </summary>
public class EquipInfoShow : MonoBehaviour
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

    void Start()
    {
        GameObject GO = GameObject.Find("DontDestory");
        playerValue = GO.GetComponent<LocatValue>();
        MyData = GO.GetComponent<LoadData>();
        
        // Setting onClick with = replaces any handler already assigned to this object's listener.
        UIEventListener.Get(gameObject).onClick = EquipClick;
    }

    void EquipClick(GameObject obj)
    {
        // False marks that the panel was opened from this handler rather than from the bag.
        ManagerController.my.TipsIsBag = false;
        Transform row = obj.transform.parent;
        equip temp2 = null;
        EquipData data = new EquipData();
      
        // The parent name is parsed directly as the equipment template id, with no inventory
        // lookup. A non-numeric name makes int.Parse throw.
        MyData.GetEquip(int.Parse(row.name),out data);
        // Nothing opens or hides unless LoadData returned data, so an unknown id leaves the
        // current screens unchanged.
        if(data != null)
        {
        	PannalPinZhi.instance.Open();
			// Hides the PVP info screen as well as the user message panel, then fills the detail
			// panel.
			ManagerController.my.PVPInfoScene.SetActive (false);
			ManagerController.my.UserMessage.SetActive(false);
	        SetEquipData(data);
		}
    }

    void SetEquipData(EquipData data)
    {
        // Hides all four sub-panels so that only the one for this nType is shown. Other type
        // values show none.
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
            // Each percentage is shown modulo 100: 40 gives "40%", and 140 also gives "40%".
            PannalWuqi4.instance.label3.text = data.nPapercent % 100 + "%";
            PannalWuqi4.instance.label4.text = data.nMapercent % 100 + "%";
            PannalWuqi4.instance.label5.text = data.hitpercent % 100 + "%";
            PannalWuqi4.instance.label6.text = data.ndodgepercent % 100 + "%";
            PannalWuqi4.instance.label7.text = data.nCriticalAtk.ToString();
        }
        // Resources.Load returns null when no asset is at that path, and as Texture2D also gives
        // null for an asset of another type, leaving the icon without a texture.
        PannalPinZhi.instance.Icon.mainTexture = Resources.Load(ClientGlobe.RP_EQUIP + data.strImg) as Texture2D;
        PannalPinZhi.instance.xuQiuLV.text = data.nLvNeed.ToString();
        // The weapon level label is the required level plus four: nLvNeed 20 gives 24.
        PannalPinZhi.instance.wuQiLV.text = (data.nLvNeed + 4).ToString();
        PannalPinZhi.instance.miaoshu.text = data.describe.ToString();
        PannalPinZhi.instance.mingzi.text = data.strName.ToString();

        PannalPinZhi.instance.pinZhi.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + data.nQuality) as Texture2D; 
    }
}
