/*
 * Builds JSON shop requests and passes them to the ConnectServer component on the persistent
 * DontDestory object for asynchronous sending. The socket reference is copied from that component
 * in Awake, and fetched again in Update or SendMsg while it is still null.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
public class SendMsgToServer : MonoBehaviour
{

    /// <summary>
    /// 发送端套接字
    /// </summary>
    public Socket mySock=null;
    private	GameObject msgManager ;
    private string sendMsg;
    private	byte[]	buffer ;
    private int goods_id ;
    private CommonData common ;
	private	LoadData	loadData ;
	/// <summary>
	/// Goods id written by Mall.ConfirmBuy before a buy; SendMsg places it in the GoodsID field.
	/// </summary>
	public int GoodsToBuyID
	{
		get
		{
			return goods_id ;
		}
		set
		{
			goods_id = value ;
		}
	}
	void Awake()
	{
		msgManager = GameObject.Find("DontDestory") ;
		if(mySock==null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock ;
		}
		common = msgManager.GetComponent<CommonData>() ;
		loadData = msgManager.GetComponent<LoadData>() ;
	}
	// Use this for initialization
	void Start ()
	{
    
    }
	
	// Update is called once per frame
	void Update ()
	{
		if(mySock==null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock ;
		}
    }
    /// <summary>
    ///  向服务器发送消息,具体是哪个消息看枚举类型
    /// </summary>
    /// <param name="msgEnum">具体的函数</param>
	public	void   SendMsg(MessageAll msgEnum)
	{
		if(msgManager == null)
		{
			msgManager = GameObject.Find("DontDestory") ;
		}
		if(mySock==null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock ;
		}
        // Each message is a JSON object with a Type field, followed by a carriage return. Enum
        // values without a case leave sendMsg null, so nothing is sent.
        sendMsg = null;
		switch (msgEnum)
		{
             case MessageAll.LoadShop_C2S:
                Hashtable LoadShop_C2S = new Hashtable();
                LoadShop_C2S["Type"] = (int)MessageAll.LoadShop_C2S;
                sendMsg = Manager.WebServer.Json(LoadShop_C2S) + "\r";
                break;
            case MessageAll.Shop_Buy_C2S:
                Hashtable Shop_Buy_C2S = new Hashtable();
                // The buy request uses a literal Type, whereas the shop load casts its enum value.
                Shop_Buy_C2S["Type"] = 902;
                Shop_Buy_C2S["GoodsID"] = goods_id;
                sendMsg = Manager.WebServer.Json(Shop_Buy_C2S) + "\r";
                break;
		}
        if (sendMsg == null)
        {
            return;
        }
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg) ;
    }
}
