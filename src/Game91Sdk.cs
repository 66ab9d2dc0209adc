/*
 * Android bridge with the same pattern as the other SDK classes: Login and Pay resolve the current
 * Unity activity and call a named Java method on it.
 */
using UnityEngine;

public class Game91Sdk
{
	public static void initSDK(bool debugMode,int loglevel,int cpId ,int gameId  ,int serverId  , string serverName    , bool enablePayHistory ,  bool enableLogout)
    {
            
    }
    
    public static void setOrientation(int orientation)
    {
    	
    }
    
    
    public static void Login()
    {
    		AndroidJavaClass unityplayer;
		    unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
			currentActivity.Call ("TestNdLogin");			    	
    }
    
    public static void Pay(string pid,string name,int pic,int count,string txt)
    {
		    AndroidJavaClass unityplayer;
		    unityplayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityplayer.GetStatic<AndroidJavaObject> ("currentActivity");	
			// This Java name starts with a lowercase c, unlike the 360 bridge; lookup by name is
			// case-sensitive, so the activity must define this exact spelling.
			currentActivity.Call ("checkBuyInfo", pid, name, pic, count,txt);
    }
    
}
