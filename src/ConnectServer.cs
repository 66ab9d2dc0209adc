/*
 * Keeps one TCP link to a game server alive across scene loads and turns its byte stream into
 * carriage-return-terminated text messages for ReceiveMsgEvent listeners. A background thread,
 * started from Update or ChangeServerInfo, runs AsyncConnect. Its connect callback starts a
 * repeating heartbeat timer and the first read, and each receive callback decodes bytes into
 * myString, hands complete messages to MsgResolve and queues the next read. Socket callbacks, the
 * timer thread and Update all share isConnected and needToReLogin. Every frame Update shows the
 * disconnect box through NetNotGood while the link is down outside "denglu", and about every ten
 * seconds it reconnects if needed.
 */
using UnityEngine;
using System;
using System.Net;
using System.Threading;
using System.Net.Sockets;
using System.Text;
using System.Timers;

public class ConnectServer : MonoBehaviour, IDisposable
{
    public bool isAZ;
    /// <summary>
    /// Points at whichever instance ran Awake last.
    /// </summary>
    public static ConnectServer mIns;

    /// <summary>
    /// Never set back to null here, so the thread path starts AsyncConnect at most once; later
    /// reconnects run AsyncConnect directly from Update on the main thread.
    /// </summary>
    private Thread clientThread;
    public  Socket mySock;
    public string IP = "192.168.1.64";
    /// <summary>
    /// status and tip are copied from the chosen address entry in GetLoginAddress and are not read
    /// elsewhere in this class.
    /// </summary>
    public int status = 1;
    public string tip = string.Empty;
    public int Port = 53000;
    private bool isConnected = false;//是否连接着
    /// <summary>
    /// Reused by every read; each callback decodes its bytes before queuing the next BeginReceive
    /// into the same array.
    /// </summary>
    private byte[] buffer = new byte[4096];  //通讯数组
    private string stopCode = "\r";//消息停止码
    /// <summary>
    /// Holds received text that has not yet reached a "\r" terminator.
    /// </summary>
    private string myString = string.Empty;//与服务器通讯字符串
    private Decoder utf8Decoder = Encoding.UTF8.GetDecoder();//保留跨次读取的半个字符
    public MsgReceipt myReceipt;
    private bool IsGotoZhuYe = false;//是否去过主页
    /// <summary>
    /// Sent every heartbeatInterval milliseconds, so 3000 means one heartbeat every 3 seconds.
    /// </summary>
    private string heartbeatPackage = "/mm\r";//心跳包
    private double heartbeatInterval = 3000;//心跳间隔
    /// <summary>
    /// Created once, on the first successful connect, and kept running through later disconnects
    /// and reconnects.
    /// </summary>
    private System.Timers.Timer timer = null;
    private bool HaveLogin = false;//是否是新登录
    private string username;//用户名称
    private string userpassword;//用户密码
    public bool needToReLogin = false;
    /// <summary>
    /// Time.time of the last ten-second check in Update.
    /// </summary>
    private float lastConnectTime;
    private NotesPlayerInfo notepalyerInfo;
    private CommonData comData;
    private GameObject messageMain;
    private MsgSendBag msgSendToServer;
    private StringBuilder sb = new StringBuilder();
    public bool MsgBoxVisible = false;
    //是否是第一次重连。
    private  bool firstSocketConnect = true;
    #region
    //服务器信息结构
    private struct SeverInfo
    {
        public int SeverID;
        public string strName;
        public string strIP;
        public int Port;
        public int Capacity;
        public int Status;
        public string Language;
        public int PayType;
        public int PlayerNums;
        public int OnlineNums;
        public string cfg;
    }
    //接收消息回调函数
    public delegate void ReciveMsgHandler(string myString);
    /// <summary>
    /// Each handler receives one message with its trailing "\r" already removed.
    /// </summary>
    public event ReciveMsgHandler ReceiveMsgEvent;
    #endregion
    public string UserName
    {
        get { return username; }
        set { username = value; }
    }

    public string UserPassword
    {
        get { return userpassword; }
        set { userpassword = value; }
    }

    /// <summary>
    /// PlayerPrefs returns the given default, null here, when no credentials were saved.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        comData = GameObject.Find("DontDestory").GetComponent<CommonData>();
        try
        {
            username = PlayerPrefs.GetString("username", null);
            userpassword = PlayerPrefs.GetString("userPassWord", null);
        }
        catch { }
        notepalyerInfo = GameObject.Find("DontDestory").GetComponent<NotesPlayerInfo>();
        lastConnectTime = Time.time;
        mIns = this;
    }

    /// <summary>
    /// A second call, or a call after Update already started the thread, returns without doing
    /// anything.
    /// </summary>
    public void ChangeServerInfo()
    {
        if (clientThread != null)
        {
            return;
        }
        clientThread = new Thread(new ThreadStart(AsyncConnect));
        //设置为后台
        clientThread.IsBackground = true;
        //开始创建
        clientThread.Start();

    }


    //获取登陆地址信息
    public bool GetLoginAddress()
    {

        // Picks an entry from LoadData.AddressList using the saved index "LoginAddress", or entry
        // 0 if none was saved; it returns true on every path.
        LoadData loadData = GameObject.Find("DontDestory").GetComponent<LoadData>();
        //判断是否有保存上次登陆地址
        if (!PlayerPrefs.HasKey("LoginAddress"))
        {

            IP = loadData.AddressList[0].getIp();
            Port = loadData.AddressList[0].getPort();
            status = loadData.AddressList[0].getStatus();
            tip = loadData.AddressList[0].getTip();
            return true;
        }

        // An index past the end is reset and saved as 0, e.g. with 3 addresses a saved 5 becomes
        // 0.
        if (PlayerPrefs.GetInt("LoginAddress") >= loadData.AddressList.Count)
        {
            PlayerPrefs.SetInt("LoginAddress", 0);
        }
        IP = loadData.AddressList[PlayerPrefs.GetInt("LoginAddress")].getIp();
        Port = loadData.AddressList[PlayerPrefs.GetInt("LoginAddress")].getPort();
        status = loadData.AddressList[PlayerPrefs.GetInt("LoginAddress")].getStatus();
        tip = loadData.AddressList[PlayerPrefs.GetInt("LoginAddress")].getTip();
        return true;

    }

    void Update()
    {
        // Nothing at all runs while the "LOGO2" scene is loaded.
        if (Application.loadedLevelName.Equals("LOGO2"))
            return;
        if (clientThread == null)
        {
            if (!Application.loadedLevelName.Equals("denglu")){
            clientThread = new Thread(new ThreadStart(AsyncConnect));
            //设置为后台
            clientThread.IsBackground = true;
            //开始创建

            clientThread.Start();

            }
        }
        // Both this block and the next call NetNotGood every frame, which keeps the box single
        // because NetNotGood returns early once comData.MsgBoxVisible is true.
        if (!isConnected && comData.ShowBox && !Application.loadedLevelName.Equals("denglu") && !firstSocketConnect)//在长期未操作后断线也需要有提示
        {
            comData.IsLoginSuccess = false;
            NetNotGood();
        }

        if (!isConnected && !Application.loadedLevelName.Equals("denglu"))//掉线总提示
        {
          
            comData.IsLoginSuccess = false;
            NetNotGood();

        }

        // The first pass only clears firstSocketConnect. Later passes reconnect when the link is
        // down. When it is up they set needToReLogin, and NetNotGood then shows nothing because
        // its !isConnected check fails.
        if (Time.time - lastConnectTime > 10f)
        {
            Resources.UnloadUnusedAssets();
            if (isConnected && !firstSocketConnect)
            {
                needToReLogin = true;

            }
            firstSocketConnect = false;
            if (!firstSocketConnect)
            {
                if (!isConnected)
                {
                    notepalyerInfo.IsLoginOnComplete = false;
                    comData.IsLoginSuccess = false;
                    // Returns quickly because BeginConnect does not wait for the connection; the
                    // result arrives in ConnectCallback.
                    AsyncConnect();
                }
            }
            lastConnectTime = Time.time;

        }
        if (needToReLogin)
        {
            needToReLogin = false;
            NetNotGood();
        }


    }
    public bool IsConnected
    {
        get { return isConnected; }
    }
    //消息解析
  private void MsgResolve(ref string comeString)
	{
		if(comeString.Contains(stopCode))
		{
			// Example: "a\rb\rc" splits into a, b and c, so a and b are raised and "c" is kept for
			// the next read; "a\r" leaves an empty remainder, and back-to-back "\r" raise empty
			// messages.
			string[] messages = comeString.Split('\r');
			int length = messages.Length;
			for(int i = 0;i < length - 1; i ++)
			{
			    
                if(ReceiveMsgEvent != null)
				{
					ReceiveMsgEvent(messages[i]);
				}
			}
			comeString = messages[length - 1];
		}
	}

  //The method for heartbeat package sending
  private void sendHeartbeat(object sender, System.EventArgs e)
  {
	// Runs on a timer thread; while the link is down it only logs, and the timer keeps firing.
	byte[] writeByte = Encoding.UTF8.GetBytes(heartbeatPackage);
	if(isConnected)
		{
		   AsyncSend(writeByte);
		   Debug.Log(heartbeatPackage);
		}
	else
		{
		   Debug.Log("network disconnected");
		}
  }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
    }

    private void AsyncConnect()
    {
        try
        {
            // IPAddress.Parse accepts only a numeric address, so a host name throws here and the
            // catch marks the link down with needToReLogin set.
            IPAddress ipad = IPAddress.Parse(IP);

            IPEndPoint serv = new IPEndPoint(ipad, Port);

            Debug.Log("...." + ipad + Port);

            // A fresh socket for each attempt, created as IPv4 only.
            mySock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);//初始化连线
              mySock.BeginConnect(serv, new AsyncCallback(ConnectCallback), mySock);
        }
        catch (Exception ex)
        {

            isConnected = false;
            needToReLogin = true;
            Debug.Log("AsyncConnect ：" + ex.Message);
        }

    }

    private void ConnectCallback(IAsyncResult iar)
    {
        try
        {
            Socket socket = (Socket)iar.AsyncState;
            // EndConnect throws when the connection failed, which sends control to the catch
            // below.
            socket.EndConnect(iar);
            if (timer == null)
            {
                timer = new System.Timers.Timer();
                timer.Interval = heartbeatInterval;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(sendHeartbeat);
                timer.Enabled = true;
                timer.Start();
            }
            // Replaces mySock, which AsyncSend writes to.
            mySock = socket;
            if (socket.Connected)
            {

                // Starts the single pending read for this socket; receiveCallback queues each
                // following one.
                socket.BeginReceive(this.buffer, 0, this.buffer.Length, SocketFlags.None, new AsyncCallback(receiveCallback), socket);

                isConnected = true;
                // Cleared here so Update's disconnect warnings, which check firstSocketConnect,
                // apply after the first successful connect.
                firstSocketConnect = false;
            }
      
        }
        catch (Exception ex)
        {
            
            isConnected = false;
            needToReLogin = true;
            Debug.Log("ConnectCallback " + ex.ToString());

        }
        finally
        {
        }
    }


    /// <summary>
    /// 接受数据
    /// </summary>
    /// <param name="res"></param>
    public void receiveCallback(IAsyncResult res)
    {
        try
        {
            Socket socket = (Socket)res.AsyncState;
            int count = socket.EndReceive(res);
            if (count > 0)
            {
                // This runs on a socket thread, not Unity's main thread. Decoded text is appended
                // to myString so that a message split across reads is rejoined before MsgResolve
                // runs; the decoder keeps the bytes of a character split across reads until the rest arrives.
                char[] comeChars = new char[utf8Decoder.GetCharCount(this.buffer, 0, count)];
                utf8Decoder.GetChars(this.buffer, 0, count, comeChars, 0);
                string comeStr = new string(comeChars);
                myString += comeStr;
                MsgResolve(ref myString);   
            }
            // A read of 0 bytes means the server closed the link (Connected stays true then): the link
            // counts as dropped and no next read is queued; otherwise each live socket has one receive pending.
            isConnected = count > 0;
            if (isConnected && socket.Connected)
            {
                socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(receiveCallback), socket);
            }
        }
        catch (Exception ex)
        {
             Debug.Log("receiveCallback Error:" + ex.Message+ex.Data);
            isConnected = false;
            needToReLogin = true;
        }
    }
    public void AsyncSend(string data)
    {
        // null or empty text sends nothing and does not trigger NetNotGood.
        if (string.IsNullOrEmpty(data))
            return;
        // Appends the terminator only when it is missing, e.g. "abc" goes out as "abc\r".
        if (!data.EndsWith("\r"))
        {
            data = data + "\r";
        }
        byte[] writeByte = Encoding.UTF8.GetBytes(data);
        AsyncSend(writeByte);
    }
    public void AsyncSend(byte[] data)
    {

        // While disconnected no bytes are written and the disconnect box is requested instead.
        if (mySock != null && isConnected)
        {
            mySock.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(sendCallback), mySock);
        }
        else//发送时已断网
        {
            NetNotGood();

        }
    }
    private void sendCallback(IAsyncResult ar)
    {
        try
        {
            Socket client = (Socket)ar.AsyncState;
        }
        catch (SocketException ex)
        {
            Debug.Log("SocketException:" + ex.Message);
        }
        catch (System.Exception ex)
        {
            Debug.Log("sendCallback Error:" + ex.Message);
        }

    }

    public void NetNotGood()
    {
        // The box is shown only when login has not succeeded, no box is already visible and the
        // link is down.
        if (!comData.IsLoginSuccess && !comData.MsgBoxVisible && !isConnected)
        {
            if (messageMain == null)
            {
                messageMain = GameObject.Find("MessageMain");
            }
            if (messageMain && msgSendToServer)
            {
                msgSendToServer = messageMain.GetComponent<MsgSendBag>();
            }
            // Stays true until other code clears it, so later calls return early. When isAZ is
            // set, this flag is still set but no box is shown.
            comData.MsgBoxVisible = true;
            CommonData commonData = GameObject.Find("DontDestory").GetComponent<CommonData>();
            LoadData loadData = GameObject.Find("DontDestory").GetComponent<LoadData>();
            if (!isAZ)
            {
                commonData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "您已掉线，请重新登录!", messageMain, "ReLoadDengLu");
            }
           
        }
    }

    public void Disconnect()
    {
        // After this, Update treats the link as dropped outside "denglu" and its ten-second check
        // reconnects.
        if (mySock != null)
            mySock.Close();
        isConnected = false;
        if (clientThread != null)
            clientThread.Abort();
    }


    /// <summary>
    /// Same box as NetNotGood but with no login, visibility, connection or isAZ checks, so it shows
    /// every time it is called.
    /// </summary>
    public void NetNot()
    {
        if (messageMain == null)
        {
            messageMain = GameObject.Find("MessageMain");
        }
        if (messageMain && msgSendToServer)
        {
            msgSendToServer = messageMain.GetComponent<MsgSendBag>();
        }
        comData.MsgBoxVisible = true;
        CommonData commonData = GameObject.Find("DontDestory").GetComponent<CommonData>();
        LoadData loadData = GameObject.Find("DontDestory").GetComponent<LoadData>();
        commonData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "您已掉线，请重新登录!", messageMain, "ReLoadDengLu");
    }
}

/// <summary>
/// Has no members, and nothing in this file uses it.
/// </summary>
public class MessageEnum
{

}
