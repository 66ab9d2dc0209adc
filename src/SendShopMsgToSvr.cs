/*
 * Awake finds MessageMain and its SendMsgToServer component, and Start then sends LoadShop_C2S
 * once to request the shop data.
 */
using UnityEngine;


public class SendShopMsgToSvr : MonoBehaviour
{
		private GameObject msg_main;
		private SendMsgToServer send_msg;
		
		private void Awake ()
		{
				msg_main = GameObject.Find ("MessageMain");
				send_msg = msg_main.GetComponent <SendMsgToServer> ();
		}

		private void Start ()
		{
				send_msg.SendMsg (MessageAll.LoadShop_C2S);
		}
	
		private void Update ()
		{
		}
}
