/*
 * Android bridge whose Login and Pay call login_D and pay_D on the current Unity activity; each
 * call resolves the activity again, so nothing is cached between calls.
 */
using UnityEngine;
public class GameDLSdk
{
		public static void Login ()
		{
				AndroidJavaClass unityplayer;
				unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
				currentActivity.Call ("login_D");			    
		}
		public static void Pay (int pic, string name, string txt)
		{
				AndroidJavaClass unityplayer;
				unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
				currentActivity.Call ("pay_D", pic, name, txt);
		}
}
