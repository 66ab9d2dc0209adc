/*
 * Drives the login, server-selection and role-naming screens of a Unity client. It validates input
 * read from NGUI labels, builds JSON request tables ending in a carriage return, and sends them
 * over the socket held by the ConnectServer component. Server replies are handled by polling
 * MsgReceipt every frame. Shared state lives on the scene object named DontDestory (CommonData,
 * LoadData, ConnectServer, MsgReceipt), which Awake looks up and nearly every later method relies
 * on. Some button handlers send at once through MsgPass; others set a flag that Update acts on in
 * a later frame. The pay_code of the first payinterfaceList entry picks the channel login path,
 * and zero means the plain account and password flow.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using System.Text.RegularExpressions;
using System;
using LitJson;

public class AllMessage : MonoBehaviour
{
    /// <summary>
    /// Public and assigned by SelectSkip, but ReceiptFunction switches on
    /// myReceipt.tempMessage.state, not on this field.
    /// </summary>
    public ResultState state;
    /// <summary>
    /// Credentials for the next Login_C2S or Login_Normal_Req; filled from input labels, from
    /// PlayerPrefs or from SetUserInfo before MsgPass reads them.
    /// </summary>
    private string account;
    private string password;
    public GameObject start;
    public GameObject m_goLoading;
    public GameObject accountInput;
    public GameObject passwordInput;
    public GameObject CD_KeyInput;
    public GameObject login;
    public GameObject nameInput;
    public GameObject xuanshang;
    public GameObject xiage1;
    public GameObject xiage2;
    public GameObject xiage3;
    public GameObject xiage4;
    public GameObject xiamianshuoming;

    public bool IsChongxinLianjie = false;

    /// <summary>
    /// Server button slots, matched by index to loadData.AddressList; InitAddressList fills them
    /// and SetAddress finds the clicked one by reference.
    /// </summary>
    public GameObject[] m_goServer;
    public UILabel m_ulServerName;
    /// <summary>
    /// Set to the most recently woken instance in Awake, so other scripts can reach the active
    /// screen without a scene search.
    /// </summary>
    public static AllMessage mIns;

    #region Variant
    /// <summary>
    /// Starts as the placeholder text set in Awake; CheckName rejects that exact literal, so an
    /// untouched field cannot be submitted.
    /// </summary>
    private string playerName;
    /// <summary>
    /// Placeholder-initialised like playerName; Check_CDKey and MsgPass both treat the placeholder
    /// as "no key entered".
    /// </summary>
    private string CD_Key;
    private string actName;
    private float mousePosition;

    /// <summary>
    /// Refreshed from ConnectServer in Update and in each platform login method, because
    /// ConnectServer may replace its socket after a reconnect.
    /// </summary>
    public Socket mySock;

    private MessageAll msgState;
    private string sendMsg;
    private byte[] buffer;
    private int actId;

    /// <summary>
    /// The DontDestory scene object whose components carry the connection and loaded data between
    /// screens.
    /// </summary>
    private GameObject msgManager;
    private MsgReceipt myReceipt;

    private GameObject uiStart;
    private GameObject MessageBox;

    private GameObject UIGridObject = null;
    private UICenterOnChild UICenterOnChildObj = null;
    private GameObject tmpLastCenterOnChildObj = null;


    CommonData common;
    MessageBoxCtr msgctr;
    LoadData loadData;
    ConnectServer connectServer;
    SelectRole selectRole;
    /// <summary>
    /// Set by SetIsShowQuickLogin; Update runs OnQuickLogin once ConnectServer reports a
    /// connection, then clears it.
    /// </summary>
    bool bShowQuickLogin;
    /// <summary>
    /// Set by Landing for pay code 27 so the SDK login call runs from the next Update.
    /// </summary>
    bool bUCLogin;

    string[] Sarray;
    string RegAccount = "^[A-Za-z0-9_]+$";          //校验用户名
    string RegPassword = "^[A-Za-z0-9]+$";      //校验密码
    string ChineseCharacter = "^[一-龥]+$";      //检查是否是中文字符
    string RegNum = "^[0-9]+$";       //检校是否是数字

    /// <summary>
    /// Time the last button was dimmed; Update restores that button after 8 seconds with no reply.
    /// </summary>
    private float lastClickTime;
    /// <summary>
    /// The last button dimmed by a login request, kept so Update can re-enable it.
    /// </summary>
    private GameObject btnObj;

    //gridCounter
    private static Dictionary<string, int> fw;
    private static Dictionary<string, int> ga;
    private static Dictionary<string, int> gb;
    #endregion

    #region Public Info SendMessage
    void Awake()
    {
        // Frees assets left by the previous scene before this screen starts looking up objects.
        Resources.UnloadUnusedAssets();
        if (null != mySock)
        {
            mySock.Disconnect(true);
            mySock.Close();
        }
        // Root of the start panels; the cancel and landing handlers return early when it is
        // absent, which happens in scenes without this hierarchy.
        uiStart = GameObject.Find("UIRoot(2D)/Camera/Anchor/Panel/Start");

        MessageBox = GameObject.Find("Messagebox");
        if (MessageBox != null)
        {
            msgctr = MessageBox.GetComponent<MessageBoxCtr>();
        }
        // Every component lookup below assumes this object exists; if Find returns null, the
        // GetComponent calls throw and the rest of Awake does not run.
        msgManager = GameObject.Find("DontDestory");
        common = msgManager.GetComponent<CommonData>();
        myReceipt = msgManager.GetComponent<MsgReceipt>();
        loadData = msgManager.GetComponent<LoadData>();
        connectServer = msgManager.GetComponent<ConnectServer>();
        mySock = msgManager.GetComponent<ConnectServer>().mySock;

        // These placeholders must match the literals checked in CheckName, Check_CDKey and
        // MsgPass.
        playerName = "请输入您的角色名称";
        CD_Key = "请输入邀请码";

        mIns = this;
    }

    /// <summary>
    /// Lets other code supply credentials for the next MsgPass call without touching the input
    /// fields.
    /// </summary>
    public void SetUserInfo(string strname, string strpassword)
    {
        account = strname;
        password = strpassword;
    }

    /// <summary>
    /// Setup depends on the scene: on the login scene it configures buttons and SDKs by pay code
    /// and fills the server list; on the role scene it splits the loaded word list.
    /// </summary>
    void Start()
    {
        if (Application.loadedLevelName.Equals("denglu"))
        {
            // Skipped entirely once UCConfig.logined is set, so returning to this scene does not
            // initialise the SDK again; the server list is still rebuilt.
            if (!UCConfig.logined)
            {   //如果未登录
                // A nonzero pay code hides the register and account-login buttons, because login
                // then goes through a channel SDK; only codes 27 and 2 initialise an SDK here.
                if (loadData.payinterfaceList[0].pay_code != 0)
                {   //非正版, UC渠道
                    start.transform.FindChild("Button_ZhuCe").gameObject.SetActive(false);
                    start.transform.FindChild("LandingButton").gameObject.SetActive(false);

                    if (loadData.payinterfaceList[0].pay_code == 27)
                    {
                        print("登入初始化sdk+hhhhhh");
                        UCGameSdk.setLogLevel(2);
                        UCGameSdk.setOrientation(UCOrientation.PORTRAIT); //UCOrientation枚举中可以指定：PORTRAIT:竖屏, LANDSCAPE_LEFT：向左横屏, LANDSCAPE_RIGHT：向右横屏
                        UCGameSdk.initSDK(UCConfig.debugMode, 2, UCConfig.cpid, UCConfig.gameid, UCConfig.serverid, "firstService", true, true);
                    }
                    else if (loadData.payinterfaceList[0].pay_code == 2)
                    {
                        print("登入初始化sdk+hhhhhh");
                        Game91Sdk.setOrientation(Game91Orientation.PORTRAIT);
                        Game91Sdk.initSDK(UCConfig.debugMode, 2, UCConfig.cpid, UCConfig.gameid, UCConfig.serverid, "firstService", true, true);
                    }
                }
                else
                {   //正版
                    start.transform.FindChild("Button_ZhuCe").gameObject.SetActive(true);
                    start.transform.FindChild("LandingButton").gameObject.SetActive(true);
                }
            }
            // Runs whether or not the channel was logged in, so the server list is always current
            // on the login scene.
            InitAddressList();
        }
        else if (Application.loadedLevelName.Equals("SelectRole"))
        {
            // selectRole stays null on every other scene; ReceiptFunction uses that null to tell
            // which scene received a reply.
            selectRole = GameObject.Find("MessageTaget").GetComponent<SelectRole>();


            StringBuilder builder = loadData.builder;
            string strRead = builder.ToString();
            // Splits the text held in loadData.builder on '|'; SelectSkip separately uses the
            // whole text as a regex pattern.
            Sarray = strRead.Split('|');
        }
        AnnouncementBox.mIns.Show();
    }

   
    /// <summary>
    /// Polls every frame: it refreshes the socket, handles pending server replies, performs
    /// deferred logins and restores timed-out buttons.
    /// </summary>
    void Update()
    {
        if (null == mySock)
            mySock = msgManager.GetComponent<ConnectServer>().mySock;
        // Handled before the deferred logins below, so a reply that arrived this frame is
        // processed before any new request is sent.
        ReceiptFunction();
        if (bShowQuickLogin && connectServer.IsConnected)
        {
            OnQuickLogin();
            bShowQuickLogin = false;
        }

        if (bUCLogin)
        {
            // Cleared before the SDK call, so the login UI opens only once even if the call raises
            // another flag.
            bUCLogin = false;
            UCGameSdk.login(false, string.Empty);
        }
	   
        if (null != UICenterOnChildObj && null != UICenterOnChildObj.centeredObject)
        {
            if (tmpLastCenterOnChildObj != UICenterOnChildObj.centeredObject)
            {
                if (null == tmpLastCenterOnChildObj)
                {
                    tmpLastCenterOnChildObj = UICenterOnChildObj.centeredObject;
                }
                tmpLastCenterOnChildObj.transform.FindChild("Sprite (Jieshao)").gameObject.SetActive(false);
                tmpLastCenterOnChildObj = UICenterOnChildObj.centeredObject;
                tmpLastCenterOnChildObj.transform.FindChild("Sprite (Jieshao)").gameObject.SetActive(true);
                xuanshang = tmpLastCenterOnChildObj;
            }
        }
        // Example: a click at Time.time 10 dims the button and records 10; from just after 18 this
        // re-enables it at full alpha, and the refreshed lastClickTime stops it repeating every
        // frame.
        if (Time.time - lastClickTime > 8 && null != btnObj && btnObj.GetComponent<BoxCollider>())
        {
            DisableButtonAlph(btnObj, true, 1);
        }

        // Another component raises IsAgainConnect to ask for the current socket to be closed; the
        // flag is lowered so this happens once per request.
        if (loadData.IsAgainConnect)
        {
            mySock.Close();
            loadData.IsAgainConnect = false;
        }
    }

    //关闭超时连接按钮
    void DisableButtonAlph(GameObject btn, bool stat, float alpha)
    {
        // Buttons without a BoxCollider are left alone. Child 0 must carry a UISlicedSprite and
        // child 1 a UISprite, or GetComponent returns null and setting alpha throws.
        if(btn.GetComponent<BoxCollider>())
        {
            btn.GetComponent<BoxCollider>().enabled = stat;
            btn.transform.GetChild(0).GetComponent<UISlicedSprite>().alpha = alpha;
            btn.transform.GetChild(1).GetComponent<UISprite>().alpha = alpha;
            // Dimming and restoring both reset the 8-second timer checked in Update.
            lastClickTime = Time.time;
        }      
    }
    
    #endregion

    #region Public Message/Start/QuickLogin
    /// <summary>
    /// 初始化区服列表
    /// </summary>
    void InitAddressList()
    {
		// The m_goServer slots and m_ulServerName exist only on the login scene.
		if (Application.loadedLevelName != "denglu")	return;
        Debug.Log(loadData.AddressList.Count + "Server Count");
        int recent = -1;        
        // With no saved choice, the first server's name is shown and no slot is marked as recent.
        if (!PlayerPrefs.HasKey("LoginAddress"))
        {
            m_ulServerName.text = loadData.AddressList[0].getName();
        }
        else
        {
            // A saved index left over from a longer list is reset. Example: saved 5 with 3 servers
            // becomes 0, which is then marked recent.
            if (PlayerPrefs.GetInt("LoginAddress") >= loadData.AddressList.Count)
            {
                PlayerPrefs.SetInt("LoginAddress", 0);
            }
            recent = PlayerPrefs.GetInt("LoginAddress");
            m_ulServerName.text = loadData.AddressList[PlayerPrefs.GetInt("LoginAddress")].getName();
        }

        for (int i = 0; i < loadData.AddressList.Count; i++)
        {
            // Entries with server id 0 are skipped, and their slot keeps whatever active state it
            // already had.
            if (loadData.AddressList[i].getSvrId() == 0)
            {
                Debug.Log("存在一个空服务器");
                continue;
            }
            print(recent + "--" + loadData.AddressList[i].getSvrId());
            string strGrade = string.Empty;
            // Marks the slot whose index equals the saved LoginAddress.
            if (recent == i)
                strGrade = "(最近)";
            // The colour from the address entry is wrapped in NGUI's [colour]...[-] markup so the
            // name is tinted.
            m_goServer[i].transform.FindChild("Label").GetComponent<UILabel>().text = "[" + loadData.AddressList[i].getColor() + "]" + loadData.AddressList[i].getName() + "[-]" + strGrade;
            // Values 1 to 4 pick a status sprite; 0 and any other value hide the sprite instead.
            switch (loadData.AddressList[i].getIsNew())
            {
                case 0:
                    m_goServer[i].transform.FindChild("Sprite_zhuangtai").GetComponent<UISprite>().enabled = false;
                    break;
                case 1:
                    m_goServer[i].transform.FindChild("Sprite_zhuangtai").GetComponent<UISprite>().spriteName = "zhuangtai_3";
                    break;
                case 2:
                    m_goServer[i].transform.FindChild("Sprite_zhuangtai").GetComponent<UISprite>().spriteName = "zhuangtai_5";
                    break;
                case 3:
                    m_goServer[i].transform.FindChild("Sprite_zhuangtai").GetComponent<UISprite>().spriteName = "zhuangtai_4";
                    break;
                case 4:
                    m_goServer[i].transform.FindChild("Sprite_zhuangtai").GetComponent<UISprite>().spriteName = "zhuangtai_2";
                    break;
                default:
                    m_goServer[i].transform.FindChild("Sprite_zhuangtai").GetComponent<UISprite>().enabled = false;
                    break;
            }
            Debug.Log(loadData.AddressList[i].getName() + "服务器名字");
            m_goServer[i].SetActive(true);
        }
        // Hides slots beyond the list. m_goServer must be at least as long as AddressList, or the
        // first loop indexes past its end.
        for(int i = loadData.AddressList.Count;i <m_goServer.Length; i++)
        {
            m_goServer[i].SetActive(false);
        }
	}
	/// <summary>
	/// 邀请码 / 开始游戏 按钮
	/// </summary>
	/// <param name="taget"></param>
	public void StartSkip ( GameObject taget )
	{
		// Only Button_denglu is handled; any other caller name does nothing.
		switch ( taget.transform.name )
		{
            case "Button_denglu":
                account = accountInput.GetComponentInChildren<UILabel>().text;
                password = passwordInput.GetComponentInChildren<UILabel>().text;
                // Marks the connection as requested in CommonData and copies the typed credentials
                // into ConnectServer before the login request is sent.
                common.StartConnectServer = true;
				msgManager.GetComponent<ConnectServer>().UserName = account;
				msgManager.GetComponent<ConnectServer>().UserPassword = password;


                // The button stays dimmed until a new screen appears or Update restores it after 8
                // seconds.
                DisableButtonAlph(taget,false,0.3f);
                btnObj = taget;
                MsgPass(MessageAll.Login_C2S);
                break;

		}
	}

    /// <summary>
    /// 区服状态
    /// </summary>
    /// <returns></returns>
    public bool ChenkServer()
    {
        // Status 4 is the only value that blocks login here; the server's tip text from SetAddress
        // is shown as an error.
        if (connectServer.status == 4)
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, connectServer.tip, null, null);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 快速登陆中转
    /// </summary>
    IEnumerator waitLogin()
    {
        if (ChenkServer())
            yield break;
        // Applies the selected server before Update waits for the connection.
        connectServer.ChangeServerInfo();
        SetIsShowQuickLogin(true);
    }


    /// <summary>
    /// 快速登陆
    /// </summary>
    /// <param name="target"></param>
    public void QuickLogin ( GameObject target ) 
	{
        StartCoroutine(waitLogin());
	}

    /// <summary>
    /// 快速登陆
    /// </summary>
    void OnQuickLogin()
    {
        // Saved credentials override anything typed. If none are saved, the fields keep their
        // earlier values, possibly null.
        if ( PlayerPrefs.HasKey("username") )
	    {
			account = PlayerPrefs.GetString("username", null);
			password = PlayerPrefs.GetString("userPassWord", null);
			msgManager.GetComponent<ConnectServer>().UserName = account;
			msgManager.GetComponent<ConnectServer>().UserPassword = password;
		    Debug.Log("account   " + PlayerPrefs.HasKey("username") + PlayerPrefs.GetString("username", null) + "     userPassWord  " + PlayerPrefs.HasKey("userPassWord"));
	    }
            // With both values present the normal login is sent; otherwise the server is asked for
            // a quick-login account.
            if (!string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(password))
            {
                MsgPass(MessageAll.Login_C2S);
            }
            else
                MsgPass(MessageAll.Login_Quick_Req);
    }
    #endregion

    #region Public Message/Login/No Login Server

    /// <summary>
    /// Only the Button_zhuce target registers; other targets still pass the validation above but
    /// send nothing.
    /// </summary>
    public void ButtonLoginOnClick(GameObject target)
    {

        // Shows its own error box on failure, so this only returns.
        if (!CheckRegisterInfo())           //检查账号密码格式
        {			
            return;
        }
        if ( target.transform.name == "Button_zhuce" )
        {
            common.StartConnectServer = true;
			GameObject[] logins = GameObject.FindGameObjectsWithTag("LoginInfo");
			foreach (GameObject obj in logins)
			{
				if ( obj.transform.name == "Input_userName" )
				{
					account = obj.transform.GetComponentInChildren<UILabel>().text;					
				}
				else if ( obj.transform.name == "Input_passWord" )
				{
					password = obj.transform.GetComponentInChildren<UILabel>().text;
				}
			}
			// Credentials are stored before the server replies, so a rejected registration still
			// leaves them for the next quick login.
			PlayerPrefs.SetString("username",account);
			PlayerPrefs.SetString("userPassWord",password);
			MsgPass(MessageAll.Login_Normal_Req);


            DisableButtonAlph(target, false, 0.3f);  
			btnObj = target;
            if (null == uiStart) return;
        }
    }
    /// <summary>
    /// Returns from the login panel to MainStart.
    /// </summary>
    void CancelInLogin(GameObject target)
    {
        if (null == uiStart) return;
        Transform tm = uiStart.transform.FindChild("MainStart");
        ChangeUI(tm.gameObject);
    }

    /// <summary>
    /// Returns to MainStart and applies the chosen server, so picking a server slot also closes the
    /// list.
    /// </summary>
    void CancelInLanding(GameObject target)
    {
        if (null == uiStart) return;
        Transform tm = uiStart.transform.FindChild("MainStart");
        ChangeUI(tm.gameObject);
        SetAddress(target);
    }


    /// <summary>
    /// Reopens the server list panel.
    /// </summary>
    void CancelInServer(GameObject target)
    {
        if (null == uiStart) return;
        Transform tm = uiStart.transform.FindChild("Server");
        ChangeUI(tm.gameObject);
    }

    /// <summary>
    /// Matches the clicked slot by reference; a target that is not in m_goServer changes nothing.
    /// </summary>
    void SetAddress(GameObject target)
    {
        for(int i=0;i<m_goServer.Length;i++)
        {
            if(m_goServer[i]==target)
            {
                // Copies address, port, status and tip into ConnectServer; ChenkServer later reads
                // status and tip from there.
                connectServer.IP = loadData.AddressList[i].getIp();
                connectServer.Port = loadData.AddressList[i].getPort();
                connectServer.status = loadData.AddressList[i].getStatus();
                connectServer.tip = loadData.AddressList[i].getTip();
                m_ulServerName.text = loadData.AddressList[i].getName();
                // Remembered so InitAddressList preselects and marks this server next time.
                PlayerPrefs.SetInt("LoginAddress", i);

                return;
            }
                
        }
    }

    /// <summary>
    /// 界面切换
    /// </summary>
    /// <param name="NextObj"></param>
    void ChangeUI(GameObject NextObj)
    {
        if (null == NextObj) return;

        //登陆界面
        GameObject[] objs = GameObject.FindGameObjectsWithTag("GameStart");
        foreach (GameObject obj in objs)
        {
            obj.SetActive(false);
        }
        if (NextObj)
        {
            NextObj.SetActive(true);
        }
    }
   
    /// <summary>
    /// Checks every active LoginInfo field, showing the first error found and returning false.
    /// Usernames must be 6 to 16 characters of letters, digits or underscores; passwords must be 6
    /// to 12 letters or digits.
    /// </summary>
    private bool CheckRegisterInfo()
    {
        GameObject[] logins = GameObject.FindGameObjectsWithTag("LoginInfo");
        // Declared here so the comparison after the loop sees values from both password fields.
        string password = null;
        string ensurePassword = null;
        foreach (GameObject obj in logins)
        {
            if (obj.transform.name == "Input_userName")     //判断是否是账号
            {
                string userName = obj.transform.GetComponentInChildren<UILabel>().text;
                Regex regDriveFolder = new Regex(RegAccount);        //实例化一个Regex对象
                //如果账号名称里含有除数字、字母、下划线以外的其他字符
                if (!regDriveFolder.IsMatch(userName))
                {
                    common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.ZhangHaoFrame].Content, null, string.Empty);
                    return false;
                }
                if (userName.Length == 0)
                {
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameWrong].Content, null, string.Empty);
                    }
                    return false;
                }
                if (userName.Length < 6)
                {
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameDaYu6].Content, null, string.Empty);
                    }
                    return false;
                }
                if (userName.Length > 16)
                {
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameXiaoYu16].Content, null, string.Empty);
                    }
                    return false;
                }
            }
            else if (obj.transform.name == "Input_passWord")        //判断是否是密码输入框
            {
                password = obj.transform.GetComponentInChildren<UILabel>().text;
                Regex regDriveFolder = new Regex(RegPassword); //实例化一个Regex对象
                //如果密码含有中文或者全角符号
                if (!regDriveFolder.IsMatch(password))
                {
                    common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaFrame].Content, null, string.Empty);
                    return false;
                }
                if (password.Length == 0)
                {
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaWrong].Content, null, string.Empty);
                    }
                    return false;
                }
                if (password.Length < 6)
                {
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaDaYu6].Content, null, string.Empty);
                    }
                    return false;
                }
                if (password.Length > 12)
                {
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaXiaoYu12].Content, null, string.Empty);
                    }
                    return false;
                }
            }
            else if (obj.transform.name == "Input_ensurePassWord")      //获取第二次输入的密码
            {
                ensurePassword = obj.transform.GetComponentInChildren<UILabel>().text;
                if (ensurePassword.Length == 0)
                {
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.MiMaWrong].Content, null, string.Empty);
                    }
                    return false;
                }
            }
        }
        // The confirmation field must be present and equal. If it is not among the active fields,
        // ensurePassword stays null and the check fails.
        if (password != ensurePassword)
        {
            if (common != null && common.msgBoxCtr != null)
            {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.TwoTimesNotSame].Content, null, string.Empty);
            }
            return false;
        }
        return true;
    }

    
    
    /// <summary>
    /// Handles the platform callback: the payload is wrapped in brackets so an object parses as a
    /// one-element array, and any parse failure returns silently.
    /// </summary>
    public void Login360(string uid)
    {
        uid = "[" + uid + "]";
        if (uid != null && uid != string.Empty)
        {
            JsonData data = null;
            try
            {
                data = JsonMapper.ToObject(uid);
            }
            catch (Exception)
            {
                return;
            }
            // The object must have id and access_token keys; a missing key throws here before
            // anything is sent.
            JsonData id_360 = data[0];
            string name = id_360["id"].ToString();

			LocatValue.instance.ID360 = name;
			LocatValue.instance.AccessToken360 = id_360["access_token"].ToString();
            // Hides the start buttons and shows loading while the platform login is in flight.
            start.transform.FindChild("Button_DengLu").gameObject.SetActive(false);
            start.transform.FindChild("Button_ZhuCe").gameObject.SetActive(false);
            start.transform.FindChild("MainStart").gameObject.SetActive(false);

            m_goLoading.SetActive(true);

            Hashtable table = new Hashtable();
            // The platform login sends the channel pay code and the platform user id. It is
            // written synchronously to the socket, unlike MsgPass, which goes through
            // ConnectServer.AsyncSend.
            table["Type"] = (int)MessageAll.Login_Platform_C2S;
            table["ID"] = loadData.payinterfaceList[0].pay_code;
            table["Name"] = name;
            connectServer.UserName = name;
            string str = Manager.WebServer.Json(table) + "\r";
            byte[] chunk = System.Text.Encoding.UTF8.GetBytes(str);

            // Fetched again so the send uses ConnectServer's current socket, not one cached before
            // a reconnect.
            mySock = GameObject.Find("DontDestory").GetComponent<ConnectServer>().mySock;
            mySock.Send(chunk);
        }
	}

    /// <summary>
    /// Same request flow as Login360, but the argument is used directly as the user id with no JSON
    /// parsing.
    /// </summary>
    public void Login91(string mid)
    {
        print("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx-" + mid);
        start.transform.FindChild("Button_DengLu").gameObject.SetActive(false);
        start.transform.FindChild("Button_ZhuCe").gameObject.SetActive(false);
        start.transform.FindChild("MainStart").gameObject.SetActive(false);

        m_goLoading.SetActive(true);

        Hashtable table = new Hashtable();
        table["Type"] = (int)MessageAll.Login_Platform_C2S;
        table["ID"] = loadData.payinterfaceList[0].pay_code;
        table["Name"] = mid;
        connectServer.UserName = mid;
        string str = Manager.WebServer.Json(table)+"\r";
        byte[] chunk = System.Text.Encoding.UTF8.GetBytes(str);

        mySock = GameObject.Find("DontDestory").GetComponent<ConnectServer>().mySock;
        mySock.Send(chunk);
    }

    /// <summary>
    /// Same request flow as Login91 for another channel.
    /// </summary>
    public void LoginDL(string mid)
    {
        print("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx-" + mid);
        start.transform.FindChild("Button_DengLu").gameObject.SetActive(false);
        start.transform.FindChild("Button_ZhuCe").gameObject.SetActive(false);
        start.transform.FindChild("MainStart").gameObject.SetActive(false);

        m_goLoading.SetActive(true);

        Hashtable table = new Hashtable();
        table["Type"] = (int)MessageAll.Login_Platform_C2S;
        table["ID"] = loadData.payinterfaceList[0].pay_code;
        table["Name"] = mid;
        connectServer.UserName = mid;
        string str = Manager.WebServer.Json(table)+"\r";
        byte[] chunk = System.Text.Encoding.UTF8.GetBytes(str);

        mySock = GameObject.Find("DontDestory").GetComponent<ConnectServer>().mySock;
        mySock.Send(chunk);
    }

    /// <summary>
    /// Same request flow as Login91 for another channel.
    /// </summary>
    public void LoginMI(string mid)
    {
        print("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx-" + mid);
        start.transform.FindChild("Button_DengLu").gameObject.SetActive(false);
        start.transform.FindChild("Button_ZhuCe").gameObject.SetActive(false);
        start.transform.FindChild("MainStart").gameObject.SetActive(false);

        m_goLoading.SetActive(true);

        Hashtable table = new Hashtable();
        table["Type"] = (int)MessageAll.Login_Platform_C2S;
        table["ID"] = loadData.payinterfaceList[0].pay_code;
        table["Name"] = mid;
        connectServer.UserName = mid;
        string str = Manager.WebServer.Json(table) + "\r";
        byte[] chunk = System.Text.Encoding.UTF8.GetBytes(str);

        mySock = GameObject.Find("DontDestory").GetComponent<ConnectServer>().mySock;
        mySock.Send(chunk);
    }

    /// <summary>
    /// Same request flow as Login91 for another channel.
    /// </summary>
    public void LoginAZ(string mid)
    {
        print("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx-" + mid);
        start.transform.FindChild("Button_DengLu").gameObject.SetActive(false);
        start.transform.FindChild("Button_ZhuCe").gameObject.SetActive(false);
        start.transform.FindChild("MainStart").gameObject.SetActive(false);

        m_goLoading.SetActive(true);

        Hashtable table = new Hashtable();
        table["Type"] = (int)MessageAll.Login_Platform_C2S;
        table["ID"] = loadData.payinterfaceList[0].pay_code;
        table["Name"] = mid;
        connectServer.UserName = mid;
        string str = Manager.WebServer.Json(table) + "\r";
        byte[] chunk = System.Text.Encoding.UTF8.GetBytes(str);

        mySock = GameObject.Find("DontDestory").GetComponent<ConnectServer>().mySock;
        mySock.Send(chunk);
    }

    //按键 登录 / 开始游戏 按钮后 执行
    public void Landing ( GameObject target )
	{
        // Login is refused when the chosen server's status is 4; otherwise the selected server
        // info is applied before any path below.
        if (ChenkServer()) return;
        connectServer.ChangeServerInfo();

        if (loadData.payinterfaceList[0].pay_code != 0)
        {
            PayInterfaceData payInterfaceData = null;
            int temcode = loadData.payinterfaceList[0].pay_code;
            int temchannel = loadData.payinterfaceList[0].channel;
            // paydata_list is a dictionary of dictionaries. Both loops stop at the first entry
            // whose code and channel match the first payinterfaceList entry.
            foreach (int key in loadData.paydata_list.Keys)
            {
                foreach (KeyValuePair<int, PayInterfaceData> kp in loadData.paydata_list[key])
                {
                    if (kp.Value.code == temcode && kp.Value.channel == temchannel)
                    {
                        payInterfaceData = kp.Value;
                        break;
                    }
                }
                if (payInterfaceData != null)
                {
                    break;
                }
            }
            // A nonzero pay code with no matching entry falls back to the account form, prefilled
            // from PlayerPrefs.
            if (payInterfaceData == null)
            {
                if (null == uiStart) return;
                Transform tm = uiStart.transform.FindChild("Landing");
                ChangeUI(tm.gameObject);
                account = PlayerPrefs.GetString("username", null);
                password = PlayerPrefs.GetString("userPassWord", null);
				uiStart.transform.FindChild("Landing").Find("Panel/Input_userName").transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = account;
				uiStart.transform.FindChild("Landing").Find("Panel/Input_passWord").transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = password;
            }
            else
            {
                // Each code starts its own SDK login, and only when isLogin is set. Code 27 is
                // deferred to Update through bUCLogin.
                if (payInterfaceData.isLogin && payInterfaceData.code == 27)
                {   //uc渠道点击登录的响应需要延时执行
                    bUCLogin = true;
                }
                if (payInterfaceData.isLogin && payInterfaceData.code == 2)
                {
                    Game91Sdk.Login();
                }
                if (payInterfaceData.isLogin && payInterfaceData.code == 51)//登录360
                {
                    Game360Sdk.Login();
                }
                if (payInterfaceData.isLogin && payInterfaceData.code == 29)
                {
                    GameDLSdk.Login();
                }
                if (payInterfaceData.isLogin && payInterfaceData.code == 50)//登录小米
                {
                    GameMISdk.Login();
                }
                if (payInterfaceData.isLogin && payInterfaceData.code == 52)
                {
                    GameAZSdk.Login();
                }

            }
        }
        else
        {
            // Pay code 0 opens the account form with saved credentials. GetString returns null
            // when no value is saved, and that null is assigned to the label text.
            if (null == uiStart) return;
            Transform tm = uiStart.transform.FindChild("Landing");
            ChangeUI(tm.gameObject);
            account = PlayerPrefs.GetString("username", null);
            password = PlayerPrefs.GetString("userPassWord", null);
			uiStart.transform.FindChild("Landing").Find("Panel/Input_userName").transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = account;
			uiStart.transform.FindChild("Landing").Find("Panel/Input_passWord").transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = password;
        }
	}

    /// <summary>
    /// 登页面
    /// </summary>
    /// <param name="target"></param>
	private void NormalLogin ( GameObject target )
	{
        // Opens the Login panel only after the same server status check and server switch as
        // Landing.
        if (ChenkServer()) return;
        connectServer.ChangeServerInfo();

        if (null == uiStart) return;
        Transform tm = uiStart.transform.FindChild("Login");
        ChangeUI(tm.gameObject);
	}

    public void DestorySelf()
    {
    }

    /// <summary>
    /// 显示快速登陆
    /// </summary>
    /// <param name="bShow"></param>
    public void SetIsShowQuickLogin(bool bShow)
    {
        bShowQuickLogin = bShow;
    }
    /// <summary>
    /// 当快速登录处理
    /// </summary>
    void ShowQuickLoginInfo()
    {
        if (common != null)
        {
            if (common.msgBoxCtr != null)
            {
                // The scene change happens only when a message box controller exists.
                LoadSelectRole();   //点击快速登录跳转至角色选择界面
            }
            Debug.Log("account   " + PlayerPrefs.GetString("username", null));
            if (loadData.payinterfaceList[0].pay_code == 0)
            {
                PlayerPrefs.SetString("username", account);
                PlayerPrefs.SetString("userPassWord", password);
            }
        }
    }
	/// <summary>
	/// Copies the credentials into ConnectServer on DontDestory before the scene change, so the
	/// next scene can read them there.
	/// </summary>
	void LoadSelectRole()
	{
		
		msgManager.GetComponent<ConnectServer>().UserName = account;
		msgManager.GetComponent<ConnectServer>().UserPassword = password;
		Application.LoadLevel("SelectRole");		
	}
    #endregion

    #region Public Message Process/ReceiptFunction

    /// <summary>
    /// 消息窗口反馈消息
    /// </summary>
    void ReceiptFunction()
    {
        if (myReceipt.isComing)
        {
            // Any open message box is closed first, so each reply replaces the previous notice.
            common.msgBoxCtr.SetMessageBoxActive(false);
           
            switch (myReceipt.tempMessage.state)
            {

                case ResultState.loginR:
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameOrMiMaWrong].Content, null, string.Empty);
                    }
                    break;
                case ResultState.havePlayer:
                    // When FirstLogin is 1, the Game scene loads only if this instance is not on
                    // the role scene, where selectRole is set.
                    if (PlayerPrefs.GetInt("FirstLogin") == 1)
                    {
                        if (selectRole == null)
                        {
                            Debug.Log("报空了");
                            Application.LoadLevel("Game");
                        }
                    }
                    else
                    {
                        Application.LoadLevel("Game");
                    }
                    
                    break;
				case ResultState.NewPlayer:
					// Only the role scene has a SelectRole, so this reply does nothing on the
					// login scene.
					if (selectRole != null)
						selectRole.ShowGetCard();
					break;
                case ResultState.noPlayer:
                    // An open message box suppresses the move to role selection, so an error shown
                    // this frame keeps the player on the screen.
                    if (!common.msgBoxCtr.MsgBoxIsActive())
                    {
                        ShowQuickLoginInfo();
                    }
                    break;
                case ResultState.sameName:
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PlayerNameIsHave].Content, null, string.Empty);
                        // Raises the shared flag in LocatValue. It is set only when the message
                        // box could be shown.
                        LocatValue.instance.IsCongmingming = true;
                    }
                    break;
                case ResultState.CD_KeyError:
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.YQMWrong].Content, null, string.Empty);
                    }
                    break;
                case ResultState.Login_Succes:
                    // A successful registration is followed at once by a normal login with the
                    // same credentials.
                    MsgPass(MessageAll.Login_C2S);
                    break;
                case ResultState.Login_Fail:
                    if (common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.CreateFail].Content, null, string.Empty);
                    }
                    break;
                case ResultState.Login_Same:
                    if (common != null && common.msgBoxCtr != null)
                    {
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NameIsHave].Content, null, string.Empty);
                    }
                    break;
                case ResultState.Login_Return:
                    // The server's return reply closes the application.
                    Application.Quit();
                    break;
            }
            // Cleared after the switch so the same reply is not handled again next frame.
            myReceipt.isComing = false;
        }
    }

    #endregion

    #region Public Message/Select Role

    /// <summary>
    /// 检测客户端验证
    /// </summary>
    /// <param name="name"></param>
    private bool CheckName ( string name )
	{
        // Ascii Number Counter
        int nameVerified = System.Text.Encoding.Default.GetBytes(name.ToCharArray()).Length;

        // The count is in bytes under the platform default encoding, so how many bytes one
        // character adds depends on that encoding.
        if (nameVerified<2)
		{
			common.msgBoxCtr.ShowMessageBox ( MessageBoxEnum.Type_Error , loadData.MsgBoxInfoList[MsgBoxInfo.PlayerNameDaYu2].Content , null, string.Empty );
			return false;
		}
		else
		{
			if ( name == "请输入您的角色名称" )
			{
				common.msgBoxCtr.ShowMessageBox ( MessageBoxEnum.Type_Error , loadData.MsgBoxInfoList[MsgBoxInfo.PutPlayerName].Content , null, string.Empty );
				return false;
			}
			else
			{
	            if ( name.Contains ( " " ) )
	            {
	            	// Inner spaces are allowed; only a space at either end is rejected.
	            	if(name.Substring( 0,1 ) == " "|| name.Substring ( name.Length - 1,1 )== " ")
					{
		                if ( common != null && common.msgBoxCtr != null )
		                {
							common.msgBoxCtr.ShowMessageBox ( MessageBoxEnum.Type_Error , loadData.MsgBoxInfoList[MsgBoxInfo.SpaceNoInPlayerName].Content , null, string.Empty );
			                return false;
			            }
					}
	            }
				// 正则表达式验证昵称
	            if ( !checkName ( name ) )
				{
					return false;
				}
			}
		}
		return true;
	}

    /// <summary>
    /// Tests each character alone: it must be a CJK ideograph in U+4E00 to U+9FA5, an ASCII letter
    /// or digit, or a space. Example: "A 龙" passes, while "A_" fails on the underscore.
    /// </summary>
    private bool checkName ( string name )
    {
        char[] s = name.ToCharArray ();
		foreach ( char _s in s )
		{
			// Built again for every character; the pattern comes from the ChineseCharacter field.
			Regex regDriveFolder    = new Regex(ChineseCharacter); //实例化一个Regex对象
			Regex regPassword = new Regex(RegPassword); 
			if ( !regDriveFolder.IsMatch ( _s.ToString() ) && !regPassword.IsMatch ( _s.ToString() ) && _s.ToString()!=" " )
			{
				common.msgBoxCtr.ShowMessageBox ( MessageBoxEnum.Type_Error , loadData.MsgBoxInfoList[MsgBoxInfo.PlayerNameFrame].Content , null, string.Empty );
				return false;
			}
		}
		return true;
	}
    // 邀请码 是否有效
	private bool Check_CDKey(string cd_key)
	{
        if (cd_key == "请输入邀请码")
            return true;
        if (!check_cd_key(cd_key))
        {
            return false;
        }
        // Ascii Number Counter
        int cdkeyVerified = System.Text.Encoding.Default.GetBytes(cd_key.ToCharArray()).Length;
        if (cdkeyVerified > 0 && cdkeyVerified < 7)
        {
            common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.YQMXiaoYu7].Content, null, string.Empty);
		    return false;
        }
        else if (cd_key.Contains(" "))
        {
            if (common != null && common.msgBoxCtr != null)
		    {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PutRightYQM].Content, null, string.Empty);
				return false;
	        }
		}
		return true;
	}
    //检验输入邀请码是否全为数字
    private bool check_cd_key(string cd_key)
    {
        char[] s = cd_key.ToCharArray();
        foreach (char _s in s)
        {
            Regex regDriveFolder = new Regex(RegNum); //实例化一个Regex对象
            if (!regDriveFolder.IsMatch(_s.ToString()))
            {
                common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PutRightYQM].Content, null, string.Empty);
                return false;
            }

        }
        return true;
    }
    /// 邀请码 / 开始游戏 按钮
	public void SelectSkip ( GameObject tager )
	{
		// Button_Next validates the name and invitation key and starts the newbie wizard;
		// Button_fanhui sends Login_Return to the server.
		switch ( tager.transform.name )
		{
			case "Button_Next":

                if (nameInput)
                {
                    playerName = nameInput.transform.GetComponentInChildren<UILabel>().text;
                    if (loadData.builder != null)
                    {
                        string result = string.Empty;
                        // Blank or whitespace-only names are rejected before the word filter,
                        // which would accept them.
                        if (playerName.Trim() == string.Empty)
                        {
                            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "输入字符不能为空!", null, null);
                            return;
                        }
                        // Uses the loaded word list as one regex. Example with pattern "ab|cd":
                        // "xabx" becomes "xx", the lengths 4 and 2 differ, and the name is cleared
                        // and rejected.
                        Regex input = new Regex(loadData.builder.ToString());
                        var output = input.Replace(playerName, result);
                        if (playerName.Length != output.Length)
                        {
                            Debug.Log("str.Length   " + playerName.Length+"MyStr.Length     " + output.Length);
                            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "输入字符含有敏感词!\n请重新输入", null, null);
                            nameInput.transform.GetComponentInChildren<UILabel>().text = string.Empty;
                            return;
                        }
                    }
                    // Each CJK ideograph is counted as two by replacing it with "zz". Example:
                    // "龙abc" measures 5 and passes; seven ideographs measure 14 and fail.
                    if (Regex.Replace(playerName, "[一-龥]", "zz", RegexOptions.IgnoreCase).Length > 12)
                    {
                        MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "输入字符不能超过12个字符", null, null);
                        nameInput.transform.GetComponentInChildren<UILabel>().text = string.Empty;
                        return;
                    }
                }

				if ( CD_KeyInput )
				{
					// Read from the UILabel on CD_KeyInput itself, whereas the name is read from a
					// child label.
					CD_Key = CD_KeyInput.transform.GetComponent<UILabel>().text;
				}
				if ( !CheckName ( playerName ) )
				{
					return;
				}
				if ( !Check_CDKey ( CD_Key ) )
				{
					return;
				}
				// xuanshang defaults to the inspector value; if that is empty, "Item 3" is used.
				if ( xuanshang )
				{
					actName = xuanshang.name;
				}
				else
				{
					actName = "Item 3";
				}
				// No create request is sent here; the wizard runs, and raising isComing makes the
				// next ReceiptFunction handle a reply.
				msgManager.GetComponent<XinShouYinDao>().NewWizard();
				state = ResultState.NewPlayer;
				myReceipt.isComing = true;
				break;
			case "Button_fanhui":
				MsgPass ( MessageAll.Login_Return );
				break;
		}
	}

    #endregion

    #region Public Message/MsgPass

    /// <summary>
    /// 客户端反馈
    /// </summary>
    /// <param name="msg"></param>
    public void MsgPass(MessageAll msg)
    {
        Debug.Log("C2S     "+msg);
        sendMsg = string.Empty;
        Hashtable table = new Hashtable();
        switch (msg)
        {
            case MessageAll.Login_C2S:
                table["Type"] = (int)MessageAll.Login_C2S;
                table["Name"] = account;
                table["Password"] = password;
				// Credentials are saved at send time, before the server accepts them; OnQuickLogin
				// reuses them later.
				PlayerPrefs.SetString("username",account);
				PlayerPrefs.SetString("userPassWord",password);
                // Every request ends with "\r", which marks where one message ends in the socket
                // stream.
                sendMsg = Manager.WebServer.Json(table)+"\r";
                break;
            case MessageAll.CreatePlayer_C2S:
                table["Type"] = (int)MessageAll.CreatePlayer_C2S;
                table["PlayerName"] = playerName;
                // myTouxiang must hold an integer string, or int.Parse throws and nothing is sent.
                table["PlyHead"] = int.Parse(selectRole.myTouxiang);
                table["SelectCardID"] = selectRole.SelectCardId;
                // The key is added only when the player typed one. Check_CDKey limits it to
                // digits, but int.Parse still throws OverflowException when the value is beyond
                // the int range.
                if (CD_Key != string.Empty && CD_Key != "请输入邀请码")
                {
                    table["CDKey"] = int.Parse(CD_Key);
                }
                sendMsg = Manager.WebServer.Json(table) + "\r";
				// Stored locally only after the request text is built successfully.
				LocatValue.instance.PlyHead = int.Parse (selectRole.myTouxiang);
                Debug.Log("AAAAAAAAAAAAAAAAAA   " + sendMsg);
                break;
            case MessageAll.Login_Quick_Req:
                table["Type"] = (int)MessageAll.Login_Quick_Req;
                sendMsg = Manager.WebServer.Json(table)+"\r";
				break;
			case MessageAll.Login_Normal_Req:
                table["Type"] = (int)MessageAll.Login_Normal_Req;
                table["AccName"] = account;
                table["Password"] = password;
                sendMsg = Manager.WebServer.Json(table) + "\r";
				break;
            case MessageAll.Login_Return:
                table["Type"] = (int)MessageAll.Login_Return;
                sendMsg = Manager.WebServer.Json(table)+"\r";
				break;
            case MessageAll.Dream_Enter_C2S:
                table["Type"] = (int)MessageAll.Dream_Enter_C2S;
                sendMsg = Manager.WebServer.Json(table) + "\r";
                break;
        }

        // Looked up on each call, so the send always goes through the ConnectServer currently on
        // DontDestory.
        msgManager.GetComponent<ConnectServer>().AsyncSend(sendMsg);
    }

    /// <summary>
    /// 重新下载游戏
    /// </summary>
    public void ReLoadGame()
    {
        Application.LoadLevel("LOGO2");
    }
    #endregion
}
