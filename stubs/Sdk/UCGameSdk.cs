// Stand-in for the UC platform SDK bridge: sign-in answers nothing on its own, a payment never succeeds.
public class UCGameSdk
{
	public static void setLogLevel(int level)
	{
	}

	public static void setOrientation(UCOrientation orientation)
	{
	}

	public static void initSDK(bool debugMode, int logLevel, int cpId, int gameId, int serverId, string serverName, bool enablePayHistory, bool enableLogout)
	{
	}

	// No platform is here to sign in: no login result is ever sent back.
	public static void login(bool enableGameAccount, string gameAccountTitle)
	{
	}

	public static void exitSDK()
	{
	}

	// Billing stand-in: no payment is made and no success is ever reported.
	public static void pay(bool isDirectCharge, int amount, int serverId, string roleId, string roleName, string grade, string customInfo)
	{
	}
}
