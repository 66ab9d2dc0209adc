using UnityEngine;
using System.Collections;

/// <summary>
/// 打劫消息发送: builds the plunder requests as JSON with their "Type" code and sends them through
/// ConnectServer, like the other senders.
/// </summary>
public class RobberySendMsg : MonoBehaviour
{
    private GameObject msgManager;
    private string sendMsg;

    void Awake()
    {
        msgManager = GameObject.Find("DontDestory");
    }

    public void SendToServer(MessageAll msgEnum)
    {
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }

        // Cleared first so that an enum value with no case sends nothing.
        sendMsg = null;

        switch (msgEnum)
        {
            case MessageAll.Exit_Avoid:
                {
                    //退出免战
                    Hashtable objData = new Hashtable();
                    objData["Type"] = (int)MessageAll.Exit_Avoid;
                    sendMsg = Manager.WebServer.Json(objData) + "\r";
                    break;
                }
        }
        if (sendMsg != null)
        {
            msgManager.GetComponent<ConnectServer>().AsyncSend(sendMsg);
        }
    }
}
