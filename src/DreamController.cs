/*
 * On a click of the dream button, sends a Dream_Enter_C2S request to the server as JSON ending in
 * a carriage return, then switches to the xinyuan scene without waiting for a reply.
 */
using UnityEngine;
using System.Collections;

public class DreamController : MonoBehaviour {

	public GameObject dreamButton;

	void Start () 
	{
		UIEventListener.Get(dreamButton).onClick += DreamButtonClick;
	}
	
	void DreamButtonClick(GameObject go)
	{
		Hashtable value = new Hashtable();
		value["Type"] = (int)MessageAll.Dream_Enter_C2S;
		
		string str = Manager.WebServer.Json(value) + "\r";
		ConnectServer.mIns.AsyncSend(str) ;
		
		ManagerController.my.Go(scentype.xinyuan, "xinyuan", 0);
	}
}
