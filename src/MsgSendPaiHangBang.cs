/*
 * Builds the ranking request and sends it as JSON through the ConnectServer component on the
 * DontDestory object. Awake caches that object's components and sets the default range 1 to 20.
 * Callers set nStart, nEnd and comData.nRankType before calling MsgSendToSever.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using JsonFx.Json;

public class MsgSendPaiHangBang : MonoBehaviour
{
    /// <summary>
    /// 向服务器发送消息
    /// </summary>
    public Socket mySock;
    /// <summary>
    /// Inclusive rank range, written into the request as Upper and Under.
    /// </summary>
    public int nStart;
    public int nEnd;

    string sendMsg;
    byte[] buffer;
    ComChainingDate comData;

    LoadData loadData;

    GameObject msgManager;
    /// <summary>
    /// Requires a DontDestory object carrying ComChainingDate, ConnectServer and LoadData; if it is
    /// missing, the lookups below throw.
    /// </summary>
    void Awake()
    {
        msgManager = GameObject.Find("DontDestory");
        comData = msgManager.GetComponent<ComChainingDate>();

        if (mySock == null)
            mySock = msgManager.GetComponent<ConnectServer>().mySock;

        loadData = msgManager.GetComponent<LoadData>();

        nStart = 1;
        nEnd = 20;
    }


    void Update()
    {
        // Keeps asking ConnectServer every frame until it has a socket.
        if (mySock == null)
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
    }

    public void MsgSendToSever(MessageAll msgEnum)
    {
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }

        if (mySock == null)
            mySock = msgManager.GetComponent<ConnectServer>().mySock;

        // Cleared so that a message type with no case below leaves it null and nothing is sent.
        sendMsg = null;

        switch (msgEnum)
        {
            case MessageAll.PaiHangBang_Require_C2S:
                {
                    Hashtable request = new Hashtable();

                    request["Type"] = (int)MessageAll.PaiHangBang_Require_C2S;

                    switch (comData.nRankType)
                    {
                        case 1:
                            // Rank is written only for types 1 to 3; any other nRankType leaves
                            // the key out.
                            request["Rank"] = 1;break;
                        case 2:
                            request["Rank"] = 2; break;
                        case 3:
                            request["Rank"] = 3; break;
                    }

                    request["Upper"] = nStart;
                    request["Under"] = nEnd;

                    // Example: type 2 with the range 1–20 sends Type, Rank 2, Upper 1 and Under
                    // 20, followed by a carriage return.
                    sendMsg = Manager.WebServer.Json(request) + "\r";
                }
                break;
        }

        if (sendMsg == null)
            return;
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);

    }
}
