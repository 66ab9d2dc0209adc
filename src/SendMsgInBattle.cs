/*
 * Builds client-to-server battle requests as JSON strings and sends them through
 * ConnectServer.AsyncSend on the DontDestory object. SendMsg picks the request by MessageAll
 * value: a battle request with the current FB, mission, friend id, fight type and formation from
 * CommonData and LocatValue, a ZhenXing change request, or an arena request for
 * PVPInfoController.targetData. Each request carries nine formation slots copied from
 * LocatValue.instance.zxValue.nPos and is terminated with a carriage return. Awake publishes this
 * component in the static instanse.
 */
using UnityEngine;
using System;
using System.Collections;

public class SendMsgInBattle : MonoBehaviour
{
    public static SendMsgInBattle instanse;
    System.Net.Sockets.Socket mySock;
    CommonData common;
    BattleControl battle;

    LoadData loadData;
    ComChainingDate comData;

    int nFriendIndex=-1;//对方在好友列表中的编号（pvp ）

    void Awake()
    {
        instanse = this;
        GameObject GameMain = GameObject.Find("DontDestory");
        if (GameMain != null)
        {
            mySock = GameMain.GetComponent<ConnectServer>().mySock;
            common = GameMain.GetComponent<CommonData>();
            loadData = GameMain.GetComponent<LoadData>();
        }
        battle = gameObject.GetComponent<BattleControl>();
        comData = GameMain.GetComponent<ComChainingDate>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetFriendIndex(int nIndex)
    {
        nFriendIndex = nIndex;
    }

    /// <summary>
    /// Any other MessageAll value leaves str empty, and that empty string is still passed to
    /// AsyncSend.
    /// </summary>
    public void SendMsg(MessageAll msg)
    {
        string str = string.Empty;
        switch(msg)
        {
            case MessageAll.Battle_C2S:
                Hashtable hashTable = new Hashtable();
                hashTable["Type"] = (int)MessageAll.Battle_C2S;
                hashTable["FB"] = common.GetCurFBID();
                hashTable["Mission"] = common.GetCurGKID();
                hashTable["PID"] = common.GetFriendIDForFight();
                hashTable["FightType"] = common.GetFightType();
                // Battle_C2S takes the formation id from LocatValue; the other two requests take
                // it from ComChainingDate.nZhenXingID.
                hashTable["ZXId"] = LocatValue.instance.zxValue.nId;
                // Both branches copy the slot value, so the array equals the first nine entries of
                // nPos, which must hold at least nine.
                int[] nZX = new int[9];
                for (int i = 0; i < 9; ++i)
                {
                    if(LocatValue.instance.zxValue.nPos[i]==-1)
                    {
                        nZX[i] = -1;
                    }
                    else
                    {                       
                        nZX[i] = LocatValue.instance.zxValue.nPos[i];
                    }
                }
                hashTable["ZhenXing"] = nZX;

                str = Manager.WebServer.Json(hashTable) + "\r";
                Debug.Log("Battle_C2S   " + str);
                break;
            case MessageAll.ZhenXing_ChangeReq_C2S:
                Hashtable hashTable4 = new Hashtable();
                hashTable4["Type"] = (int)MessageAll.ZhenXing_ChangeReq_C2S;
                hashTable4["ZXId"] = comData.nZhenXingID;
                int[] nZX4 = new int[9];
                for (int i = 0; i < 9; ++i)
                {
                    if (LocatValue.instance.zxValue.nPos[i] == -1)
                    {
                        nZX4[i] = -1;
                    }
                    else
                    {
                        nZX4[i] = LocatValue.instance.zxValue.nPos[i];
                    }
                }
                hashTable4["ZhenXing"] = nZX4;
                str = Manager.WebServer.Json(hashTable4) + "\r";
                break;
            case MessageAll.C2S_ArenaFightReq:
                Hashtable hashTable1 = new Hashtable();
                hashTable1["Type"] = (int)MessageAll.C2S_ArenaFightReq;
                // The target name is encoded to UTF-8 and decoded again before going under TAR;
                // for well-formed text this gives an equal string.
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                byte[] Cname = encoding.GetBytes(PVPInfoController.targetData.name);
                string newname = encoding.GetString(Cname);
                hashTable1["TAR"] = newname;
                hashTable1["RANK"] = PVPInfoController.targetData.rank;
                hashTable1["ZXId"] = comData.nZhenXingID; //选择是使用的阵形ID
                memberData[] venue = battle.GetFormation();
                int[] n = new int[9];
                for (int i = 0; i < 9; ++i)
                {
                    if (LocatValue.instance.zxValue.nPos[i] == -1)
                    {
                        n[i] = -1;
                    }
                    else
                    {
                        n[i] = LocatValue.instance.zxValue.nPos[i];
                    }
                }
                hashTable1["ZhenXing"] = n;
                str = Manager.WebServer.Json(hashTable1) + "\r";
                print("发送战斗信息" + str);
                // pvpTimes drops by one as soon as the arena request is built, before any server
                // reply.
                LocatValue.instance.pvpTimes--;
                break;
        }


        // DontDestory and ConnectServer are looked up again on every send.
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(str);
        Debug.Log("BattleBefore_C2S   " + str);
    }
}
