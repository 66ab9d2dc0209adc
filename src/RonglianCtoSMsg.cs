/*
 * Builds the refine (炼化) and star-up (生星) requests as JSON and sends them through the
 * ConnectServer component on the persistent "DontDestory" object. Other scripts set
 * CurrentSelectItem, ShengXingSelectItem and ShengXingCardSID before calling SendMsg. Each request
 * is a Hashtable with a Type code, serialized by Manager.WebServer.Json and followed by "\r".
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System;

public class RonglianCtoSMsg : MonoBehaviour {
    public Socket mySock;
    byte[] butter;
    //生星盘当前选中项
    public int CurrentSelectItem = 0;
    public int ShengXingSelectItem = 0;
    /// <summary>
    /// -1 means no card is chosen, and SendMsg returns without sending a star-up request while it
    /// holds -1.
    /// </summary>
    public int ShengXingCardSID = -1;
    private CommonData common;
    private LoadData loadData;
    // Use this for initialization
    void Awake()
    {
        GameObject myDontDestory = GameObject.Find("DontDestory");

        if (myDontDestory != null)
        {
            mySock = myDontDestory.GetComponent<ConnectServer>().mySock;
           
        }
        common = myDontDestory.GetComponent<CommonData>();
        loadData = myDontDestory.GetComponent<LoadData>();
    }
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    public void SendMsg(MessageAll msg)
    {
        string str = string.Empty;
        switch (msg)
        {
            //请求炼化
            case MessageAll.Ronglian_LianHua_C2S:
                Hashtable ht = new Hashtable();
                ht["Type"] = (int)MessageAll.Ronglian_LianHua_C2S;
                // The refine request carries only the current selection, under the key "SXDChips".
                ht["SXDChips"] = CurrentSelectItem;
                str = Manager.WebServer.Json(ht) + "\r";//炼化请求
                break;
            case MessageAll.Ronglian_ShengXing_C2S:
                if (ShengXingCardSID == -1)
                {
                    return;
                }
                Hashtable htShengXing = new Hashtable();

                htShengXing["Type"] = (int)MessageAll.Ronglian_ShengXing_C2S;
                //背包中选中的物品
                htShengXing["Items"] = ShengXingSelectItem;
                htShengXing["Card"] = ShengXingCardSID;//SID
                // IsGold is read from the RonglianControl.my instance at send time, so it reflects
                // the compass choice at the moment of the call.
                htShengXing["IsGold"] = RonglianControl.my.IsGold; //是否是黄金罗盘
                str = Manager.WebServer.Json(htShengXing) + "\r";//生星请求

                Debug.Log("ShengXingSelectItem" + ShengXingSelectItem);
                break;
            // Any other message value leaves str empty, and that empty string still reaches
            // AsyncSend below.
            default:
                break;
        }
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(str);
    }

}
