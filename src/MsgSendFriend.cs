/*
 * Sends friend requests to the server. Each request is built as a Hashtable with a "Type" entry
 * and at most one parameter, turned into JSON by Manager.WebServer.Json, ended with "\r" and
 * passed to ConnectServer.AsyncSend on "DontDestory". A caller first sets the matching property or
 * field and then calls MsgSendToSever with the enum. For example, RecommendFriend sets AddApplyPID
 * before sending Friend_RecAddFri_C2S. The socket reference is fetched again while it is null, but
 * sending goes through AsyncSend.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
public class MsgSendFriend : MonoBehaviour
{
    /// <summary>
    /// This is copied from ConnectServer whenever it is null, in Awake, in Update and before each
    /// send. The send path itself does not read it.
    /// </summary>
    public Socket mySock;
    string sendMsg;
    byte[] buffer;
    /// <summary>
    /// This holds a player name, not a numeric id. RecommendFriend stores friendName here, and it
    /// is sent as "PlyName".
    /// </summary>
    private string addApplyPID;
    private long refusePID;
    private long agreePID;
    private long delPID;
    private long jzJingQiPID;
    private long xnJingQiPID;
    /// <summary>
    /// This is sent as "PlyName" for a search by name. Unlike the other values, it is a public
    /// field rather than a property.
    /// </summary>
    public string SearchPID;

    GameObject msgManager;
    CommonData common;
    LoadData loadData;


    public string AddApplyPID
    {
        get { return addApplyPID; }
        set { addApplyPID = value; }
    }

    public long RefusePID
    {
        get { return refusePID; }
        set { refusePID = value; }
    }

    public long AgreePID
    {
        get { return agreePID; }
        set { agreePID = value; }
    }

    public long DelPID
    {
        get { return delPID; }
        set { delPID = value; }
    }

    public long JZJingQiPID
    {
        get { return jzJingQiPID; }
        set { jzJingQiPID = value; }
    }

    public long XNJingQiPID
    {
        get { return xnJingQiPID; }
        set { xnJingQiPID = value; }
    }
    void Awake()
    {
        // Both values start as null. The two cases that read them call ToString, so each must be
        // set before its message is sent.
        addApplyPID = null;
        SearchPID = null;

        msgManager = GameObject.Find("DontDestory");
        // A socket assigned in the inspector is kept; otherwise ConnectServer's socket is taken.
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        common = msgManager.GetComponent<CommonData>();
        loadData = msgManager.GetComponent<LoadData>();
    }

    void Start()
    {

    }
    void Update()
    {
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
    }

    public void MsgSendToSever(MessageAll msgEnum)
    {
        // The object is looked up again in case a send happens before Awake has run.
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }
        if (mySock == null)
        {
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        }
        // Clearing the message first means an enum value with no case here hits the null return
        // below and sends nothing.
        sendMsg = null;
        switch (msgEnum)
        {
            case MessageAll.Friend_RefreshRecBtn_C2S:
                Hashtable tableRecFriSend = new Hashtable();
                // Type is cast to long here, and each PID is sent as a string. MsgSendHdeploy
                // sends Type as int and its ids unconverted.
                tableRecFriSend["Type"] = (long)MsgTypeEnum.MSG_LOGIC_FRIENDS_RECKMEND;
                // The trailing "\r" ends each message.
                sendMsg = Manager.WebServer.Json(tableRecFriSend) + "\r";

                break;
            case MessageAll.Friend_RecAddFri_C2S:
                Hashtable tableRecAddSend = new Hashtable();
                tableRecAddSend["Type"] = (long)MsgTypeEnum.MSG_LOGIC_FRIENDS_ASK_ADD;
                tableRecAddSend["PlyName"] = addApplyPID.ToString();
                sendMsg = Manager.WebServer.Json(tableRecAddSend) + "\r";
                break;

            case MessageAll.Friend_AddAgreeFri_C2S:
                Hashtable tableAddAgreeSend = new Hashtable();
                tableAddAgreeSend["Type"] = (long)MsgTypeEnum.MSG_LOGIC_FRIENDS_AGREE_ADD;
                tableAddAgreeSend["PID"] = agreePID.ToString();
                sendMsg = Manager.WebServer.Json(tableAddAgreeSend) + "\r";
                break;
            case MessageAll.Friend_AddRefuseFri_C2S:
                Hashtable tableAddRefuseSend = new Hashtable();
                tableAddRefuseSend["Type"] = (long)MsgTypeEnum.MSG_LOGIC_FRIENDS_REFUSE_ADD;
                tableAddRefuseSend["PID"] = refusePID.ToString();
                sendMsg = Manager.WebServer.Json(tableAddRefuseSend) + "\r";
                break;
            case MessageAll.Friend_ControlDel_C2S:
                Hashtable tableDelSend = new Hashtable();
                tableDelSend["Type"] = (long)MsgTypeEnum.MSG_LOGIC_FRIENDS_DELETE;
                tableDelSend["PID"] = delPID.ToString();
                sendMsg = Manager.WebServer.Json(tableDelSend) + "\r";
                break;
            case MessageAll.Friend_JuanZengJingQi_C2S:
                Hashtable tableJZJingQiSend = new Hashtable();
                tableJZJingQiSend["Type"] = (long)MsgTypeEnum.MSG_LOGIC_FRIENDS_DONATE_POWER;
                tableJZJingQiSend["PID"] = jzJingQiPID.ToString();
                sendMsg = Manager.WebServer.Json(tableJZJingQiSend) + "\r";
                break;
            case MessageAll.Friend_XiNaJingQi_C2S:
                Hashtable tableXNJingQiSend = new Hashtable();
                tableXNJingQiSend["Type"] = (long)MsgTypeEnum.MSG_LOGIC_FRIENDS_COLLET_POWER;
                tableXNJingQiSend["PID"] = xnJingQiPID.ToString();
                sendMsg = Manager.WebServer.Json(tableXNJingQiSend) + "\r";
                break;
            case MessageAll.Friend_SearchId_C2S:
                Hashtable tableSearchSend = new Hashtable();
                tableSearchSend["Type"] = (long)MsgTypeEnum.MSG_LOGIC_FRIENDS_SEARCH_FRIEND_BY_NAME;
                tableSearchSend["PlyName"] = SearchPID.ToString();
                sendMsg = Manager.WebServer.Json(tableSearchSend) + "\r";
                break;
        }
        if (sendMsg == null)
        {
            return;
        }
        // The connection is found by name again here; the cached msgManager and mySock are not
        // used.
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }
    
}
