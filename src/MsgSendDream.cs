/*
 * Builds requests as JSON objects with a Type field, ends each with a carriage return, and hands
 * them to ConnectServer.AsyncSend on DontDestory. The socket reference is copied from
 * ConnectServer in Awake and retried in Update and before each send.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System;

public class MsgSendDream : MonoBehaviour {
	public Socket mySock;//与服务器握手成功的Socket；
	string sendMsg; //连接字符；
	CommonData comData;
	LoadData loadData;
	GameObject msgManager;

	void Awake () {
		msgManager = GameObject.Find("DontDestory");
		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
		comData=msgManager.GetComponent<CommonData>();	
		loadData=msgManager.GetComponent<LoadData>();
	}
	
	// Update is called once per frame
	void Update () {
		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
	}
	public void MsgSendToSever(MessageAll msgEnum)
	{
		if(msgManager==null)
		{
			msgManager = GameObject.Find("DontDestory");
		}
		if(mySock == null)
		{
			mySock = msgManager.GetComponent<ConnectServer>().mySock;
		}
		// sendMsg is cleared first, so an unlisted message type leaves it empty and the method
		// returns without sending.
		this.sendMsg = string.Empty ;
		switch(msgEnum)
		{
			case MessageAll.Dream_Enter_C2S:
			{
				Hashtable MyHash= new Hashtable();
				MyHash["Type"] = (int)MessageAll.Dream_Enter_C2S;
				this.sendMsg = Manager.WebServer.Json(MyHash)+"\r";
			}
				break;
			case MessageAll.Dream_LingQu_C2S:
			{
				Hashtable MyHash = new Hashtable();
				MyHash["Type"] = (int)MessageAll.Dream_LingQu_C2S;
				this.sendMsg = Manager.WebServer.Json(MyHash)+"\r";
			}
				break;
			case MessageAll.Dream_QiFu_C2S:
			{
				Hashtable MyHash = new Hashtable();
				MyHash["Type"] = (int)MessageAll.Dream_QiFu_C2S;
				// Of the three requests, only QiFu carries an extra field, QDType, set to 0.
				MyHash["QDType"] = 0;
				this.sendMsg = Manager.WebServer.Json(MyHash)+"\r";
			}
				break;
		default:
		{
				break;
		}
			
		}
		if(string.IsNullOrEmpty(this.sendMsg))
			return ;
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(sendMsg);
	}
}
