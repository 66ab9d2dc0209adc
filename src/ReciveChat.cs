using UnityEngine;
using System.Collections;

/// <summary>
/// Only holds a queue, which callers reach through GetChatList.
/// </summary>
public class ReciveChat : MonoBehaviour {
	Queue ChatList=new Queue();
	public Queue GetChatList()
	{
		return ChatList;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
