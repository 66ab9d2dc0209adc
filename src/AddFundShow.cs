/*
 * Shows one reward row in the total-fund grid and sends that row's claim. Awake subscribes the
 * button click and finds the message box on the persistent DontDestory object. Show sets the claim
 * button from the gift records and fills the value, description and icon from the first reward
 * entry. OnGetClick takes the row id from the button parent's name, stores it in shared fields and
 * sends the claim through the controller's static instance.
 */
using UnityEngine;
/// <summary>
/// 充值元宝的显示物品
/// </summary>
public class AddFundShow : MonoBehaviour
{
    public UILabel lab_Value;
    public UILabel lab_Des;
    public UITexture tex_Ico;
    public UILabel lab_Num;
    public UIButton btn_Get;
    private MessageBoxCtr msgCtr;
    private CommonData com_data;
    private GameObject msgBox;

    void Awake()
    {
        GameObject common = GameObject.Find("DontDestory");
        // Subscribed once per row here, so Show can run again without adding handlers.
        UIEventListener.Get(btn_Get.gameObject).onClick += OnGetClick;
        com_data = common.GetComponent<CommonData>();
        msgBox = com_data.msgBox;
        msgCtr = msgBox.GetComponent<MessageBoxCtr>();
    }
    /// <summary>
    /// 显示数据
    /// </summary>
    /// <param name="afData"></param>
    public void Show(AddFundData afData)
    {
            // Three outcomes: an unclaimed record enables the button, a claimed one hides it, and
            // no record or no funding disables it.
            if (LocatValue.instance.nAddFundNum > 0)
            {
                GetGiftRecord record = LocatValue.instance.GetGiftRecordData.Find(m => m.nID == afData.nID);
                if (record != null)
                {
                    if (record.nGot == 0)
                    {
                        btn_Get.isEnabled = true;
                        ComChainingDate.mIns.bIsChouzhi = true;
                    }
                    else
                    {
                        btn_Get.gameObject.SetActive(false);
                    }
                }
                else
                {
                    btn_Get.isEnabled = false;
                }
            }
            else
            {
                btn_Get.isEnabled = false;
                btn_Get.gameObject.transform.FindChild("Label").GetComponent<UILabel>().color = Color.gray;
            }
            // Greys the label of any disabled button, including the no-record case, which does not
            // grey it above.
            if (!btn_Get.isEnabled)
            {
                btn_Get.isEnabled = false;
                btn_Get.gameObject.transform.FindChild("Label").GetComponent<UILabel>().color = Color.gray;
            }

        lab_Value.text = afData.nRMB.ToString() + "元宝";//文本
        lab_Des.text = afData.strContent[0];//名称

        // Only the first reward entry is shown; its type picks the resource folder, and only types
        // 2 and 3 show a count.
        switch (afData.nType[0])
        {
            case 1:
                tex_Ico.mainTexture = Resources.Load(ClientGlobe.RP_FACE + afData.strIcon[0]) as Texture2D;//头像活官衔的头像
                break;
            case 2:
            case 3:
                tex_Ico.mainTexture = Resources.Load(ClientGlobe.RP_TOOL + afData.strIcon[0]) as Texture2D;//元宝或银两的头像
                lab_Num.text = afData.nValue[0].ToString();//数量
                break;
            case 4:
                tex_Ico.mainTexture = Resources.Load(ClientGlobe.RP_TOOL + afData.strIcon[0]) as Texture2D;//物品的头像
                break;
            case 5:
                tex_Ico.mainTexture = Resources.Load(ClientGlobe.RP_EQUIP + afData.strIcon[0]) as Texture2D;//装备的头像
                break;
        }
    }
    void OnGetClick(GameObject go)
    {
        if (CheckPackage.mIns.CheckedPackage())
        {
            return;
        }
        // The button's parent must be the row root, named by its numeric id in InitTotalAdd, or
        // int.Parse throws.
        int nID = int.Parse(go.transform.parent.name);
        // AddFundController.UpdateButtons reads this id to find this row when the result arrives.
        ComChainingDate.mIns.nGetGiftID = nID;
        btn_Get.gameObject.SetActive(false);
        AddFundController.instanse.nAddID = nID;//id，发送网络数据时要使用的id
        AddFundController.instanse.SendMsg(MessageAll.AddFund_GetRequest_C2S);
        ComChainingDate.mIns.bIsChouzhi = false;
        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "领取成功", null, null);
    }
}
