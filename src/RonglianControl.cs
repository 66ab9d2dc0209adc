/*
 * Runs a refining panel with three mutually exclusive surfaces: a main menu, a lianhua (refine)
 * surface and a shengxing (star-up) surface. Awake takes its components from the scene objects
 * RonglianMessageMain and DontDestory, opens a surface chosen by routing flags in ComChainingDate,
 * and then resets those flags. What the player has selected is held in shared ComDate fields such
 * as RonglianSID, ShengXingItemSID, ShengXingCardServerID and RongLianGenSID. Click handlers check
 * those fields, gold, bag space and card level, then send requests through RonglianCtoSMsg. Update
 * polls ComDate result fields to play fly-in and success or failure effects, then redraws the
 * slots.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 熔炼面板，也就是炼化
/// </summary>
public class RonglianControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke most recently, so other code can reach the panel
    /// without holding a reference.
    /// </summary>
    public static RonglianControl my;

    /// <summary>
    /// Request sender taken from RonglianMessageMain; CurrentSelectItem, ShengXingCardSID or
    /// ShengXingSelectItem are filled in just before each SendMsg call.
    /// </summary>
    private RonglianCtoSMsg RonglianMsg;
    /// <summary>
    /// Only one of these three surfaces is active at a time. Every navigation handler sets all
    /// three together.
    /// </summary>
    public GameObject RonglianSurface;
    public GameObject LianhuaSurface;
    public GameObject ShengxingSurface;
    /// <summary>
    /// The word and burst prefabs are instantiated inactive and turned on later by showEffect after
    /// a delay.
    /// </summary>
    public GameObject FailpreWord;
    public GameObject SucepreWord;
    public GameObject SucepreShengXing;
    public GameObject ShengxingEffect;
    /// <summary>
    /// Update reads indexes 0 to 5, so six entries, each with a UITexture, are needed.
    /// </summary>
    public GameObject[] ShengxingChildPos;
    public GameObject ShengxingCenter;
    public GameObject SucepreLianHua;
    public GameObject LianHuaEffect;
    /// <summary>
    /// As with ShengxingChildPos, Update reads six entries, each of which must carry a UITexture.
    /// </summary>
    public GameObject[] LianHuaChildPos;
    public GameObject LianHuaCenter;
    /// <summary>
    /// These four components come from the persistent DontDestory object in Awake; every handler
    /// reads or writes shared selection state through them.
    /// </summary>
    private ComChainingDate ComDate;
    private LocatValue playerValue;
    private LoadData MyData;
    private CommonData comDateBox;

    /// <summary>
    /// Turned on only for cards whose nXiYouDu is 4 or 5 and off for 1 to 3 (see RefreshShengXing).
    /// </summary>
    public UnityEngine.GameObject m_goCardFX;
    public UnityEngine.GameObject playerShow;
    /// <summary>
    /// Panel of grade checkboxes for quick refining, toggled by OnQuicklyLianHuaClick and hidden by
    /// the confirm and cancel paths.
    /// </summary>
    public GameObject QuicklyLianhuaObj;
    /// <summary>
    /// Box at array index i-1 stands for refine grade i, the mapping CB_LH_StateShow relies on.
    /// </summary>
    public UICheckbox[] CB_List_xindan;
    public UIButton B_SureQuicklylianHua;
    public UIButton B_CancelQuicklylianHua;

    /// <summary>
    /// Set to 6 by ChouseSXDSuipian when a fragment stack of six or more is picked.
    /// SureQuicklyLianHuan proceeds only on exactly 6 and resets it to 0 after sending or failing.
    /// </summary>
    int INumSXGezi = 0;
    /// <summary>
    /// Set to 6 by ScreenStartOfBag when a pill stack of six or more is found.
    /// OnQuicklyShengxing_Click needs it to be 6 and resets it to 0 after sending or on failure.
    /// </summary>
    int INumSXDGezi = 0;
    UnityEngine.GameObject TypeSXDSP;
    public CardShow cardShow;
    private enum E_CardStartSX_Lv
    {
        OneStartLv = 1,
        TwoStartLv = 2,
        ThreeStartLv = 3,
        FourStartLv = 4,
        FiveStartLv = 5,

    }
    /// <summary>
    /// Bag item ids matched against myItems[i].id, chosen by the selected card's nStar from 1 to 5
    /// in OnQuicklyShengxing_Click.
    /// </summary>
    private enum E_GMIDSXD_Num
    {
        OneStartID = 49101,
        TwoStartID = 49102,
        ThreeStartID = 49103,
        FourStartID = 49104,
        FiveStartID = 49105,
    }
    /// <summary>
    /// A value of -1 means no grade box is checked; the checkbox handlers set it to 1 through 4.
    /// </summary>
    private int CB_LianHuanGrade = -1;
    /// <summary>
    /// Compared against CB_LianHuanGrade in SureQuicklyLianHuan to choose which fragment id to look
    /// for.
    /// </summary>
    private enum E_StateQuickLHXD_Lv
    {
        NoneState = -1,
        OneStateLv = 1,
        TwoStateLv = 2,
        ThreeStateLv = 3,
        FourStateLv = 4,
    }

    public GameObject Btn_lianhuan;
    public GameObject Btn_LianHPanBack;
    public GameObject Btn_QuicklyLianhua;
    public GameObject Btn_QuicklyShengxin;

    /// <summary>
    /// Copied from the selected card's nLevUpStarNeedMoney in RefreshShengXing and checked against
    /// gold in the quick star-up path.
    /// </summary>
    private int ShengXingMoney;
    /// <summary>
    /// Set by RefLianHuaChild from the level bracket of the selected item and compared with gold in
    /// OnLianHuaClick.
    /// </summary>
    private int LianHuaMoney;
    /// <summary>
    /// Set to 1 before the confirmed upgrade request and to 0 before the quick upgrade request;
    /// nothing in this class reads it.
    /// </summary>
    public int IsGold;


    /// <summary>
    /// Star count of the selected card, cached by RefreshShengXing. A value of 0 means no card is
    /// loaded; it gates quick star-up and indexes GaiLv in RefShengXingChild.
    /// </summary>
    private int nShengxingCardStarNum;

    public void Awake()
    {
        my = this;

        // Default surfaces are set first because the routing calls below may switch to a different
        // surface.
        RonglianSurface.SetActive(true);
        LianhuaSurface.SetActive(false);
        ShengxingSurface.SetActive(false);

        // Both RonglianMessageMain and DontDestory must exist when Awake runs; otherwise
        // GetComponent is called on a null reference.
        GameObject go = GameObject.Find("RonglianMessageMain");
        RonglianMsg = go.GetComponent<RonglianCtoSMsg>();

        GameObject p = GameObject.Find("DontDestory");
        playerValue = p.GetComponent<LocatValue>();
        MyData = p.GetComponent<LoadData>();
        ComDate = p.GetComponent<ComChainingDate>();
        comDateBox = p.GetComponent<CommonData>();


        // A value of 2 opens the refine surface with RonglianSID kept, so an item chosen on
        // another screen stays selected. Any other value clears the selection.
        if (ComDate.WhereToLianHua == 2)
        {
            OnLianHuaControlClick(null);
        }
        else
        {
            ComDate.RonglianSID = -1;
        }

        // Values 7 and 2 both open the star-up surface with the card and item selection kept. Any
        // other value clears the card, item, filter level and cached star count.
        if (ComDate.WhereToShengXing == 7)
        {
            OnShengXingControlClick(null);
        }
        else if (ComDate.WhereToShengXing == 2)
        {
            OnShengXingControlClick(null);
        }
        else
        {
            if (ComDate.ShengXingItemSID != -1)
            {
                ComDate.ShengXingItemSID = -1;
            }

            ComDate.gFilterPropsLv = -1;
            nShengxingCardStarNum = 0;
            ComDate.ShengXingCardServerID = -1;
        }

        // Routing flags are reset after use, so the next time the panel loads it opens the main
        // surface unless another screen sets them again.
        ComDate.WhereToShengXing = (int)enumWhereToShengXing.ENUM_TO_DEFAULT;
        ComDate.WhereToLianHua = 0;

        ComDate.RonglianUIClickIndex = -1;
        ComDate.RongLianGenSID = -1;

        // Listeners are attached after routing. The Awake routing calls above pass null, which the
        // handlers treat as an unlocked button.
        UIEventListener.Get(buttonShengxing).onClick += OnShengXingControlClick;
        UIEventListener.Get(buttonLianhua).onClick += OnLianHuaControlClick;
        UIEventListener.Get(buttonZhuangbei).onClick += OnZhuangbeiControlClick;
        UIEventListener.Get(buttonShenjiang).onClick += OnShenjiangControlClick;
        UIEventListener.Get(buttonFenjie).onClick += OnFenjieControlClick;
        UIEventListener.Get(buttonhHecheng).onClick += OnHechengControlClick;

    }

    public GameObject buttonShengxing;
    public GameObject buttonLianhua;
    public GameObject buttonZhuangbei;
    public GameObject buttonShenjiang;
    public GameObject buttonFenjie;
    public GameObject buttonhHecheng;
    void Update()
    {
        // Results are handled only while their surface is active. A result that arrives while
        // another surface is showing waits until that surface opens.
        if (LianhuaSurface.activeSelf == true)
        {
            if (ComDate.LianHuaMessageChange == true)
            {
                bool ChangeSuccess = true;


                // A negative generated-item id is treated as a failed refine.
                if (ComDate.RongLianGenSID < 0)
                {
                    ChangeSuccess = false;
                }



                // Each slot whose texture is not the empty frame kapaidikuang holds an item, so a
                // particle flies from it to the centre.
                for (int childIndex = 0; childIndex < 6; childIndex++)
                {

                    if ((LianHuaChildPos[childIndex].GetComponent<UITexture>()).mainTexture.name.Equals("kapaidikuang") == false)
                    {

                        // The particle starts 200 units along z from the slot. The move takes 1.5
                        // s and the object is destroyed at 2 s, so it lingers 0.5 s after
                        // arriving.
                        GameObject go = Instantiate(LianHuaEffect, new Vector3(LianHuaChildPos[childIndex].transform.position.x, LianHuaChildPos[childIndex].transform.position.y, LianHuaChildPos[childIndex].transform.position.z - 200), Quaternion.identity) as GameObject;
                        if (go != null)
                        {
                            go.SetActive(true);
                        }
                        iTween.MoveTo(go, iTween.Hash("position", new Vector3(LianHuaCenter.transform.position.x, LianHuaCenter.transform.position.y,LianHuaCenter.transform.position.z- 200), "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                        Destroy(go, 2f);
                    }

                }



                if (ChangeSuccess == false)
                {
                    // Failure word appears 3 s later, after the fly-in has ended, and is destroyed
                    // 3 s after that.
                    GameObject goFail = Instantiate(FailpreWord, new Vector3(LianHuaCenter.transform.position.x, LianHuaCenter.transform.position.y, LianHuaCenter.transform.position.z - 200), Quaternion.identity) as GameObject;
                    goFail.SetActive(false);
                    StartCoroutine(showEffect(goFail, 3, 3));
                }
                else
                {
                    // Success burst appears after 1.2 s (3 × 0.4), before the word at 3 s. Each
                    // lasts 3 s after it appears. The burst sits 20 units off centre on z instead
                    // of 200.
                    GameObject godui = Instantiate(SucepreLianHua, new Vector3(LianHuaCenter.transform.position.x, LianHuaCenter.transform.position.y, LianHuaCenter.transform.position.z - 20), Quaternion.identity) as GameObject;
                    godui.SetActive(false);
                    StartCoroutine(showEffect(godui, 3 * 0.4f, 3));


                    GameObject goSuccess = Instantiate(SucepreWord, new Vector3(LianHuaCenter.transform.position.x, LianHuaCenter.transform.position.y, LianHuaCenter.transform.position.z - 200), Quaternion.identity) as GameObject;
                    goSuccess.SetActive(false);
                    StartCoroutine(showEffect(goSuccess, 3, 3));
                }

                // Cleared before the redraw so that a single result plays its effects only once.
                ComDate.LianHuaMessageChange = false;

                // Slots are redrawn from RonglianSID, which OnLianHuaClick has already cleared
                // after sending, so they return to empty frames. RefU7 shows the generated item
                // before its id is cleared for the next refine.
                RefLianHuaChild();
                RefU7();
                ComDate.RongLianGenSID = -1;
            }

        }

        if (ShengxingSurface.activeSelf == true)
        {
            // -1 means no pending result, 0 success and 1 failure. Any other value still plays the
            // particles but shows no word.
            if (ComDate.ShengxingResult != -1)
            {



                for (int childIndex = 0; childIndex < 6; childIndex++)
                {

                    // danyaodiwen is the empty-slot texture, so only filled slots spawn a
                    // particle.
                    if ((ShengxingChildPos[childIndex].GetComponent<UITexture>()).mainTexture.name.Equals("danyaodiwen") == false)
                    {

                        GameObject go = Instantiate(ShengxingEffect, new Vector3(ShengxingChildPos[childIndex].transform.position.x,   ShengxingChildPos[childIndex].transform.position.y,  ShengxingChildPos[childIndex].transform.position.z-200), Quaternion.identity) as GameObject;
                        if (go != null)
                        {
                            go.SetActive(true);
                        }
                        iTween.MoveTo(go, iTween.Hash("position", new Vector3(ShengxingCenter.transform.position.x, ShengxingCenter.transform.position.y, ShengxingCenter.transform.position.z - 200), "time", 1.5f, "easetype", iTween.EaseType.easeInCubic));
                        Destroy(go, 2f);
                    }
                }

                

                if(ComDate.ShengxingResult==0)
                {
                    // Success burst appears after 0.8 s; the success word appears 400 units below
                    // the centre after 3 s.
                    GameObject godui=Instantiate(SucepreShengXing,new Vector3(ShengxingCenter.transform.position.x,ShengxingCenter.transform.position.y,ShengxingCenter.transform.position.z-20),Quaternion.identity)as GameObject;
                    godui.SetActive(false);
                    StartCoroutine(showEffect(godui,0.8f,3));
                    GameObject goSuccess = Instantiate(SucepreWord, new Vector3(ShengxingCenter.transform.position.x, ShengxingCenter.transform.position.y-400, ShengxingCenter.transform.position.z - 200), Quaternion.identity) as GameObject;
                    goSuccess.SetActive(false);
                    StartCoroutine(showEffect(goSuccess,3,3));
                }
                else if (ComDate.ShengxingResult == 1)
                {
                    GameObject go = Instantiate(FailpreWord, new Vector3(ShengxingCenter.transform.position.x, ShengxingCenter.transform.position.y-400, ShengxingCenter.transform.position.z - 200), Quaternion.identity) as GameObject;
                    go.SetActive(false);
                    StartCoroutine(showEffect(go,3,3));
                }
                
                // Result and pill selection are cleared so the card is reloaded, possibly with its
                // new star, and the slots are drawn empty.
                ComDate.ShengxingResult = -1;
                ComDate.ShengXingItemSID = -1;

                RefreshShengXing();
                RefShengXingChild();
            }
        }
    }
    /// <summary>
    /// Waits, then shows obj and schedules its destruction. The null test also skips objects
    /// destroyed during the wait, because Unity treats destroyed objects as equal to null.
    /// </summary>
    IEnumerator showEffect(GameObject obj,float Waittime,float Destroytime)
    {
        yield return new WaitForSeconds(Waittime);

        if (obj != null)
        {
            obj.SetActive(true);
            Destroy(obj, Destroytime);
        }

    }
    /// <summary>
    /// The implicit bool test is false both for null and for an already destroyed object, so
    /// Destroy is called only on a live one.
    /// </summary>
    public void DestryShengXingEffect(GameObject obj)
    {
        if (obj)
        {
            Destroy(obj);
        }
    }
    /// <summary>
    /// Clears every refine and star-up selection and the cached star count, returns to the main
    /// surface and shows UserMessage again.
    /// </summary>
    void OnBackControlClick()
    {
        if (MyData.IStateStartChipGrade != -1)
        {
            MyData.IStateStartChipGrade = -1;
        }
        ComDate.WhereToLianHua = 0;
        ComDate.ShengXingCardServerID = -1;
        ComDate.RonglianUIClickIndex = -1;

        nShengxingCardStarNum = 0;

        ComDate.RonglianSID = -1;
        ComDate.ShengXingItemSID = -1;

        RonglianSurface.SetActive(true);
        LianhuaSurface.SetActive(false);
        ShengxingSurface.SetActive(false);

        ManagerController.my.UserMessage.SetActive(true);
        	
    }

    /// <summary>
    /// Acts only if the clicked object has an OpenButton; a locked button shows its
    /// lockButton.Descript text instead of navigating.
    /// </summary>
    void OnFenjieControlClick(GameObject go)
    {
        ComDate.HeroCardSelected = null;
        OpenButton openButton = go.GetComponent<OpenButton>();
        if (openButton != null)
        {
            if (openButton.isOpen == false)
            {
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, openButton.lockButton.Descript, null, null);
            }
            else
            {
                // The list of cards picked for decomposition is emptied before the decompose scene
                // loads.
                ComDate.m_nArrSelectFenjieCardUID.Clear();
                ManagerController.my.Go(scentype.kapaifenjie, "kapaifenjie", 0);
            }
        }
    }

    /// <summary>
    /// Unlike the other navigation buttons, this one checks no OpenButton lock.
    /// </summary>
    void OnHechengControlClick(GameObject go)
    {
        ManagerController.my.Go(scentype.kapaihecheng, "kapaihecheng", 0);
    }

    void OnZhuangbeiControlClick(GameObject go)
    {
        ComDate.HeroCardSelected = null;
        OpenButton openButton = go.GetComponent<OpenButton>();
        if (openButton != null)
        {
            if (openButton.isOpen == false)
            {
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, openButton.lockButton.Descript, null, null);
            }
            else
            {
                ManagerController.my.Go(scentype.zhuangbei, "zhuangbei", 0);
            }
        }
    }

    /// <summary>
    /// Before switching to Hdeploy, sets the ComChainingDate.mIns fields to card-bag state, clears
    /// the selected card, and sets both return states to the Ronglian and Hdeploy enum values.
    /// </summary>
    void OnShenjiangControlClick(GameObject go)
    {
        OpenButton openButton = go.GetComponent<OpenButton>();
        if (openButton != null)
        {
            if (openButton.isOpen == false)
            {
                MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, openButton.lockButton.Descript, null, null);
            }
            else
            {
                ComChainingDate.mIns.gIsLookProperty = 0;
                ComChainingDate.mIns.gCurrBagClickCardSeverId = -1;
                ComChainingDate.mIns.HeroCardSelected = null;
                ComChainingDate.mIns.gHdeployReturnState = (int)HdeployReturnStateEnum.Ronglian;
                ComChainingDate.mIns.gCurHdeployState = 1;
                ComChainingDate.mIns.gCurrBagState = (int)BagStateEnum.BagCardState;
                ComChainingDate.mIns.IsSelectHeroScene = true;
                ComChainingDate.mIns.IsInitJIemian = true;
                ComChainingDate.mIns.gCurrBagReturnState = (int)BagReturnStateEnum.HdeployReturnState;
                ManagerController.my.Go(scentype.Hdeploy, "Hdeploy", 0);
            }
        }
    }

    /// <summary>
    /// A null go (from Awake or OnLianHuaClick) counts as unlocked and keeps RonglianSID. A real
    /// click resets the quick button caption and clears the selection after the redraw.
    /// </summary>
    void OnLianHuaControlClick(GameObject go)
    {
        Debug.Log("OnLianHuaControlClick");
        OpenButton openButton = null;
        if (go)
        {
            openButton = go.GetComponent<OpenButton>();
        }
        if (openButton == null || openButton.isOpen == true)
        {
            RonglianSurface.SetActive(false);
            LianhuaSurface.SetActive(true);
            ShengxingSurface.SetActive(false);
            ManagerController.my.UserMessage.SetActive(false);
            RefLianHuaChild();
            RefU7();

            if (openButton != null)
            {
                Btn_QuicklyLianhua.GetComponentInChildren<UILabel>().text = "快速炼化";

                ComDate.RonglianSID = -1;
            }

        }
        else
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, openButton.lockButton.Descript, null, null);
        }
    }
    /// <summary>
    /// Same shape as OnLianHuaControlClick. Only a real button click resets the quick star-up
    /// caption and the selected card id.
    /// </summary>
    void OnShengXingControlClick(GameObject go)
    {
        Debug.Log("OnShengXingControlClick");
        OpenButton openButton = null;
        if (go)
        {
            openButton = go.GetComponent<OpenButton>();
        }
        if (openButton == null || openButton.isOpen == true)
        {
            ManagerController.my.UserMessage.SetActive(false);
            RonglianSurface.SetActive(false);
            LianhuaSurface.SetActive(false);
            ShengxingSurface.SetActive(true);
            RefreshShengXing();
            RefShengXingChild();

            if (openButton != null)
            {
                Btn_QuicklyShengxin.GetComponentInChildren<UILabel>().text = "快速晋阶";

                ComDate.ShengXingCardServerID = -1;
            }
 
        }
        else
        {
           MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, openButton.lockButton.Descript, null, null);
        }
    }
    /// <summary>
    /// IStateStartChipGrade is set by RefLianHuaChild to the item id of the selected stack, so -1
    /// means nothing was chosen. It is consumed here before the gold check.
    /// </summary>
    void OnLianHuaClick()
    {
        if (MyData.IStateStartChipGrade != -1)
        {
            MyData.IStateStartChipGrade = -1;
        }
        else
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "请选择需要炼化的升星丹", null, null);
            return;
        }
        // LianHuaMoney was set by the last RefLianHuaChild, for example 1800 for an item of level
        // 6 to 10.
        if (LianHuaMoney > playerValue.gold)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoGold].Content, null, null);
            return;
        }
        bool bCan = false;
        // When CheckPackage reports true for the item bag, no request is sent; the selection is
        // cleared and the surface is redrawn.
        if (CheckPackage.mIns && CheckPackage.mIns.CheckedPackage("item"))
        {
            ComDate.RonglianSID = -1;
            OnLianHuaControlClick(null);
            return;
        }
        // The selected bag index goes out as CurrentSelectItem and is then cleared, so the result
        // redraw in Update shows empty slots.
        RonglianMsg.CurrentSelectItem = ComDate.RonglianSID;
        RonglianMsg.SendMsg(MessageAll.Ronglian_LianHua_C2S);

        ComDate.RonglianSID = -1;


    }
    /// <summary>
    /// Before anything else, blocks when the item bag count has reached ItemBagMax. The caption of
    /// ObjLbName chooses the step: the quick-refine caption toggles the grade panel, the confirm
    /// caption runs SureQuicklyLianHuan.
    /// </summary>
    void OnQuicklyLianHuaClick(GameObject ObjLbName)
    {
        int num = playerValue.myItems.Count;
        RefU7();
        if (num >= playerValue.ItemBagMax)
        {
            Debug.Log(num + "     " + playerValue.ItemBagMax);
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "背包已满请扩充后再操作", null, null);
            return;
        }
        // The refine and back buttons stay unclickable until SureQuicklyLianHuan or
        // CancelQuicklyLianHuan turns their colliders back on.
        Btn_lianhuan.GetComponent<BoxCollider>().enabled  = false;
        Btn_LianHPanBack.GetComponent<BoxCollider>().enabled = false;
        if (ObjLbName.gameObject.GetComponentInChildren<UILabel>().text == "快速炼化")
        {
            if (QuicklyLianhuaObj.active == true)
            {
                QuicklyLianhuaObj.SetActive(false);
            }
            else
            {
                QuicklyLianhuaObj.SetActive(true);
            }
        }
        else if (ObjLbName.GetComponentInChildren<UILabel>().text == "确定")
        {
            SureQuicklyLianHuan();
        }


    }

    private bool bCanQuicklyLianhua()
    {
        if (ComDate.RonglianSID != -1)
        {
            return false;
        }
        return true;
    }

    void SetShuoMingLabStr(string tmpstr)
    {
    }
    /// <summary>
    /// Writes the star-up success percentage into the shengxingChild number label.
    /// </summary>
    void SetShengXingGaiLvLabStr(string tmpstr)
    {
        ShengxingSurface.transform.FindChild("shengxingChild/Label(shuzi)").GetComponent<UILabel>().text = tmpstr;
    }

    void OnUi1Click()
    {

    }

    void OnUi2Click()
    {

    }

    void OnUi3Click()
    {

    }

    void OnUi4Click()
    {

    }

    void OnUi5Click()
    {

    }

    void OnUi6Click()
    {

    }
    /// <summary>
    /// A non-negative RongLianGenSID is looked up as an item id and its icon is shown in U7; if the
    /// lookup fails, the old texture stays. A negative id shows the rongliansuiji placeholder and
    /// is normalized to -1.
    /// </summary>
    void RefU7()
    {
        int index = ComDate.RongLianGenSID;
        if (index >= 0)
        {

            ItemData war = new ItemData();
            if (MyData.GetItem(index, out war) == false)
            {
                return;
            }

            LianhuaSurface.transform.FindChild("lianhuaChild/U7/Sprite6 (yxdiwen)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_TOOL + war.strIcon) as Texture2D;

        }
        else
        {
            LianhuaSurface.transform.FindChild("lianhuaChild/U7/Sprite6 (yxdiwen)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "rongliansuiji") as Texture2D;

            ComDate.RongLianGenSID = -1;
        }
    }
    /// <summary>
    /// All six slots are filled from the same stack, RonglianSID, so the rate is six times one
    /// nRate. With nRate 20 that gives 120, clamped to 100. The first item level found sets the
    /// cost bracket.
    /// </summary>
    void RefLianHuaChild()
    {
        int index0 = ComDate.RonglianSID;
        int index1 = ComDate.RonglianSID;
        int index2 = ComDate.RonglianSID;
        int index3 = ComDate.RonglianSID;
        int index4 = ComDate.RonglianSID;
        int index5 = ComDate.RonglianSID;
        string StrPerecent = string.Empty;
        int Perecent = 0;

        int ItemLevel = -1;

        int childIndex = 0;
        for (; childIndex < 6; ++childIndex)
        {
            if (ComDate.RonglianSID > -1)
            {
                for (int itemIndex = 0; itemIndex < playerValue.myItems.Count; ++itemIndex)
                {
                    // The inner search stops at the first bag entry whose index matches. It also
                    // stops if a table lookup fails, and then the slot keeps whatever texture it
                    // had.
                    int tmp = playerValue.myItems[itemIndex].index;
                    {
                        if (ComDate.RonglianSID == tmp)
                        {
                            int tmpID = playerValue.myItems[itemIndex].id;
                            ItemData war = new ItemData();
                            if (MyData.GetItem(tmpID, out war) == false)
                            {
                                break;
                            }
                            // Recorded here so OnLianHuaClick can tell that a stack has been
                            // selected.
                            MyData.IStateStartChipGrade = tmpID;
                            LianHuaData data = new LianHuaData();
                            if (MyData.GetLianHuaData(war.lv, out data) == false)
                            {
                                break;
                            }
                            if (ItemLevel == -1)
                            {
                                ItemLevel = war.lv;
                            }

                            Perecent += data.nRate;

                            LianhuaSurface.transform.FindChild("lianhuaChild/U" + (childIndex + 1) + "/Sprite1 (yxdiwen)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_TOOL + war.strIcon) as Texture2D;
                            break;
                        }
                    }
                }
            }
            else
            {
                // With nothing selected, each slot returns to the empty frame, which is the
                // texture name Update tests for.
                LianhuaSurface.transform.FindChild("lianhuaChild/U" + (childIndex + 1) + "/Sprite1 (yxdiwen)").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "kapaidikuang") as Texture2D;
                LianhuaSurface.transform.FindChild("lianhuaChild/U" + (childIndex + 1) + "/Button_Lianhua" + (childIndex + 1) + "/Background").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_SNKUANG) as Texture2D;
            }
        }

        // The lower clamp applies only if a table rate is negative, since the sum starts at 0.
        if (Perecent > 100)
        {
            Perecent = 100;
        }
        else if (Perecent < 0)
        {
            Perecent = 0;
        }
        int nMoney = 0;
        // Cost brackets by item level: 1 to 5 costs 1200, 6 to 10 costs 1800, 11 to 15 costs 2400,
        // 16 to 20 costs 3000. No item (level -1) or any other level gives cost 0 and empty text.
        if (ItemLevel > 0 && ItemLevel <= 5)
        {
            StrPerecent = "有几率获得一级升星丹.";

            nMoney = 1200;
        }
        else if (ItemLevel > 5 && ItemLevel <= 10)
        {
            StrPerecent = "有几率获得二级升星丹.";
            nMoney = 1800;
        }
        else if (ItemLevel > 10 && ItemLevel <= 15)
        {
            StrPerecent = "有几率获得三级升星丹.";
            nMoney = 2400;
        }
        else if (ItemLevel > 15 && ItemLevel <= 20)
        {
            StrPerecent = "有几率获得四级升星丹.";
            nMoney = 3000;
        }
        else
        {
            StrPerecent = string.Empty;
        }



        SetShuoMingLabStr(StrPerecent); 
        LianhuaSurface.transform.FindChild("lianhuaChild/Label(shuzi)").GetComponent<UILabel>().text = Perecent.ToString() + " %";
        LianHuaMoney = nMoney;
        // Shows gold against cost using NGUI [rrggbb]…[-] colour tags.
        LianhuaSurface.transform.FindChild("lianhuaChild/Label_xiaohaoqian").GetComponent<UILabel>().text = playerValue.gold + "[00ffff]" + "/" + "[-][00ff10]" + nMoney + "[-]";
    }

    /// <summary>
    /// Clears the pill selection and sets click index 6 before loading the Hinfo scene.
    /// </summary>
    void OnShengXingKaPaiClick()
    {
        ComDate.ShengXingItemSID = -1;
        ComDate.RonglianUIClickIndex = 6;
        ManagerController.my.Go(scentype.Hinfo, "Hinfo", 0);
    }
    /// <summary>
    /// Starts from cardShow.Reset. With no card selected it hides star sprites 1 to 5 and the FX
    /// and shows the default card, frame and a cost of 0.
    /// </summary>
    public void RefreshShengXing()
    {
        cardShow.Reset();
        int index = ComDate.ShengXingCardServerID;
        if (index == -1)
        {
            string childName = string.Empty;
            for (int childIndex = 1; childIndex < 6; ++childIndex)
            {
                childName = "shengxingChild/kapai/xingxing/Sprite_" + childIndex.ToString();
                ShengxingSurface.transform.FindChild(childName).gameObject.SetActive(false);
            }
            m_goCardFX.SetActive(false);

            ShengxingSurface.transform.FindChild("shengxingChild/kapai/Card").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_CARDDI) as Texture2D;
            ShengxingSurface.transform.FindChild("shengxingChild/kapai/kuang").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + 1) as Texture2D;
            ShengxingSurface.transform.FindChild("shengxingChild/Label_xiaohaoqian").GetComponent<UILabel>().text = "[00ff10]" + playerValue.gold + "[-][ff0000]/[-]" + 0;

        }
        else
        {
            // Finds the owned card whose index equals the selected server id, then draws it from
            // its CardData.
            for (int itemIndex = 0; itemIndex < playerValue.myCards.Count; ++itemIndex)
            {
                int tmp = playerValue.myCards[itemIndex].index;
                {
                    if (index == tmp)
                    {
                        int tmpID = playerValue.myCards[itemIndex].id;
                        CardData war = new CardData();
                        if (MyData.GetCard(tmpID, out war) == false)
                        {
                            break;
                        }
                        nShengxingCardStarNum = war.nStar;
                        string childName = string.Empty;
                        // Turns on Sprite_1 up to Sprite_nXiYouDu; for example, nXiYouDu 3 shows
                        // three star sprites.
                        for (int childIndex = 1; childIndex < war.nXiYouDu + 1; ++childIndex)
                        {
                            childName = "shengxingChild/kapai/xingxing/Sprite_" + childIndex.ToString();
                            ShengxingSurface.transform.FindChild(childName).gameObject.SetActive(true);
                        }


                        ShengxingSurface.transform.FindChild("shengxingChild/kapai/Card").GetComponent<UITexture>().mainTexture =
                            Resources.Load(ClientGlobe.RP_CARD + war.strImg) as Texture2D;

                        // The frame texture name is RN_KUANG followed by the star count, so each
                        // star level has its own frame.
                        ShengxingSurface.transform.FindChild("shengxingChild/kapai/kuang").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + war.nStar) as Texture2D;

                        Transform trans = ShengxingSurface.transform.FindChild("shengxingChild/kapai/TextureType");

                        cardShow.ShowEffect(war.nXiYouDu);
                        cardShow.ShowShuxin(war.nPro);

                        if (trans != null)
                        {

                            UITexture ut = trans.GetComponent<UITexture>();
                            ut.enabled = true;
                            ut.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeString(war.nType)) as Texture2D;

                        }

                        Transform trans2 = ShengxingSurface.transform.FindChild("shengxingChild/kapai/TextureTypeBack");
                        if (trans2 != null)
                        {

                            UITexture ut = trans2.GetComponent<UITexture>();
                            ut.enabled = true;
                            ut.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeBackString(war.nType)) as Texture2D;

                        }

                        Transform trans3 = ShengxingSurface.transform.FindChild("shengxingChild/kapai/TextureName");
                        if (trans3 != null)
                        {

                            UITexture ut = trans3.GetComponent<UITexture>();
                            ut.enabled = true;
                            ut.mainTexture = Resources.Load(ClientGlobe.RP_CardName + war.nCardName) as Texture2D;

                        }

                        // Cost label and FX are updated only for nXiYouDu 1 to 5; other values
                        // leave both as they were.
                        ShengXingMoney = war.nLevUpStarNeedMoney;

                        if (war.nXiYouDu == 1 || war.nXiYouDu == 2 || war.nXiYouDu == 3)
                        {
                            m_goCardFX.SetActive(false);
                            ShengxingSurface.transform.FindChild("shengxingChild/Label_xiaohaoqian").GetComponent<UILabel>().text = "[00ff10]" + playerValue.gold + "[-][ff0000]/[-]" + war.nLevUpStarNeedMoney;
                        }
                        else if (war.nXiYouDu == 4 || war.nXiYouDu == 5)
                        {
                            m_goCardFX.SetActive(true);
                            ShengxingSurface.transform.FindChild("shengxingChild/Label_xiaohaoqian").GetComponent<UILabel>().text = "[00ff10]" + playerValue.gold + "[-][ff0000]/[-]" + war.nLevUpStarNeedMoney;
                        }
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Like RefLianHuaChild, all six slots show the single ShengXingItemSID stack. For a card of
    /// star 2 whose GaiLv[1] is 10, the rate is 6 × 10 = 60%. Star 0 or 5 adds nothing.
    /// </summary>
    void RefShengXingChild()
    {

        int index0 = ComDate.ShengXingItemSID;
        int index1 = ComDate.ShengXingItemSID;
        int index2 = ComDate.ShengXingItemSID;
        int index3 = ComDate.ShengXingItemSID;
        int index4 = ComDate.ShengXingItemSID;
        int index5 = ComDate.ShengXingItemSID;
        string StrPerecent = string.Empty;
        int Perecent = 0;

        int childIndex = 0;

        for (; childIndex < 6; ++childIndex)
        {
            if (ComDate.ShengXingItemSID > -1)
            {
                for (int itemIndex = 0; itemIndex < playerValue.myItems.Count; ++itemIndex)
                {
                    int tmp = playerValue.myItems[itemIndex].index;

                    if (ComDate.ShengXingItemSID == tmp)
                    {
                        int tmpID = playerValue.myItems[itemIndex].id;
                        ItemData war = new ItemData();
                        if (MyData.GetItem(tmpID, out war) == false)
                        {
                            break;
                        }
                        ShengXingData data = new ShengXingData();
                        // The rate table is keyed by the pill's nType and lv.
                        if (MyData.GetShengXingData(war.nType, war.lv, out data) == false)
                        {
                            break;
                        }

                        // Only stars 1 to 4 index GaiLv, at star-1.
                        if (nShengxingCardStarNum > 0 && nShengxingCardStarNum < 5)
                        {
                            Perecent += data.GaiLv[nShengxingCardStarNum - 1];
                        }
                        ShengxingSurface.transform.FindChild("shengxingChild/U" + (childIndex + 1) + "/Button_hero" + (childIndex + 1) + "/Sprite").GetComponent<UITexture>().mainTexture =
                                Resources.Load(ClientGlobe.RP_TOOL + war.strIcon) as Texture2D;

                        break;
                    }
                }
            }
            else
            {
                ShengxingSurface.transform.FindChild("shengxingChild/U" + (childIndex + 1) + "/Button_hero" + (childIndex + 1) + "/Sprite").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "danyaodiwen") as Texture2D;
            }
        }


        // Only the upper bound is clamped here.
        if (Perecent > 100)
        {
            Perecent = 100;
            StrPerecent = Perecent.ToString() + "%";
        }
        else
        {
            StrPerecent = Perecent.ToString() + "%";
        }
        SetShengXingGaiLvLabStr(StrPerecent);
    }
    /// <summary>
    /// Paid upgrade path. It needs a selected card that is not one of the three excluded ids, has a
    /// target card (ntarget not 0) and meets the level requirement. The jewel cost comes from the
    /// shengxing table, and the request is sent only after confirmation.
    /// </summary>
    void OnShengXingClick()
    {
        if (ComDate.ShengXingCardServerID != -1)
        {
            RonglianMsg.ShengXingCardSID = ComDate.ShengXingCardServerID;
        }
        else
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"请选择要升星的卡牌", null, null);
            return;
        }

        CardValue card = new CardValue();
        playerValue.GetCardBySeverID(ComDate.ShengXingCardServerID, ref card);

        // These three card ids are refused with a message instead of being upgraded.
        if (card.id == 10032 || card.id == 10033 || card.id == 10034)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "蟠桃不可以升星!", null, null);
            return;
        }

        CardData cardData = new CardData();
        CardData cardTarget = new CardData();
        if (MyData.GetCard(card.id, out cardData))
        {
            int id = cardData.nStar;
            if (cardData.ntarget != 0)
            {
                MyData.GetCard(cardData.ntarget, out cardTarget);
            }
            else
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "你的英雄已经是最高星级了!", null, null);
                return;
            }
        }


        // If GetCard fails, cardData keeps its default values and this check runs against them.
        if (cardData.nLevUpStarNeedLev > card.level)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "等级不够!", null, null);
            return;
        }



        ShengXingData shengxingdata = new ShengXingData();
        // The first argument is fixed at 3, the same value later put into ShengXingSelectItem. The
        // level argument is one less than the target card's star.
        MyData.GetShengXingData(3, cardTarget.nStar-1, out shengxingdata);
       

        if (LocatValue.instance.jewel < shengxingdata.yuanbao)
        {
            MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet,"元宝不足！",null,null);
            return;
        }


        RonglianMsg.ShengXingSelectItem = 3;
        // This GameObject and the method name ShenXingGo are handed to the confirm box; ShenXingGo
        // closes the box and sends the request.
        comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure, "确定要花"+shengxingdata.yuanbao+"元宝晋阶吗?", gameObject, "ShenXingGo");
    }
    /// <summary>
    /// Closes the confirm box, marks the request with IsGold 1 and sends the star-up message;
    /// ShengXingCardSID was already set by OnShengXingClick.
    /// </summary>
    void ShenXingGo()
    {
        Debug.LogError("ddddddddd");
        comDateBox.msgBoxCtr.ExitClick();
        IsGold = 1;
        RonglianMsg.SendMsg(MessageAll.Ronglian_ShengXing_C2S);
        ComDate.RonglianSID = -1;
    }
    /// <summary>
    /// Two-click quick upgrade. The first click, with the quick caption, finds a stack of six or
    /// more pills matching the card's star, shows them in the slots and changes the caption to
    /// confirm. The second click sends the request.
    /// </summary>
    void OnQuicklyShengxing_Click(GameObject ObjLbName)
    {
        if (ShengxingSurface.activeSelf)
        {
            // A star count of 0 means RefreshShengXing has not loaded a card.
            if (nShengxingCardStarNum <= 0)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SelectUpStarCard].Content, null, null);
                return;
            }

            if (ComDate.ShengXingCardServerID != -1)
            {
                RonglianMsg.ShengXingCardSID = ComDate.ShengXingCardServerID;
            }
            else
            {
                return;
            }

            CardValue card = new CardValue();
            playerValue.GetCardBySeverID(ComDate.ShengXingCardServerID, ref card);

            if (card.id == 10032 || card.id == 10033 || card.id == 10034)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "蟠桃不可以升星!", null, null);
                return;
            }

            CardData cardData = new CardData();
            CardData cardTarget = new CardData();
            if (MyData.GetCard(card.id, out cardData))
            {
                int id = cardData.nStar;
                if (cardData.ntarget != 0)
                {
                    MyData.GetCard(cardData.ntarget, out cardTarget);
                }
                else
                {
                    comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "你的英雄已经是最高星级了!", null, null);
                    return;
                }
            }

            if (cardData.nLevUpStarNeedMoney > playerValue.gold)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "金钱不够!", null, null);
                return;
            }

            Debug.Log(cardData.nLevUpStarNeedLev+"          "+ card.level);
            if (cardData.nLevUpStarNeedLev > card.level)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "等级不够!", null, null);
                return;
            }

            // Picks the pill id for the card's current star. ScreenStartOfBag acts only while the
            // caption is still the quick caption.
            if (cardData.nStar == 1)
            {
                ScreenStartOfBag((int)E_GMIDSXD_Num.OneStartID,ObjLbName); 
            }
            else if (cardData.nStar == 2)
            {
                ScreenStartOfBag((int)E_GMIDSXD_Num.TwoStartID,ObjLbName); 
            }
            else if (cardData.nStar == 3)
            {
                ScreenStartOfBag((int)E_GMIDSXD_Num.ThreeStartID,ObjLbName);  
            }
            else if (cardData.nStar == 4)
            {
                ScreenStartOfBag((int)E_GMIDSXD_Num.FourStartID,ObjLbName);  
            }
            else if(cardData.nStar==5)
            {
                ScreenStartOfBag((int)E_GMIDSXD_Num.FiveStartID,ObjLbName); 
            }

            // On the confirm click, ScreenStartOfBag does nothing, so this test passes only if
            // INumSXDGezi and ShengXingItemSID are still set from the first click. A result
            // handled by Update in between clears ShengXingItemSID.
            if (INumSXDGezi == 6)
            {
              RefShengXingChild();  
            }
            else
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "晋阶丹数量不够六个不能晋阶", null, null);
                if (ComDate.ShengXingItemSID != -1)
                {
                    ComDate.ShengXingItemSID = -1;
                    INumSXDGezi = 0;
                }
                return;
            }
           

         

            if (ShengXingMoney > playerValue.gold)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoGold].Content, null, null);
                return;
            }

            ComDate.RonglianUIClickIndex = 0;
            
            if (INumSXDGezi == 0)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "不好意思没有" + cardData.nStar + "星丹", null, null); 
                return;  
            }
            // First click ends here with the pills selected and drawn. The caption change switches
            // the next click to the send branch.
            if (ObjLbName.gameObject.GetComponentInChildren<UILabel>().text == "快速晋阶")
            {
                ObjLbName.gameObject.GetComponentInChildren<UILabel>().text = "确定";
                return;
            }
            else
            {
                    // The selected pill stack index goes out with IsGold 0, and then the
                    // selection, counter and caption are reset for the next use.
                    RonglianMsg.ShengXingSelectItem = ComDate.ShengXingItemSID;
           
            
            IsGold = 0;
            RonglianMsg.SendMsg(MessageAll.Ronglian_ShengXing_C2S);

                if (ComDate.ShengXingItemSID != -1)
                {
                    ComDate.ShengXingItemSID = -1;
                    INumSXDGezi = 0;
                }

                if (ObjLbName.gameObject.GetComponentInChildren<UILabel>().text == "确定")
                {
                    ObjLbName.gameObject.GetComponentInChildren<UILabel>().text = "快速晋阶";
                }
         
      
            }

            
       
        }
    }
    bool bCanQuicklyShengxin()
    {
        if (ComDate.ShengXingItemSID != -1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Scans the whole bag without stopping, so when several stacks with the id hold six or more,
    /// the last one wins. Stacks with fewer than six are skipped.
    /// </summary>
    void ScreenStartOfBag(int StartNum,GameObject MyObjName)
    {
        string StrBtnName = MyObjName.gameObject.GetComponentInChildren<UILabel>().text;
        Debug.Log(StrBtnName);
        if (StrBtnName == "快速晋阶")
        {
            for (int i = 0; i < playerValue.myItems.Count; i++)
            {
                if (playerValue.myItems[i].id == StartNum)
                {

                    if (playerValue.myItems[i].num >= 6)
                    {
                        ComDate.ShengXingItemSID = playerValue.myItems[i].index;
                        INumSXDGezi = 6;
                    }
                }
            }
        }
        else if (StrBtnName == "确定")
        {

        }
    }

    /// <summary>
    /// Checking the box selects grade 1 and unchecks the others. Unchecking clears the grade only
    /// if it is still 1, so a box unchecked by CB_LH_StateShow for another grade does not wipe the
    /// new choice.
    /// </summary>
    void OnClickSingle_One_XingDan(bool Istrue)
    {
        if (Istrue == true)
        {
            CB_LianHuanGrade = 1;
            CB_LH_StateShow(CB_LianHuanGrade);
        }
        else
        {
            if (CB_LianHuanGrade != 1)
            {
                return;
            }
            else
            {
                CB_LianHuanGrade = -1;
                return;
            }
        }
    }
    /// <summary>
    /// Same rule as the grade-1 handler, for grade 2.
    /// </summary>
    void OnClickSingle_OTwo_XingDan(bool Istrue)
    {
        if (Istrue == true)
        {
            CB_LianHuanGrade = 2;
            CB_LH_StateShow(CB_LianHuanGrade);
        }
        else
        {
            if (CB_LianHuanGrade != 2)
            {
                return;
            }
            else
            {
                CB_LianHuanGrade = -1;
                return;
            }
        }
    }
    /// <summary>
    /// Same rule as the grade-1 handler, for grade 3.
    /// </summary>
    void OnClickSingle_Three_XingDan(bool Istrue)
    {
        if (Istrue == true)
        {
            CB_LianHuanGrade = 3;
            CB_LH_StateShow(CB_LianHuanGrade);
        }
        else
        {
            if (CB_LianHuanGrade != 3)
            {
                return;
            }
            else
            {
                CB_LianHuanGrade = -1;
                return;
            }
        }
    }
    /// <summary>
    /// Same rule as the grade-1 handler, for grade 4.
    /// </summary>
    void OnClickSingle_Four_XingDan(bool Istrue)
    {
        if (Istrue == true)
        {
            CB_LianHuanGrade = 4;
            CB_LH_StateShow(CB_LianHuanGrade);
        }
        else
        {
            if (CB_LianHuanGrade != 4)
            {
                return;
            }
            else
            {
                CB_LianHuanGrade = -1;
                return;
            }
        }
    }
    /// <summary>
    /// Unchecks every box except the one at index grade-1, so at most one grade stays checked.
    /// </summary>
    void CB_LH_StateShow(int m_CB_LianHuanGrade)
    {
        for (int i = 1; i <= CB_List_xindan.Length; i++)
        {
            if (i != m_CB_LianHuanGrade)
            {
                CB_List_xindan[i - 1].isChecked = false;
            }
            else
            {
                continue;
            }
        }

    }
    /// <summary>
    /// Colliders are re-enabled first so that every early return below leaves the refine and back
    /// buttons usable.
    /// </summary>
    void SureQuicklyLianHuan()
    {
        Btn_lianhuan.GetComponent<BoxCollider>().enabled = true;
        Btn_LianHPanBack.GetComponent<BoxCollider>().enabled = true; 
        int num = playerValue.myItems.Count;
        if (CB_LianHuanGrade == -1)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "对不起！请选择炼化几星丹", null, null);
            return;
        }
        if (CB_LianHuanGrade > 4)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "对不起！数据有误", null, null);
            return;
        }
        // This test uses equality, while OnQuicklyLianHuaClick blocks at greater than or equal.
        if (num == playerValue.ItemBagMax)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "道具背包已满不能进行次操作", null, null);
            return;
        }
        // Each grade from 1 to 4 looks for its own fragment item id.
        if (CB_LianHuanGrade == (int)E_StateQuickLHXD_Lv.OneStateLv)
        {
            ChouseSXDSuipian(49114);
        }
        else if (CB_LianHuanGrade == (int)E_StateQuickLHXD_Lv.TwoStateLv)
        {
            ChouseSXDSuipian(49118);
        }
        else if (CB_LianHuanGrade == (int)E_StateQuickLHXD_Lv.ThreeStateLv)
        {
            ChouseSXDSuipian(49122);
        }
        else if (CB_LianHuanGrade == (int)E_StateQuickLHXD_Lv.FourStateLv)
        {
            ChouseSXDSuipian(49126);
        }
        else
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "不好意思选择升星丹等级枚举有BUG", null, null);
        }

        if (INumSXGezi != 6)
        {
            comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "对不起" + CB_LianHuanGrade + "级晋阶碎片不足六个", null, null);
            ComDate.RonglianSID = -1;
            INumSXGezi = 0;
            return;
        }
        else
        {
            // Quick refine cost is grade × 100 + 100: grade 1 costs 200 and grade 4 costs 500.
            int money = CB_LianHuanGrade * 100 + 100;
            if (money > playerValue.gold)
            {
                comDateBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.NoGold].Content + "  需要：" + money, null, null);
                return;
            }

            bool bCan = false;

            int index0 = ComDate.RonglianSID;
            if (index0 != -1)
            {
                bCan = true;
            }

            if (bCan == false)
            {
                return;
            }
            // First pass, reached while the button shows the quick caption: hides the grade panel,
            // draws the chosen stack into the slots and switches the caption to confirm.
            // RonglianSID stays set for the second pass.
            if (Btn_QuicklyLianhua.GetComponentInChildren<UILabel>().text == "快速炼化")
            {
                QuicklyLianhuaObj.SetActive(false);
                RefLianHuaChild();
                Btn_QuicklyLianhua.GetComponentInChildren<UILabel>().text = "确定";
                return;
            }
            else if (Btn_QuicklyLianhua.GetComponentInChildren<UILabel>().text == "确定")
            {

            }

            // Second pass sends the selected fragment stack, then clears the selection and counter
            // and restores the quick caption.
            RonglianMsg.CurrentSelectItem = ComDate.RonglianSID;
            RonglianMsg.SendMsg(MessageAll.Ronglian_LianHua_C2S);

            ComDate.RonglianSID = -1;
            INumSXGezi = 0;

            if (Btn_QuicklyLianhua.GetComponentInChildren<UILabel>().text == "确定")
            {
                Btn_QuicklyLianhua.GetComponentInChildren<UILabel>().text = "快速炼化";
            }
        }
    }
    /// <summary>
    /// Restores the button colliders and hides the grade panel if it is open.
    /// </summary>
    void CancelQuicklyLianHuan()
    {
        Btn_lianhuan.GetComponent<BoxCollider>().enabled = true;
        Btn_LianHPanBack.GetComponent<BoxCollider>().enabled = true; 
        if (QuicklyLianhuaObj.active == true)
        {
            QuicklyLianhuaObj.SetActive(false);
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// A matching stack with six or more selects it; later matches overwrite earlier ones. The
    /// first matching stack under six ends the scan. Stacks [8, 3] leave the 8-stack selected,
    /// while [3, 8] select nothing.
    /// </summary>
    void ChouseSXDSuipian(int SXGGrade)
    {
        for (int i = 0; i < playerValue.myItems.Count; i++)
        {
            if (playerValue.myItems[i].id == SXGGrade)
            {
                if (playerValue.myItems[i].num >= 6)
                {
                    ComDate.RonglianSID = playerValue.myItems[i].index;
                    INumSXGezi = 6;
                }
                else
                {
                    Debug.Log("cuowule");
                    return;
                }
            }
        }
        Debug.Log(INumSXGezi);

    }
}
