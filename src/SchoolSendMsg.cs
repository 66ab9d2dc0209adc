/*
 * Sends guild requests to the server over a socket shared with the ConnectServer component on the
 * "DontDestory" object. Callers set the public fields first, then call SendMsgToServer with a
 * MessageAll value. The method builds a Hashtable holding the Type code and any fields that case
 * needs, serializes it through Manager.WebServer.Json, appends "\r", encodes it as UTF-8 and sends
 * it. The socket reference is looked up in Awake and looked up again in Update and in each send
 * while it is still null. A MessageAll value with no case leaves sendMsg null, so nothing is sent.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;

using LitJson;

/// <summary>
/// Builds the guild request messages as JSON strings and sends them on the socket. Each one carries
/// a numeric "Type" code, plus the field values set on this component before the call.
/// </summary>
public class SchoolSendMsg : MonoBehaviour 
{
	/// <summary>
	/// Can be assigned in the inspector; if it is left null it is copied from ConnectServer, so
	/// this class uses that component's socket rather than opening one.
	/// </summary>
	public Socket mySock ;

	/// <summary>
	/// Holder found by name; if no object is named exactly "DontDestory", GameObject.Find gives
	/// null and the following GetComponent call throws.
	/// </summary>
	private GameObject msgManager;
	/// <summary>
	/// Cleared at the start of every send, so an unmatched enum value can never resend the previous
	/// message.
	/// </summary>
	private string sendMsg;
	/// <summary>
	/// Overwritten on every send with the UTF-8 bytes of the latest message.
	/// </summary>
	private byte[] buffer;

    /// <summary>
    /// Read when SendMsgToServer is called, not when it is set; a null name is passed to the
    /// serializer unchanged.
    /// </summary>
    public string CreatSchoolName;
    public string SearchSchoolName;
    public int ApplySchoolID;
    /// <summary>
    /// Sent as "PID" by the Friend_RecAddFri, KickOutSchool, ChangeBoss and SetJob cases; it is a
    /// long, while Agree_PID and Refuse_PID are ints.
    /// </summary>
    public long SelectMemberID;
    /// <summary>
    /// Sent as "ZW" only by SetJob, together with SelectMemberID.
    /// </summary>
    public int JobID;

    public int Agree_PID;
    public int Refuse_PID;
    /// <summary>
    /// ConnectServer's socket may still be null at this point, which is why Update and
    /// SendMsgToServer look it up again.
    /// </summary>
    void Awake()
	{
        msgManager = GameObject.Find("DontDestory");

		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
	}
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Retried every frame until a non-null socket is found; after that this class never
		// refreshes the reference.
		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
	}
	
	public void SendMsgToServer(MessageAll msgEnum)
	{
		// Covers a call that arrives before Awake has run on this component.
		if(msgManager == null)
		{
			msgManager = GameObject.Find("DontDestory");
		}
		
		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
		
		sendMsg = null;

		switch(msgEnum)
        {
            case (MessageAll.LoadSchoolApply_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.LoadSchoolApply_C2S;
				        // Each message ends with "\r"; LoadSchoolApply carries nothing but its
				        // Type code.
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.CreatSchool_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.CreatSchool_C2S;
                        objData["Name"] = CreatSchoolName;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.SearchSchool_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.SearchSchool_C2S;
                        objData["Name"] = SearchSchoolName;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.ApplyToAddSchool_C2S):
               {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.ApplyToAddSchool_C2S;
                        objData["ID"] = ApplySchoolID;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.LoadSchoolMain_C2S):
               {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.LoadSchoolMain_C2S;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
              case (MessageAll.ExitSchool_C2S):
               {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.ExitSchool_C2S;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.LoadSchoolMgr_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.LoadSchoolMgr_C2S;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
             case (MessageAll.Friend_RecAddFri_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.Friend_RecAddFri_C2S;
				        // Built like the member actions below it: Type plus SelectMemberID as
				        // "PID".
				        objData["PID"] = SelectMemberID;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }

             case (MessageAll.KickOutSchool_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.KickOutSchool_C2S;
				        objData["PID"] = SelectMemberID;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
              case (MessageAll.ChangeBoss_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.ChangeBoss_C2S;
				        objData["PID"] = SelectMemberID;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.SetJob_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.SetJob_C2S;
				        objData["PID"] = SelectMemberID;
				        // Example: SelectMemberID 1001 and JobID 2 produce a table {Type, PID
				        // 1001, ZW 2}; Hashtable does not fix the key order in the output.
				        objData["ZW"] = JobID;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.LoadMembersActive_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.LoadMembersActive_C2S;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.LoadApplyMemebers_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.LoadApplyMemebers_C2S;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.AgreeApply_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.AgreeApply_C2S;
				        objData["PID"] = Agree_PID;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }
            case (MessageAll.RefuseApply_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.RefuseApply_C2S;
				        objData["PID"] = Refuse_PID;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }

            case (MessageAll.LoadFightInfo_C2S):
                {
				        Hashtable objData=new Hashtable();
				        objData["Type"] = (int)MessageAll.LoadFightInfo_C2S;
				        sendMsg = Manager.WebServer.Json(objData) + "\r";
                        break;
                }

        }

		// If the socket is still null, the message is dropped without any retry.
		if(sendMsg != null && mySock != null)
		{
			buffer = System.Text.Encoding.UTF8.GetBytes(sendMsg);
			// Send blocks until the socket takes the bytes, and socket errors propagate out of
			// this method.
			mySock.Send(buffer);
		}
	}


}
