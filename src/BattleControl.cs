/*
 * Lays out the player's battle formation on a grid of nine named slots, spawns a card object in
 * each slot the formation fills, and starts scene changes for fighting or editing the layout.
 * Awake and Init both fetch the chosen layout and call ChoseZhenxing, which hides four slots and
 * rebuilds the cards through Setformation and SetPos. Card identities are written into the shared
 * playValue.Formation array, whose nine indices match the Self slot list. ChangeFormation swaps
 * two entries there and in zxValue.nPos. Update applies a scene change once, after SetIsFight asks
 * for one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleControl : MonoBehaviour
{
    /// <summary>
    /// Card instances made by Setformation, destroyed at the start of its next call.
    /// </summary>
    private List<GameObject> CardObjects = new List<GameObject>();

    private LocatValue playValue;
    private LoadData myData;

    private GameObject GameMain;

    private GameObject sort;
    private Sort sortScript;

    public GameObject BattleParent;

    public UILabel ZhenXingDes;
    public UILabel ZhenXingName;

    public GameObject EnterBattle;
    public GameObject ChangeZX;
    public GameObject Submit;
    public UISprite ZhenXingBackground;

    private CommonData common;
    private ComChainingDate comData;

    public GameObject FightCardPre;

    public GameObject LoadEffect;

    private MsgSendZhenXing ZhenXing_msg;
    private MsgReceipt xMsgReceipt;

    /// <summary>
    /// Grid slot names of the own side; the position in this array is the Formation index, so slot
    /// 12 is index 6.
    /// </summary>
    private int[] Self = { 0, 1, 2, 6, 7, 8, 12, 13, 14 };           //己方阵型
    /// <summary>
    /// Pending scene change: 0 none, 1 fight, 2 fight balance. Update reads it and resets it.
    /// </summary>
    private int nFight;
    private int nFriendIndex = -1;
    private ZhanDouBefore zdb;

    private static Dictionary<string, int> dt;

    public void Awake()
    {
       
        // Component lookups below assume a "Sort" object and a "DontDestory" object already exist
        // in the scene.
        Resources.UnloadUnusedAssets();  

        

        nFight = 0;

        sort = GameObject.Find("Sort");
        sortScript = sort.GetComponent<Sort>();

        GameMain = GameObject.Find("DontDestory");


        zdb = GameMain.GetComponent<NotesPlayerInfo>().ZhandouBefore;

        myData = GameMain.GetComponent<LoadData>();

        playValue = GameMain.GetComponent<LocatValue>();

        common = GameMain.GetComponent<CommonData>();

        comData = GameMain.GetComponent<ComChainingDate>();

        xMsgReceipt = GameMain.GetComponent<MsgReceipt>();

        if (LoadEffect != null)
        {
            LoadEffect.SetActive(false);
        }
        
        ZhenXing_msg = new MsgSendZhenXing();

        // InitScence must run before ChoseZhenxing, since both depend on the references fetched
        // above.
        InitScence();
        ChoseZhenxing(playValue.zxValue.nId);
    }

    /// <summary>
    /// Sets the screen up again without repeating the component lookups done in Awake.
    /// </summary>
    public void Init()
    {
        // ChoseZhenxing hides four slots per layout, so all nine are shown first; otherwise slots
        // hidden by the last layout would stay hidden.
        setKPtrue();

        nFight = 0;

        zdb = GameMain.GetComponent<NotesPlayerInfo>().ZhandouBefore;
        if (LoadEffect != null)
        {
            LoadEffect.SetActive(false);
        }
        ZhenXing_msg = new MsgSendZhenXing();

        InitScence();
        ChoseZhenxing(playValue.zxValue.nId);

        Sort.my.DeletShan = true;
    }

    /// <summary>
    /// Re-enables exactly the nine slot names listed in Self.
    /// </summary>
    void setKPtrue()
    {
        BattleParent.transform.FindChild("0").gameObject.SetActive(true);
        BattleParent.transform.FindChild("1").gameObject.SetActive(true);
        BattleParent.transform.FindChild("2").gameObject.SetActive(true);
        BattleParent.transform.FindChild("6").gameObject.SetActive(true);
        BattleParent.transform.FindChild("7").gameObject.SetActive(true);
        BattleParent.transform.FindChild("8").gameObject.SetActive(true);
        BattleParent.transform.FindChild("12").gameObject.SetActive(true);
        BattleParent.transform.FindChild("13").gameObject.SetActive(true);
        BattleParent.transform.FindChild("14").gameObject.SetActive(true);
    }

    void Update()
    {


        // The request is reset to 0 after one use, so each SetIsFight call changes scene only
        // once.
        if (nFight != 0)
        {
            switch (nFight)
            {
                case 1:
                    ManagerController.my.Go(scentype.Fight, "Fight", 0);
                    break;
                case 2:
                    ManagerController.my.Go(scentype.FightBalance, "FightBalance", 0);
                    break;
            }
            nFight = 0;
        }

        // The flag is cleared as soon as it is used, so the enter button is shown once per
        // request.
        if (ManagerController.my.isshowzdbuton) 
        {
            EnterBattle.SetActive(true);
            ManagerController.my.isshowzdbuton = false;
        }


    }


    /// <summary>
    /// In the combat contexts only Submit is hidden. In layout editing the enter button is hidden
    /// and Submit is shown. The shared flag is also cleared there, so Update will not show the
    /// enter button again.
    /// </summary>
    void InitScence()
    {
        switch (zdb)
        {
            case ZhanDouBefore.Chumo:
            case ZhanDouBefore.FubenGuanka:
            case ZhanDouBefore.HuoDong:
            case ZhanDouBefore.PVP:
                Submit.SetActive(false);
                break;
            case ZhanDouBefore.ZhenXing:
                ManagerController.my.isshowzdbuton = false;
                EnterBattle.SetActive(false);
                Submit.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 得到布阵信息，包括阵型和card
    /// </summary>
    /// <returns></returns>
    public memberData[] GetFormation()
    {
        return playValue.Formation;
    }

    /// <summary>
    /// 将阵型信息设置到界面
    /// </summary>
    /// <param name="info"></param>
    private void Setformation(int [] info)
    {
        // Removes the cards from the previous build before new ones are made.
        if(CardObjects.Count !=0)
        {
            for (int i=0; i<CardObjects.Count; i++)
            {
                UnityEngine.Object.DestroyImmediate(CardObjects[i]);
            }
        }
        // A working copy that SetPos uses up slot by slot, so each card found gets the next free
        // grid position.
        int[] clone = (int[])playValue.zxValue.nPos.Clone() ;
        // Formation slot k points through nPos into nCard. Both a -1 slot and a negative card
        // value are skipped.
        for (int k = 0; k < 9; k++)
        {
            if (playValue.zxValue.nPos[k] == -1) continue;
            int num = playValue.zxValue.nCard[playValue.zxValue.nPos[k]];
            if (num >= 0)
            {
                
                CardValue tmpCard = new CardValue();
                CardData tmpData = new CardData();

                playValue.GetCardBySeverID(num, ref tmpCard);
                

                if (tmpCard == null) continue;
                myData.GetCard(tmpCard.id, out tmpData);
                if (tmpData != null)
                {
                    // A card found but with no place left in the copy is dropped.
                    int nPos = SetPos(clone);
                    if (nPos == -1) continue;
                    Transform trans = BattleParent.transform.FindChild(nPos.ToString());
                    GameObject card = (GameObject)Instantiate(FightCardPre, Vector3.zero, Quaternion.identity);
                    // info is the slot list from ChoseZhenxing; its first entry becomes the team
                    // leader when formation slot 0 holds a valid card.
                    if (k == 0)
                    {
                        common.SetTeamLeader(info[k]);
                    }
                    
                    card.transform.FindChild("Sprite_pinzhi").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SKUANG + tmpData.nStar) as Texture2D;
                    card.transform.FindChild("Sprite_touxiang").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE + tmpData.strIcon) as Texture2D;

                    if (tmpData.nStar >= 4)
                    {
                        card.transform.FindChild("gaojikapai").gameObject.SetActive(false);
                    }
                    else
                    {
                        card.transform.FindChild("gaojikapai").gameObject.SetActive(false);
                    }
                    card.GetComponent<Press>().target = sort;

                    //将星星亮起来
                    Transform star = card.transform.FindChild("PanelXing/xingxing");
                    // Turns on Sprite_1 up to Sprite_n, where n is nXiYouDu; for example 3 turns
                    // on three stars.
                    for (int i = 0; i < tmpData.nXiYouDu; i++)
                    {
                        string spriteName = "Sprite_" + (i + 1);
                        star.FindChild(spriteName).gameObject.SetActive(true);
                    }
                    // Parent and place the card under its grid slot, slightly forward on z.
                    card.transform.parent = trans;
                    card.transform.localPosition = new Vector3(0, 0, -8);
                    card.transform.localScale = new Vector3(1, 1, 1);
                    card.SetActive(true);

                    CardObjects.Add(card);

                    // 记录阵型信息

                    int index = nPos;
                    // Maps grid slot back to Formation index: 0-2 stay as they are, 6-8 minus 3,
                    // 12-14 minus 6. So slot 13 gives index 7, the same as its position in Self.
                    if (index < 3)
                    {
                        playValue.Formation[index].nID = tmpCard.index;
                        playValue.Formation[index].obj = card;
                    }
                    if (index > 3 && index < 11)
                    {
                        playValue.Formation[index - 3].nID = tmpCard.index;
                        playValue.Formation[index - 3].obj = card;
                    }
                    if (index > 11)
                    {
                        playValue.Formation[index - 6].nID = tmpCard.index;
                        playValue.Formation[index - 6].obj = card;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    /// <returns></returns>
    private int SetPos(int[] clone)
    {
        // Takes the first entry of clone that is not -1, marks it -1 and returns its grid slot.
        // Indices 0-2 map to 0-2, 3-5 to 6-8, and 6-8 to 12-14. For example, with clone {-1, 4,
        // -1, 2, …} the first call returns 1 and the next returns 6. The method returns -1 once
        // every entry has been used.
        int nPos = -1;
        for (int i= 0; i < 9; i++)
        {
            if (clone[i] == -1) continue;
            if (i < 3)
            {
                nPos = i;
                clone[i] = -1;
            }
            if (i > 2 && i < 6)
            {
                nPos = i + 3;
                clone[i] = -1;
            }

            if (i > 5)
            {
                nPos = i + 6;
                clone[i] = -1;
            }
            return nPos;
        }
       
        return -1;
    }

    /// <summary>
    /// 发送消息到后台
    /// </summary>
    private void FightClick(GameObject obj)
    {
        // Runs only when a SendMsgInBattle component is present. It copies each Formation slot to
        // common, using -1 for an empty slot or one with no card object. It then shows the loading
        // effect and sends the arena request when fight type is 5, otherwise the battle request.
        xMsgReceipt.isPVP = false;
        SendMsgInBattle sendMsg = base.gameObject.GetComponent<SendMsgInBattle>();
        if (sendMsg != null)
        {
            for(int j =0; j < 9; j ++)
            {
                if(playValue.Formation[j] == null || playValue.Formation[j].obj == null)
                common.SetMyFormation(j, -1);
                else
                common.SetMyFormation(j, playValue.Formation[j].nID);
            }
            if (!LoadEffect.activeSelf)
            {
                LoadEffect.SetActive(true);
            }
            if (CommonData.mIns.GetFightType() == 5)
            {
                sendMsg.SendMsg(MessageAll.C2S_ArenaFightReq);
            }
            else
            {
                sendMsg.SendMsg(MessageAll.Battle_C2S);//战斗请求
            }
           
        }
    }
    /// <summary>
    /// 切换阵型时点击
    /// </summary>
    private void OnChangeClick()
    {
        // Sets nBack to 1 for layout editing, 3 for HuoDong and 2 otherwise. It then sends the
        // change request, goes to the zhenxing scene and asks the server for layout info.
        if (zdb == ZhanDouBefore.ZhenXing)      //取阵型时从战斗中过去
        {
            comData.nBack = 1;
            
        }
        else if (zdb == ZhanDouBefore.HuoDong)
        {
            comData.nBack = 3;
        }
        else
        {
            comData.nBack = 2;
        }
        
        SendMsgInBattle sendMsg = base.gameObject.GetComponent<SendMsgInBattle>();
        
        sendMsg.SendMsg(MessageAll.ZhenXing_ChangeReq_C2S);           //发送布阵命令
        ManagerController.my.Go(scentype.zhenxing, "zhenxing", 0);

        ZhenXing_msg.MsgSendToSever(MessageAll.ZhenXing_GetInfo_C2S);
        
    }

    /// <summary>
    /// 提交阵型
    /// </summary>
    private void OnSubmit()
    {
        SendMsgInBattle sendMsg = base.gameObject.GetComponent<SendMsgInBattle>();
        // Unlike OnChangeClick, HuoDong gets 2 here, the same as every other context except layout
        // editing.
        if (zdb != ZhanDouBefore.ZhenXing)
        {
            comData.nBack = 2;
        }
        else
        {
            comData.nBack = 1;
        }
        sendMsg.SendMsg(MessageAll.ZhenXing_ChangeReq_C2S);          //提交阵型命令
        ManagerController.my.Go(scentype.zhenxing, "zhenxing", 0);
      
        ZhenXing_msg.MsgSendToSever(MessageAll.ZhenXing_GetInfo_C2S);
        
    }

    /// <summary>
    /// 恢复阵型数据的显示状态
    /// </summary>
    private void SetZhenxingData()
    {
        // Shows every child of BattleParent. If Sort holds a selected card, it clears the
        // selection and destroys the selection object.
        int count = BattleParent.transform.GetChildCount();
        for(int i =0; i < count; i ++)
        {
            BattleParent.transform.GetChild(i).gameObject.SetActive(true);
        }
        if (sortScript.card != null)
        {
            sortScript.card = null;
            sortScript.bSel = false;
            Destroy(sortScript.selobj);
        }

    }

    /// <summary>
    /// Puts two line breaks between the characters of six known names so they read vertically. Any
    /// other name gives an empty label.
    /// </summary>
    private string ConvetZXName(string zxname)
    {
        string name = string.Empty;
        if (zxname != string.Empty)
        {
            switch (zxname)
            {
                case "虎翼阵":
                    name = "虎\n\n翼\n\n阵";
                    break;
                case "天行阵":
                    name = "天\n\n行\n\n阵";
                    break;
                case "龙飞阵":
                    name = "龙\n\n飞\n\n阵";
                    break;
                case "雷绝阵":
                    name = "雷\n\n绝\n\n阵";
                    break;
                case "地载阵":
                    name = "地\n\n载\n\n阵";
                    break;
                case "鹏翔阵":
                    name = "鹏\n\n翔\n\n阵";
                    break;
            }
        }
        return name;
    }

    /// <summary>
    /// 选择阵型
    /// </summary>
    private void ChoseZhenxing(int nID)
    {
        ZhenXingData data = new ZhenXingData();
        // Text and background change only if the layout ID is found; otherwise the previous values
        // stay.
        if (myData.GetZhenXing(nID, out data))
        {
            ZhenXingDes.text = data.strDes;
            ZhenXingName.text = ConvetZXName( data.strZXName);
            ZhenXingBackground.spriteName = data.strBackground;
        }
        // Each known ID hides four slots and passes the five that remain to Setformation. For
        // 80000 the hidden slots are 6, 8, 12 and 14, which leaves {0,1,2,7,13}. An unknown ID
        // hides nothing and builds no cards.
        switch (nID)
        {
            case 80000://1
                BattleParent.transform.FindChild("6").gameObject.SetActive(false);
                BattleParent.transform.FindChild("8").gameObject.SetActive(false);
                BattleParent.transform.FindChild("12").gameObject.SetActive(false);
                BattleParent.transform.FindChild("14").gameObject.SetActive(false);

                int[] info1 = {0,1,2,7,13};
                Setformation(info1);
                break; 
            case 80001://2
                BattleParent.transform.FindChild("0").gameObject.SetActive(false);
                BattleParent.transform.FindChild("2").gameObject.SetActive(false);
                  BattleParent.transform.FindChild("6").gameObject.SetActive(false);
                BattleParent.transform.FindChild("8").gameObject.SetActive(false);

                int[] info2 = { 1, 7, 12,13,14 };
                Setformation(info2);
                break;
            case 80002://3
                BattleParent.transform.FindChild("0").gameObject.SetActive(false);
                BattleParent.transform.FindChild("2").gameObject.SetActive(false);
                 BattleParent.transform.FindChild("12").gameObject.SetActive(false);
                BattleParent.transform.FindChild("14").gameObject.SetActive(false);

                int[] info3 = { 1, 6,7,8,13 };
                Setformation(info3);
                break; 
            case 80003://4
                BattleParent.transform.FindChild("1").gameObject.SetActive(false);
                  BattleParent.transform.FindChild("6").gameObject.SetActive(false);
                BattleParent.transform.FindChild("8").gameObject.SetActive(false);
                BattleParent.transform.FindChild("13").gameObject.SetActive(false);

                int[] info4 = { 0,2,7,12,14 };
                Setformation(info4);
                break;
            case 80004://5
                BattleParent.transform.FindChild("0" ).gameObject.SetActive(false);
                BattleParent.transform.FindChild("2" ).gameObject.SetActive(false);
                 BattleParent.transform.FindChild("7").gameObject.SetActive(false);
                BattleParent.transform.FindChild("13" ).gameObject.SetActive(false);

                int[] info5 = { 1,6,8,12,14 };
                Setformation(info5);
                break;
            case 80005://6
                BattleParent.transform.FindChild("2").gameObject.SetActive(false);
                BattleParent.transform.FindChild("7" ).gameObject.SetActive(false);
                 BattleParent.transform.FindChild("12").gameObject.SetActive(false);
                BattleParent.transform.FindChild("14").gameObject.SetActive(false);

                int[] info6 = { 0,1,6,8,13 };
                Setformation(info6);
                break;
        }
        return;
    }
    /// <summary>
    /// 设置状态
    /// </summary>
    public void SetIsFight(int FightType)
    {
        nFight = FightType;
    }

    /// <summary>
    /// Linear search in Self; a slot name not in the grid gives -1.
    /// </summary>
    private int GetFormationIndex(int nValue)
    {
        for (int i = 0; i < Self.Length; i++ )
        {
            if (nValue == Self[i]) return i;
        }
        return -1;
    }
    /// <summary>
    /// 交换布阵的位置
    /// </summary>
    public void ChangeFormation(int nDest, int nSrc)
    {
        // Arguments are grid slot names; they are turned into Formation indices. For example,
        // ChangeFormation(13, 0) swaps indices 7 and 0.
        int index1 = GetFormationIndex(nDest);
        int index2 = GetFormationIndex(nSrc);
        if (index1 == -1 || index2 == -1) return;

        // nFriendIndex follows its card to the new index when either swapped slot holds it.
        if(nFriendIndex == index1)  
        {
            nFriendIndex = index2;
        }
        else if (nFriendIndex == index2)
        {
            nFriendIndex = index1;
        }

        memberData tmp = new memberData();
        tmp = playValue.Formation[index1];
        playValue.Formation[index1] = null;
        playValue.Formation[index1] = playValue.Formation[index2];
        playValue.Formation[index2] = tmp;

        ChangeZhenXing(index1,index2);
    }

    private void ChangeZhenXing(int des,int src)
    {

        // Each pass swaps the same two nPos entries. Nine passes is an odd number, so the two
        // entries end up exchanged.
        for (int i = 0; i < 9;i++ )
        {
            int tmp = playValue.zxValue.nPos[des];
            playValue.zxValue.nPos[des] = playValue.zxValue.nPos[src];
            playValue.zxValue.nPos[src] = tmp;
        }
               
    }
}
