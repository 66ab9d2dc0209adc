/*
 * Drives the sect (门派) screens: Start opens either the join panel or the main panel depending on
 * HaveSchool and requests that panel's data through a SchoolSendMsg. Each frame, Update checks the
 * update flags in CommonData, runs the matching Refresh method and then clears the flag. Lists are
 * rebuilt by destroying every old row and instantiating one row per entry. Each row is named by
 * its index, so the select handlers can map a clicked row back into playerValue. Selection state
 * (ID, MemberID, Select_Index) is kept from a select handler until a later send uses it.
 */
using UnityEngine;
using System.Collections.Generic;

public class School : MonoBehaviour {

    private UIGrid SchoolItemGrid;
    private UIGrid MembersItemGrid;
    private UIGrid GoodsItemGrid;
    private UIGrid DekaronItemGrid;
    public GameObject SchoolItem;
    public GameObject MembersItem;
    public GameObject GoodsItem;
    public GameObject DekaronItem;
    public GameObject school_msg_box;
    public Transform SchoolItemFather;
    public Transform MembersItemFather;
    public Transform GoodsItemFather;
    public Transform DekaronItemFather;

    /// <summary>
    /// Holds the sect ID of the row last picked in SelectSchool, and ApplyAdd sends it. It stays 0
    /// until a row is chosen.
    /// </summary>
    private int ID;
    private long MemberID;
    /// <summary>
    /// Index into playerValue.school_member, set together with MemberID in SelectMember.
    /// KickOutSchool reads both.
    /// </summary>
    private int Select_Index;
    public List<GameObject> SchoolItems;
    public List<GameObject> MembersItems;
    public List<GameObject> GoodsItems;
    public List<GameObject> DekaronItems;

    public GameObject SchoolMainPanel;
    public GameObject AddToSchoolPanel;
    public GameObject SchoolManagerPanel;
    public GameObject FightCalculationPanel;
    public GameObject SchoolShopPanel;
    public GameObject SchoolEventPanel;
    public GameObject SchoolDekaronPanel;
    public GameObject FightPanel;
    public GameObject SchoolJY;
    public AudioSource BG_Music;

   

    private CommonData com_data;
    private LocatValue playerValue;
    private LoadData loadData;

    /// <summary>
    /// Start branches on this flag. True opens the main panel and requests its data, while false
    /// opens the join panel and requests the apply list.
    /// </summary>
    private bool HaveSchool = false;
    private SystemSetting sys_set;
    private SchoolSendMsg send_msg;
    private GameObject msg_main;
    private GameObject MessageBox;
    private MessageBoxCtr msgCtr;
    private MsgReceipt msg_rec;
    
    /// <summary>
    /// 刷新门派申请页面
    /// </summary>
    public void RefreshSchoolApply()
    {
        // Old rows are destroyed before the list is cleared, so repeated refreshes don't stack
        // duplicate rows under the grid.
        for (int i = 0; i < SchoolItems.Count; i++)
        {
            Destroy(SchoolItems[i].gameObject);
        }
        SchoolItems.Clear();
        for (int i = 0; i < playerValue.all_schooldata.Count; i++)
        {
            // Only entries with Result 0 get a row. Each other entry shows its own error box, so
            // two failing entries pop two boxes.
            if (playerValue.all_schooldata[i].Result == 0)
            {
                GameObject obj = Instantiate(SchoolItem, Vector3.zero, Quaternion.identity) as GameObject;
                // The name is the index into all_schooldata, not into SchoolItems, because skipped
                // entries leave gaps. For example, if entries 0 and 2 pass, the rows are named "0"
                // and "2", and SelectSchool parses that back to find the sect.
                obj.name = i.ToString();
                obj.transform.parent = SchoolItemFather;
                obj.transform.FindChild("Label_menpaiming").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Name;
                obj.transform.FindChild("Label_chengyuanshu").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Cur_Num.ToString() + "/" + playerValue.all_schooldata[i].Max_Num.ToString();
                obj.transform.FindChild("Label_zhandouli").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Fight_Power.ToString();
                obj.transform.FindChild("Label_menzhuming").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Boss;
                obj.transform.FindChild("Label_dengji").GetComponent<UILabel>().text = playerValue.all_schooldata[i].Level.ToString();
                // Clicks on the row are routed to the MessageMain object found in Start.
                obj.GetComponent<Press>().target = msg_main;
                obj.transform.localScale = new Vector3(1.2f, 1.0f, 1.0f);
                obj.gameObject.SetActive(true);
                // This asks the UIGrid to lay its children out again after the new row is
                // parented. It is set on every pass, so the last pass covers all rows.
                SchoolItemGrid.repositionNow = true;
                SchoolItems.Add(obj);
            }
            else
            {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.SearchSchoolFail].Content, null, string.Empty);
            }
            
        }
    }
    /// <summary>
    /// 提示创建框
    /// </summary>
    private void CreatSchool()
    {
        school_msg_box.SetActive(true);
        school_msg_box.transform.FindChild("box(menpaichuanjian）").gameObject.SetActive(true);
        school_msg_box.transform.FindChild("box(zhiweiguanli）").gameObject.SetActive(false);
    }
   

    /// <summary>
    /// 创建门派弹出框消息
    /// </summary>
    private void OnSureCreatSchool()
    {
        if (school_msg_box != null)
        {
            Transform obj = school_msg_box.transform.FindChild("box(menpaichuanjian）");
            // The name is taken from the label text at confirm time, so whatever the box shows
            // when confirmed is what gets sent.
            send_msg.CreatSchoolName = obj.FindChild("Label_menpaimingchen").GetComponent<UILabel>().text;
            send_msg.SendMsgToServer(MessageAll.CreatSchool_C2S);
        }
      
    }
    private void ChangeToMain()
    {
        // Requests fresh main-panel data before showing the panel. Update fills it in when
        // CommonData flags the reply.
        send_msg.SendMsgToServer(MessageAll.LoadSchoolMain_C2S);
        SchoolMainPanel.SetActive(true);
        AddToSchoolPanel.SetActive(false);
    }
    private void OnCancelCreat()
    {
        school_msg_box.SetActive(false);
    }
   /// <summary>
   /// 搜索门派
   /// </summary>
    private void SearchSchool()
    {
        school_msg_box.SetActive(true);
        school_msg_box.transform.FindChild("box(menpaichuanjian）").gameObject.SetActive(false);
        school_msg_box.transform.FindChild("box(zhiweiguanli）").gameObject.SetActive(true);
    }

    /// <summary>
    /// 搜索门派请求消息
    /// </summary>
    private void OnSureSearchSchool()
    {
       Transform  obj = school_msg_box.transform.FindChild("box(zhiweiguanli）");
       send_msg.SearchSchoolName = obj.FindChild("").GetComponent<UILabel>().text;
       send_msg.SendMsgToServer(MessageAll.SearchSchool_C2S);
    }
    /// <summary>
    /// 选择门派
    /// </summary>
    private void SelectSchool(GameObject target)
    {
        for (int i = 0; i < SchoolItems.Count; i++)
        {
            // Every checkbox is cleared and only the clicked row is checked again, so at most one
            // sect is selected.
            SchoolItems[i].transform.FindChild("CheckBox").GetComponent<UICheckbox>().isChecked = false;
            //检测状态
            if (SchoolItems[i] == target)
            {
                target.transform.FindChild("CheckBox").GetComponent<UICheckbox>().isChecked = true;
            }
        }
        //找到物体身上的名称
        int index = int.Parse(target.name);
        ID = playerValue.all_schooldata[index].ID;
    }
    /// <summary>
    /// 申请加入门派
    /// </summary>
    private void ApplyAdd()
    {
        send_msg.ApplySchoolID = ID;
        send_msg.SendMsgToServer(MessageAll.ApplyToAddSchool_C2S);
    }
    /// <summary>
    /// 刷新门派管理
    /// </summary>
    public void RefreshSchoolMgr()
    {
        for (int i = 0; i < MembersItems.Count; i++)
        {
            Destroy(MembersItems[i].gameObject);
        }
        MembersItems.Clear();
        for (int i = 0; i < playerValue.school_member.Count; i++)
        {
            GameObject obj = Instantiate(MembersItem, Vector3.zero, Quaternion.identity) as GameObject;
            obj.name = i.ToString();
            obj.transform.parent = MembersItemFather;
            obj.transform.FindChild("Label_menpaiming").GetComponent<UILabel>().text = playerValue.school_member[i].Name;
            obj.transform.FindChild("Label_gongxian").GetComponent<UILabel>().text = playerValue.school_member[i].Contribute.ToString();
            obj.transform.FindChild("Label_zhandouli").GetComponent<UILabel>().text = playerValue.school_member[i].FightPower.ToString();
            // The job number picks the title text. Any value that is not MenZhu, FuMenZhu or
            // ZhangLao shows as an ordinary member.
            if (playerValue.school_member[i].Job == (int)SchoolJobEnum.MenZhu)
            {
                obj.transform.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "门主";
            }
            else if (playerValue.school_member[i].Job == (int)SchoolJobEnum.FuMenZhu)
            {
                obj.transform.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "副门主";
            }
            else if (playerValue.school_member[i].Job == (int)SchoolJobEnum.ZhangLao) 
            {
                obj.transform.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "长老";
            }
            else
            {
                obj.transform.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "普通成员";
            }
            obj.transform.FindChild("Label_dengji").GetComponent<UILabel>().text = playerValue.school_member[i].Level.ToString();
            obj.transform.FindChild("").GetComponent<Press>().target = msg_main;
            obj.transform.localScale = new Vector3(1.2f, 1.0f, 1.0f);
            obj.gameObject.SetActive(true);
            MembersItemGrid.repositionNow = true;
            MembersItems.Add(obj);
        }
    }
    /// <summary>
    /// 选择成员
    /// </summary>
    /// <param name="target">Target</param>
    private void SelectMember(GameObject target)
    {
        // The row name is the index into school_member, set when RefreshSchoolMgr built the row.
        // Every member gets a row, so the index matches the list position.
        Select_Index = int.Parse(target.name);
        MemberID = playerValue.school_member[Select_Index].ID;
    }
    /// <summary>
    /// 添加为好友
    /// </summary>
    private void AddFriends()
    {
        send_msg.SendMsgToServer(MessageAll.Friend_RecAddFri_C2S);
    }

    /// <summary>
    /// 踢出门派
    /// </summary>
    private void KickOutSchool()
    {
        // A kick is allowed only when the target's Job number is greater than the player's own
        // job_id. For example, with own job_id 1, a member with Job 2 can be kicked, but one with
        // Job 1 or 0 cannot.
        if (playerValue.school_member[Select_Index].Job > playerValue.school_data.job_id)
        {
            send_msg.SelectMemberID = MemberID;
            send_msg.SendMsgToServer(MessageAll.KickOutSchool_C2S);
        }
        else
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NoPowerToDo].Content, null, string.Empty);
        }
        
        
    }
    /// <summary>
    /// 任命门主
    /// </summary>
    private void ChangeBoss()
    {
        // Only the MenZhu may hand over leadership. Anyone else gets the no-permission box and
        // nothing is sent.
        if (playerValue.school_data.job_id != (int)SchoolJobEnum.MenZhu)
        {
            msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NoPowerToDo].Content, null, string.Empty);     
        }
        else
        {
            send_msg.SelectMemberID = MemberID;
            send_msg.SendMsgToServer(MessageAll.ChangeBoss_C2S);
        }
        
    }
    /// <summary>
    /// 门派管理返回门派主页面
    /// </summary>
    private void ReturnSchoolMain()
    {
        SchoolMainPanel.SetActive(true);
        SchoolManagerPanel.SetActive(false);
        //刷新主页面
        send_msg.SendMsgToServer(MessageAll.LoadSchoolMain_C2S);
    }
    /// <summary>
    /// 刷新门派商店
    /// </summary>
    private void RefreshSchoolShop()
    {
        for (int i = 0; i < GoodsItems.Count; i++)
        {
            Destroy(GoodsItems[i].gameObject);
        }
        GoodsItems.Clear();
        // Builds 13 rows with fixed label text and reads no data list, so the shop shows the same
        // rows on every refresh.
        for (int i = 0; i < 13; i++)
        {
            GameObject obj = Instantiate(GoodsItem, Vector3.zero, Quaternion.identity) as GameObject;
            obj.name = i.ToString();
            obj.transform.parent = GoodsItemFather;
            obj.transform.FindChild("Label_menpaiming").GetComponent<UILabel>().text = "草帽海贼团";
            obj.transform.FindChild("Label_dengji").GetComponent<UILabel>().text = "100";
            obj.transform.FindChild("Label_chengyuanshu").GetComponent<UILabel>().text = "13/20";
            obj.transform.FindChild("Label_gongxian").GetComponent<UILabel>().text = "200000";
            obj.transform.localScale = new Vector3(1.2f, 1.0f, 1.0f);
            obj.gameObject.SetActive(true);
            GoodsItemGrid.repositionNow = true;
            GoodsItems.Add(obj);
        }
    }
    /// <summary>
    /// 刷新门派对战
    /// </summary>
    private void RefreshSchoolDekaron()
    {
        for (int i = 0; i < DekaronItems.Count; i++)
        {
            Destroy(DekaronItems[i].gameObject);
        }
        DekaronItems.Clear();
        // Like the shop, this builds 13 fixed rows with set text and an empty icon sprite name,
        // not entries taken from playerValue.
        for (int i = 0; i < 13; i++)
        {
            GameObject obj = Instantiate(DekaronItem, Vector3.zero, Quaternion.identity) as GameObject;
            obj.name = i.ToString();
            obj.transform.parent = DekaronItemFather;
            obj.transform.FindChild("Label_daojuming").GetComponent<UILabel>().text = "天降卡";
            obj.transform.FindChild("Label_jiazhi").GetComponent<UILabel>().text = "300贡献";
            obj.transform.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = "";
            // These rows keep a scale of 1 on x, while the other lists stretch their rows to 1.2.
            obj.transform.localScale = new Vector3(1f, 1.0f, 1.0f);
            obj.gameObject.SetActive(true);
            DekaronItemGrid.repositionNow = true;
            DekaronItems.Add(obj);
        }
    }
    private void Return()
    {
        SchoolMainPanel.SetActive(true);
        SchoolDekaronPanel.SetActive(false);
    }
    /// <summary>
    /// Caches each list's UIGrid only when its parent transform is assigned. A list whose parent is
    /// missing keeps a null grid.
    /// </summary>
    void Start()
    {
       
        if (SchoolItemFather != null)
        {
            SchoolItemGrid = SchoolItemFather.GetComponent<UIGrid>();
        }
        if (MembersItemFather != null)
        {
            MembersItemGrid = MembersItemFather.GetComponent<UIGrid>();
        }
        if (GoodsItemFather != null)
        {
            GoodsItemGrid = GoodsItemFather.GetComponent<UIGrid>();
        }
        if (DekaronItemFather != null)
        {
            DekaronItemGrid = DekaronItemFather.GetComponent<UIGrid>();
        }
        // The persistent object supplies CommonData, LoadData and MsgReceipt. MessageMain, found
        // by name, becomes the click and confirm target for rows and message boxes.
        GameObject dondest =  GameObject.Find("DontDestory");
        com_data = dondest.GetComponent<CommonData>();
        loadData = dondest.GetComponent<LoadData>();
        // SchoolSendMsg is created with new rather than fetched as a component, so this screen
        // owns its own sender instance.
        send_msg = new SchoolSendMsg();
        msg_main = GameObject.Find("MessageMain");
        msg_rec = dondest.GetComponent<MsgReceipt>(); 
        if (HaveSchool)//加载门派主界面
        {
            SchoolMainPanel.SetActive(true);
            AddToSchoolPanel.SetActive(false);
            SchoolManagerPanel.SetActive(false);
            FightCalculationPanel.SetActive(false);
            SchoolShopPanel.SetActive(false);
            SchoolEventPanel.SetActive(false);
            SchoolDekaronPanel.SetActive(false);
            FightPanel.SetActive(false);
            send_msg.SendMsgToServer(MessageAll.LoadSchoolMain_C2S);
            
        }
        else//加入门派主界面
        {
            AddToSchoolPanel.SetActive(true);
            SchoolMainPanel.SetActive(false);
            SchoolManagerPanel.SetActive(false);
            FightCalculationPanel.SetActive(false);
            SchoolShopPanel.SetActive(false);
            SchoolEventPanel.SetActive(false);
            SchoolDekaronPanel.SetActive(false);
            FightPanel.SetActive(false);
            send_msg.SendMsgToServer(MessageAll.LoadSchoolApply_C2S);          
        }
	}
	
	// Update is called once per frame
	void Update () {
	    // Each flag is checked on its own, so several panels can refresh in the same frame.
	    // Clearing a flag right after its refresh makes each flag trigger exactly once.
	    if (com_data.GetUpdateSchoolMain())//刷新门派主页面
        {
            RefreshMainPanel();
            com_data.SetUpdateSchoolMain(false);
        }
        if (com_data.GetUpdateSchoolApply())//刷新门派申请页面
        {
            RefreshSchoolApply();
            com_data.SetUpdateSchoolApply(false);
        }
        if (com_data.GetUpdateSchoolMgr())//刷新门派管理界面
        { 
            RefreshSchoolMgr();
            com_data.SetUpdateSchoolMgr(false);
        }
        if (com_data.GetUpdateSchoolShop())//刷新门派商店界面
        {
            RefreshSchoolShop();
            com_data.SetUpdateSchoolShop(false);
        }
        if (com_data.GetUpdateSchoolDekaron())//刷新门派对战界面
        {
            RefreshSchoolDekaron();
            com_data.SetUpdateSchoolDekaron(false);
        }
	}
    /// <summary>
    /// 刷新门派主页面
    /// </summary>
    private void RefreshMainPanel()
    {
        // All main-panel labels live under the "shouye" child of SchoolMainPanel.
        Transform obj = SchoolMainPanel.transform.FindChild("shouye");
        obj.FindChild("Label_menpaiming").GetComponent<UILabel>().text = playerValue.school_data.name;
        obj.FindChild("Label_dengji").GetComponent<UILabel>().text = playerValue.school_data.level.ToString();
        obj.FindChild("Label_menzhuming").GetComponent<UILabel>().text = playerValue.school_data.boss;
        if (playerValue.school_data.job_id == (int)SchoolJobEnum.MenZhu)
        {
            obj.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "门主";
        }
        else if (playerValue.school_data.job_id == (int)SchoolJobEnum.FuMenZhu) 
        {
            obj.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "副门主";
        }
        else if (playerValue.school_data.job_id == (int)SchoolJobEnum.ZhangLao) 
        {
            // Job ids 2 and up look up "Label_zhiwei", as ids 0 and 1 do.
            obj.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "长老";
        }
        else
        {
            obj.FindChild("Label_zhiwei").GetComponent<UILabel>().text = "普通成员";
        }
        // Member count shows as current/max, for example 13 of 20 becomes "13/20".
        obj.FindChild("Label_chengyuanshu").GetComponent<UILabel>().text = playerValue.school_data.cur_num.ToString() + "/" + playerValue.school_data.max_num.ToString();
        obj.FindChild("Label_zhandouli").GetComponent<UILabel>().text = playerValue.school_data.fight_num.ToString();
        obj.FindChild("Label_gerengongxian").GetComponent<UILabel>().text = playerValue.school_data.contribute.ToString();
        // The notice board always shows the fixed "not open yet" text, regardless of school_data.
        obj.FindChild("Label_gonggao").GetComponent<UILabel>().text = "暂未开放！";
    }
    /// <summary>
    /// 退出门派
    /// </summary>
    private void ExitSchool()
    {
        // The MenZhu gets a different warning text (QuitSchoolToSchoolDown) from other members.
        // Both boxes call OnSureExit on msg_main once confirmed.
        if (playerValue.school_data.job_id == (int)SchoolJobEnum.MenZhu)//门主退出
        {
            if (msgCtr != null)
            {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.QuitSchoolToSchoolDown].Content, msg_main, "OnSureExit");
            }
        }
        else
        {
            if (msgCtr != null)
            {
                msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.QuitSchool].Content, msg_main, "OnSureExit");
            }
        }
        
    }
    /// <summary>
    /// 点击确定退出
    /// </summary>
    private void OnSureExit()
    {
        // The panels switch right after the request is sent, without waiting for a server reply.
        send_msg.SendMsgToServer(MessageAll.ExitSchool_C2S);
        SchoolMainPanel.SetActive(false);
        AddToSchoolPanel.SetActive(true);
    }
    private void OnClickSchoolMgr()
    {
        //刷新成员等级排行
        send_msg.SendMsgToServer(MessageAll.LoadSchoolMgr_C2S);
        SchoolMainPanel.SetActive(false);
        SchoolManagerPanel.SetActive(true);
    }
    /// <summary>
    /// The fight and shop panels open without sending a request. Their lists fill only when
    /// CommonData raises their flags.
    /// </summary>
    private void OnClickSchoolFight()
    {
        SchoolMainPanel.SetActive(false);
        SchoolDekaronPanel.SetActive(true);
    }
    private void OnClickSchoolShop()
    {
        SchoolMainPanel.SetActive(false);
        SchoolShopPanel.SetActive(true);
    }
    private void OnClickSchoolEvent()
    {
        send_msg.SendMsgToServer(MessageAll.LoadMembersActive_C2S);
        SchoolMainPanel.SetActive(false);
        SchoolEventPanel.SetActive(true);
    }

    private void RefreshFunction()
    {
        // Acts only while MsgReceipt.isComing is true and picks a box from school_state. States
        // not listed show nothing.
        if (msg_rec.isComing)
        {
            switch (msg_rec.school_state)
            {
                case SchoolState.SearchSchoolFail:
                    if (msgCtr != null)
                    {
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.NoSchool].Content, null, string.Empty);
                    }
                    break;
                case SchoolState.CreatSchoolSuccess:
                    if (msgCtr != null)
                    {
                        // Confirming this box calls ChangeToSchoolMain on msg_main, which loads
                        // and shows the main panel.
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, loadData.MsgBoxInfoList[MsgBoxInfo.CreateSchoolOK].Content, msg_main, "ChangeToSchoolMain");
                    }
                    break;
                case SchoolState.CreatSchoolFail:
                    if (msgCtr != null)
                    {
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.CreateSchoolFail].Content, null, string.Empty);
                    }
                    break;
                case SchoolState.ApplySchoolSuccess:
                    if (msgCtr != null)
                    {
                        // A successful application shows its wait text in an Error-type box, the
                        // same box type used for the failures.
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.SendOKWaitSchoolInfo].Content, null, string.Empty);
                    }
                    break;
                case SchoolState.ApplySchoolFail:
                    if (msgCtr != null)
                    {
                        msgCtr.ShowMessageBox(MessageBoxEnum.Type_Error, loadData.MsgBoxInfoList[MsgBoxInfo.PartnerFull].Content, null, string.Empty);
                    }
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Does the same as ChangeToMain, and serves as the confirm callback named in RefreshFunction.
    /// </summary>
    private void ChangeToSchoolMain()
    {
        send_msg.SendMsgToServer(MessageAll.LoadSchoolMain_C2S);
        AddToSchoolPanel.SetActive(false);
        SchoolMainPanel.SetActive(true);
    }
}
