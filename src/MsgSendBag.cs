/*
 * Builds bag-related requests and sends them to the server through ConnectServer.AsyncSend. The
 * requests sell cards, items or equipment, set lock state, use an item, or attach equipment to a
 * card. Each request is a Hashtable whose "Type" holds the MessageAll value as an int, serialized
 * with Manager.WebServer.Json and ended with '\r'. Callers set the lock and use properties before
 * calling MsgSendToSever, which reads the backing fields at send time. The sale lists come from
 * BagControl, and the card-equip IDs from ComChainingDate.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using System.Collections;
using JsonFx;
using JsonFx.Json;

/// <summary>
/// 
///     （为背包服务）
///     
/// 
/// 
/// MsgSendBag.cs
/// 
/// 消息发送类
/// </summary>
public class MsgSendBag : MonoBehaviour
{
    /// <summary>
    /// Resolved from ConnectServer whenever it is null. Public, so it can also be assigned in the
    /// Inspector. Sending itself goes through ConnectServer.
    /// </summary>
    public Socket mySock;                    //  发送的Socket

    # region ----------全局定义-----------

    private string sendMsg;                 //  发送的给服务器的消息
    private byte[] buffer;                  //  缓存

    /// <summary>
    /// Values copied into the "Lock" field of the matching lock request. Their meaning is set by
    /// the caller and the server.
    /// </summary>
    private int daoJuIsLock;                //  道具是否锁定
    private int zhuangBeiIsLock;            //  装备是否锁定
    private int kaPaiIsLock;                //  卡牌是否锁定

    private int daoJuLockSeverId;           //  要锁定的道具的severID
    private int zhuangBeiLockSeverId;       //  要锁定的装备的severID
    private int kaPaiLockSeverId;           //  要锁定的卡牌的severID

    private int useDaoJuSeverId;            //  要使用的道具的severid

    #endregion
    #region--------------获得信息-------------

    /// <summary>
    /// Plain accessors. A caller fills the ID and lock value, then calls MsgSendToSever with the
    /// matching enum, which reads these fields at that moment.
    /// </summary>
    public int DaoJuIsLock
    {
        get { return daoJuIsLock; }
        set { daoJuIsLock = value; }
    }
    public int ZhuangBeiIsLock
    {
        get { return zhuangBeiIsLock; }
        set { zhuangBeiIsLock = value; }
    }
    public int KaPaiIsLock
    {
        get { return kaPaiIsLock; }
        set { kaPaiIsLock = value; }
    }


    public int DaoJuLockSeverId
    {
        get { return daoJuLockSeverId; }
        set { daoJuLockSeverId = value; }
    }

    public int ZhuangBeiLockSeverId
    {
        get { return zhuangBeiLockSeverId; }
        set { zhuangBeiLockSeverId = value; }
    }
    public int KaPaiLockSeverId
    {
        get { return kaPaiLockSeverId; }
        set { kaPaiLockSeverId = value; }
    }

    public int UseDaoJuSeverId
    {
        get { return useDaoJuSeverId; }
        set { useDaoJuSeverId = value; }
    }
    #endregion

    private GameObject msgManager;

    private BagControl bagControl;
    private GameObject messageMain;
    private ComChainingDate comDate;//解析方法
    CommonData common;
    LoadData loadData;

    /// <summary>
    ///  初始化
    /// </summary>
    void Awake()
    {
        // These GameObject.Find lookups need the named objects to exist when Awake runs; otherwise
        // the following GetComponent calls throw.
        messageMain = GameObject.Find("beibaoMessageMain");
        msgManager = GameObject.Find("DontDestory");
        bagControl = messageMain.GetComponent<BagControl>();
        comDate = msgManager.GetComponent<ComChainingDate>();
        loadData = msgManager.GetComponent<LoadData>();

        // Takes ConnectServer's socket only if one was not already assigned.
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        common = msgManager.GetComponent<CommonData>();
    }

    void Start()
    {

    }
    void Update()
    {

        // Polls every frame until ConnectServer has a socket. After that this check does nothing.
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
    }

    /// <summary>
    /// ====================================================
    /// 
    /// 说明:点击消息发送个服务器
    /// 
    /// -----------------------------------------------------
    /// 
    /// 参数:MessageAll 传入的一个消息枚举类型,
    /// 
    /// <return>
    /// Nothing</return>
    /// 
    /// ===================================================
    /// </summary>
    public void MsgSendToSever(MessageAll msgEnum)
    {
        // Repeats the Awake lookups when the references are still null, so a call made before they
        // succeed can still reach ConnectServer.
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }

        // Cleared before the switch, so an enum value with no case below leaves it null and
        // nothing is sent.
        sendMsg = null;

        switch (msgEnum)
        {

            #region ---------------- ==消息=============

            //----------------------------------背包系统------------------------------------

            #region --------------背包---------------

            case MessageAll.Bag_SellCard_C2S:

                 //id = 客户端-》服务器
                Hashtable BagSellCard = new Hashtable();
                BagSellCard["Type"] = (int)MessageAll.Bag_SellCard_C2S;
                
                // Copies BagControl's current card sale list into an array of the same length. An
                // empty list still sends a request with an empty array.
                int[] sellCardIds = new int[bagControl.sellKaPaiList.Count];
                Debug.Log(bagControl.sellKaPaiList.Count + "     bagControl.sellKaPaiList.Count");
                for (int i = 0; i < bagControl.sellKaPaiList.Count; i++)
                {
                    sellCardIds[i] = bagControl.sellKaPaiList[i];
                }
            
                BagSellCard["CardServerID"] = sellCardIds;
                
                // The Json string plus the '\r' char concatenates to a string. Every case appends
                // this terminator.
                sendMsg = Manager.WebServer.Json(BagSellCard) + '\r';
               
                break;

            case MessageAll.Bag_SellItem_C2S:
             //id = 客户端-》服务器
                Hashtable BagSellItem = new Hashtable();
                BagSellItem["Type"] = (int)MessageAll.Bag_SellItem_C2S;
                int[] sellItemIds = new int[bagControl.sellDaoJuList.Count];
                for (int i = 0; i < bagControl.sellDaoJuList.Count; i++)
                {
                    sellItemIds[i] = bagControl.sellDaoJuList[i];
                }
                BagSellItem["ItemServerID"] = sellItemIds;
                
                sendMsg = Manager.WebServer.Json(BagSellItem) + '\r';
            
                break;

            case MessageAll.Bag_SellEquip_C2S:
                
                Hashtable BagSellEquip = new Hashtable();
                BagSellEquip["Type"] = (int)MessageAll.Bag_SellEquip_C2S;

                int[] sellEquipIds = new int[bagControl.sellZhuangBeiList.Count];
                for (int i = 0; i < bagControl.sellZhuangBeiList.Count; i++)
                {
                    sellEquipIds[i] = bagControl.sellZhuangBeiList[i];
                }
                // Equipment sales put their IDs under "AllEquips", while cards and items use
                // "CardServerID" and "ItemServerID".
                BagSellEquip["AllEquips"] = sellEquipIds;
                
                sendMsg = Manager.WebServer.Json(BagSellEquip) + '\r';

                break;

            case MessageAll.Bag_KaPaiSetLock_C2S:
                //id = 客户端-》服务器
                Hashtable BagKaPaiSetLock = new Hashtable();
                BagKaPaiSetLock["Type"] = (int)MessageAll.Bag_KaPaiSetLock_C2S;
                // Sends whichever server ID and lock value were last stored through
                // KaPaiLockSeverId and KaPaiIsLock.
                BagKaPaiSetLock["ServerID"] = kaPaiLockSeverId;
                BagKaPaiSetLock["Lock"] = kaPaiIsLock;
                sendMsg = Manager.WebServer.Json(BagKaPaiSetLock) + '\r';
               
                break;

            case MessageAll.Bag_DaoJuSetLock_C2S:
              
                Hashtable BagDaoJuSetLock = new Hashtable();
                BagDaoJuSetLock["Type"] = (int)MessageAll.Bag_DaoJuSetLock_C2S;
                BagDaoJuSetLock["ServerID"] = daoJuLockSeverId;
                BagDaoJuSetLock["Lock"] = daoJuIsLock;
              
                sendMsg = Manager.WebServer.Json(BagDaoJuSetLock) + '\r';
               
                break;

            case MessageAll.Bag_ZhuangBeiSetLock_C2S:
              
                Hashtable BagZhuangBeiSetLock = new Hashtable();
                BagZhuangBeiSetLock["Type"] = (int)MessageAll.Bag_ZhuangBeiSetLock_C2S;
                BagZhuangBeiSetLock["ServerID"] = zhuangBeiLockSeverId;
                BagZhuangBeiSetLock["Lock"] = zhuangBeiIsLock;
               
                sendMsg = Manager.WebServer.Json(BagZhuangBeiSetLock) + '\r';
              
                break;

            case MessageAll.Bag_UseDaoJu_C2S:
             //id = 客户端-》服务器
                Hashtable BagUseDaoJu = new Hashtable();
                BagUseDaoJu["Type"] = (int)MessageAll.Bag_UseDaoJu_C2S;
                // Carries only the server ID of the item to use, taken from UseDaoJuSeverId.
                BagUseDaoJu["ServerID"] = useDaoJuSeverId;
              
                sendMsg = Manager.WebServer.Json(BagUseDaoJu) + '\r';
              
                break;
            case MessageAll.Card_AddEquip_C2S:
                Hashtable CardAddEquip = new Hashtable();
				CardAddEquip["Type"] = (int)MessageAll.Card_AddEquip_C2S;
				// Sends the card and equipment IDs that ComChainingDate holds at this moment.
				CardAddEquip["CardID"] = comDate.gCurrBagClickCardSeverId;
				CardAddEquip["EquipID"] = comDate.gCurrBagClickZhuangBeiId;
             
                sendMsg = Manager.WebServer.Json(CardAddEquip) + '\r';
             
                break;
            #endregion
            #endregion
        }
        // AsyncSend is called only when a case above built a message.
        if (sendMsg != null)
        {
            msgManager.GetComponent<ConnectServer>().AsyncSend(sendMsg);
        }
    }
}
