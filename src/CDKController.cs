/*
 * Redeems gift codes. Clicking the ok button checks the typed code's length and whether the hero
 * card bag has room, then sends the code to the server. When the bag is full, it offers to buy
 * more bag space instead. Results arrive later: Update polls CommonData.mIns.IsCDK each frame,
 * where -100 means nothing is pending, and ShowMes turns any other value into a message box. The
 * bag purchase chains BuyCardAsk and BuyCardBag through message box callbacks named by string and
 * ends in a Shop_Buy_C2S request for goods 71020.
 */
using System.Collections;
using UnityEngine;

public class CDKController : MonoBehaviour
{
    public GameObject ok;
    public UIInput input;
    private int cardBagMax;
    // Use this for initialization
    void Start()
    {

        UIEventListener.Get(ok).onClick = delegate(GameObject go)
        {
            print("vv");
            string cdkVal = input.text.Trim();
            // Accepts trimmed codes of 17, 18 or 19 characters; an empty string already fails the
            // length test.
            if (cdkVal == string.Empty || cdkVal.Length < 17 || cdkVal.Length >= 20)
            {
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "输入CDK无效!", null);
                return;
            }

            if (CheckedPackage())
            {
                return;
            }

            SendPVP();

        };
    }

    public void SendPVP()
    {
        string KEY = input.text;

        //* {"Type":1710,"KEY":"12345678901234567"}
        Hashtable htOut = new Hashtable();
        htOut["Type"] = (int)MessageAll.CDK_C2S;
        htOut["KEY"] = KEY;
        // Every request in these files is the JSON of a Hashtable followed by a carriage return,
        // handed to ConnectServer.AsyncSend.
        string data = Manager.WebServer.Json(htOut) + "\r";

        ConnectServer.mIns.AsyncSend(data);
        print("SendPVP" + htOut["Type"]);
        // Clearing the field means a second click fails the length check until a new code is
        // typed.
        input.text = string.Empty;
    }

    public bool CheckedPackage()
    {
        bool val = false;
        print(LocatValue.instance.myCards.Count + "--" + LocatValue.instance.cardBagMax);
        // The prompt appears only when the bag is full and its size is still under 200; at 200 or
        // more the code is sent even with a full bag.
        if (LocatValue.instance.myCards.Count >= LocatValue.instance.cardBagMax && LocatValue.instance.cardBagMax < 200)
        {
            // BuyCardAsk is private and has no caller in this class; it is reached through the
            // name passed along with this GameObject.
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Buy,
                LoadData.mIns.MsgBoxInfoList[MsgBoxInfo.MoreHero2HourDelete].Content, this.gameObject, "BuyCardAsk");
            val = true;
            return val;
        }

        return val;
    }

    private void BuyCardAsk()
    {
        cardBagMax = LocatValue.instance.cardBagMax;
        ShopData shop = new ShopData();
        LoadData.mIns.GetGoods(71020, out shop);

        // The price index steps once per 20 bag slots: a bag of 60 reads Ingot[2], a bag of 20
        // reads Ingot[0].
        int fee = shop.Ingot[(cardBagMax / 20) - 1];

        MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Buy, "是否要花费" + fee + "元宝吗？", this.gameObject, "BuyCardBag");
    }

    private void BuyCardBag()
    {

        MessageBoxCtr.mIns.ExitClick();
        int ingot = GetIngot(71020);

        // Stops with a not-enough message when the jewel balance is below the price from GetIngot.
        if (LocatValue.instance.jewel < ingot)
        {
            if (MessageBoxCtr.mIns != null)
            {
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, LoadData.mIns.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content, null, string.Empty);
            }
            return;
        }



        SendMsgToServer msg = GetComponent<SendMsgToServer>();
        if (!msg)
        {
            gameObject.AddComponent<SendMsgToServer>();
            msg = GetComponent<SendMsgToServer>();
        }
        msg.enabled = true;

        msg.GoodsToBuyID = 71020;
        msg.SendMsg(MessageAll.Shop_Buy_C2S);
    }

    private int GetIngot(int ID)
    {

        int ingot;
        if (LocatValue.instance.GoodsIDs.Contains(ID))
        {
            // Goods_data holds how many times the goods were bought, used as the index into the
            // price table: after two purchases the price is Ingot[2]; goods never bought use
            // Ingot[0].
            int MaxBuyCount = LocatValue.instance.Goods_data[ID];

            // For goods 71003 the count is capped: at 20 or more purchases, -1 is returned instead
            // of a price.
            if (ID == 71003 && MaxBuyCount >= 20)
            {
                return -1;
            }

            ingot = LoadData.mIns.GoodsList[ID].Ingot[MaxBuyCount];

        }
        else
        {
            ingot = LoadData.mIns.GoodsList[ID].Ingot[0];
        }

        return ingot;
    }

    private void ShowMes(int val)
    {
        print("_______" + val);
        // Maps the server's result code to a message: 1 success, 0 request failed, -1 invalid
        // code, -2 code already claimed, -3 same type of gift already claimed; -9 and any other
        // value show a generic failure.
        switch (val)
        {
            case 0:
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "请求失败,请重试!", null);
                break;
            case 1:
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "礼包领取成功!", null);
                break;

            case -1:
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "输入CDK无效!", null);
                break;

            case -2:
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "此CDK已被领取!", null);
                break;

            case -3:
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "不能反复领取同类型礼包!", null);
                break;
            case -9:
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "礼包领取失败,请重试!", null);
                break;

            default:
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "礼包领取失败,请重试!", null);
                break;

        }
    }





    void Update()
    {
        // -100 is the idle value; resetting it after ShowMes makes each server result show once.
        if (CommonData.mIns.IsCDK != -100)
        {
            ShowMes(CommonData.mIns.IsCDK);
            CommonData.mIns.IsCDK = -100;
        }
    }

}
