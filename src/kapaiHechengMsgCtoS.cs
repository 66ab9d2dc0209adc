/*
 * Builds the JSON messages for composing a card and for smelting selected cards, and sends them
 * through the ConnectServer on the DontDestory object, each terminated by a carriage return; its
 * code matches kapaiFenjieMsgCtoS. The compose request needs SetHeChengCardId first: a zero id
 * sends nothing, and the id resets to 0 after each request. The smelt request copies the UID list
 * from ComChainingDate, leaving 0 for entries of -1, and is skipped when no entry differs from -1.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;

public class kapaiHechengMsgCtoS : MonoBehaviour 
{
	public System.Net.Sockets.Socket mySock;
	private byte[] butter;
	
	private ComChainingDate comDate;
	
	private int hechengCardId = 0;
	
	public void SetHeChengCardId(int CardID)
	{
		this.hechengCardId = CardID;
	}
	
	private void Awake()
	{
		GameObject maindata = GameObject.Find("DontDestory");
		
  		if (maindata != null)
		{ 
			this.mySock = (maindata.GetComponent("ConnectServer") as ConnectServer).mySock; 
		}
		this.comDate = maindata.GetComponent<ComChainingDate>();
		
	}

	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
	}
			
	
	//发送消息
	public void SendMsg(MessageAll msg)
	{
		string Tempstr = string.Empty;
		
		switch(msg)
		{
			case MessageAll.CardHecheng_C2S:
				if(this.hechengCardId == 0)
				{
					return;
				}
				Hashtable HechengTemp = new Hashtable();
				HechengTemp["Type"] = (int)MessageAll.CardHecheng_C2S;
				HechengTemp["CardID"] = this.hechengCardId;
				Tempstr = Manager.WebServer.Json(HechengTemp) + "\r";
				
				Debug.Log("sendmsg就得知是   " + Tempstr);
				// Cleared so that a repeated click sends nothing until a new id is set.
				this.hechengCardId = 0;
				
				break;
			
			case MessageAll.CardSmelting_C2S:
				Hashtable fenjiecardMsg = new Hashtable();
				fenjiecardMsg["Type"] = (int)MessageAll.CardSmelting_C2S;
 				int[] selectedUIDs = new int[this.comDate.m_nArrSelectFenjieCardUID.Count];

				bool anySelected = false;
				
				for(int i=0; i<this.comDate.m_nArrSelectFenjieCardUID.Count; ++i)
				{
					if(this.comDate.m_nArrSelectFenjieCardUID[i] != -1)
					{
						anySelected = true;
						selectedUIDs[i] = this.comDate.m_nArrSelectFenjieCardUID[i];
						
					}	
				}
				
				if(anySelected == false)
				{
					return;
				}

				fenjiecardMsg["NeedCards"] = selectedUIDs;
				Tempstr = Manager.WebServer.Json(fenjiecardMsg) + "\r";
				break;
		}
		
		
		GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(Tempstr);
		Debug.Log(Tempstr + msg);
	}
}
