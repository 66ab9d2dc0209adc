/*
 * Runs the investment-fund screen: Awake stores this instance in a static field and sends the
 * enter request, and Update polls shared flags on ComChainingDate each frame. When bRefesh is set,
 * it refreshes the personal-bonus button, rebuilds one grid row per AddFundList entry after the
 * first, and fills those rows if the total tab is open. A claim, from this screen's button or from
 * a row, sets nAddID and nGetGiftID before sending a request. When nAddFundResult becomes 1,
 * UpdateButtons uses nGetGiftID to choose which claim button to hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 投资计划
///  action 20: 请求获取当前计划后的相关奖励内容
///  action 22: 领取奖励，Id 为具体领取的索引
/// </summary>

public class AddFundController : MonoBehaviour
{
    public GameObject FirstAdd;//个人充值GameObject
    public GameObject TotalAdd;//大量充值GameObject

    public UILabel spr_First;//个人充值
    public UILabel spr_First1;
    public UILabel spr_Total;//大量充值
    public UILabel spr_Total1;

    public GameObject[] Goods;//奖励物品BOX
    public UITexture[] Icos;//奖励物品Icon
    public UILabel[] Nums;//奖励物品数量

    public UIButton btn_Get;//领取
    public UIButton btn_ToMall;//去充值

    public AddFundShow AddFundPrefab;//AddFundShow预制
    public Transform GridParent;//GridParent的Transform

    public static AddFundController instanse;


    bool isadd = true;
    List<AddFundShow> afShowList = new List<AddFundShow>();//充值元宝的物品展示列表
    /// <summary>
    /// Read by SendMsg as the Id of a claim request; set here for the personal bonus and by
    /// AddFundShow rows for their own id.
    /// </summary>
    public int nAddID;//发送网络加成ID

    

    public void Awake()
    {
        // Rows call SendMsg through this static reference, so it is set before any request goes
        // out.
        instanse = this;
        SendMsg(MessageAll.AddFund_Enter_C2S);
    }
    void Update()
    {
        if (ComChainingDate.mIns.bRefesh)
        {
            // Cleared first so one server refresh rebuilds the rows only once.
            ComChainingDate.mIns.bRefesh = false;
            ShowFirstAdd();
            InitTotalAdd();
            // A hidden total tab keeps its empty rows until OnToTalClick fills them.
            if (TotalAdd.activeSelf)
            {
                ShowToTalAdd();
            }
        }
        if (ComChainingDate.mIns.nAddFundResult == 1)
        {
            // Reset to -1 so a single result hides a button only once.
            ComChainingDate.mIns.nAddFundResult = -1;
            UpdateButtons();

        }
    }
    /// <summary>
    /// 更新GetButton的状态
    /// </summary>
    void UpdateButtons()
    {
        int nID = ComChainingDate.mIns.nGetGiftID;
        // A positive id names a row: rows are named by their data id in InitTotalAdd, so id 3
        // finds child "3".
        if (nID > 0)
        {
            AddFundShow temp = GridParent.FindChild(nID.ToString()).GetComponent<AddFundShow>();
            temp.btn_Get.gameObject.SetActive(false);
        }
        else
        {
            btn_Get.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 发送网络请求
    /// </summary>
    /// <param name="msgType"></param>
    public void SendMsg(MessageAll msgType)
    {
        string sendMsg = string.Empty;
        Hashtable msgDict = null;
        switch (msgType)
        {
            case MessageAll.AddFund_Enter_C2S:
                msgDict = new Hashtable();
                msgDict["Type"] = (int)MessageAll.AddFund_Enter_C2S;
                // The payload is the JSON of the table with a carriage return appended, for
                // example only a Type key for the enter request.
                sendMsg = Manager.WebServer.Json(msgDict)+"\r";
                break;
            case MessageAll.AddFund_GetRequest_C2S:
                msgDict = new Hashtable();
                msgDict["Type"] = (int)MessageAll.AddFund_GetRequest_C2S;
                msgDict["Id"] = nAddID;
                sendMsg = Manager.WebServer.Json(msgDict) + "\r";
                break;

        }
        if (sendMsg != null)
        {
            ConnectServer.mIns.AsyncSend(sendMsg);
        }
        Debug.Log(msgType + sendMsg);
    }
    #region 显示个人充值数据
    /// <summary>
    /// 显示第一个加成
    /// </summary>
    void ShowFirstAdd()
    {
        // The claim button appears only if nAddFundNum is above zero; the record with nID 1 then
        // enables it (nGot 0) or hides it. With no record, the button is shown but keeps its
        // earlier enabled state.
        if (LocatValue.instance.nAddFundNum > 0)
        {
            btn_Get.gameObject.SetActive(true);
            btn_ToMall.gameObject.SetActive(false);
            GetGiftRecord record = LocatValue.instance.GetGiftRecordData.Find(m => m.nID == 1);
            if (record != null)
            {
                if (record.nGot == 0)
                {
                    btn_Get.isEnabled = true;
                }
                else
                {
                    btn_Get.gameObject.SetActive(false);
                }
            }

        }
    }
    #endregion

    #region 显示充值元宝数量奖励数据
    /// <summary>
    /// 初始化充值元宝数量奖励
    /// </summary>
    void InitTotalAdd()
    {
        if (afShowList!=null)
        {
            for (int i = 0; i < afShowList.Count; i++)
            {
                // Removes rows left from an earlier refresh, so rows are not duplicated when a
                // second reply arrives. They leave the grid at once, as Destroy waits for the
                // frame's end.
                afShowList[i].transform.parent = null;
                Destroy(afShowList[i].gameObject);
            }
        }
        afShowList.Clear();
        
        // Row i therefore holds AddFundList[i + 1], the mapping ShowToTalAdd relies on.
        for (int i = 1; i < LoadData.mIns.AddFundList.Count; i++)//初始1是因为id：1是个人充值加成
        {
            AddFundData temp = LoadData.mIns.AddFundList[i];
            AddFundShow afShow = Instantiate(AddFundPrefab) as AddFundShow;
            afShow.transform.name = temp.nID.ToString();
            afShow.transform.parent = GridParent;
            // Unity keeps the world scale when a parent is assigned, so the local scale is reset
            // to 1 to match the grid.
            afShow.transform.localScale = new Vector3(1f, 1f, 1f);
            afShowList.Add(afShow);
        }
    }
    /// <summary>
    /// 显示充值元宝数量奖励
    /// </summary>
    void ShowToTalAdd()
    {
        for (int i = 0; i < afShowList.Count; i++)
        {
            // Offset by one because InitTotalAdd skipped entry 0.
            AddFundData temp = LoadData.mIns.AddFundList[i + 1];
            afShowList[i].Show(temp);
        }
        // Lays out the rows after their contents are set.
        GridParent.GetComponent<UIGrid>().Reposition();
    }
    #endregion

    //返回
    void OnBackClick()
    {
        ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
    }
    //个人充值
    public void OnFirstClick()
    {
        // Each tab has two labels; the pair is swapped so only the label for the current state
        // shows.
        spr_First1.enabled = true;
        spr_First.enabled = false;
        spr_Total.enabled = true;
        spr_Total1.enabled = false;

        FirstAdd.SetActive(true);
        TotalAdd.SetActive(false);

        ShowFirstAdd();
    }
    //大量充值
    void OnToTalClick()
    {
        spr_First1.enabled = false;
        spr_First.enabled = true;
        spr_Total.enabled = false;
        spr_Total1.enabled = true;

        FirstAdd.SetActive(false);
        TotalAdd.SetActive(true);

        ShowToTalAdd();
    }

    //切换场景到充值大厅
    void OnChangeScence()
    {
        ComChainingDate.mIns.IsVipChongZhiClic = true;
        ManagerController.my.Go(scentype.Mall, "Mall", 0);
    }
    //领取
    void OnGetClick()
    {
        // A true result from CheckedPackage stops the claim before any id is set or request sent.
        if (CheckPackage.mIns.CheckedPackage())
        {
            return;
        }
        // Id 1 selects the personal bonus; a gift id of 0 makes UpdateButtons hide this button, not a row's.
        nAddID = 1;
        ComChainingDate.mIns.nGetGiftID = 0;
        SendMsg(MessageAll.AddFund_GetRequest_C2S);

    }

}
