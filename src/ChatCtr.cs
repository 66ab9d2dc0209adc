/*
 * Controls the chat panel. Awake finds the shared CommonData, LoadData and SendMsgInZY, marks chat
 * for refresh and hides the panel. While active, Update drains newly queued messages into the
 * UITextList whenever CommonData reports an update. The channel buttons switch between all (0) and
 * world (1) and rebuild the list from the stored history. The enter button checks the input
 * against the sensitive-word pattern and sends it on the chosen channel.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChatCtr : MonoBehaviour
{
    private CommonData common;
    private Queue localchat = new Queue();
    /// <summary>
    /// Display filter: 0 shows every type, any other value shows only messages of that type.
    /// </summary>
    private int nChatType = 0;
    /// <summary>
    /// NGUI color tags placed before a line; AddNewLine closes each line with "[-]".
    /// </summary>
    public string SchoolColor = "[00ff00]";
    public string WorldColor = "[00ff00]";
    public string AllColor = "[00ff00]";
    public string SystemColor = "[00ff00]";
    public string MyselfColor = "[00FFFF]";
    public string OtherColor = "[ffffff]";
    private SendMsgInZY sendMsg;
    public UITextList textlist;
    public UIInput uiinput;
    public UILabel QuanBu;
    public UILabel ShiJie;

    private string world = "【世界】";
    private string notic = "【系统】";
    private LoadData Mydata;

    private static Dictionary<string, int> du;

    void Awake()
    {
        GameObject obj = GameObject.Find("DontDestory");
        GameObject zhuyeobj = GameObject.Find("zhuyeMessageMain");
        Mydata = obj.GetComponent<LoadData>();
        sendMsg = zhuyeobj.GetComponent<SendMsgInZY>();
        
        if (obj!=null)
        {
            common = obj.GetComponent<CommonData>();
            common.SetIsUpdataChat(true);
        }
        this.gameObject.SetActive(false);
    }



    void Start()
    {
        return;
    }

    /// <summary>
    /// 设置 频道的类型
    /// </summary>
    /// <param name="nType"></param>
    void SetChatType(int nType)
    {
        nChatType = nType;
    }

    /// <summary>
    /// 添加聊天内容
    /// </summary>
    /// <param name="info"></param>
    void AddNewLine(ChatInfo info)
    {
        // Type 1 lines get a world prefix in the all view and are colored by sender, and type 3
        // lines get a system prefix and the system color. A type 1 line from someone else in the
        // all view reads OtherColor + "【世界】Name：text\n" + "[-]".
        if (info.nType == nChatType || nChatType == 0)
        {
            string str = string.Empty;
            switch (info.nType)
            {
                case 1:
                    str = info.strName + "：" + info.strChat + "\n";
                    if (nChatType == 0)
                    {
                        str = world + str;
                    }
                    // Own messages are recognized by comparing trimmed names with the locally
                    // stored player name, and they use WorldColor.
                    if (info.strName.Trim() == LocatValue.instance.myName.Trim())
                    {
                        str = WorldColor + str + "[-]";
                    }
                    else
                    {
                        str = OtherColor + str + "[-]";
                    }
                    break;
                case 3:
                    str = "：" + info.strChat + "\n";
                    if (nChatType == 0)
                    {
                        str = notic + str;
                    }
                    str = SystemColor + str + "[-]";
                    break;
            }
            textlist.Add(str);
        }
    }

    /// <summary>
    /// 按照类型输出 信息
    /// </summary>
    void RefreshChatByType()
    {
        // Clears the visible list and re-adds every stored message that passes the current filter.
        textlist.Clear();
        localchat = common.GetPreChatList();
        foreach(ChatInfo info in localchat)
        {
            AddNewLine(info);
        }
    }
    /// <summary>
    /// 更新聊天
    /// </summary>
    void RefreshChat()
    {
        // The shared queue, locked as CommonData.AddNewChat locks it on the socket thread.
        Queue refreshQueue = common.GetChatList();
        lock (refreshQueue)
        {
            // Dequeuing while holding the lock means each message is shown once and then leaves
            // the shared queue.
            while (refreshQueue.Count > 0)
            {
                ChatInfo chat = (ChatInfo)refreshQueue.Dequeue();
                AddNewLine(chat);
            }
        }
        return;
    }

    /// <summary>
    /// 强制刷新
    /// </summary>
    void ForceRefreshChat()
    {
        localchat.Clear();
        lock (localchat)
        {
            localchat = common.GetPreChatList();
            // Drops the oldest entries until at most five remain; nine stored messages leave the
            // five newest.
            while (localchat.Count >=6)
            {
                localchat.Dequeue();
            }
            foreach (ChatInfo info in localchat)
            {
                //判断 类型 需要为 0 或者 当前显示的类型
                AddNewLine(info);
            }
        }

    }
    void Update()
    {
        // Messages are drained only when CommonData reports new chat, and the flag is cleared
        // first.
        if (common != null && common.IsNeedUpdateChat())
        {
            common.SetIsUpdataChat(false);
            RefreshChat();
        }
    }

    /// <summary>
    /// 全部 世界的频道的更新
    /// </summary>
    /// <param name="obj"></param>
    void SetChannelClick(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        // Buttons are identified by GameObject name. Any other name keeps the current filter but
        // still rebuilds the list.
        switch (obj.name)
        {
            case "Button_quanbu":
                QuanBu.color = LocatValue.instance.CollorSelect;
                ShiJie.color = LocatValue.instance.CollorNorm;
                nChatType = 0;
                break;
            case "Button_shijie":
                QuanBu.color = LocatValue.instance.CollorNorm;
                ShiJie.color = LocatValue.instance.CollorSelect;
                nChatType = 1;
                break;
            
        }
        RefreshChatByType();
    }

    void SetBackClick(GameObject obj)
    {
        // Hides the panel and tells the main-page component through SendMsg(false).
        if (obj.name == "Button_fanhui")
        {
            this.gameObject.SetActive(false);
            GameObject zhuyeobj = GameObject.Find("zhuyeMessageMain");
            SendMsgInZY zhuyeScript = zhuyeobj.GetComponent<SendMsgInZY>();
            zhuyeScript.SendMsg(false);
        }
        
    }


    void SetEnterClick(GameObject obj)
    {
        // The input is stripped of NGUI symbols and matched against a regex built from LoadData's
        // builder. If replacing matches with nothing changes the length, the text holds a listed
        // word, so it is rejected and the field cleared. Text beginning with "/" is sent
        // unfiltered, but only after passing that check.
        if (obj.name == "Button_huiche" && uiinput != null)
        {
            string str = uiinput.text;
            str =  NGUITools.StripSymbols(str);

            string MyStr =string.Empty ;
            if (str.Trim() == string.Empty)
            {
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "输入字符不能为空!");
            }
            Regex re = new Regex(Mydata.builder.ToString());
            string filtered = re.Replace(str, MyStr);
            if (str.Length != filtered.Length)
            { 
                Debug.Log("str.Length   "+str.Length+"MyStr.Length     "+filtered.Length);

                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "输入字符含有敏感词!\n请重新输入");
                uiinput.text = string.Empty;
                return;
            }
            if (str.StartsWith("/"))
            {
                Debug.Log("GM命令 不屏蔽");

                filtered = str;
            }
            Debug.Log(filtered + "     MyStr ");

            filtered = filtered.Trim();
            // Blank text after trimming sends nothing and puts focus back on the input.
            if (string.IsNullOrEmpty(filtered))
            {
                uiinput.selected = true;
                return;
            }
            if (sendMsg != null)
            {
                // The all channel (0) sends as world (1); other channel values are sent as they
                // are.
                sendMsg.SendChatMsg(filtered, nChatType ==0? 1: nChatType);
                uiinput.text = string.Empty;
            }
            
        }
    }
}
