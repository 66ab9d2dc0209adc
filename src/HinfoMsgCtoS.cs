/*
 * Builds the client-to-server JSON messages for team, formation and card level-up changes and
 * sends them over the connection held by ConnectServer on the persistent DontDestory object.
 * Callers set the card index, and for team changes the server id, through the setters, then call
 * SendMsg. SendMsg serializes a Hashtable, ends it with a carriage return, sends it and resets
 * both values to -1.
 */
using System.Net.Sockets;
using UnityEngine;
using System.Collections;

public class HinfoMsgCtoS : MonoBehaviour {
    public Socket mySock;
    private byte[] butter;

    /// <summary>
    /// Both hold -1 when unset; SendMsg resets them after every completed send.
    /// </summary>
    private int ChangeIndex;
    private int HinfoServerId;
    private CommonData common;
    private LoadData loadData;
    private ComChainingDate comDate;
    private LocatValue playerValue;

    void Awake()
    {
        ChangeIndex = -1;
        HinfoServerId = -1;
        GameObject xObjDontDestroy = GameObject.Find("DontDestory");
        if (xObjDontDestroy != null)
        {
            mySock = xObjDontDestroy.GetComponent<ConnectServer>().mySock;
        }

        common = xObjDontDestroy.GetComponent<CommonData>();
        loadData = xObjDontDestroy.GetComponent<LoadData>();
        comDate = xObjDontDestroy.GetComponent<ComChainingDate>();
        playerValue = xObjDontDestroy.GetComponent<LocatValue>();
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void SetHinfoChangeIndex(int nIndex)
    {
        ChangeIndex = nIndex;
    }

    public void SetHinfoServerId(int nServerId)
    {
        HinfoServerId = nServerId;
    }

    public void SendMsg(MessageAll msg)
    {
        string str = string.Empty;
        switch (msg)
        {
            case MessageAll.Team_Hinfo_Change_C2S:
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable["Type"] = (int)MessageAll.Team_Hinfo_Change_C2S;
                    hashtable["TeamIndex"] = ChangeIndex;
                    hashtable["ServerID"] = HinfoServerId;
                    // The carriage return ends each message.
                    str = Manager.WebServer.Json(hashtable) + "\r";
                    break;
                }
            case MessageAll.ZhenXing_ChangeReq_C2S:
                {
                    int nZhenxingId = -1;
                    Hashtable hashtable = new Hashtable();
                    hashtable["Type"] = (int)MessageAll.ZhenXing_ChangeReq_C2S;
                    // With no formation id set, a fixed default id is sent.
                    if (playerValue.zxValue.nId <= 0)
                    {
                        nZhenxingId = 80000;
                    }
                    else
                    {
                        nZhenxingId = playerValue.zxValue.nId;
                    }
                    hashtable["ZXId"] = nZhenxingId;
                    // Nine formation slots, with -1 meaning empty; the formation's positions are
                    // copied slot by slot, so that array needs at least nine entries.
                    int[] nArrCard = new int[9]{-1,-1,-1,-1,-1,-1,-1,-1,-1};

                    int[] nArrHinfoPos = hinfoControl.Instance.GetFormationPos(nZhenxingId);
                    if (nArrHinfoPos == null)
                    {
                        // Without formation positions nothing is sent, and the stored values are
                        // kept.
                        return;
                    }
                    for (int i = 0; i < nArrCard.Length; ++i)
                    {
                        if (nArrHinfoPos[i] == -1)
                        {
                            nArrCard[i] = -1;
                        }
                        else
                        {
                            nArrCard[i] = nArrHinfoPos[i];
                        }
                    }
                    hashtable["ZhenXing"] = nArrCard;
                    str = Manager.WebServer.Json(hashtable) + "\r";
                    Debug.Log("sendmsg就得知是   " + str);
                    break;
                }
            case MessageAll.Card_LvUp_C2S:
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable["Type"] = (int)MessageAll.Card_LvUp_C2S;
                    hashtable["CardServerID"] = ChangeIndex;
                    // Entries equal to -1 are left at the array default of 0.
                    int[] NeedCards = new int[comDate.m_nArrSelectEatCardUID.Count];
                    bool bNeedCard = false;
                    for (int i = 0; i < comDate.m_nArrSelectEatCardUID.Count; ++i)
                    {
                        if (comDate.m_nArrSelectEatCardUID[i] != -1)
                        {
                            bNeedCard = true;
                            NeedCards[i] = comDate.m_nArrSelectEatCardUID[i];
                        }
                    }
                    // An empty selection also returns here, and the stored index stays set.
                    if (bNeedCard == false)// 如果都为 -1 则什么也不干
                    {
                        return;
                    }
                    hashtable["NeedCards"] = NeedCards;
                    str = Manager.WebServer.Json(hashtable) + "\r";
                    break;
                }
        }
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(str);
        Debug.Log(str + msg.ToString());
        // Reset so a later send cannot reuse a stale index.
        ChangeIndex = -1;
        HinfoServerId = -1;
    }
}
