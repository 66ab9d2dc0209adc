/*
 * Android bridge that resolves the current Unity activity and calls its Login or Pay method by
 * name.
 */
using UnityEngine;
public class GameMISdk
{
	public static void Login()
	{
		AndroidJavaClass unityplayer;
		unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
		currentActivity.Call ("Login");			    
	}
	
	public static void Pay(int pic , string name , string txt,string money,string level,string uname ,string id,string sname)
	{
		AndroidJavaClass unityplayer;
		unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
		// Logs all eight payment values joined by | before the call, so the exact arguments sent
		// can be checked in the device log.
		Debug.Log("bbbbbbbbbbbb+"+pic+"|"+name+"|"+txt+"|"+money+"|"+level+"|"+uname+"|"+id+"|"+sname);
		currentActivity.Call ("Pay" , pic , name , txt,money,level,uname,id,sname);
	}
}
