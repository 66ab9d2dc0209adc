/// <summary>
/// Holds one game server's listing data behind get and set methods, with a default tip and color
/// until they are set. Payment types are bit flags combined into payType and tested with
/// checkPaypal. Status values are plain codes from the Status_ constants.
/// </summary>
public class ServerInfo
{
	/// <summary>
	/// Each pay type is a distinct power of two so several can share one payType value, e.g. 1 | 4
	/// = 5.
	/// </summary>
	public static int PayType_Paypal = 1;
	public static int PaypType_Gfan  = 2;
	public static int PayType_AilPay = 4;
	public static int PayType_91 = 8;
	private string name;
	private string ip;
	private int port;
	private int capacity;
	private int payType;
	private int playerNums;
	private int onlineNums;
	private string language;
	private int status;
	private string tip = "服务关闭!";
	/// <summary>
	/// Default hex color string with no leading #, kept until setColor replaces it.
	/// </summary>
	private string color = "CC0000";
	/**
	 * 服务器状    态
	 */
	public static int Status_Normal = 1;
	/// <summary>
	/// setStatus stores any int; nothing here limits it to these codes.
	/// </summary>
	public static int Status_Maintenance = 2;
	public static int Status_StopReg = 3;
	public static int Status_Close = 4;
	public static int Status_ForDevelopment = 5;
	/*私有化*/
	private int svrId;
	//是否是新区
	private int isNew;
	//自定义显示颜色
	private string cfg;
	public string getCfg(){
		return cfg;
	}
	
	public string getColor(){
		return color;
	}
	public void setCfg(string cfg){
		this.cfg = cfg;
	}
	public void setisNew(int isnnew){
		this.isNew = isnnew;
	}
	public void setColor(string _color){
		this.color = _color;
	}
    public int getSvrId() {
        return svrId;
    }
    public void setSvrId(int svrId) {
        this.svrId = svrId;
    }
	
	public string getName() {
		return name;
	}
	public void setName(string name) {
		this.name = name;
	}
	public string getIp() {
		return ip;
	}
	public void setIp(string ip) {
		this.ip = ip;
	}
	public int getPort() {
		return port;
	}
	public int getIsNew() {
		return isNew;
	}
	public string getTip() {
		return tip;
	}
	public void setPort(int port) {
		this.port = port;
	}
	public int getCapacity() {
		return capacity;
	}
	public void setCapacity(int capacity) {
		this.capacity = capacity;
	}
	public void setTip(string tip) {
		this.tip = tip;
	}
	public void setPayType(int payType) {
		this.payType = payType;
	}
	
	public int getPayType() {
		return payType;
	}
	
	public bool checkPaypal(int curPay) {
		// True only when every bit of curPay is set. With payType 5, curPay 4 gives 5&4 = 4
		// (true), 2 gives 0 (false), and 6 gives 4, not 6 (false); curPay 0 always gives true.
		if( (payType&curPay)==curPay) {
			return true;
		}
		return false;
	}
	public void setPlayerNums(int playerNums) {
		this.playerNums = playerNums;
	}
	public int getPlayerNums() {
		return playerNums;
	}
	public void setOnlineNums(int onlineNums) {
		this.onlineNums = onlineNums;
	}
	public int getOnlineNums() {
		return onlineNums;
	}
	public void setLanguage(string language) {
		this.language = language;
	}
	public string getLanguage() {
		return language;
	}
	public void setStatus(int status) {
		this.status = status;
	}
	public int getStatus() {
		return status;
	}
}
