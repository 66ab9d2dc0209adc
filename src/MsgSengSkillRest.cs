/*
 * Sends a skill reset request. Callers set msgCardSeverId and msgSkillIndex, then call
 * MsgSendToSever with Skill_Rest_C2S. That builds a JSON object with Type, CardServerID and
 * SkillIndex, appends a carriage return, and passes it to ConnectServer.AsyncSend.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net.Sockets;
using LitJson;


public class MsgSengSkillRest : MonoBehaviour {
		public Socket mySock ;

		public int msgCardSeverId ;
		public int msgItemSeverId;
		public int msgSkillIndex;
		private string sendMsg;
		private byte [] buffer;
		
		private CommonData common;
		private LoadData loadData;

		private GameObject msgManager;
		// Use this for initialization

		void Awake(){
			// -1 marks that no card, item or slot has been chosen.
			msgCardSeverId = -1;
			msgItemSeverId = -1;
			msgSkillIndex = -1;
			msgManager = GameObject.Find("DontDestory");
			if (mySock == null) {
								mySock = msgManager.GetComponent<ConnectServer> ().mySock;		
						}
			common = msgManager.GetComponent<CommonData> ();
			loadData = msgManager.GetComponent<LoadData> ();
		}
		void Start () {
	
	
		}
	
		// Update is called once per frame
		void Update () {
				// Retries every frame until ConnectServer exposes a socket.
				if (mySock == null) {
						mySock = msgManager.GetComponent<ConnectServer> ().mySock;		
				}
		}
	
	public void MsgSendToSever(MessageAll msgEnum){
			if (msgManager == null) {
						msgManager = GameObject.Find ("DontDestory");
				}
			if (mySock == null) {
		
		
						mySock = msgManager.GetComponent<ConnectServer> ().mySock;
		
				}
			sendMsg = null;

		Hashtable hash ;
			switch (msgEnum) {
			case MessageAll.Skill_Rest_C2S:
				hash = new Hashtable();
				hash["Type"]=(int)MessageAll.Skill_Rest_C2S;
				hash["CardServerID"]=msgCardSeverId;
				hash["SkillIndex"]=msgSkillIndex;
				sendMsg = Manager.WebServer.Json(hash)+"\r";
				break;
			default:
					break;
		}
		
		// Any other message type leaves sendMsg null, so nothing is sent.
		if(sendMsg==null){
			return;
		}
			GameObject.Find ("DontDestory").GetComponent<ConnectServer> ().AsyncSend (sendMsg);
	}
}
