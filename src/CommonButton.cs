/*
 * Routes UI button presses to scenes through ManagerController, gates level-locked activity
 * entrances, sends JSON requests to the server, and can tear down the connection and go back to
 * the "denglu" level. Awake caches components from the persistent "DontDestory" object, and Start
 * then picks up ComChainingDate and runs GetSystemLabel. Most handlers assume those cached
 * references are set. Activity entrances store the activity key and FB id in CommonData.mIns
 * before sending FB_Load and changing scene. GetSystemLabel records the scale used later by
 * UpDateLabelClipping.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net.Sockets;
using System.Collections.Generic;

public class CommonButton : MonoBehaviour
{
    /// <summary>
    /// Copied from ConnectServer.mySock once in Awake, so it keeps whatever socket that field
    /// referenced at that moment.
    /// </summary>
    Socket mySock;
    GameObject temp;
    GameObject msgObj;
    ComChainingDate ComDate;
    CommonData common;
    LocatValue playerValue;
    LoadData loadData;
    Transform labelParent;//公告的父
    public GameObject viewHelp;

    GameObject lianHuaView;
    public GameObject panel;
    public float wh1; //比例系数;
    public float startx;
    public float labelw;
    /// <summary>
    /// Written by ReLoadDengLu with the time of the reconnect attempt.
    /// </summary>
    private float reloginTime;
    public MessageBoxCtr msgCtr;
    ConnectServer connect;
    private static Dictionary<string, int> dv = new Dictionary<string, int>();

    /// <summary>
    /// Runs before Start, so connect, loadData, common, msgCtr and playerValue are filled in before
    /// any handler or GetSystemLabel uses them.
    /// </summary>
    void Awake()
    {
        Resources.UnloadUnusedAssets();
        GameObject go = GameObject.Find("DontDestory");
        if (null != go)
        {
            connect = go.GetComponent<ConnectServer>();
            loadData = go.GetComponent<LoadData>();
            if (null != connect)
            {
                mySock = connect.mySock;
            }
        }
        msgCtr = go.GetComponent<CommonData>().msgBoxCtr;
        common = go.GetComponent<CommonData>();
        playerValue = go.GetComponent<LocatValue>();
    }

    void Start()
    {
        GameObject obj = GameObject.Find("DontDestory");
        ComDate = obj.GetComponent<ComChainingDate>();
        temp = null;
        GetSystemLabel();
    }

    /// <summary>
    /// Destroys the main camera and shuts the socket down, calling Disconnect first only when it is
    /// still connected, then Close. It updates the shared login state in CommonData before loading
    /// the login level.
    /// </summary>
    void ReLoadDengLu()
    {
        GameObject Cam = GameObject.Find("Main Camera");
        if (null != Cam)
        {
            Destroy(Cam);
        }
        //连接状态下才有效
        if (null != mySock)
        {
            if (mySock.Connected)
            {
                mySock.Disconnect(true);
            }
            mySock.Close();
        }

        // Saved before the increment, so lastDicCount keeps the count before this drop: with
        // disconnectCount 2, lastDicCount becomes 2 and disconnectCount becomes 3.
        common.lastDicCount = common.disconnectCount;
        common.msgBoxCtr.CloseAllBox(false);
        this.common.allowReLogin = true;
        this.reloginTime = Time.time;
        this.common.IsLoginSuccess = false;
        this.common.disconnectCount++;
        this.common.DrawTexture = true;
        ReLogin();
    }
    void ReLogin()
    {
        Application.LoadLevel("denglu");
    }
    void Update()
    {

    }

    void SetButtonChange(GameObject obj)
    {
        // While XinShouYinDao.my reports isTrue(2), button presses are ignored completely, and
        // isChuMo is not cleared.
        if (XinShouYinDao.my != null && XinShouYinDao.my.isTrue(2)) return;
        // Cleared before the null check, so a null object still resets the flag.
        LocatValue.instance.isChuMo = false;
        if (obj == null)
        {
            return;
        }
        string sname = string.Empty;
        ComDate.IsSelectHeroScene = false;
        switch (obj.name)
        {
            // Each recognised button resets the ComDate counters and picks a target scene. A name
            // not listed leaves sname empty, so nothing is loaded.
            case "Button_HomePage"://主页
                ComDate.ResetNum();
                sname = "zhuye";
                break;
            case "Button_FB":
                ComDate.ResetNum();
                sname = "fb";
                ComDate.IsRefLonghui = true;
                break;
            case "Button_Shop":
                ComDate.ResetNum();
                sname = "Mall";
                break;
            case "Button_Friend":
                ComDate.ResetNum();
                sname = "friend";
                break;
            case "Button_chouka":
                ComDate.ResetNum();
                sname = "kaipaichoujiang";
                break;
            case "Button_System":
                ComDate.ResetNum();
                sname = "xitongshezhi";
                break;
            // Leads to the same "fb" target as Button_FB, but leaves IsRefLonghui unchanged.
            case "Button_xiangqing":
                ComDate.ResetNum();
                sname = "fb";
                Debug.Log("Button_xiangqin");
                break;

        }
        if (sname.Length > 0)
        {
            // Outside the "Game" level, every recognised button goes to "zhuye" whatever sname is.
            // Inside it, the chosen scene loads unless it is already the loaded level.
            if (Application.loadedLevelName != "Game")
            {
                ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
            }
            else
            {
                if (Application.loadedLevelName != sname)
                {
                    ManagerController.my.Go(scentype.zhuye, sname, 0);
                }
            }
        }
    }
    void LoadURL()
    {
        Application.OpenURL("http://www.gamesite.example/xyd");
    }
  
    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine. It does nothing unless temp holds a
    /// prefab. Otherwise it spawns a copy at double scale, sets its child sprite, and destroys it
    /// after half a second.
    /// </summary>
    IEnumerator HideMessage()
    {
        if (temp != null)
        {
            msgObj = Instantiate(temp,
                                 new Vector3(0, -1200, -120),
          Quaternion.identity) as GameObject;
            msgObj.transform.localScale = new Vector3(2, 2, 1);
            msgObj.SetActive(true);
            msgObj.transform.FindChild("Sprite_kaifang").GetComponent<UISprite>().spriteName = "zanweikaifang";
            yield return new WaitForSeconds(0.5f);
            msgObj.SetActive(false);
            Destroy(msgObj);
        }
    }
    /// <summary>
    /// The first ZhuYeMianHinfoClick flag is cleared before leaving. IsClickHinfoLvUp picks
    /// "Hupgrade2" instead of "zhuye".
    /// </summary>
    public void BtnReturnZhuye()
    {
        ComDate.ZhuYeMianHinfoClick[0] = false;
        if (ComDate.IsClickHinfoLvUp)
        {
            ManagerController.my.Go(scentype.Hupgrade2, "Hupgrade2", 0);
        }
        else
        {
            ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
        }
    }
    void ToZhuYe()
    {
        ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
    }
    /// <summary>
    /// Same pattern as the other activity entrances. A level below the threshold only shows a
    /// message box, and level 5 itself is allowed in. Otherwise HuoDongString and the FB id are set
    /// before the request, because RequireFBInfo reads the id back through GetCurFBID.
    /// </summary>
    void ToPantaoyuan()
    {
        if (LocatValue.instance.level < 5)
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "等级小于5级无法进入！");
            return;

        }
        CommonData.mIns.HuoDongString = "pantaoyuanbq";
        CommonData.mIns.SetCurFBID(70010);
        RequireFBInfo(CommonData.mIns.GetCurFBID());
        Debug.Log("pantaoyuanbq");
        ManagerController.my.Go(scentype.huodong3, "huodong3", 0);
    }
    void ToWuzhuangguan()
    {
        if (LocatValue.instance.level < 10)
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "等级小于10级无法进入！");
            return;

        }
        CommonData.mIns.HuoDongString = "wuzhuangguanbq";
        CommonData.mIns.SetCurFBID(70011);
        RequireFBInfo(CommonData.mIns.GetCurFBID());
        Debug.Log("wuzhuangguanbq");
        ManagerController.my.Go(scentype.huodong3, "huodong3", 0);
    }

    void ToShenbingBailian()
    {
        if (LocatValue.instance.level < 25)
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "等级小于25级无法进入！");
            return;
        }
        CommonData.mIns.HuoDongString = "zuoqibq";
        CommonData.mIns.SetCurFBID(70012);
        RequireFBInfo(CommonData.mIns.GetCurFBID());
        Debug.Log("sbblbq");
        ManagerController.my.Go(scentype.huodong3, "huodong3", 0);
    }

    /// <summary>
    /// Builds a hashtable with the message type and FB id, serialises it to JSON, and appends the
    /// trailing "\r" that every send in this class adds. It then passes it to
    /// ConnectServer.AsyncSend, looked up again on "DontDestory" rather than through the cached
    /// connect field.
    /// </summary>
    void RequireFBInfo(int _FBID)
    {
        string jsonData = string.Empty;
        Hashtable t = new Hashtable();
        t["Type"] = (int)MessageAll.FB_Load;
        t["FBID"] = _FBID;
        jsonData = Manager.WebServer.Json(t) + "\r";
        GameObject dds = GameObject.Find("DontDestory");
        ConnectServer ct = dds.GetComponent<ConnectServer>();
        ct.AsyncSend(jsonData);

    }
    void LoadWuZhong()
    {
        if (LocatValue.instance.level < 20)
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "等级小于20级无法进入！");
            return;
        }
        CommonData.mIns.HuoDongString = "wuzhonghuiju";
        CommonData.mIns.SetCurFBID(70013);
        RequireFBInfo(CommonData.mIns.GetCurFBID());
        Debug.Log("wuzhonghuiju");
        ManagerController.my.Go(scentype.huodong3, "huodong3", 0);
    }

    void LoadNewHuodong()
    {
        // Reads the level from the LocatValue captured in Awake, unlike the other entrances, which
        // use LocatValue.instance.
        if (playerValue.level < 10)
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "小于10级无法进入！");
            return;
        }
        CommonData.mIns.HuoDongString = "shengdan";
        CommonData.mIns.SetCurFBID(70014);
        RequireFBInfo(CommonData.mIns.GetCurFBID());
        Debug.Log("shengdan");
        ManagerController.my.Go(scentype.huodong3, "huodong3", 0);
    }

    void ToGate()
    {
        ManagerController.my.Go(scentype.Gate, "Gate", 0);
    }

    void ToFriend()
    {
        ManagerController.my.Go(scentype.friend, "friend", 0);
    }
    /// <summary>
    /// Clears the CommonData update flag before the fb scene is entered.
    /// </summary>
    void ToFuben()
    {
        CommonData.mIns.SetIsUpdateGK(false);
        ManagerController.my.Go(scentype.fb, "fb", 0);
    }
    void LoadXinYuan()
    {
        ManagerController.my.Go(scentype.xinyuan, "xinyuan", 0);
    }

    void LoadChumo()
    {
        // The flag set here makes GuanKaFanHui return to "shijieboss" after a battle, whatever
        // ZhandouBefore says.
        LocatValue.instance.isChuMo = true;
        ManagerController.my.Go(scentype.shijieboss, "shijieboss", 0);
    }

    void Load81Nan()
    {
        // Application.LoadLevel finishes at the end of the frame, so the request below goes out
        // while the current scene is still loaded.
        Application.LoadLevel("81n");//81难关,神秘组织
        Get81NanMassage();
    }

    public void Get81NanMassage()
    {
        Hashtable t = new Hashtable();
        t["Type"] = (int)MessageAll.EightyOne_DifCrisisCrisisInfoReqC2S;
        string jsonData = Manager.WebServer.Json(t) + "\r";
        ConnectServer.mIns.AsyncSend(jsonData);
    }

    void ToShengji()
    {
        ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
    }

    /// <summary>
    /// Picks the scene to return to after a battle from NotesPlayerInfo.ZhandouBefore, which the
    /// isChuMo flag overrides. The flag is then cleared so the next return uses ZhandouBefore
    /// alone.
    /// </summary>
    void GuanKaFanHui()
    {
        ZhanDouBefore zhanDouBefore = GameObject.Find("DontDestory").GetComponent<NotesPlayerInfo>().ZhandouBefore;
        if (LocatValue.instance.isChuMo)
        {
            zhanDouBefore = ZhanDouBefore.Chumo;
        }
        LocatValue.instance.isChuMo = false;
        print("**********************" + zhanDouBefore);
        switch (zhanDouBefore)
        {
            case ZhanDouBefore.Chumo:
                ManagerController.my.Go(scentype.shijieboss, "shijieboss", 0);
                break;
            case ZhanDouBefore.HuoDong:
                ManagerController.my.Go(scentype.huodong, "huodong", 0);
                break;
            // The current FB id is sent again with FB_Load before going to Gate, so the gate scene
            // gets fresh data for the same dungeon.
            case ZhanDouBefore.FubenGuanka:
                Hashtable t = new Hashtable();
                t["Type"] = (int)MessageAll.FB_Load;
                t["FBID"] = CommonData.mIns.GetCurFBID();
                string jsonData = Manager.WebServer.Json(t) + "\r";
                ConnectServer.mIns.AsyncSend(jsonData);
                ManagerController.my.Go(scentype.Gate, "Gate", 0);
                break;
            case ZhanDouBefore.ZhenXing:
                ManagerController.my.Go(scentype.zhenxing, "zhenxing", 0);
                // The request is sent only when a MsgSendZhenXing instance exists at this point.
                if (MsgSendZhenXing.instance != null)
                {
                    MsgSendZhenXing.instance.MsgSendToSever(MessageAll.ZhenXing_GetInfo_C2S);
                }
                break;
            case ZhanDouBefore.PVP:
                ManagerController.my.Go(scentype.PVPInfoScene, "PVPInfoScene", 0);
                break;
            // Any other value, including ones added to the enum later, falls back to Gate.
            default:
                ManagerController.my.Go(scentype.Gate, "Gate", 0);
                break;
        }
    }

    public void SendDreamEnterMsg()
    {
        string jsonData = string.Empty;
        Hashtable t = new Hashtable();
        t["Type"] = (int)MessageAll.Dream_Enter_C2S;
        jsonData = Manager.WebServer.Json(t) + "\r";
        GameObject dds = GameObject.Find("DontDestory");
        ConnectServer ct = dds.GetComponent<ConnectServer>();
        ct.AsyncSend(jsonData);
    }

    /// <summary>
    /// Stops at the first UILabel named "Announcement" under the 2D UI root. It keeps that label's
    /// parent as the clipping panel and sets the label's start X to 550.
    /// </summary>
    void GetSystemLabel()
    {
        
        GameObject uirootObj =   GameObject.Find("UI Root (2D)");
        UILabel [] labelCom = uirootObj.transform.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labelCom.Length;i++ )
        {
            if (labelCom[i].gameObject.name == "Announcement")
            {
               labelParent= labelCom[i].transform.parent;
               labelCom[i].GetComponent<NoticeCtr>().fStartX = 550;
               break;
            }
        }
        // The three anchor paths are tried in order and the first one found is used. If none
        // exists, panel, startx, wh1 and labelw keep their inspector values.
        Transform t = uirootObj.transform.Find("Camera/Anchor/PanelXMB");
        if (t == null)
        {
            t = uirootObj.transform.Find("Camera/Anchor/Myfriend");
        }
        if (t == null)
        {
            t = uirootObj.transform.Find("Camera/Anchor/Hdeploy");//布阵
        }
        if (t != null)
        {
            panel = t.gameObject;
            startx = panel.transform.localScale.x;
            // Scales the 930 announcement width by the panel's scale: a panel x-scale of 886 gives
            // wh1 = 2 and labelw = 1860.
            wh1 = startx / 443;//比例系数;
            labelw = wh1 * 930;//公告长度 930
        }
      
    }

    /// <summary>
    /// Resizes the announcement clip width in step with the panel's current x-scale against the
    /// value saved in GetSystemLabel. With startx 886 and a current scale of 1329, rat is 1.5 and
    /// the clip width becomes 2790.
    /// </summary>
    void UpDateLabelClipping()
    {
        if (labelParent)
        {
            float rat = panel.transform.localScale.x / startx;
            labelParent.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, labelw * rat, 0);
        }
    }
}

/// <summary>
/// Plain data holder for one chat line: a sender name, the text, and the channel type given in
/// nType.
/// </summary>
public class ChatInfo
{
    public int nType;   //1本服 2 跨服 
    public string strName;
    public string strChat;
}

public class ZXInfo
{
    private int nID;
    private int nStar;
    private int nPro;
}

public class DropData
{
    public int Type;
    public int nID;
}
