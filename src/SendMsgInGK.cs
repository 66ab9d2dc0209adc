using System;
using System.Net.Sockets;
using UnityEngine;

/*
 *用于战斗条战役和副本界面的自定义消息发送
 */
public class SendMsgInGK : MonoBehaviour
{
    private Socket mySock = null;
    private int FBID;//副本id
    private CommonData common;
    private LoadData loadData;
    private int nGkID;//关卡id
    private int nRwdId;
    private bool bIsDouble = false;

    public void Awake()
    {
        FBID = 0;
        nGkID = -1;
        GameObject obj = GameObject.Find("DontDestory");
        if (obj != null)
        {
            mySock = obj.GetComponent<ConnectServer>().mySock;
        }
        common = obj.GetComponent<CommonData>();
        loadData = obj.GetComponent<LoadData>();
    }

    private void Start()
    {

    }

    public void SetLoadFBID(int nID)
    {
        FBID = nID;
    }

    public void SetGkID(int nID)
    {
        nGkID = nID;
    }

    public void SetRwdId(int xRwdID)
    {
        nRwdId = xRwdID;
    }

    private void Update()
    {

    }

    /// <summary>
    /// Builds one JSON request for msg and sends it through the ConnectServer on DontDestory. The
    /// wire Type is always msg itself; the cases handled are FB_Load, Battle_ShaoDang,
    /// StarRewards_C2S, Battle_Req_Teamer and EightyOne_DifCrisisThrowDiceReqC2S.
    /// </summary>
    public void SendMsg(MessageAll msg)
    {
        string s = string.Empty;

        System.Collections.Hashtable sended = new System.Collections.Hashtable();
        switch (msg)
        {
            case MessageAll.FB_Load:
                sended["Type"] = (int)MessageAll.FB_Load;
                sended["FBID"] = FBID;
                s = Manager.WebServer.Json(sended) + "\r";
                break;
            case MessageAll.Battle_ShaoDang:
                sended["Type"] = (int)MessageAll.Battle_ShaoDang;
                sended["FB"] = FBID;
                sended["Mission"] = nGkID;
                s = Manager.WebServer.Json(sended) + "\r"; ;
                break;
            case MessageAll.StarRewards_C2S:
                {
                    Debug.Log(nRwdId);
                    sended["Type"] = (int)MessageAll.StarRewards_C2S;
                    sended["FBID"] = FBID;
                    sended["StarLev"] = nRwdId;
                    s = Manager.WebServer.Json(sended) + "\r";
                }
                break;
            case MessageAll.Battle_Req_Teamer:
                {
                    sended["Type"] = (int)MessageAll.Battle_Req_Teamer;
                    s = Manager.WebServer.Json(sended) + "\r";
                }
                break;
            case MessageAll.EightyOne_DifCrisisThrowDiceReqC2S:
                {
                    sended["Type"] = (int)MessageAll.EightyOne_DifCrisisThrowDiceReqC2S;
                    sended["DBL"] = bIsDouble;
                    s = Manager.WebServer.Json(sended);
                }
                break;
        }
        // Every call sends, including a msg with no case, which passes string.Empty.
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(s);
        // FBID and nGkID are reset after every send, so the setters must be called again before
        // each request; nRwdId and bIsDouble are kept.
        FBID = 0;
        nGkID = -1;
    }
}
