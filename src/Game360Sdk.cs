/*
 * Static bridges from the game to Java methods on Unity's current Android activity. Each call
 * looks up UnityPlayer.currentActivity afresh and invokes a method by name, so the names must
 * match the Java side exactly.
 */
using UnityEngine;

public class Game360Sdk
{
		public static void Login ()
		{
				AndroidJavaClass unityplayer;
				unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
				currentActivity.Call ("TestNdLogin");
				
		}
	
	
		public static void Pay (string pid, string name, int pic, int count, string txt)
		{
				AndroidJavaClass unityplayer;
				unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
				// Besides the caller's values, the 360 token, ID and player name are read from
				// LocatValue.instance at call time, and txt is sent twice.
				currentActivity.Call ("CheckBuyInfo", pid, name, pic, count, txt, LocatValue.instance.AccessToken360, LocatValue.instance.ID360, txt, LocatValue.instance.myName);
		}
	
		public static void BBS ()
		{
				AndroidJavaClass unityplayer;
				unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
				currentActivity.Call ("BBS");
		}
		
}
