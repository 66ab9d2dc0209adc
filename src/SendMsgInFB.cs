/*
 * Sends the FB_Load request, holding the FB id set through SetLoadFBID, as a JSON string ending in
 * a carriage return through ConnectServer.AsyncSend. FBID starts at 0 in Awake and is reset to 0
 * after every send, so SetLoadFBID must be called before each SendMsg or the request carries 0.
 * Any other MessageAll value sends an empty string.
 */
using UnityEngine;
using System;
using System.Collections;

public class SendMsgInFB : MonoBehaviour
{
    System.Net.Sockets.Socket mySock;
    int FBID;
    MessageBoxCtr msgctr;
    CommonData commomdata;
    LoadData loadData;
    void Awake()
    {
        FBID = 0;
        GameObject GameMain = GameObject.Find("DontDestory");
        if (GameMain != null)
        {
            mySock = GameMain.GetComponent<ConnectServer>().mySock;
        }

        commomdata = GameMain.GetComponent<CommonData>();
        msgctr = commomdata.msgBox.GetComponent<MessageBoxCtr>();
        loadData = GameMain.GetComponent<LoadData>();
    }	
	// Use this for initialization
	void Start () {
	
	}
    public void SetLoadFBID(int nID)
    {
        FBID = nID;
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void SendMsg(MessageAll msg)
    {
        string natureString = string.Empty;

        switch (msg)
        {
            case MessageAll.FB_Load:
                
                Hashtable t = new Hashtable();
                t["Type"] = (int)MessageAll.FB_Load;
                t["FBID"] = FBID;

                natureString = Manager.WebServer.Json(t) + "\r";

                Debug.Log("FB_Load_C2S    " + natureString);
                break;
        }
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(natureString);
        FBID = 0;
    }
}
