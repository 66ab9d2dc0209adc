/*
 * Points this object's Press component at the persistent DontDestory object.
 */
using UnityEngine;

public class MessageTarget : MonoBehaviour 
{
	void Start () 
	{
		GetComponent<Press>().target = GameObject.Find("DontDestory");
	}
}
