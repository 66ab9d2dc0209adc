/*
 * Runs a settings screen with system, account and guide tabs; each tab method shows one panel and
 * highlights its button. The music, effect sound and guide toggles are stored in PlayerPrefs and
 * read back in Start to set the checkboxes. Account handling keeps credentials in PlayerPrefs:
 * binding saves them, and a change sends them to the server as JSON. After a change, Update polls
 * the MsgReceipt result each frame and either quits or shows an error. Services come from
 * components on the "DontDestory" object, gathered in Awake before Start uses them.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class SystemSetting : MonoBehaviour
{
    public GameObject xitongButton;
    public GameObject zhanghaoButton;
    public GameObject gonglueButton;
    public GameObject tujianButton;

    public GameObject ReturnDenglu;
    public ResultState res_state;

    public GameObject SystemPanel;
    public GameObject AccountNumPanel;
    public GameObject MessageBox;
    public GameObject GongLue;
    public AudioSource music;
    public AudioSource effectmusic;
    public GameObject ChangeBtn;

    //兑换码
    public GameObject CD_key;

    //返利码
    public GameObject RewardCD_key;

    public UICheckbox MusicBox;
    public UICheckbox EffectBox;
    public UICheckbox LeadBox;

    public GameObject InputAccount;
    public GameObject InputPassWord;

    private LocatValue playerValue;
    private CommonData common;
    private LoadData loadData;
    private MessageBoxCtr msgCtr;

    /// <summary>
    /// IsSelected inverts how OnActivate maps the music checkbox to play or pause.
    /// </summary>
    private bool IsSelected;
    private bool State;
    public Socket mySock;
    private GameObject msgTarge;
    private MsgReceipt myReceipt;
    private MessageAll allmsg;

    private bool isBinded;
    private bool isMusicStop;
    private bool isEffectStop;
    private GameObject Destorygameobj;
    private string Msg;
    private byte[] buffer;

    private string account;
    private string password;

    private ResultState state;

    public void Awake()
    {
        // The MainMusic and BattleMusic children of the shared object replace any music and
        // effectmusic values assigned in the inspector.
        Destorygameobj = GameObject.Find("DontDestory");

        playerValue = Destorygameobj.GetComponent<LocatValue>();
        myReceipt = Destorygameobj.GetComponent<MsgReceipt>();
        common = Destorygameobj.GetComponent<CommonData>();
        mySock = Destorygameobj.GetComponent<ConnectServer>().mySock;
        msgCtr = common.msgBox.GetComponent<MessageBoxCtr>();
        loadData = Destorygameobj.GetComponent<LoadData>();
        music = Destorygameobj.transform.FindChild("MainMusic").GetComponent<AudioSource>();
        effectmusic = Destorygameobj.transform.FindChild("BattleMusic").GetComponent<AudioSource>();
    }

    public void Start()
    {
        // Start shows the system tab, then sets the guide, music and effect checkboxes from stored
        // prefs, then sets ChangeBtn from the bind flag.
        OnClickSystem();
        HideButton();
        CheckLead();
        CheckMusicState();
        CheckEffectState();
        CheckIsBinded();
    }

    private void Update()
    {
        // mySock is read again each frame while it is null, so it picks up the socket once
        // ConnectServer has one.
        if (mySock == null)
            mySock = Destorygameobj.GetComponent<ConnectServer>().mySock;
        ReceiptFunction();
    }

    public void OnClickSystem()
    {
        SystemPanel.gameObject.SetActive(true);
        AccountNumPanel.gameObject.SetActive(false);
        MessageBox.gameObject.SetActive(false);
        GongLue.gameObject.SetActive(false);
        // The highlight labels change only when all three buttons are assigned; the panels switch
        // regardless.
        if (xitongButton != null && zhanghaoButton != null && gonglueButton != null)
        {
            xitongButton.transform.FindChild("Lb_Sprite (xitong1)").GetComponent<UILabel>().enabled = true;
            xitongButton.transform.FindChild("Lb_Sprite (xitong)").GetComponent<UILabel>().enabled = false;
            zhanghaoButton.transform.FindChild("Sprite (zhanghao1)").GetComponent<UISprite>().enabled = false;
            gonglueButton.transform.FindChild("Lb_Sprite (gonglue1)").GetComponent<UILabel>().enabled = false;
        }
    }

    public void OnClickTuJian()
    {
        if (tujianButton != null)
        {
            ManagerController.my.Go(scentype.tujian, "tujian", 0);
        }
    }

    public void OnClickAccountNum()
    {
        SystemPanel.gameObject.SetActive(false);
        AccountNumPanel.gameObject.SetActive(true);
        MessageBox.gameObject.SetActive(false);
        GongLue.gameObject.SetActive(false);
        if (xitongButton != null && zhanghaoButton != null && gonglueButton != null)
        {
            xitongButton.transform.FindChild("Lb_Sprite (xitong1)").GetComponent<UILabel>().enabled = false;
            xitongButton.transform.FindChild("Lb_Sprite (xitong)").GetComponent<UILabel>().enabled = true;
            zhanghaoButton.transform.FindChild("Sprite (zhanghao1)").GetComponent<UISprite>().enabled = true;
            gonglueButton.transform.FindChild("Lb_Sprite (gonglue1)").GetComponent<UILabel>().enabled = false;
        }
    }

    public void OnClickGongLue()
    {
        SystemPanel.gameObject.SetActive(false);
        AccountNumPanel.gameObject.SetActive(false);
        MessageBox.gameObject.SetActive(false);
        GongLue.gameObject.SetActive(true);
        if (xitongButton != null && zhanghaoButton != null && gonglueButton != null)
        {
            xitongButton.transform.FindChild("Lb_Sprite (xitong1)").GetComponent<UILabel>().enabled = false;
            xitongButton.transform.FindChild("Lb_Sprite (xitong)").GetComponent<UILabel>().enabled = true;
            zhanghaoButton.transform.FindChild("Sprite (zhanghao1)").GetComponent<UISprite>().enabled = false;
            gonglueButton.transform.FindChild("Lb_Sprite (gonglue1)").GetComponent<UILabel>().enabled = true;
        }
    }

    private void OnClickVip()
    {
        UnityEngine.Application.LoadLevel("Vip");
    }

    private void OnActivate(bool bChecked)
    {
        if (music != null)
            PlayMusic(music, IsSelected ? !bChecked : bChecked);
    }

    private void CheckMusicState()
    {
        // A missing key reads as 0, so music plays unless it was stored as stopped.
        if (PlayerPrefs.GetInt("music_stop") == 1)
        {
            MusicBox.isChecked = false;
            PlayMusic(music, false);
        }
        else
        {
            MusicBox.isChecked = true;
            PlayMusic(music, true);
        }
    }

    private void CheckLead()
    {
        // Only the exact string "true" checks the box. A missing key gives an empty string and
        // leaves the box unchecked.
        if (PlayerPrefs.GetString("XinShouYinDao") == "true")
        {
            LeadBox.isChecked = true;
        }
        else
            LeadBox.isChecked = false;
    }

    private void OnLead(bool b)
    {
        if (b)
        {
            // Stores 1 under "XinShouYinDao" and starts the wizard on the shared object; the else
            // branch stores 0 and closes it.
            PlayerPrefs.SetInt("XinShouYinDao", 1);
            Destorygameobj.GetComponent<XinShouYinDao>().WizardInitialize();
        }
        else
        {
            PlayerPrefs.SetInt("XinShouYinDao", 0);
            Destorygameobj.GetComponent<XinShouYinDao>().CloseWizard();
        }
    }

    private void CloseEffect()
    {
        // Reads the checkbox's current state, not a parameter. Unchecked stops the effect source
        // and stores 1 under "effect_stop"; checked plays it and stores 0.
        if (!EffectBox.isChecked)
        {
            isEffectStop = true;
            effectmusic.Stop();
            PlayerPrefs.SetInt("effect_stop", isEffectStop ? 1 : 0);
        }
        else
        {
            isEffectStop = false;
            effectmusic.Play();
            PlayerPrefs.SetInt("effect_stop", isEffectStop ? 1 : 0);
        }
    }

    private void CheckEffectState()
    {
        // Only sets the checkbox; it does not start or stop the effect source.
        if (PlayerPrefs.GetInt("effect_stop") == 1)
            EffectBox.isChecked = false;
        else
            EffectBox.isChecked = true;
    }

    private void PlayMusic(AudioSource targe, bool state)
    {
        // Deletes and then rewrites "music_stop": playing stores 0 and pausing stores 1, the value
        // CheckMusicState reads.
        PlayerPrefs.DeleteKey("music_stop");
        if (state)
        {
            targe.Play();
            isMusicStop = false;
            PlayerPrefs.SetInt("music_stop", isMusicStop ? 1 : 0);
        }
        else
        {
            targe.Pause();
            isMusicStop = true;
            PlayerPrefs.SetInt("music_stop", isMusicStop ? 1 : 0);
        }
    }

    private void BindAccountNum()
    {
        // SystemSetInfo.account and password are saved under the keys LoadUserInfos reads. The
        // bind flag written next makes CheckIsBinded hide ChangeBtn.
        SaveUserInfos(SystemSetInfo.account, SystemSetInfo.password);//绑定账户就是将账号信息保存

        isBinded = true;
        PlayerPrefs.SetInt("bind_account", isBinded ? 1 : 0);

        CheckIsBinded();
    }

    private void CheckIsBinded()
    {
        // ChangeBtn stays visible until "bind_account" is 1.
        if (PlayerPrefs.GetInt("bind_account") == 1)
            ChangeBtn.SetActive(false);
        else
            ChangeBtn.SetActive(true);
    }

    /// <summary>
    /// 保存字符串
    /// </summary>
    private void SaveUserInfos(string username, string password)
    {
        // The username goes to "sys_info1" and the password to "sys_info2". Exceptions are logged,
        // not thrown.
        try
        {
            PlayerPrefs.SetString("sys_info1", username);
            PlayerPrefs.SetString("sys_info2", password);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// 取出信息
    /// </summary>
    public string[] LoadUserInfos()
    {
        // Entry 0 is the username and entry 1 the password. A missing key yields an empty string,
        // and if reading throws, any later entry stays null.
        string[] reslult = new string[2];

        try
        {
            for (int i = 0; i < 2; i++)
            {
                reslult[i] = PlayerPrefs.GetString("sys_info" + (i + 1).ToString());
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
        return reslult;
    }

    /// <summary>
    /// 删除信息
    /// </summary>
    public void DeleteUserInfos()
    {
        try
        {
            // Removes both keys SaveUserInfos writes; exceptions are logged only.
            PlayerPrefs.DeleteKey("sys_info1");
            PlayerPrefs.DeleteKey("sys_info2");
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    #region MD5类

    public static string MD5Encrypt(string EncryptString)
    {
        // Null or empty input throws before any hashing.
        if (string.IsNullOrEmpty(EncryptString))
        {
            throw new Exception("Ciphertext can not be empty!!");
        }
        //最终加密的结果
        string pwd = string.Empty;
        //定义一个MD5实例
        MD5 md5 = new MD5CryptoServiceProvider();
        try
        {
            // The 16-byte digest becomes dash-joined hex pairs, so removing the dashes leaves 32
            // uppercase hex characters. The bytes come from Encoding.Default, so for non-ASCII
            // input the result depends on the platform's default encoding.
            pwd =
                BitConverter.ToString(
                md5.ComputeHash(Encoding.Default.GetBytes(EncryptString))).Replace("-", string.Empty);
        }
        catch (ArgumentException e)
        {
            throw e;
        }
        catch (CryptographicException e)
        {
            throw e;
        }
        catch (Exception e)
        {
            throw e;
        }
        finally
        {
            // Clears the provider whether hashing succeeds or throws.
            md5.Clear();
        }
        return pwd;
    }

    #endregion MD5类

    private void ChangeAccountNum()
    {
        SystemPanel.gameObject.SetActive(false);
        AccountNumPanel.gameObject.SetActive(false);
        MessageBox.gameObject.SetActive(true);
    }

    private void EnsureChange()
    {
        // account and password must be set before SendMsg, which reads those fields. The stored
        // credentials are replaced right away, before the server answers.
        account = InputAccount.GetComponentInChildren<UILabel>().text;
        password = InputPassWord.GetComponentInChildren<UILabel>().text;
        SendMsg(MessageAll.Check_AccountPassword_C2S);

        DeleteUserInfos();
        SaveUserInfos(account, password);
    }

    private void CancelChange()
    {
        SystemPanel.gameObject.SetActive(false);
        AccountNumPanel.gameObject.SetActive(true);
        MessageBox.gameObject.SetActive(false);
    }

    public void SendMsg(MessageAll msg_all)
    {
        // Type carries the enum as an int, and AccName and Password come from the account and
        // password fields. A trailing '\r' is appended to the JSON before it is sent through
        // ConnectServer.AsyncSend.
        Msg = "";
        Hashtable hs = new Hashtable();
        hs["Type"] = (int)msg_all;
        hs["AccName"] = account;
        hs["Password"] = password;
        Msg = Manager.WebServer.Json(hs) + '\r';

        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(Msg);
    }

    private void ReceiptFunction()
    {
        // A value of -1 means no result is pending. A 0 stores the new account and password under
        // "username" and "userPassWord" and quits. A 1 shows the wrong-account error. Any result
        // is then reset to -1 so it is handled once.
        if (myReceipt.CheckResultChange != -1)
        {
            if (myReceipt.CheckResultChange == 0)
            {
                PlayerPrefs.SetString("username", account);
                PlayerPrefs.SetString("userPassWord", password);
                Application.Quit();
            }
            else if (myReceipt.CheckResultChange == 1)
            {
                if (common)
                {
                    common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.ZhangHaoMiMaWrongCanntBind].Content, null, null);
                }
            }

            myReceipt.CheckResultChange = -1;
        }
    }

    #region 临时做的事情

    public void HideButton()
    {
    }

    #endregion 临时做的事情

    private void CopyCD_key()
    {
        // Copies the text of CD_key's "Label" child to the system clipboard through a TextEditor
        // selection.
        string str = CD_key.transform.FindChild("Label").GetComponent<UILabel>().text;

        if (str != null)
        {
            TextEditor text = new TextEditor();
            text.content = new GUIContent(str);
            text.SelectAll();
            text.Copy();
        }
    }

    private void YaoqingHaoyou()
    {
        if (common)
        {
            // Shows a fixed error message whenever common is present.
            common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "您的邀请次数不足", null, null);
        }
    }

    private void OnReturnDenglu()
    {
        // Both reconnect flags are set before "denglu" loads.
        AllMessage.mIns.IsChongxinLianjie = true;
        loadData.IsAgainConnect = true;
        UnityEngine.Application.LoadLevel("denglu");
    }

    private void OnReturnQuit()
    {
        Application.Quit();
    }
}
