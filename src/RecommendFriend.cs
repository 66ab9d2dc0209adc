/*
 * Shows recommended players from LocatValue.myRecommendFriends, ten per page. Start gets the
 * shared components, asks the server to refresh the list and draws page 1. Update watches the list
 * count and redraws the current page whenever the count changes, keeping the page number in range.
 * RefreshRecommendFriend destroys the previous rows and builds prefab rows for the page. It skips
 * players whose name also appears in myApplyFriends and pads the list with blank rows up to four.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecommendFriend : MonoBehaviour
{
    //页面显示人数
    const int ONEPAGECOUNTER = 10;

    public GameObject playerFriendPrefab;
    public Transform itemFriendFather;
    public List<GameObject> itemFriendList;
    /// <summary>
    /// This holds every row now under the grid, padding rows included. All of them are destroyed at
    /// the start of the next refresh.
    /// </summary>
    public List<GameObject> allFriends;//所有推荐好友
    public GameObject lblShowPage;
    private UIGrid gridFriend;
    LocatValue playerValue;
    LoadData cardData;
    GameObject messageMain;
    ComChainingDate comDate;
    MsgSendFriend msgSendToServer;

    //推荐当前显示页 
    int currPageCounter;
    /// <summary>
    /// This is the count from the last redraw. Update compares it with the live list to decide when
    /// to redraw.
    /// </summary>
    int currRecommendCounter;
    int maxPage;

    public void Start()
    {
        if (itemFriendFather != null)
        {
            gridFriend = itemFriendFather.GetComponent<UIGrid>();
        }
        messageMain = GameObject.Find("RecommendfriendMessageMain");
        GameObject objMD = GameObject.Find("DontDestory");
        playerValue = objMD.GetComponent<LocatValue>();
        cardData = objMD.GetComponent<LoadData>();
        comDate = objMD.GetComponent<ComChainingDate>();
        msgSendToServer = messageMain.GetComponent<MsgSendFriend>();

        currPageCounter = 1;
        // The count is stored before the refresh request is sent, so any later change in the
        // list's count makes Update redraw.
        currRecommendCounter = playerValue.myRecommendFriends.Count;
        if (playerValue != null)
        {
            // For example, 25 recommendations give 25 / 10 + 1 = 3 pages, and an empty list gives
            // 1 page.
            maxPage = playerValue.myRecommendFriends.Count / ONEPAGECOUNTER + 1;
        }

        ClickRefreshBtn();
        RefreshRecommendFriend(currPageCounter);
        ShowPage();
    }

    void Update()
    {
        if (playerValue != null)
        {
            // Only the count is compared, so a list replaced by one of the same length is not
            // redrawn.
            if (currRecommendCounter != playerValue.myRecommendFriends.Count)
            {
                maxPage = playerValue.myRecommendFriends.Count / ONEPAGECOUNTER + 1;
                // For example, if the count drops from 25 to 5 while page 3 is shown, maxPage
                // becomes 1 and the page moves back to 1.
                if (currPageCounter > maxPage)
                {
                    currPageCounter = maxPage;
                }
                RefreshRecommendFriend(currPageCounter);
                currRecommendCounter = playerValue.myRecommendFriends.Count;
                ShowPage();
            }            
        }
    }
    /// <summary>
    /// 根据data数据刷新显示好友列表，调用prefab实例化,nCurpage ,1开始
    /// </summary>
    private void RefreshRecommendFriend(int nCurpage)
    {
        for (int i = 0; i < allFriends.Count; ++i)
        {
            // DestroyImmediate removes the old rows at once, so the grid does not repositon them
            // alongside the new rows built in the same frame.
            DestroyImmediate(allFriends[i].gameObject);
        }
        allFriends.Clear();
        if (allFriends.Count > 0)
        {
            allFriends.Clear();
        }

        // Pages start at 1. Page 2 starts at index 10 and covers entries 10 to 19.
        int nIndex = (nCurpage - 1) * ONEPAGECOUNTER;
        Vector3 zLarge;
        zLarge = new Vector3();
        Vector3 posPos = Vector3.zero;
        // Both counters advance even when an entry is skipped, so a skipped entry still uses one
        // of the ten slots. A page can therefore show fewer than ten rows.
        for (int index = 0; nIndex < playerValue.myRecommendFriends.Count && index < ONEPAGECOUNTER; ++nIndex, ++index)
        {
            long nfriendID = playerValue.myRecommendFriends[nIndex].pid;
            RecommendFriendsValue friendValue = new RecommendFriendsValue();
            if (playerValue.GetRecommendFriendsValueById(nfriendID, ref friendValue))
            {
                CardData cardValue = new CardData();
                int cardid = friendValue.mainCardID;
                if (!cardData.GetCard(cardid, out cardValue))
                {
                    continue;
                }
                // The star count is read from CardList by card id and appended to RN_SKUANG below.
                int cardSta = cardData.CardList[cardid].nStar;

                zLarge.z += -(nIndex + 1);

                GameObject friend = Instantiate(playerFriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                // Players already in the apply list, matched by name, get no row.
                for (int i = 0; i < playerValue.myApplyFriends.Count; i++)
                {
                    ApplyFriendsInf applyfriendValue = new ApplyFriendsInf();
                    if (playerValue.GetApplyFriendsValueById(playerValue.myApplyFriends[i].pid, ref applyfriendValue))
                    {
                        if (friendValue.friendName == applyfriendValue.friendName)
                        {
                            // Destroy only takes effect at the end of the frame, so the row is
                            // dropped here and skipped below.
                            Destroy(friend.gameObject);
                            friend = null;
                            break;
                        }
                    }
                }
                if (friend == null)
                {
                    continue;
                }
                // Each row is named after its list index, and the grid orders by name when sorted
                // is set.
                friend.name = nIndex.ToString();
                friend.transform.FindChild("Cardlv").GetComponent<UILabel>().text = friendValue.mainCardLv.ToString();

                friend.transform.FindChild("Label_lv").GetComponent<UILabel>().text = friendValue.friendlv.ToString();
                friend.transform.FindChild("Label_name").GetComponent<UILabel>().text = friendValue.friendName.ToString();
                friend.transform.FindChild("Label_zhanli").GetComponent<UILabel>().text = friendValue.cardBattleValue.ToString();
                // Each of these child names must exist in the prefab, or FindChild returns null
                // and the GetComponent call fails.
                friend.transform.FindChild("Sprite (10001)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + cardValue.strIcon) as Texture2D;
                friend.transform.FindChild("Sprite (biankuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + cardSta) as Texture2D;
                friend.transform.FindChild("Sprite (biankuang)").GetComponent<Press>().target = messageMain;

                friend.transform.FindChild("Button_tianjia").GetComponent<Press>().target = messageMain;
                posPos = friend.transform.FindChild("Button_tianjia").position;
                // The add button's z is set to -(nIndex + 1). For example, index 0 gets -1 and
                // index 9 gets -10.
                posPos.z = -(nIndex + 1);
                friend.transform.FindChild("Button_tianjia").position = posPos;

                friend.transform.localPosition = new Vector3(0, 0, 0);
                // The local position is set before reparenting and the scale after. Reparenting
                // through transform.parent keeps the world transform, so the scale is reset to 1
                // afterward.
                friend.transform.parent = itemFriendFather;
                friend.transform.localScale = new Vector3(1, 1, 1);
                friend.gameObject.SetActive(true);

                gridFriend.sorted = true;
                gridFriend.repositionNow = true;

                allFriends.Add(friend);
            }
        }

        // At least four rows are always shown. For example, one real row adds three blank rows,
        // which hide every child except "Cardlv".
        if (allFriends.Count < 4)
        {
            int addCount = 4 - allFriends.Count;
            for (int a = 0; a < addCount; a++)
            {
                GameObject friend = Instantiate(playerFriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                for (int j = 0; j < friend.transform.childCount; ++j)
                {
                    friend.transform.GetChild(j).gameObject.SetActive(false);
                }
                friend.transform.FindChild("Cardlv").gameObject.SetActive(true);
                friend.transform.parent = itemFriendFather;
                friend.transform.localScale = new Vector3(1, 1, 1);

                gridFriend.repositionNow = true;
                gridFriend.sorted = true;

                allFriends.Add(friend);
            }
        }
    }

    #region 处理页面交换
    /// <summary>
    /// 处理翻页操作
    /// </summary>
    private void LeftArrow()
    {
        // Page 1 is the lower bound. The page text is updated before the rows are rebuilt.
        if (currPageCounter > 1)
        {
            --currPageCounter;
            ShowPage();
            RefreshRecommendFriend(currPageCounter);
        }
    
    }
    /// <summary>
    /// 处理互动U-I操作
    /// </summary>
    private void RightArrow()
    {
        if (currPageCounter < maxPage)
        {
            ++currPageCounter;
            ShowPage();
            RefreshRecommendFriend(currPageCounter);
        }

    }
    #endregion

    #region 处理点击按钮方法
    private void ClickAgreeAddFriend(GameObject objGame)
    {
        RecommendFriendsValue friendValue = null;
        // The player is found by the "Label_name" text in the clicked button's parent row. The add
        // request sends that name, and the entry is then removed from myRecommendFriends. The
        // lower count makes Update redraw.
        foreach (UILabel label in objGame.transform.parent.GetComponentsInChildren<UILabel>())
        {
            if (label.name == "Label_name")
            {
                if (playerValue.GetRecommendFriendsValueByName(label.text, ref friendValue))
                {
                    msgSendToServer.AddApplyPID = friendValue.friendName;
                    msgSendToServer.MsgSendToSever(MessageAll.Friend_RecAddFri_C2S);
                    for (int i = 0; i < playerValue.myRecommendFriends.Count; ++i)
                    {
                        if (playerValue.myRecommendFriends[i].pid == friendValue.pid)
                        {
                            playerValue.myRecommendFriends.RemoveAt(i);
                            return;
                        }
                    }
                }
                else
                {
                    Debug.Log("ClickAgreeAddFriend失败");
                }
                // The method returns after the first "Label_name", found or not, so the final log
                // runs only when the row has no such label.
                return;
            }
        }
        Debug.Log("同意添加好友");
    }
    private void ClickRefreshBtn()
    {
        // msgSendToServer is set in Start just before this call. The test only checks that a
        // MsgSendFriend was found on messageMain.
        if (msgSendToServer)
        {
            msgSendToServer.MsgSendToSever(MessageAll.Friend_RefreshRecBtn_C2S);
        }
        Debug.Log("点击刷新好友按钮");
    }

    private void ClickFriend()
    {
        ManagerController.my.Go(scentype. friend, "friend", 0);
    }

    private void ClickAddFriend()
    {
        ManagerController.my.Go(scentype.Addfriend, "Addfriend", 0);
    }
    private void ShowPage()
    {
        // For example, page 2 of 3 shows "2/3".
        string currPageText = currPageCounter.ToString() + "/" + maxPage.ToString();
        if (lblShowPage)
        {
            lblShowPage.GetComponent<UILabel>().text = currPageText;
        }
    }
    /// <summary>
    /// Row-face clicks are accepted and ignored.
    /// </summary>
    private void ClickCardFace(GameObject objGame)
    {

    }

    #endregion
}
