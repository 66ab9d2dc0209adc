/*
 * Builds mail requests as JSON text and sends them through the ConnectServer component on the
 * DontDestory object. Mail sets the public fields, such as IDs, title, content and recipient name,
 * before calling MsgSendToSever. That method puts the fields for the given message type into a
 * Hashtable, serializes it with Manager.WebServer.Json and appends a carriage return.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;


public class MsgSendMail : MonoBehaviour {
	public Socket mySock ;
	string sendMsg;
	byte[] buffer ;
	/// <summary>
	/// IDs queued for deletion. The delete request copies them and then clears the list.
	/// </summary>
	public List<string> delMailIdList = new List<string> ();
	public string replyContent ;
	public long replyId;
	public string replyTitle ;		
	
	public string contentMailId ;
	public string sendName;

	CommonData common;

	public string getMailItem;
	LoadData loadData;

	GameObject msgManager;
	
	void Awake()
	{
		msgManager = GameObject.Find ( "DontDestory" );

		//绑定起来
		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}

		common = msgManager.GetComponent<CommonData> ();
		loadData = msgManager.GetComponent<LoadData> ();
	}
	
	void Start()
	{
	}
	
	void Update () 
	{
		// Retries each frame until ConnectServer has a socket to copy.
		if (mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
	}
	
	/// <summary>
	/// Only the six mail message types handled below build a message. Any other value leaves
	/// sendMsg null and returns without sending. Sending goes through ConnectServer.AsyncSend
	/// rather than through mySock.
	/// </summary>
	public void MsgSendToSever(MessageAll msgEnum)
	{
        if (msgManager == null)
        {
            msgManager = GameObject.Find("DontDestory");
        }

		//绑定起来
		if(mySock == null)
		{
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
		
		sendMsg = null;
		switch (msgEnum)
		{
			//邮件删除
		case MessageAll.Mail_DelMail_C2S:
		{			

			Hashtable root = new Hashtable();	
			root["Type"] = (int)MessageAll.Mail_DelMail_C2S;
			
			//初始化字符数组
			string[] strID = new string[delMailIdList.Count];
			
			for(int i = 0;i < delMailIdList.Count; i ++)
			{
				strID[i] = delMailIdList[i].ToString();
			}
			
			// Cleared right after copying, so each queued ID is sent once.
			delMailIdList.Clear();
			root["ID"] = strID;	
			
			sendMsg = Manager.WebServer.Json(root)+"\r";
			
				
		}
			break;
			//邮件 发信
		case MessageAll.Mail_Send_C2S:
		{
			Hashtable root = new Hashtable();	
			root["Type"] = (int)MessageAll.Mail_Send_C2S;
			// The receiver ID is sent as a string, not a number.
			root["ReceiverPID"] = replyId.ToString();
			root["Title"] = replyTitle;
			root["Content"] = replyContent;
			
			
			
			sendMsg = Manager.WebServer.Json(root)+"\r";
		}
			break;
			//邮件 读信
		case MessageAll.Mail_ReadMail_C2S:
		{
			Hashtable root = new Hashtable();	
			
			root["Type"] = (int)MessageAll.Mail_ReadMail_C2S;
			root["ID"] = contentMailId;
			
			sendMsg = Manager.WebServer.Json(root)+"\r";
		}
			break;
			// 写信
		case MessageAll.Mail_WriteMail_C2S:
		{
			Hashtable root = new Hashtable();	
			
			root["Type"] = (int)MessageAll.Mail_WriteMail_C2S;
			
			root["Name"] = sendName;
			root["Title"] = replyTitle;
			root["Content"] = replyContent;
			
			sendMsg = Manager.WebServer.Json(root)+"\r";
		}
		break;
			//领取处理
		case MessageAll.Mail_GetMailItem_C2S:
		{
			Hashtable root = new Hashtable();	
			
			root["Type"] = (int)MessageAll.Mail_GetMailItem_C2S;
			root["ID"] = getMailItem;
			sendMsg = Manager.WebServer.Json(root)+"\r";
		}
			break;
		case MessageAll.Mail_GetMailItemResult_C2S:
		{
			Hashtable root = new Hashtable();	
			
			root["Type"] = (int)MessageAll.Mail_GetMailItemResult_C2S;
			root["Result"] = 1;
			sendMsg = Manager.WebServer.Json(root)+"\r";
		
		}
			break;
		}
		
		if(sendMsg == null)
		{
			return ;
		}

		msgManager.GetComponent<ConnectServer>().AsyncSend(sendMsg);
	}
}
