/*
 * Builds and sends the formation screen's requests to the server. MsgSendToSever picks a message
 * layout by enum and fills it from values that other scripts stored beforehand, in ComChainingDate
 * or through SetMallShopId. It serializes the message as JSON plus a carriage return and hands it
 * to ConnectServer.AsyncSend. The static instance is set in Awake so cards and the formation
 * screen can reach it. The socket reference is copied from ConnectServer on the DontDestory object
 * and retried each frame until it is set.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;

/// <summary>
/// 广播协议
/// </summary>
public class MsgSendZhenXing : MonoBehaviour
{
    public static MsgSendZhenXing instance;

    private string sendMsg;             //向服务器发送的消息 json格式

    private GameObject msgManager;

    /// <summary>
    /// Goods ID sent by the Shop_Buy_C2S case; SetMallShopId must be called first, otherwise the
    /// last stored value, initially 0, is sent.
    /// </summary>
    private  int  xMallShopId;          //商城购买id


    public Socket mySock;

    void Awake()
    {
        instance = this;
        msgManager = GameObject.Find("DontDestory");
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }

    }

    /// <summary>
    /// 设置商店购买id
    /// </summary>
    /// <param name="MallID"></param>
    public void SetMallShopId(int MallID)
    {
        xMallShopId = MallID;
    }

    public void MsgSendToSever(MessageAll msgEnum)
    {
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }

        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }

        // Reset so that an enum with no case below leaves it null and nothing is sent.
        sendMsg = null;
        switch (msgEnum)
        {
            case MessageAll.ZhenXing_GetInfo_C2S:       //获取阵形列表
                {
                    Hashtable htIn = new Hashtable();

                    htIn["Type"] = (int)MessageAll.ZhenXing_GetInfo_C2S;

                    sendMsg = Manager.WebServer.Json(htIn) + "\r";
                }
                break;
            case MessageAll.ZhenXing_UnlockReq_C2S:     //解锁阵形
                {
                    Hashtable htIn = new Hashtable();

                    htIn["Type"] = (int)MessageAll.ZhenXing_UnlockReq_C2S;
                    // The caller stores the ID in nUnlockFormationID before calling, as
                    // ZhenXingShow.OnUnlockClick does.
                    htIn["ID"] = ComChainingDate.mIns.nUnlockFormationID;

                    sendMsg = Manager.WebServer.Json(htIn) + "\r";
                }
                break;
            case MessageAll.ZhenXing_ChangeReq_C2S:     //切换当前阵形
                {
                    Hashtable htIn = new Hashtable();
                    htIn["Type"] = (int)MessageAll.ZhenXing_ChangeReq_C2S;
                    htIn["ZXId"] = ComChainingDate.mIns.nZhenXingID;

                    int[] ZX = new int[9];
                    // GetFormation also overwrites LocatValue's zxValue.nPos with the layout it
                    // returns, so building this request updates the local formation as a side
                    // effect.
                    int[] curZX = ZhenXing.Instance.GetFormation(ComChainingDate.mIns.nZhenXingID);
                    // Copies all nine slots; -1 marks an empty slot and any other value is kept as
                    // is.
                    for (int i = 0; i < 9; ++i)
                    {
                        if (curZX[i] == -1)
                        {
                            ZX[i] = -1;
                        }
                        else
                        {
                            ZX[i] = curZX[i];
                        }
                    }

                    htIn["ZhenXing"] = ZX;

                    sendMsg = Manager.WebServer.Json(htIn) + "\r";
                }
                break;

            case MessageAll.ZhenXing_LevelUpReq_C2S:  //阵形升级
                {
                    Hashtable htIn = new Hashtable();
                    htIn["Type"] = (int)MessageAll.ZhenXing_LevelUpReq_C2S;
                    htIn["ZXID"] = ComChainingDate.mIns.nZhenXingID;

                    // 0 requests the level-up that checked gold and an item, 1 the one confirmed
                    // with a yuanbao price, as set by ZhenXing.CheckCanUpgrade and UpZhenXin.
                    htIn["IsGold"] = ComChainingDate.mIns.isGold;

                    sendMsg = Manager.WebServer.Json(htIn) + "\r";
                }
                break;
            case MessageAll.Shop_Buy_C2S:         //商城购买物品
                {
                    Hashtable htIn = new Hashtable();

                    htIn["Type"] = 902;
                    htIn["GoodsID"] = xMallShopId;

                    sendMsg = Manager.WebServer.Json(htIn) + "\r";
                }
                break;
        }
        if (sendMsg == null)
        {
            return;
        }
        Debug.Log("MsgInZhenXing  " + sendMsg);
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
        return;

    }
}
