/*
 * Android bridge for login, payment and a user-center screen. Each method fetches
 * UnityPlayer.currentActivity and calls a Java method by name, and no return value is read back.
 */
using UnityEngine;
public class GameAZSdk
{
		public static void Login ()
		{
				AndroidJavaClass unityplayer;
				unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
				currentActivity.Call ("Login");			    
		}
	
		public static void Pay (int pic, string name, string txt)
		{
				AndroidJavaClass unityplayer;
				unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
				// Arguments go over in this order, pic first, and must match the parameter order
				// and types of the Java Pay method.
				currentActivity.Call ("Pay", pic, name, txt);
		}
		public static void UserCenter ()
		{		
				AndroidJavaClass unityplayer;
				unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
				currentActivity.Call ("AZUserCenter");
		}
}
