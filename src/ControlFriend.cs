/*
 * Manage screen for the one friend picked on the friend list; that friend's pid is read from
 * MsgReceipt.clickControlFriID. Start fills in the friend's name and portrait, and enables or dims
 * the donate and absorb buttons from the friend's JingQi flags. The button handlers remove the
 * friend, open a reply mail to them, or send a donate or absorb request. Update watches the
 * player's strength and sets ComChainingDate.GIsChangeAttributePlayer when it changes.
 */
using UnityEngine;
using LitJson;

#region 管理好友
public class ControlFriend : MonoBehaviour
{
    /// <summary>
    /// Donating is blocked once gJQEnrowNum is greater than this. For example, 3 still sends and 4
    /// is refused.
    /// </summary>
    private const int JuanZengMax = 3; // 捐赠精气最大次数
    /// <summary>
    /// Absorbing is blocked once gJQEnrolNum is greater than this. For example, 5 still sends and 6
    /// is refused.
    /// </summary>
    private const int XiNaMax = 5;     // 吸纳精气最大次数

    public GameObject objShowMsg;     // 显示名字的物体
    public GameObject managerFace;    

    private LocatValue playerValue;
    private LoadData cardData;
    private MsgReceipt msgReceiptMgr; // 接收物体
    private MsgSendFriend msgSendToServer;  //发送到服务器
    private GameObject messageMain;
    private ComChainingDate comDate;  //切换场景
    private CommonData comDateMsgBox;  //报错信息
    private int currJingQi;         // 精气
    private string friendName;
    private long currFriendId; 

    UIButton jzBtn;
    UIButton xnBtn;
    UILabel lblTemp;

    public void Start()
    {
        messageMain = GameObject.Find("MessageMain");

        GameObject goDontDestroy = GameObject.Find("DontDestory");
        playerValue = goDontDestroy.GetComponent<LocatValue>();
        cardData = goDontDestroy.GetComponent<LoadData>();

        msgReceiptMgr = goDontDestroy.GetComponent<MsgReceipt>();
        comDate = goDontDestroy.GetComponent<ComChainingDate>();
        comDateMsgBox = goDontDestroy.GetComponent<CommonData>();

        msgSendToServer = messageMain.GetComponent<MsgSendFriend>();

        jzBtn = managerFace.transform.FindChild("Button_juanzengjingqi").GetComponent<UIButton>();
        xnBtn = managerFace.transform.FindChild("Button_xinajingqi").GetComponent<UIButton>();

        FriendsValue fValue = new FriendsValue();
        // If the friend is not found, the id and name are cleared. fValue keeps its default
        // values, and the JingQi checks below read those.
        if (playerValue.GetFriendsValueById(msgReceiptMgr.clickControlFriID, ref fValue))
        {
            managerFace.transform.FindChild("Label_name").GetComponent<UILabel>().text = fValue.friendName.ToString();
            // 朋友的头像,背景设置
            CardData cInfo = new CardData();
            int nCardId = fValue.mainCardID;
            // The star level is read from CardList before GetCard checks the card.
            int starLv = cardData.CardList[nCardId].nStar;            

            if (cardData.GetCard(nCardId, out cInfo))
            {
                // An offline friend keeps the prefab's default portrait and frame.
                if (fValue.isOnLine)
                {
                    managerFace.transform.FindChild("Button/Sprite (yxdiwen)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + cInfo.strIcon) as Texture2D;
                    managerFace.transform.FindChild("Button/Background").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + starLv) as Texture2D;
                }

            }
            else
            {
                Debug.Log("ControlFriend Error");
            }

            friendName = fValue.friendName.ToString(); 
            currFriendId = msgReceiptMgr.clickControlFriID; 
        }
        else
        {   // 角色和人物信息的传递
            currFriendId = 0;
            friendName = null;
        }

        // JingQiFriend 0 disables the absorb button and dims it to 0.3 alpha. Any other value
        // shows the gift message instead.
        if (fValue.JingQiFriend == 0)
        {
            if (xnBtn.transform.FindChild("Background") != null && xnBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>() != null)
            {
                xnBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>().alpha = 0.3f;
            }
            xnBtn.isEnabled = false;
        }
        else if (objShowMsg)
        {
            objShowMsg.transform.GetComponent<UILabel>().text = "你的好友赠送了2点精气";
        }

        // JingQiSelf 1 disables and dims the donate button.
        if (fValue.JingQiSelf == 1)
        {
            jzBtn.isEnabled = false;
            jzBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>().alpha = 0.3f;
        }
        // Strength snapshot that Update compares against.
        currJingQi = playerValue.nowStrength;
    }

    private void Update()
    {
        if (currJingQi != playerValue.nowStrength)
        {
            // Sets the attribute-change flag once per change in strength, not every frame.
            currJingQi = playerValue.nowStrength;
            comDate.GIsChangeAttributePlayer = true;
        }
    }


    /// <summary>
    /// 割袍断义 
    /// </summary>
    void GePaoDuanYiBtnBtn()
    {
        // Sends the delete first, then removes the friend from the local list and returns to the
        // friend screen. If the pid is not in the local list, the screen stays open.
        msgSendToServer.DelPID = msgReceiptMgr.clickControlFriID;
        msgSendToServer.MsgSendToSever(MessageAll.Friend_ControlDel_C2S);
        for (int i = 0; i < playerValue.myFriends.Count; i++)
        {
            if (playerValue.myFriends[i].pid == msgReceiptMgr.clickControlFriID)
            {
                playerValue.myFriends.RemoveAt(i);
                ClickFriend();
                return;
            }
        }
    }

    /// <summary>
    /// 千里传音 
    /// </summary>
    void QianLiChuanYinBtn()
    {
        // Mail state 2, with the friend's id and name, is set before switching to the mail scene.
        comDate.gMailState = 2;
        comDate.gMailReplyId = currFriendId;
        comDate.gMailReplyName = friendName;        
        ManagerController.my.Go(scentype.mail, "mail");
        ManagerController.my.UserMessage.SetActive(false);
    }

    /// <summary>
    /// 捐赠精气 
    /// </summary>
    void JuanZengJingQiBtn()
    {
        if (playerValue.gJQEnrowNum > JuanZengMax)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, cardData.MsgBoxInfoList[MsgBoxInfo.MaxJuanZengTimes].Content);
            jzBtn.isEnabled = false;
            jzBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>().alpha = 0.3f;
            return;
        }
        else
        {
            msgSendToServer.JZJingQiPID = msgReceiptMgr.clickControlFriID;
            msgSendToServer.MsgSendToSever(MessageAll.Friend_JuanZengJingQi_C2S);
            // The button is disabled after a single send, so each visit to this screen can donate
            // only once.
            jzBtn.isEnabled = false;
            jzBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>().alpha = 0.3f;
        }
    }

    /// <summary>
    /// 吸纳精气 
    /// </summary>
    void XiNaJingQiBtn()
    {
        if (playerValue.gJQEnrolNum > XiNaMax)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, cardData.MsgBoxInfoList[MsgBoxInfo.MaxXiNaTimes].Content);
            xnBtn.isEnabled = false;
            xnBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>().alpha = 0.3f;
            return;
        }
        else
        {
            msgSendToServer.XNJingQiPID = msgReceiptMgr.clickControlFriID;
            msgSendToServer.MsgSendToSever(MessageAll.Friend_XiNaJingQi_C2S);
            // Same as donating: one absorb request per visit, then the button is dimmed.
            xnBtn.isEnabled = false;
            xnBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>().alpha = 0.3f;
        }
    }


    void ClickFriend()
    {
        ManagerController.my.Go(scentype.friend, "friend");
    }
}
#endregion 
