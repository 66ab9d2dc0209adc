// Stand-in for the UC platform SDK's settings: not signed in, ids unset.
public class UCConfig
{
	public static bool logined;
	public static bool debugMode;
	public static int cpid;
	public static int gameid;
	public static int serverid;
}
