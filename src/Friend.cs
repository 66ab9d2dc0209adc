/*
 * Shows the player's friend list in pages of ten, with a count/limit label, a page label and the
 * player's own name. Start gets shared components from the "DontDestory" object and builds page 1.
 * Update rebuilds the current page whenever the shared friend count changes. Each row's manage
 * button sends its click to the message object. ClickControlFriend stores the chosen friend's pid
 * in MsgReceipt.clickControlFriID and then opens the Controlfriend screen, which reads that value.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

#region 好友界面

public class Friend : MonoBehaviour
{
    /// <summary>
    /// Rows per page. It is also the padding threshold: 10 / 2.5 = 4 rows at least.
    /// </summary>
    private const int ONEPAGECOUNTER = 10;                  //一页显示的数量

    public GameObject playerFriend;                         //cellPrefab  
    public Transform itemFriendFather;                      //FriendGrid
    public GameObject UILable_myID;                         //我的ID
    public List<GameObject> itemFriendList;                 //存自己加载的内存副本  
    /// <summary>
    /// Every row RefreshFriend creates, blank padding rows included; each refresh destroys them
    /// all.
    /// </summary>
    public List<GameObject> allFriends;                     //这是存放好友的信息 
    private UIGrid gridFriend;

    // 翻页相关  
    public GameObject lblShowFriendLimit;                   //显示数量   
    public GameObject lblShowPage;                          //显示页数     

    private LocatValue playerValue;                         //存本机数据
    private LoadData loadData;
    private MsgReceipt msgReceiptMgr;                       //消息ID管理类
    private GameObject messageMain;
    private ComChainingDate comDate;                        //切换场景

    /// <summary>
    /// Friend count at the last rebuild; Update compares it with the live count.
    /// </summary>
    private int currFriendCounter;                          //好友数量
    private int currPageCounter;                            // 当前所在页    
    private int clickFaceSeverId;                           // 点击的人头像id，
    /// <summary>
    /// Equals count / 10 + 1 in integer maths. For example, 25 friends give 3 pages.
    /// </summary>
    private int maxPage = 1;                         //总共页数

    public void Start()
    {
        clickFaceSeverId = -1;

        if (itemFriendFather != null)
        {
            gridFriend = itemFriendFather.GetComponent<UIGrid>();
        }

        messageMain = GameObject.Find("friendMessageMain");

        GameObject goDontDestroy = GameObject.Find("DontDestory");
        playerValue = goDontDestroy.GetComponent<LocatValue>();
        loadData = goDontDestroy.GetComponent<LoadData>();
        msgReceiptMgr = goDontDestroy.GetComponent<MsgReceipt>();
        comDate = goDontDestroy.GetComponent<ComChainingDate>();

        currFriendCounter = playerValue.myFriends.Count;
        currPageCounter = 1;
        if (playerValue != null)
        {
            maxPage = playerValue.myFriends.Count / ONEPAGECOUNTER + 1;
        }
        RefreshFriend(currPageCounter);
        ShowFriendLimit();
        ShowPage();
        // Shows the player's own name in the ID label.
        UILable_myID.GetComponent<UILabel>().text = playerValue.myName.ToString();
    }

    private void Update()
    {
        if ((playerValue != null) && (currFriendCounter != playerValue.myFriends.Count))
        {
            currFriendCounter = playerValue.myFriends.Count;
            maxPage = playerValue.myFriends.Count / ONEPAGECOUNTER + 1;
            // Pulls the page back when removed friends leave it past the new last page.
            if (currPageCounter > maxPage)
            {
                currPageCounter = maxPage;
            }
            RefreshFriend(currPageCounter);
            ShowPage();
        }
    }

    /// <summary>
    /// 刷新好友列表
    /// </summary>
    /// <param name="nCurpage">第几页</param>
    private void RefreshFriend(int nCurpage)
    {
        // 删除自己生成的东西  
        for (int i = 0; i < allFriends.Count; i++)
        {
            GameObject.DestroyImmediate(allFriends[i].gameObject);
        }
        allFriends.Clear();
        // Index of the page's first friend, for example 20 for page 3.
        int temp = (nCurpage - 1) * ONEPAGECOUNTER;

        // 刷新列表
        for (int i = 0; temp < playerValue.myFriends.Count && i < ONEPAGECOUNTER; temp++, i ++)
        {
            long keyPid = playerValue.myFriends[temp].pid;
             
            // 得到朋友的数据           
            FriendsValue friendValue = new FriendsValue();
            if (!playerValue.GetFriendsValueById(keyPid, ref friendValue))
            {
                continue;
            }            

            GameObject tempObj;
            CardData cardInfo = new CardData();
            int nCardID = friendValue.mainCardID;
            if (!loadData.GetCard(nCardID, out cardInfo))
            {
                continue;
            }
            int starLv = loadData.CardList[nCardID].nStar;
            tempObj = Instantiate(playerFriend, Vector3.zero, Quaternion.identity) as GameObject;
            // Names the row by the friend's pid. Since the grid sorts children by name, rows are
            // ordered by the pid as a string.
            tempObj.name = keyPid.ToString();
            tempObj.transform.parent = itemFriendFather;

            // 载入数据			
            tempObj.transform.FindChild("Name").GetComponent<UILabel>().text = friendValue.friendName;
            // Online friends show their stats, card portrait and star frame. Offline friends have
            // those labels hidden and get a plain frame and an offline picture.
            if (friendValue.isOnLine)
            {
                tempObj.transform.FindChild("Cardlv").GetComponent<UILabel>().text = friendValue.mainCardLv.ToString();
                tempObj.transform.FindChild("Lv").GetComponent<UILabel>().text = friendValue.friendlv.ToString();
                tempObj.transform.FindChild("Sword").GetComponent<UILabel>().text = friendValue.cardBattleValue.ToString();
                tempObj.transform.FindChild("Lbl_vipdengji").GetComponent<UILabel>().text = friendValue.VipLv.ToString();
                tempObj.transform.FindChild("Sprite (10001)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + cardInfo.strIcon) as Texture2D;
                tempObj.transform.FindChild("Sprite (biankuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + starLv) as Texture2D;
                tempObj.transform.FindChild("Sprite (biankuang)").GetComponent<Press>().target = messageMain;
            }
            else
            {
                tempObj.transform.FindChild("Cardlv").gameObject.SetActive(false);
                tempObj.transform.FindChild("Lv").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sword").gameObject.SetActive(false);
                tempObj.transform.FindChild("Lbl_vipdengji").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sprite (vip)").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sprite (bishoutu)").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sprite (LV1)").gameObject.SetActive(false);
                tempObj.transform.FindChild("Sprite (biankuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SNKUANG) as Texture2D;
                tempObj.transform.FindChild("Sprite (10001)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "OffLinePic") as Texture2D;
            }
            // The manage button is wired for online and offline friends alike.
            tempObj.transform.FindChild("Button_guanli").GetComponent<Press>().target = messageMain;
            tempObj.transform.localScale = new Vector3(1, 1, 1);

            tempObj.gameObject.SetActive(true);
            gridFriend.repositionNow = true;
            gridFriend.sorted = true;
            allFriends.Add(tempObj);
        }        

        // Pads short pages with blank rows up to four. For example, no friends gives four blanks.
        if (allFriends.Count < ONEPAGECOUNTER / 2.5f)
        {
            int nLenth = (int) (ONEPAGECOUNTER / 2.5f) - allFriends.Count;
            for (int i = 0; i < nLenth; i++)
            {
                GameObject tempObj = Instantiate(playerFriend, Vector3.zero, Quaternion.identity) as GameObject;
                for (int j = 0; j < tempObj.transform.childCount; j++ )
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
        if (currPageCounter > 1)
        {
            currPageCounter--;
            ShowPage();
            RefreshFriend(currPageCounter);
        }
    }

    /// <summary>
    /// 点击右箭头
    /// </summary>
    void RightArrow()
    {
        if (currPageCounter < maxPage)
        {
            currPageCounter++;
            ShowPage();
            RefreshFriend(currPageCounter);
        }
    }

    /// <summary>
    /// 点击添加好友
    /// </summary>
    void ClickAddFriend()
    {
        ManagerController.my.Go(scentype.Addfriend, "Addfriend");
    }

    /// <summary>
    /// 推荐的好友
    /// </summary>
    void ClickRecommendFriend()
    {
        ManagerController.my.Go(scentype.Recommendfriend, "Recommendfriend");
    }

    /// <summary>
    /// 点击管理按钮
    /// </summary>
    void ClickControlFriend(GameObject objGame)
    {
        FriendsValue friendsInfo = null;
        // objGame is the manage button. The friend's name is read from the "Name" label in its
        // parent row.
        UILabel[] tempLuList = objGame.transform.parent.GetComponentsInChildren<UILabel>();
        foreach (UILabel uLabel in tempLuList)
        {
            if (uLabel.name == "Name")
            {
                // A match stores the pid that ControlFriend.Start reads.
                if (playerValue.GetFriendsValueByName(uLabel.text, ref friendsInfo))
                {
                    msgReceiptMgr.clickControlFriID = friendsInfo.pid;
                }
                else Debug.Log("ClickAgreeAddFriend失败");
                // Opens the manage screen even when the lookup fails, and in that case
                // clickControlFriID keeps its earlier value.
                ManagerController.my.Go(scentype.Controlfriend, "Controlfriend");
                break;
            }
        }
    }
    #endregion

    #region 页数相关
    // 显示人数  
    void ShowFriendLimit()
    {
        // Shown as "friends/limit", with the limit taken from gFriendMax.
        int tempTotalCounter = 1;
        if (playerValue != null)
        {
            tempTotalCounter = playerValue.myFriends.Count;
        }
        string strLabel = tempTotalCounter.ToString() + "/" + playerValue.gFriendMax.ToString();
        if (lblShowFriendLimit)
        {
            lblShowFriendLimit.GetComponent<UILabel>().text = strLabel;
        }
    }

    /// <summary>
    /// 显示页数
    /// </summary>
    void ShowPage()
    {
        // Shown as "current/total", for example "1/3".
        string strPage = currPageCounter.ToString() + "/" + maxPage.ToString();
        if (lblShowPage)
        {
            lblShowPage.GetComponent<UILabel>().text =  strPage;
        }
    }
    #endregion

    void ClickCardFace(GameObject objGame)
    { 
       
    }
}
#endregion
