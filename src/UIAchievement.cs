/*
 * Drives an achievement list through two components. AchievementCtoSMessage sends a reward claim
 * for one task id. UIAchievement rebuilds the rows from LocatValue.myAchievement and the LoadData
 * achievement table in four passes: claimable rows first, then rows with the yiwancheng sprite,
 * then claimed rows, then unfinished rows with a progress label. A claim click shows a message
 * box, checks the package through CheckPackage, sends the claim, marks the entry rewarded locally
 * and rebuilds. ComChainingDate holds the current page and decides through CheckRange which
 * candidates get a row, and Update rebuilds whenever MsgReceipt raises AchievementChange.
 */
using System;
using System.Net.Sockets;
using JsonFx.Json;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The task id must be set with SetAchievementActID before each SendMsg, because every send resets
/// it to 0.
/// </summary>
public class AchievementCtoSMessage : MonoBehaviour
{
    public Socket mySock = null;
    private byte[] butter;
    private int actId;
    private CommonData common;
    private LoadData loadData;
    private void Awake()
    {
        actId = 0;
        GameObject obj = GameObject.Find("DontDestory");
        if (obj != null)
        {
            mySock = obj.GetComponent<ConnectServer>().mySock;
        }
        common = obj.GetComponent<CommonData>();
        loadData = obj.GetComponent<LoadData>();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetAchievementActID(int nID)
    {
        actId = nID;
    }
    public void SendMsg(MessageAll msg)
    {
        string s = string.Empty;
        switch (msg)
        {
            // Achievement_Reward_C2S is the only message with a payload, carrying the Type and the
            // task id as TaskID.
            case MessageAll.Achievement_Reward_C2S:
                System.Collections.Hashtable sended = new System.Collections.Hashtable();
                sended["Type"] = (int)MessageAll.Achievement_Reward_C2S;
                sended["TaskID"] = actId;
                s = Manager.WebServer.Json(sended) + "\r"; ;
                break;
        }
        GameObject.Find("DontDestory").GetComponent<ConnectServer>().AsyncSend(s);
        actId = 0;
    }
}

public class UIAchievement : MonoBehaviour
{
    /// <summary>
    /// Taken from the chengjiuMessageMain object in Awake; when that object is absent it stays null
    /// and SelectOneChengju sends nothing.
    /// </summary>
    AchievementCtoSMessage AchievementMsg;
    MsgReceipt myReceipt;
    public List<GameObject> allAchievement;
    public GameObject playerAchievement;
    GameObject MainObject;
    public GameObject m_goArr_Left;
    public GameObject m_goArr_Right;
    public GameObject GridPanel;
    public UILabel Lb_GongdeCount;
    LocatValue playerValue;
    LoadData MyData;
    CommonData comDateBox;
    public Transform AchievementFather;
    UIGrid gridAchievement;
    AchievementData Data;
    ComChainingDate comDate;
    /// <summary>
    /// nID and Data are shared fields: each pass of SortAchievements sets them for the current
    /// entry and ShowItem reads them, and OnGetClick sets Data before SelectOneChengju reads it.
    /// </summary>
    int nID;
    CheckPackage checkPackage;
    void Awake()
    {
        if (AchievementFather != null)
        {
            gridAchievement = AchievementFather.GetComponent<UIGrid>();
        }
        allAchievement.Clear();
        MainObject = GameObject.Find("chengjiuMessageMain");
        GameObject obj = GameObject.Find("DontDestory");
        checkPackage = obj.GetComponent<CheckPackage>();
        playerValue = obj.GetComponent<LocatValue>();
        MyData = obj.GetComponent<LoadData>();
        comDateBox = obj.GetComponent<CommonData>();
        comDate = obj.GetComponent<ComChainingDate>();
        if (obj)
        {
            myReceipt = obj.GetComponent<MsgReceipt>();
        }
        if (MainObject)
        {
            AchievementMsg = MainObject.GetComponent<AchievementCtoSMessage>();
        }
        // Every opening starts on page 1 before the first build.
        comDate.m_nCurPage = 1;
        SortAchievements();
    }

    void Update()
    {
        if (myReceipt.AchievementChange)
        {
            myReceipt.AchievementChange = false;
            SortAchievements();
        }



    }

    public void SelectOneChengju(GameObject Obj)
    {

        // The name is the task id: ShowItem renames each row's TaskID child to its id, and
        // OnGetClick passes that child here.
        int nID = int.Parse(Obj.name);
        foreach (KeyValuePair<int, AchievementValue> ele in playerValue.myAchievement)
        {
            if (nID == ele.Key)
            { 
        if (ele.Value.finished && AchievementMsg != null)
        {
            print("------" + Data.nClickOrNO);
            // Data here is whatever OnGetClick last looked up; a zero nClickOrNO blocks the claim.
            if (Data.nClickOrNO == 0)
            {
                return;
            }
            AchievementMsg.SetAchievementActID(nID);
            AchievementMsg.SendMsg(MessageAll.Achievement_Reward_C2S);
        }
            }
        }

    }
    public void SortAchievements()
    {
        // Resets the page row count so CheckRange counts this build from zero; existing rows are
        // destroyed at once and the list cleared before the passes add new ones.
        comDate.m_nCurPageCount = 0;
        //删除
        for (int i = 0; i < allAchievement.Count; i++)
        {
            DestroyImmediate(allAchievement[i].gameObject);
        }
        allAchievement.Clear();
        // 先显示能领的成就（修正已领-未领的排序）
        foreach (KeyValuePair<int, AchievementValue> ele in playerValue.myAchievement)
        {
           nID = ele.Key;
           Data = new AchievementData();
           if (!MyData.GetAchievement(nID, out Data))
           {
               continue;
           }
            GameObject temp = null;
            // Pass 1: finished, not yet rewarded, nClickOrNO 1 and nCheck 0; the row shows the
            // claim button and hides the progress label and finish sprite. A finished, unrewarded
            // entry with nClickOrNO 0 matches none of the four passes and gets no row.
            if (ele.Value.finished && ele.Value.nRewardYet == 0 && Data.nClickOrNO == 1 && Data.nCheck == 0)
            {
                if (comDate.CheckRange())
                {
                    temp = Instantiate(playerAchievement, Vector3.zero, Quaternion.identity) as GameObject;
                    temp.transform.FindChild("Label_chengjiujindu").GetComponent<UILabel>().gameObject.SetActive(false);
                    temp.transform.FindChild("TaskID/Button_lingqu").GetComponent<UIButton>().gameObject.SetActive(true);
                    temp.transform.FindChild("Sprite (Finish)").GetComponent<UISprite>().gameObject.SetActive(false);
                    ShowItem(temp);
                }
                continue;
            }

        }
        // The page label is refreshed between the first and second passes.
        OnShowYeshu();
        foreach (KeyValuePair<int, AchievementValue> ele in playerValue.myAchievement)
        {
            nID = ele.Key;
            Data = new AchievementData();
            if (!MyData.GetAchievement(nID, out Data))
            {
                continue;
            }
            GameObject temp = null;

            // Pass 2: finished and rewarded but with nClickOrNO 0, shown with the yiwancheng
            // sprite and no claim button.
            if (ele.Value.finished && Data.nClickOrNO == 0 && ele.Value.nRewardYet == 1 && Data.nCheck == 0)
            {
                if (comDate.CheckRange())
                {
                    temp = Instantiate(playerAchievement, Vector3.zero, Quaternion.identity) as GameObject;
                    temp.transform.FindChild("TaskID/Button_lingqu").GetComponent<UIButton>().gameObject.SetActive(false);
                    temp.transform.FindChild("Sprite (Finish)").GetComponent<UISprite>().spriteName="yiwancheng";
                    ShowItem(temp);
                }
                continue;
            }

        }

        foreach (KeyValuePair<int, AchievementValue> ele in playerValue.myAchievement)
        {
            nID = ele.Key;
            Data = new AchievementData();
            if (!MyData.GetAchievement(nID, out Data))
            {
                continue;
            }
            GameObject temp = null;
            //显示判断
            //已领取的显示已领取

            if (ele.Value.finished && ele.Value.nRewardYet == 1 && Data.nClickOrNO == 1 && Data.nCheck == 0)
            {
                if (comDate.CheckRange())
                {
                    temp = Instantiate(playerAchievement, Vector3.zero, Quaternion.identity) as GameObject;
                    temp.transform.FindChild("TaskID/Button_lingqu").GetComponent<UIButton>().gameObject.SetActive(false);
                    temp.transform.FindChild("Sprite (Finish)").GetComponent<UISprite>().spriteName = "yilingqu";
                    ShowItem(temp);
                }
                continue;
            }

        }

        //显示进度条
        foreach (KeyValuePair<int, AchievementValue> ele in playerValue.myAchievement)
        {
            nID = ele.Key;
            Data = new AchievementData();
            if (!MyData.GetAchievement(nID, out Data))
            {
                continue;
            }
            GameObject temp = null;

            // Pass 4: unfinished and unrewarded entries with nCheck 0, shown with a progress label
            // instead of a button or sprite.
            if (!ele.Value.finished && ele.Value.nRewardYet == 0 && Data.nCheck == 0)
            {
                if (comDate.CheckRange())
                {
                    temp = Instantiate(playerAchievement, Vector3.zero, Quaternion.identity) as GameObject;
                    temp.transform.FindChild("Sprite (Finish)").GetComponent<UISprite>().gameObject.SetActive(false);
                    temp.transform.FindChild("TaskID/Button_lingqu").GetComponent<UIButton>().gameObject.SetActive(false);
                    String mesNum;
                    // Type 5 entries always show a target of 1, for example 0/1; others show
                    // currentvalue over nProgressNum, for example 3/10.
                    if (Data.nType == 5)
                    {
                        mesNum = (ele.Value.currentvalue).ToString() + "/" + "1";
                    }
                    else
                    {
                        mesNum = (ele.Value.currentvalue).ToString() + "/" + (Data.nProgressNum).ToString();
                    }
                    temp.transform.FindChild("Label_chengjiujindu").GetComponent<UILabel>().text = mesNum;
                    temp.transform.FindChild("Label_chengjiujindu").GetComponent<UILabel>().gameObject.SetActive(true);
                    ShowItem(temp);
                }
                continue;
            }

        }
        // The page arrows are updated only after all four passes have built their rows.
        comDate.CheckPage(m_goArr_Left, m_goArr_Right);
        SpringPanel springPanel = GridPanel.GetComponent<SpringPanel>();
        springPanel.enabled = true;
        springPanel.target.y = 123;
    }

    public void ShowItem(GameObject temp)
    {
        // Renaming TaskID to the id lets OnGetClick and SelectOneChengju recover it from the
        // button's parent name; a row for id 1005 gets a child named 1005.
        temp.transform.FindChild("TaskID").name = nID.ToString();
        // The atlas picks the icon folder: kapai uses RP_FACE, IconTools RP_TOOL and IconEquipment
        // RP_EQUIP; any other atlas leaves the texture from the prefab.
        if (Data.m_strAtlas.Equals("kapai"))
        {
            temp.transform.FindChild("Sprite (AcPicture001)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + Data.strIcon) as Texture2D;
        }
        else if (Data.m_strAtlas.Equals("IconTools"))
        {
            temp.transform.FindChild("Sprite (AcPicture001)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_TOOL + Data.strIcon) as Texture2D;
        }
        else if (Data.m_strAtlas.Equals("IconEquipment"))
        {
            temp.transform.FindChild("Sprite (AcPicture001)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_EQUIP + Data.strIcon) as Texture2D;
        }
        temp.transform.FindChild("Label_name").GetComponent<UILabel>().text = Data.strTaskName;
        temp.transform.FindChild("Label_chengjiushuoming").GetComponent<UILabel>().text = Data.describe;
        UILabel quantityLabel = temp.transform.FindChild("Label_wupingshuliang").GetComponent<UILabel>();
        switch (Data.nRewardType)
        {
            // Card rewards take the frame texture from the card's star count and show nRewardNum;
            // a failed card lookup returns at once.
            case (int)RewardType.eCard:
                CardData cData = new CardData();
                if (!MyData.GetCard(Data.nRewardGoodId, out cData))
                {
                    return;
                }
                temp.transform.FindChild("Sprite (dikuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + cData.nStar) as Texture2D;
                quantityLabel.text = "X" + Data.nRewardNum.ToString();
                break;
            case (int)RewardType.eIngot:
                // Ingot and gold rewards display nRewardGoodId as the amount, not nRewardNum.
                quantityLabel.text = "X" + Data.nRewardGoodId.ToString();
                break;
            case (int)RewardType.eGold:
                quantityLabel.text = "X" + Data.nRewardGoodId.ToString();
                break;
            case (int)RewardType.eItem:
                quantityLabel.text = "X" + 1;
                break;

            // Equipment rewards take the frame texture from the equipment quality and always show
            // X1; a failed lookup returns at once.
            case (int)RewardType.eEquip:
                EquipData eData = new EquipData();
                if (!MyData.GetEquip(Data.nRewardGoodId, out eData))
                {
                    return;
                }
                temp.transform.FindChild("Sprite (dikuang)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + eData.nQuality) as Texture2D;
                quantityLabel.text = "X" + 1;
                break;

        }
        if (MainObject)
        {
            temp.transform.GetComponent<Press>().target = MainObject;
        }
        // The row is parented under AchievementFather, its scale reset to 1 and the grid told to
        // reposition; recording it in allAchievement lets the next build destroy it.
        temp.transform.parent = AchievementFather;
        temp.transform.localScale = new Vector3(1, 1, 1);
        temp.gameObject.SetActive(true);
        gridAchievement.repositionNow = true;

        allAchievement.Add(temp);
    }

    public void OnGetClick(GameObject go)
    {
        Debug.Log("vvvvvvvvvvvvvvvvvvvv" + go.transform.parent.name.ToString());
        Data = new AchievementData();
        // The lookup result is ignored; Data keeps whatever the out parameter produced, and its
        // strDemand is shown in the message box.
        if (!MyData.GetAchievement(int.Parse(go.transform.parent.name.ToString()), out Data))
        {
        }
        MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, Data.strDemand, go, strFun:string.Empty);
        // When CheckPackage reports true, the claim stops after the message box and nothing is
        // sent or changed.
        if (checkPackage.CheckedPackage())
        {
            return;
        }
        SelectOneChengju(go.transform.parent.gameObject);
        // The entry is marked rewarded locally right after the claim, so the rebuild below places
        // it in the claimed pass without waiting for a server reply.
        playerValue.myAchievement[int.Parse(go.transform.parent.name.ToString())].nRewardYet = 1;
        SortAchievements();
    }

    public void OnPageUp()
    {
        // Each page change rebuilds the list for the new page and then refreshes the page label.
        comDate.m_nCurPage++;
        SortAchievements();
        OnShowYeshu();
    }

    public void OnPageDown()
    {
        comDate.m_nCurPage--;
        SortAchievements();
        OnShowYeshu();
    }

    public void OnShowYeshu()
    {
        // The page total is Count / 20 + 1 with integer division; for example 45 achievements on
        // page 2 show 2/3.
        Lb_GongdeCount.text = comDate.m_nCurPage.ToString() + "/" + (playerValue.myAchievement.Count / 20 + 1).ToString();
    }

}
