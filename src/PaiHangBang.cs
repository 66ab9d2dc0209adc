/*
 * Drives the ranking screen. Click handlers set comData.nRankType and ask MsgSendPaiHangBang for a
 * page of ranks, and Update waits for comData.bRefesh before rebuilding rows from
 * playerValue.RankListDatas. Type 1 builds level rows, 2 battle rows and 3 activity rows, each
 * from its own prefab. Every spawned row is kept in AllDatas and destroyed before the next build,
 * so only one page of rows exists at a time. nCurPage and the request range move together in steps
 * of 20, and nBackTo decides where the back button leads.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaiHangBang : MonoBehaviour
{
    /// <summary>
    /// 界面信息初始化
    /// 点击按钮：个人排行榜、活动排行榜、返回
    /// 活动排行榜
    /// </summary>
    const int PAGENUM = 20;
    /// <summary>
    /// The parents of LevelList and BattleList must carry colliders, because the handlers below
    /// switch them on and off and would throw on a missing one.
    /// </summary>
    public GameObject LevelList;
    public GameObject BattleList;
    public GameObject WealthList;
    public GameObject ChuMoList;

    public GameObject paiHangBang;
    public GameObject GeRenBang;
    public GameObject HuoDongBang;

    public GameObject LevelPrefab;
    public GameObject BattlePrefab;
    public GameObject ChuMoPrefab;

    public Transform ItemParent;
    public UIGrid GridPanel;

    public Transform ActivityParent;
    public UIGrid ActivityGridPanel;

    public GameObject m_goArr_Left;
    public GameObject m_goArr_Right;


    public GameObject Arrows;

    /// <summary>
    /// Back target: 1 leaves for the main scene, 2 closes the personal board and 3 closes the
    /// activity board.
    /// </summary>
    private int nBackTo;
    /// <summary>
    /// Rows from the last build. They are removed with DestroyImmediate, so old rows are gone
    /// before new ones are parented in the same frame.
    /// </summary>
    private List<GameObject> AllDatas;

    private LocatValue playerValue;
    private LoadData loadData;

    private GameObject messageMain;
    private ComChainingDate comData;
    CommonData comdata;

    private MsgSendPaiHangBang sendMsg;

    public  SpringPanel GeRenPanel;
    public  SpringPanel HuoDongPanel;

    MessageBoxCtr msgCtr;

    /// <summary>
    /// Stays between 1 and 5: OnPageDown stops at 5 and OnPageUp stops at 1.
    /// </summary>
    private int nCurPage;           //榜单钟当前页页数
    int ILevelPaihangbang_Page;
    int IBattlePaihangbang_Page;

    /// <summary>
    /// Requires objects named DontDestory and paihangbangMessageMain with the listed components; a
    /// missing one makes the following lookups throw.
    /// </summary>
    public void Awake()
    {
        AllDatas = new List<GameObject>();
       
        
        GameObject cdObj = GameObject.Find("DontDestory");
        playerValue = cdObj.GetComponent<LocatValue>();
        comdata = cdObj.GetComponent<CommonData>(); 
        loadData = cdObj.GetComponent<LoadData>();


        messageMain = GameObject.Find("paihangbangMessageMain");
        sendMsg = messageMain.GetComponent<MsgSendPaiHangBang>();
        comData = cdObj.GetComponent<ComChainingDate>();

        msgCtr = cdObj.GetComponent<CommonData>().msgBoxCtr;
        nBackTo = 1;
        comData.m_nCurPage = 1;
        nCurPage = 1;

        AwakeShowLeftRightBtn(); 
        
    }

    void Update()
    {
        // The flag is cleared before rebuilding, so each raised flag causes exactly one rebuild.
        // nRankType values other than 1 to 3 are ignored.
        if (comData.bRefesh)
        {
            comData.bRefesh = false;

            switch(comData.nRankType)
            {
                case 1:
                    ShowLevelList();break;
                case 2:
                    ShowBattleList(); break;
                case 3:
                    ShowChuMoList(); break;
            }


        }

        // While IsUpdataHas stays true, this check runs every frame.
        if (comdata.IsUpdataHas == true )
        {
            ShowLeftRightBtn();
        }
    }

    void ShowLeftRightBtn()
    {
        // Only hides the right arrow; nothing in this class shows it again.
        if (comdata.Has == 0)
            m_goArr_Right.gameObject.SetActive(false);
    }

    void AwakeShowLeftRightBtn()
    {
        // Only writes comdata.Has to the log.
        Debug.Log(comdata.Has);
    }


    void OnClickLevel()
    {

        //刷新排行榜

        if (AllDatas.Count != 0)
        {
            for (int i = 0; i < AllDatas.Count; i++)
            {
                DestroyImmediate(AllDatas[i].gameObject);
            }
            AllDatas.Clear();
        }

        // Shows both lists and disables the level side's parent collider, the mirror of
        // OnClickBattle. The rows arrive later through Update.
        LevelList.SetActive(true);
        BattleList.SetActive(true);

        LevelList.transform.parent.collider.enabled = false;
        BattleList.transform.parent.collider.enabled = true;

        comData.nRankType = 1;

        sendMsg.MsgSendToSever(MessageAll.PaiHangBang_Require_C2S);
    }

    void OnClickBattle()
    {
        if (AllDatas.Count != 0)
        {
            for (int i = 0; i < AllDatas.Count; i++)
            {
                DestroyImmediate(AllDatas[i].gameObject);
            }
            AllDatas.Clear();
        }

        // Hides both lists and reverses the collider states set by OnClickLevel.
        LevelList.SetActive(false);
        BattleList.SetActive(false);

        LevelList.transform.parent.collider.enabled = true;
        BattleList.transform.parent.collider.enabled = false;


        comData.nRankType = 2;
        sendMsg.MsgSendToSever(MessageAll.PaiHangBang_Require_C2S);
    }

    /// <summary>
    /// Rows are not cleared here; ShowLevelList clears them once Update sees the refresh flag.
    /// </summary>
    void OnGeRenBangClick()
    {
        comData.nRankType = 1;
        sendMsg.MsgSendToSever(MessageAll.PaiHangBang_Require_C2S);

        nBackTo = 2;
    }

    void OnHuoDongBangClick()
    {

        if (AllDatas.Count != 0)
        {
            for (int i = 0; i < AllDatas.Count; i++)
            {
                DestroyImmediate(AllDatas[i].gameObject);
            }
            AllDatas.Clear();
        }

        // Old rows are removed right away, so if ShowChuMoList refuses the board, no stale rows
        // remain.
        comData.nRankType = 3;
        sendMsg.MsgSendToSever(MessageAll.PaiHangBang_Require_C2S);

        nBackTo = 3;

    }

    void ShowLevelList()
    {
        // Swaps the board menu for the personal board and resets the collider states to the level
        // side.
        paiHangBang.SetActive(false);
        GeRenBang.SetActive(true);
        Arrows.SetActive(true);
        LevelList.SetActive(true); 
        BattleList.SetActive(true);
        LevelList.transform.parent.collider.enabled = false;
        BattleList.transform.parent.collider.enabled = true;

        if (AllDatas.Count != 0)
        {
            for (int i = 0; i < AllDatas.Count; i++)
            {
                DestroyImmediate(AllDatas[i].gameObject);
            }
            AllDatas.Clear();
        }

        GameObject instance = null;

        GenderData gender = null;

        for (int i = 0; i < playerValue.RankListDatas.Count; i++)
        {
            if (LevelPrefab != null)
            {
                instance = Instantiate(LevelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                // Rank numbers are page-based: on page 2, i = 0 gives 20 * 1 + 0 + 1 = 21.
                instance.transform.FindChild("Label_Rank").GetComponent<UILabel>().text = (PAGENUM * (nCurPage - 1) + i + 1).ToString();
                // Each prefab must contain children with these exact names, or FindChild returns
                // null and GetComponent throws. The battle prefab uses Label_LV and the activity
                // prefab uses Label(name).
                instance.transform.FindChild("Label_Battle").GetComponent<UILabel>().text = playerValue.RankListDatas[i].nBattle.ToString();
                instance.transform.FindChild("Label_Name").GetComponent<UILabel>().text = playerValue.RankListDatas[i].strName;
                instance.transform.FindChild("Label_Lv").GetComponent<UILabel>().text = playerValue.RankListDatas[i].nLv.ToString();

                gender = new GenderData();
                // The portrait is set only when GetGender finds the id; otherwise the prefab's own
                // texture stays.
                if (loadData.GetGender(playerValue.RankListDatas[i].nPortrait, out gender))
                {
                    instance.transform.FindChild("Texture_Img").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PLAYERICO + gender.strImg) as Texture2D;
                }

                // Named by position on the page, not by global rank: rank 21 on page 2 gets the
                // name 1.
                instance.name = (i + 1).ToString();

                instance.SetActive(true);

                // Parented under the grid's item parent, with the scale reset to 1 after
                // reparenting.
                instance.transform.parent = ItemParent;
                instance.transform.localScale = new Vector3(1f, 1f, 1f);
                GridPanel.repositionNow = true;

                AllDatas.Add(instance);
            }
        }

        // Set again after the loop so that an empty result still asks the grid for a layout pass.
        GridPanel.repositionNow = true;

        GeRenPanel.gameObject.SetActive(true);
        // Sets the spring target's y to 0, so the scroll panel moves back to its start.
        GeRenPanel.target.y = 0f;


    }

    /// <summary>
    /// Same build as ShowLevelList but with BattlePrefab, and without switching panels or
    /// colliders, so it only refreshes rows on the board already open.
    /// </summary>
    void ShowBattleList()
    {
        if (AllDatas.Count != 0)
        {
            for (int i = 0; i < AllDatas.Count; i++)
            {
                DestroyImmediate(AllDatas[i].gameObject);
            }
            AllDatas.Clear();
        }

        GameObject instance = null;

        GenderData gender = null;

        for (int i = 0; i < playerValue.RankListDatas.Count; i++)
        {
            if (BattlePrefab != null)
            {
                instance = Instantiate(BattlePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                instance.transform.FindChild("Label_Rank").GetComponent<UILabel>().text = (PAGENUM * (nCurPage - 1) + i + 1).ToString();
                instance.transform.FindChild("Label_Battle").GetComponent<UILabel>().text = playerValue.RankListDatas[i].nBattle.ToString();
                instance.transform.FindChild("Label_Name").GetComponent<UILabel>().text = playerValue.RankListDatas[i].strName;
                instance.transform.FindChild("Label_LV").GetComponent<UILabel>().text = playerValue.RankListDatas[i].nLv.ToString();

                gender = new GenderData();
                if (loadData.GetGender(playerValue.RankListDatas[i].nPortrait, out gender))
                {
                    instance.transform.FindChild("Texture_Img").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PLAYERICO + gender.strImg) as Texture2D;
                }

                instance.name = (i + 1).ToString();

                instance.SetActive(true);

                instance.transform.parent = ItemParent;
                instance.transform.localScale = new Vector3(1f, 1f, 1f);
                GridPanel.repositionNow = true;
    
                AllDatas.Add(instance);
            }
        }

        GridPanel.repositionNow = true;

        GeRenPanel.gameObject.SetActive(true);
        GeRenPanel.target.y = 0f;
    }

    void ShowChuMoList()
    {
        paiHangBang.SetActive(false);
        HuoDongBang.SetActive(true);
        Arrows.SetActive(true);

        // When Relust is 2 a message box opens and no rows are built, though the activity board
        // has already been switched on above.
        if (comdata.Relust == 2)
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet,"活动榜尚未开放.",null);
            return;
        }

        if (AllDatas.Count != 0)
        {
            for (int i = 0; i < AllDatas.Count; i++)
            {
                DestroyImmediate(AllDatas[i].gameObject);
            }
            AllDatas.Clear();

        }

        GameObject instance = null;

        GenderData gender = null;

        for (int i = 0; i < playerValue.RankListDatas.Count; i++)
        {
            if (ChuMoPrefab != null)
            {
                instance = Instantiate(ChuMoPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                instance.transform.FindChild("Label_Rank").GetComponent<UILabel>().text = (PAGENUM * (nCurPage - 1) + i + 1).ToString();
                instance.transform.FindChild("Label_Battle").GetComponent<UILabel>().text = playerValue.RankListDatas[i].nBattle.ToString();
                instance.transform.FindChild("Label(name)").GetComponent<UILabel>().text = playerValue.RankListDatas[i].strName;
                // Activity rows show nHurt in Label_GongXun instead of a level.
                instance.transform.FindChild("Label_GongXun").GetComponent<UILabel>().text = playerValue.RankListDatas[i].nHurt.ToString();

                gender = new GenderData();
                if (loadData.GetGender(playerValue.RankListDatas[i].nPortrait, out gender))
                {
                    instance.transform.FindChild("Texture_Img").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PLAYERICO + gender.strImg) as Texture2D;
                }

                instance.name = (i + 1).ToString();

                instance.SetActive(true);


                // Activity rows go under ActivityParent and are laid out by ActivityGridPanel.
                instance.transform.parent = ActivityParent;
                instance.transform.localScale = new Vector3(1f, 1f, 1f);
                ActivityGridPanel.repositionNow = true;

                AllDatas.Add(instance);
            }
        }

        ActivityGridPanel.repositionNow = true;

        HuoDongPanel.gameObject.SetActive(true);
        HuoDongPanel.target.y = 0f;
    }

    void OnBackClick()
    {
        if (AllDatas.Count != 0)
        {
            for (int i = 0; i < AllDatas.Count; i++)
            {
                DestroyImmediate(AllDatas[i].gameObject);
            }
            AllDatas.Clear();
        }


        // Case 1 changes scene. Cases 2 and 3 return to the board menu and reset nBackTo to 1, so
        // the next back leaves the screen.
        switch (nBackTo)
        {
            case 1:
                ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
                break;
            case 2:
                paiHangBang.SetActive(true);
                GeRenBang.SetActive(false);
                Arrows.SetActive(false); //排行榜箭头
                nBackTo = 1;
                break;
            case 3:
                paiHangBang.SetActive(true);
                HuoDongBang.SetActive(false);
                Arrows.SetActive(false);
                nBackTo = 1;
                break;
        }

    }

    void OnPageDown()
    {
        // Paging forward does nothing while comdata.Relust is 0.
        if (comdata.Relust == 0) return;

        // Stops at page 5, so the furthest range requested is ranks 81 to 100.
        if (nCurPage > 4)
        {
            return;
        }

        // Example: on page 1 this requests ranks 21 to 40 and moves to page 2. The new page number
        // is in place before the reply triggers the rebuild, so the rows are numbered from 21.
        if (nCurPage > 0)
        {
            //每页20条
            sendMsg.nStart = PAGENUM * nCurPage + 1;            
            sendMsg.nEnd = sendMsg.nStart + PAGENUM -1;
            nCurPage++;
            sendMsg.MsgSendToSever(MessageAll.PaiHangBang_Require_C2S);
        }

        // Runs after each page change and hides the right arrow if comdata.Has is 0 at that
        // moment.
        ILevelPaihangbang_Page++;
        ShowLeftRightBtn();
    }

    void OnPageUp()
    {
        if (nCurPage == 1)
        {
            return;
        }
        if (nCurPage < 6)
        {
            // Example: on page 3 this requests ranks 21 to 40 and moves back to page 2.
            sendMsg.nStart = PAGENUM * (nCurPage - 2) + 1;
            sendMsg.nEnd = sendMsg.nStart + PAGENUM - 1;
            nCurPage--;
            sendMsg.MsgSendToSever(MessageAll.PaiHangBang_Require_C2S);
        }

        ILevelPaihangbang_Page--;
        ShowLeftRightBtn();
    }
}
