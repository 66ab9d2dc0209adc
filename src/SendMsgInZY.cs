/*
 * Builds small JSON requests for chat begin and end, chat messages, dream entry, the gift bag and
 * arena info, appends a carriage return to each and passes them to ConnectServer.AsyncSend. Awake
 * caches components from the DontDestory object and publishes the instance through mIns. Update
 * polls MsgReceipt for a pending arena reply and, once ComChainingDate.mIns.IsNotInitPvP is false,
 * switches to PVPInfoScene.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using LitJson;
using System.Collections;

public class SendMsgInZY : MonoBehaviour
{
    public static SendMsgInZY mIns = null;

    private Socket mySock = null;
    public GameObject chatobj;
    private CommonData common;
    private LoadData loadData;
    private void Awake()
    {


        GameObject obj = GameObject.Find("DontDestory");
        if (obj != null)
        {
            ConnectServer co = obj.GetComponent<ConnectServer>();
            loadData = obj.GetComponent<LoadData>();
            if (co != null)
            {
                mySock = co.mySock;
            }
        }
        common = obj.GetComponent<CommonData>();

        mIns = this;
    }

    public void SendMsg(bool bRecive)
    {
        string s = string.Empty;
        System.Collections.Hashtable sended = new System.Collections.Hashtable();

        // true sends Chat_Begin and false sends Chat_End; the request carries no other field.
        sended["Type"] = bRecive == true ? (int)MessageAll.Chat_Begin : (int)MessageAll.Chat_End;

        s = Manager.WebServer.Json(sended) + "\r"; ;
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(s);
    }

    public void SendChatMsg(string strChat, int nType)
    {
        string s = string.Empty;
        System.Collections.Hashtable sended = new System.Collections.Hashtable();
        sended["Type"] = (int)MessageAll.Chat_Send;
        sended["ChatType"] = nType;
        sended["Content"] = strChat;
        print(strChat);
        s = Manager.WebServer.Json(sended) + "\r"; ;
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(s);
    }

    public void SendDreamEnterMsg()
    {
        System.Collections.Hashtable sended = new System.Collections.Hashtable();
        sended["Type"] = (int)MessageAll.Dream_Enter_C2S;

        string s = Manager.WebServer.Json(sended) + "\r";
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(s);
    }

    public void SendGiftBagMsg()
    {
        string s = string.Empty;
        System.Collections.Hashtable sended = new System.Collections.Hashtable();
        sended["Type"] = (int)MessageAll.GetReward_C2S;
        // Unlike the other senders this one serialises with LitJson's JsonMapper instead of
        // Manager.WebServer.Json.
        s = JsonMapper.ToJson(sended) + "\r"; ;
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(s);
    }

    private void SetChatVisable(GameObject obj)
    {
        // Only an object named Btn_NiaoTian shows the chat object and sends the Chat_Begin
        // request; any other object does nothing.
        if (obj.name == "Btn_NiaoTian")
        {
            chatobj.SetActive(true);
            chatobj.SetActive(true);
            this.SendMsg(true);
        }
    }
    public void SendPVP()
    {
        Hashtable data = new Hashtable();
        data["Type"] = (int)MessageAll.C2S_ArenaInfoReq;
        string s = Manager.WebServer.Json(data) + "\r";

        // Sent through the static ConnectServer.mIns rather than a lookup of DontDestory, so it
        // relies on that instance having been set.
        ConnectServer.mIns.AsyncSend(s);
        print("SendPVP" + data["Type"]);

    }
    public void RecivePVPInfo()
    {
        ManagerController.my.Go(scentype.PVPInfoScene, "PVPInfoScene", 0);
    }
    void Update()
    {
        // The isPVP flag is cleared before switching, so each reply causes one scene change; while
        // IsNotInitPvP is true the flag stays set and the check repeats every frame.
        if (MsgReceipt.mIns && MsgReceipt.mIns.isPVP && !ComChainingDate.mIns.IsNotInitPvP)
        {
            MsgReceipt.mIns.isPVP = false;
            ManagerController.my.Go(scentype.PVPInfoScene, "PVPInfoScene", 0);
        }
    }
}
