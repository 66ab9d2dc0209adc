/*
 * Shows the local player's pending friend applications in pages of ten, and lets the player search
 * for a player by name, accept or refuse applications, and move to other friend screens. Start
 * gets shared components from the "DontDestory" object, works out the page count and builds the
 * first page. Update checks the shared application list and the search-result field every frame,
 * and rebuilds rows or shows a message box when either changes. RefreshAddFriend destroys the
 * current rows and creates one prefab row per application on the page. The row buttons send their
 * clicks to the message object. SearchBtn stores the searched name in pidTemp, which
 * AddSearchFriend later sends when the player confirms.
 */
using UnityEngine;
using System.Collections.Generic;

#region 添加好友

using LitJson;
using JsonFx.Json;
using System;

public class AddFriend : MonoBehaviour
{
    /// <summary>
    /// Rows per page. It is also the padding threshold: ONEPAGECOUNTER / 2.5 = 4, so a page always
    /// shows at least four rows.
    /// </summary>
    private const int ONEPAGECOUNTER = 10;                  //一页显示的数量
    public GameObject playerFriendPrefab;                   //cellPrefab  
    public Transform itemFriendFather;                      //FriendGrid
    public List<GameObject> itemFriendList;                 //存自己加载的内存副本。          
    /// <summary>
    /// Every row RefreshAddFriend creates, blank padding rows included, so the next refresh can
    /// destroy them all.
    /// </summary>
    public List<GameObject> allFriends;
    private UIGrid gridFriend;
    public string searchFriendName;                         //输入查找的ID号

    // 翻页相关  
    public GameObject lblShowPage;                          //显示页数  

    /// <summary>
    /// Shared player data from the persistent object. The application list, friend list, own name
    /// and search-result name all live here.
    /// </summary>
    private LocatValue playerValue;                         //存本机数据
    private LoadData cardData;

    private UIInput searchInput;
    private GameObject messageMain;
    private MsgSendFriend msgSendToServer;                 //发送到服务器
    private CommonData comDateMsgBox;                      //报错信息
    private ComChainingDate comDate;                       //切换场景

    /// <summary>
    /// 1-based index of the page on screen; Update clamps it to maxPage.
    /// </summary>
    private int currPageCounter;                      //当前页数         
    /// <summary>
    /// Application count seen at the last rebuild. Update compares it with the live count to tell
    /// when to rebuild.
    /// </summary>
    private int currApplyCounter;
    /// <summary>
    /// Equals count / 10 + 1 in integer maths. For example, 0 or 9 applications give 1 page, and 10
    /// give 2.
    /// </summary>
    private int maxPage;                              //总共页数 

    /// <summary>
    /// Name taken from the search box. SearchBtn sets it and AddSearchFriend sends it, so a search
    /// must happen before a confirm.
    /// </summary>
    private string pidTemp;

    public void Start()
    {
        searchFriendName = null;

        if (itemFriendFather != null)
        {
            gridFriend = itemFriendFather.GetComponent<UIGrid>();
        }
        if (gridFriend == null)
        {
            Debug.Log("No Find itemFriendFather <UIGrid>");
        }

        // Fixed scene path. If the hierarchy changes, Find returns null and this line throws.
        searchInput = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Addfriend/TopPanel/Input").transform.GetComponent<UIInput>();
        messageMain = GameObject.Find("AddfriendMessageMain");

        // The persistent object carries every shared data component used below.
        GameObject go = GameObject.Find("DontDestory");
        playerValue = go.GetComponent<LocatValue>();
        cardData = go.GetComponent<LoadData>();

        msgSendToServer = messageMain.GetComponent<MsgSendFriend>();
        comDateMsgBox = go.GetComponent<CommonData>();
        comDate = go.GetComponent<ComChainingDate>();

        if (playerValue != null)
        {
            maxPage = playerValue.myApplyFriends.Count / ONEPAGECOUNTER + 1;
        }
        currPageCounter = 1;
        // Taking the count before the first build stops Update from rebuilding again on its first
        // frame.
        currApplyCounter = playerValue.myApplyFriends.Count;
        RefreshAddFriend(currPageCounter);
        ShowPage();
    }

    private void Update()
    {
        if (playerValue != null)
        {
            // A change in the application count, such as after AgreeRequest or RefuseRequest
            // removes an entry, triggers a rebuild of the current page.
            if (currApplyCounter != playerValue.myApplyFriends.Count)
            {
                currApplyCounter = playerValue.myApplyFriends.Count;
                maxPage = playerValue.myApplyFriends.Count / ONEPAGECOUNTER + 1;
                // If the list shrank, the current page is pulled back to the new last page. For
                // example, page 2 with the count dropping from 10 to 9 goes to page 1.
                if (currPageCounter > maxPage)
                {
                    currPageCounter = maxPage;
                }
                RefreshAddFriend(currPageCounter);
                ShowPage();
            }

            // strSearchName works as a one-shot result. Empty means nothing is pending, "None"
            // means no player was found, and any other value is the found name. Each branch clears
            // it, so each box shows only once.
            if (playerValue.strSearchName != string.Empty && playerValue.strSearchName != "None")
            {
                // Shows a confirm box with the found name. It passes this object and the name
                // AddSearchFriend as the handler to call on confirm.
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure,
                    string.Format(cardData.MsgBoxInfoList[MsgBoxInfo.GetPlayerAddFriend_1].Content, playerValue.strSearchName),
                    gameObject,
                    "AddSearchFriend");
                playerValue.strSearchName = string.Empty;
            }
            else if (playerValue.strSearchName != string.Empty && playerValue.strSearchName == "None")
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, cardData.MsgBoxInfoList[MsgBoxInfo.NoPlayerWrongID].Content);
                playerValue.strSearchName = string.Empty;
            }
        }
    }

    /// <summary>
    /// 添加搜索到的好友 
    /// </summary>
    void AddSearchFriend()
    {
        // Uses the Unity object truth test, so a missing MsgSendFriend component skips the send.
        if (msgSendToServer)
        {
            // 切换
            msgSendToServer.AddApplyPID = pidTemp;
            msgSendToServer.MsgSendToSever(MessageAll.Friend_RecAddFri_C2S);
            // Hides the confirm box once the add request has been sent.
            comDateMsgBox.msgBoxCtr.SetMessageBoxActive(false);
        }
    }

    /// <summary>
    /// 点击搜索按钮
    /// </summary>
    void ClickSearchFriend()
    {
        Debug.Log("ClickSearchFriend");
    }

    /// <summary>
    /// 刷新请求好友列表
    /// </summary>
    /// <param name="nCurpage">第几页</param>
    private void RefreshAddFriend(int nCurpage)
    {
        // 删除自己生成的东西  
        for (int i = 0; i < allFriends.Count; i++)
        {
            GameObject.DestroyImmediate(allFriends[i].gameObject);
        }
        allFriends.Clear();

        // Index of the page's first application. Page 1 starts at 0, page 2 at 10.
        int temp = (nCurpage - 1) * ONEPAGECOUNTER;

        // 刷新列表  
        Vector3 vTemp = Vector3.zero;
        // Stops at the end of the list or after ten slots. The increments run on continue too, so
        // a skipped application still uses a slot and the page shows fewer rows.
        for (int i = 0; temp < playerValue.myApplyFriends.Count && i < ONEPAGECOUNTER; temp++, i++)
        {
            long keyPid = playerValue.myApplyFriends[temp].pid;
            ApplyFriendsInf friendValue = new ApplyFriendsInf();
            // An application with no details in the player data is left out.
            if (! playerValue.GetApplyFriendsValueById(keyPid, ref friendValue))
                continue;

            GameObject tempObj;
            CardData cardInfo = new CardData();
            int nCardID = friendValue.mainCardID;
            // An application whose main card is not in the card data is left out.
            if (!cardData.GetCard(nCardID, out cardInfo))
                continue;

            tempObj = Instantiate(playerFriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // Names the row by its position in the whole list. The grid is set to sorted below,
            // and NGUI sorts children by name.
            tempObj.name = temp.ToString();
            tempObj.transform.parent = itemFriendFather;

            tempObj.transform.FindChild("Name").GetComponent<UILabel>().text = friendValue.friendName.ToString();
            // An online applicant shows level, card level, battle value, VIP level, card portrait
            // and a star frame. An offline one gets those labels hidden, an offline picture, and
            // only the refuse button.
            if (friendValue.isOnline == 1)
            { 
                tempObj.transform.FindChild("Cardlv").GetComponent<UILabel>().text = friendValue.mainCardLv.ToString();
                tempObj.transform.FindChild("Lv").GetComponent<UILabel>().text = friendValue.friendlv.ToString();
                tempObj.transform.FindChild("Sword").GetComponent<UILabel>().text = friendValue.cardBattleValue.ToString();
                tempObj.transform.FindChild("Label_vipdengji").GetComponent<UILabel>().text = friendValue.VipLv.ToString();
                tempObj.transform.FindChild("Sprite (10001)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + cardInfo.strIcon) as Texture2D;
                // The star level of the main card picks the frame texture; the star number is
                // added to the resource path.
                int starLv = cardData.CardList[nCardID].nStar;
                tempObj.transform.FindChild("Sprite (kuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + starLv) as Texture2D;
                // Sends the refuse, accept and frame clicks to the message object.
                tempObj.transform.FindChild("Button_jujue").GetComponent<UIButton>().GetComponent<Press>().target = messageMain;
                tempObj.transform.FindChild("Button_tongyi").GetComponent<Press>().target = messageMain;
                tempObj.transform.FindChild("Sprite (kuang)").GetComponent<Press>().target = messageMain;
            }
            else
            {
                tempObj.transform.FindChild("Cardlv").gameObject.SetActive(false);
                tempObj.transform.FindChild("Lv").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sprite (LV1)").gameObject.SetActive(false);
                tempObj.transform.FindChild("Label_ji").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sword").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sprite (bishoutu)").gameObject.SetActive(false);
                tempObj.transform.FindChild("Label_vipdengji").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sprite (vip)").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sprite (10001)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "OffLinePic") as Texture2D;
                tempObj.transform.FindChild("Button_tongyi").gameObject.SetActive(false);
                tempObj.transform.FindChild("Button_jujue").GetComponent<Press>().target = messageMain;
            }

            // Parenting can change scale and depth, so scale goes back to 1 and local z back to 0.
            tempObj.transform.localScale = new Vector3(1, 1, 1);
            vTemp = tempObj.transform.localPosition;
            vTemp.z = 0;
            tempObj.transform.localPosition = vTemp;

            tempObj.gameObject.SetActive(true);
            // Asks the grid to lay out and sort its children again after this row is added.
            gridFriend.repositionNow = true;
            gridFriend.sorted = true;
            allFriends.Add(tempObj);
        }

        // Pads short pages with blank rows up to four. For example, one real row adds three
        // blanks.
        if (allFriends.Count < ONEPAGECOUNTER / 2.5f)
        {
            int nLenth = (int)(ONEPAGECOUNTER / 2.5f) - allFriends.Count;
            for (int i = 0; i < nLenth; i++)
            {
                GameObject tempObj = Instantiate(playerFriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                // Each child of a blank row is hidden except Cardlv, which is turned back on
                // below.
                for (int j = 0; j < tempObj.transform.childCount; j++)
                {
                    tempObj.transform.GetChild(j).gameObject.SetActive(false);
                }
                tempObj.transform.FindChild("Cardlv").gameObject.SetActive(true);
                tempObj.transform.parent = itemFriendFather;

                tempObj.transform.localScale = new Vector3(1, 1, 1);

                gridFriend.repositionNow = true;
                gridFriend.sorted = true;
                allFriends.Add(tempObj);
            }
        }
    }

    #region 按钮相关

    /// <summary>
    /// 点击左箭头
    /// </summary>
    void LeftArrow()
    {
        // Page is updated before rebuilding so the label and rows agree.
        if (currPageCounter > 1)
        {
            // Has no effect on page 1.
            currPageCounter--;
            ShowPage();
            RefreshAddFriend(currPageCounter);
        }
    }

    /// <summary>
    /// 点击右箭头
    /// </summary>
    void RightArrow()
    {
        // Has no effect on the last page.
        if (currPageCounter < maxPage)
        {
            currPageCounter++;
            ShowPage();
            RefreshAddFriend(currPageCounter);
        }
    }

    /// <summary>
    /// 搜索按名字
    /// </summary>
    void SearchBtn()
    {
        // The checks run in this order: empty input, your own name, then an existing friend. Each
        // failing check shows its error and stops. If all pass, a search request goes to the
        // server, and the result comes back through strSearchName in Update.
        searchFriendName = searchInput.text;

        if (searchInput.text == null || searchFriendName.Length == 0)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, cardData.MsgBoxInfoList[MsgBoxInfo.PutFriendID].Content);
            return;
        }

        // Kept so AddSearchFriend can send the same name after confirmation.
        pidTemp = searchFriendName;

        // 自己搜索自己
        if (pidTemp == playerValue.myName)
        {
            comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, cardData.MsgBoxInfoList[MsgBoxInfo.AddFriendWithoutMySelf].Content);
            return;
        }

        // 搜索已有的好友
        for (int i = 0; i < playerValue.myFriends.Count; i++)
        {
            // Exact, case-sensitive match against each current friend's name.
            if (playerValue.myFriends[i].friendName == pidTemp)
            {
                comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, cardData.MsgBoxInfoList[MsgBoxInfo.AlreadyYourFriend].Content);
                return;
            }
        }

        // 发送到服务器
        if (msgSendToServer)
        {
            // 切换
            msgSendToServer.SearchPID = pidTemp;
            msgSendToServer.MsgSendToSever(MessageAll.Friend_SearchId_C2S);
        }
    }

    /// <summary>
    /// 同意好友添加申请   
    /// 通过 Name 搜索其父物体下的内容 LabelPID
    /// </summary>
    void AgreeRequest(GameObject objGame)
    {
        ApplyFriendsInf friendsInfo = null;
        // objGame is the clicked button. The applicant's name is read from the "Name" label among
        // its parent row's labels.
        UILabel[] tempLuList = objGame.transform.parent.GetComponentsInChildren<UILabel>();
        foreach (UILabel uLabel in tempLuList)
        {
            if (uLabel.name == "Name")
            {
                // Matches the applicant by display name, then sends the accept with that
                // applicant's pid.
                if (playerValue.GetApplyFriendsValueByName(uLabel.text, ref friendsInfo))
                {
                    msgSendToServer.AgreePID = friendsInfo.pid;
                    msgSendToServer.MsgSendToSever(MessageAll.Friend_AddAgreeFri_C2S);
                    for (int i = 0; i < playerValue.myApplyFriends.Count; i++)
                    {
                        if (playerValue.myApplyFriends[i].pid == friendsInfo.pid)
                        {
                            // Removing the entry locally changes the count, so Update rebuilds the
                            // page on the next frame.
                            playerValue.myApplyFriends.RemoveAt(i);
                            return;
                        }
                    }
                }
                else Debug.Log("AgreeRequest失败");
                // Only the first "Name" label found is used, whether or not the lookup succeeded.
                break;
            }
        }
    }

    /// <summary>
    /// 拒绝好友添加申请 
    /// 通过 Name 搜索其父物体下的内容 LabelPID
    /// </summary>
    void RefuseRequest(GameObject objGame)
    {
        ApplyFriendsInf friendsInfo = null;
        // Works like AgreeRequest but sends a refuse message.
        UILabel[] tempLuList = objGame.transform.parent.GetComponentsInChildren<UILabel>();
        foreach (UILabel uLabel in tempLuList)
        {
            if (uLabel.name == "Name")
            {
                if (playerValue.GetApplyFriendsValueByName(uLabel.text, ref friendsInfo))
                {
                    msgSendToServer.RefusePID = friendsInfo.pid;
                    msgSendToServer.MsgSendToSever(MessageAll.Friend_AddRefuseFri_C2S);
                    for (int i = 0; i < playerValue.myApplyFriends.Count; i++)
                    {
                        if (playerValue.myApplyFriends[i].pid == friendsInfo.pid)
                        {
                            playerValue.myApplyFriends.RemoveAt(i);
                            // As in AgreeRequest, removing the entry makes Update rebuild the
                            // rows.
                            return;
                        }
                    }
                }
                else Debug.Log("RefuseRequest失败");
                break;
            }
        }
    }

    /// <summary>
    /// 我的好友按钮
    /// </summary>
    void ClickFriend()
    {
        ManagerController.my.Go(scentype.friend, "friend");
    }

    /// <summary>
    /// 推荐的好友
    /// </summary>
    void ClickRecommendFriend()
    {
        ManagerController.my.Go(scentype.Recommendfriend, "Recommendfriend");
    }
    #endregion

    #region 页数相关

    /// <summary>
    /// 显示页数
    /// </summary>
    void ShowPage()
    {
        // Shown as "current/total", for example "2/3".
        string strPage = currPageCounter.ToString() + "/" + maxPage.ToString();
        if (lblShowPage)
        {
            lblShowPage.GetComponent<UILabel>().text = strPage;
        }
    }
    #endregion

    #region 判断是否是数字

    //判断是否是numeric，如果字符串中的每一个字符都是数字（0-9），那么当把字符串转换成ascll的时候它的数值大小都会在48～57
    //这样满足这个条件的通过isnumeric函数判断它是否是数字（函数返回值是一个bool类型，true/false），如果函数值的返回值是true就是一个数字，如果返回值是false那么字符串则不是一个数字。

    private bool IsNumeric(string strValue)
    {
        //如果为空字符串
        if (strValue.Length == 0 || strValue == null)
        {
            return false;
        }

        // ASCIIEncoding turns any non-ASCII character into '?' (63), so such input fails the 48 to
        // 57 digit test.
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

        byte[] btTemp = encoding.GetBytes(strValue);

        foreach (byte NewBtTemp in btTemp)
        {
            if (!(NewBtTemp >= 48 && NewBtTemp <= 57)) return false;
        }
        return true;
    }
    #endregion

    void ClickCardFace(GameObject objGame)
    {

    }
}
#endregion
