/*
 * Runs one persistent set of NGUI pop-up boxes: a hidden-level offer, item rewards, level info
 * with a sweep animation, a two-button exchange box and several one-line tip boxes. Each box is a
 * serializable nested class derived from MsgBoxF. It owns one root object, fills its widgets in
 * Set, wires each button to a target object and method name, and shows the root. The public Show
 * methods on the controller mostly close every box through ExitClick first and then call one box's
 * Set, so normally only one box is visible. Update hides the error and reward boxes two seconds
 * after they appear and handles a pending reset result held in ResetNo, and a scene change closes
 * any open box.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using JsonFx.Json;

public class MessageBoxCtr : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the instance that survives scene loads; other code reaches the boxes through
    /// it.
    /// </summary>
    public static MessageBoxCtr mIns;

    /// <summary>
    /// Offers a hidden level: a row of item icons with counts, a time label and a fight button. It
    /// never starts the auto-hide timer, so it stays open until DisappearHideLevel or a close of
    /// all boxes.
    /// </summary>
    [Serializable]
    public class MsgBoxC_HideLevel : MsgBoxF
    {
        public UITexture[] Icon;
        public UILabel[] IconNum;
        public UILabel Time;
        public UIButtonMessage FightBtn;
        public UIButtonMessage CloseBtn;

        /// <summary>
        /// The root is shown before any check, so if the icon and count arrays differ in length the
        /// box opens with cleared labels and no icons filled. Slots past the supplied icons have
        /// their parent hidden. For example, with three Icon slots and two names, slot 2 is hidden,
        /// and slots 0 and 1 get textures loaded from ClientGlobe.RP_TOOL plus the name and labels
        /// such as "x5".
        /// </summary>
        public void Set(string[] _icon, int[] _iconNum, string _time, GameObject _funcTarget, string _funcName)
        {
            MsgBoxMainObj.SetActive(true);
            string strIconNum = "x";
            Clear();
            if (_icon.Length != _iconNum.Length) return;
            for (int i = 0; i < Icon.Length; i++)
            {
                if (i > _icon.Length - 1)
                {
                    Icon[i].transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    // Resources.Load yields null when no asset has that path, and the as cast
                    // turns a non-texture result into null, so such a slot ends up with no
                    // texture.
                    Icon[i].mainTexture = Resources.Load(ClientGlobe.RP_TOOL + _icon[i]) as Texture2D;
                    IconNum[i].text = strIconNum + _iconNum[i].ToString();
                    Icon[i].transform.parent.gameObject.SetActive(true);
                }
            }
            Time.text = _time.ToString();
            // Only the fight button is wired here; CloseBtn keeps whatever target it was given in
            // the scene.
            SetButtonMsg(FightBtn, _funcTarget, _funcName);
            Debug.Log("msgbox hidelevel set");
        }
        public void Disappear()
        {
            MsgBoxMainObj.SetActive(false);
            Debug.Log("msgbox hidelevel disappear");
        }
        /// <summary>
        /// Restores each icon to a 210×210 scale and empties its count. When the Icon and IconNum
        /// arrays differ in length, nothing is reset.
        /// </summary>
        private void Clear()
        {
            if (Icon.Length != IconNum.Length)
                return;
            for (int i = 0; i < Icon.Length; i++)
            {
                Icon[i].gameObject.transform.localScale = new Vector3(210, 210, 1);
                IconNum[i].text = string.Empty;
            }
        }
    }
    /// <summary>
    /// General tip box with an optional text label, icon sprite and buttons. Most single-message
    /// types in ShowMessageBox use an instance of it, and the single-button overloads arm the
    /// shared auto-hide timer.
    /// </summary>
    [Serializable]
    public class MsgBoxC_Tips : MsgBoxF
    {
        public UILabel Content;
        public UISprite Icon;
        public UIButtonMessage[] Btn;
        public GameObject But;
        /// <summary>
        /// Wires buttons pairwise: _tar[i] and _funcName[i] go to Btn[i], so Btn needs at least as
        /// many entries as _tar. Pairs with a null target or an empty name are skipped and keep
        /// their earlier wiring. Mismatched array lengths leave every button as it was, though the
        /// box is already shown by then. No auto-hide timer is started here.
        /// </summary>
        public void Set(string _content, string _icon, GameObject[] _tar, string[] _funcName)
        {
            if (Content != null)
            {
                Content.text = _content;
            }
            if (Icon != null)
            {
                Icon.spriteName = _icon;
            }
            MsgBoxMainObj.SetActive(true);
            if (Btn == null || _tar == null || _funcName == null || _tar.Length != _funcName.Length)
                return;

            for (int i = 0; i < _tar.Length; i++)
            {
                if (_tar[i] != null && !string.IsNullOrEmpty(_funcName[i]))
                {
                    SetButtonMsg(Btn[i], _tar[i], _funcName[i]);
                }
            }
        }
        /// <summary>
        /// Wires only Btn[0], so Btn must hold at least one element. The timer it arms only matters
        /// for boxes whose ToDisappear is polled, which in Update is the error box.
        /// </summary>
        public void Set(string _content, string _icon, GameObject _tar, string _funcName)
        {
            if (Content != null)
            {
                Content.text = _content;
            }
            if (Icon != null)
            {
                Icon.spriteName = _icon;
            }
            if (Btn[0] != null)
            {
                SetButtonMsg(Btn[0], _tar, _funcName);
            }
            StartToDisappear();
            MsgBoxMainObj.SetActive(true);
             // GameObject.Find searches active objects only, so this lookup by scene path succeeds
             // only while every object on the path is active. When it succeeds, the sure-box
             // button is re-enabled each time a tip box is shown this way.
             GameObject obj = GameObject.Find("UI_MessageBox/Camera/Anchor/Panel/Messagebox/box(sure)/Button_1");
            if (obj)
            {
                obj.GetComponent<UIButton>().isEnabled = true;
            }
            // The connect-net button is looked up by path only when no reference is held yet, then
            // shown.
            if (But == null)
            {
                But = GameObject.Find("UI_MessageBox/Camera/Anchor/Panel/Messagebox/box(conNet)/Button_0");
            }
            if (But != null)
            {
                But.SetActive(true);
            }
        }
        /// <summary>
        /// Used for Type_ConNetNoBut. It fills the box like the single-button overload, but it
        /// looks up the connect-net button again and hides it, giving a message with no confirm
        /// button.
        /// </summary>
        public void Set(string _content, string _icon, GameObject _tar, string _funcName,bool flag)
        {
            if (Content != null)
            {
                Content.text = _content;
            }
            if (Icon != null)
            {
                Icon.spriteName = _icon;
            }
            if (Btn[0] != null)
            {
                SetButtonMsg(Btn[0], _tar, _funcName);
            }
            StartToDisappear();
            MsgBoxMainObj.SetActive(true);
            But = GameObject.Find("UI_MessageBox/Camera/Anchor/Panel/Messagebox/box(conNet)/Button_0");
            if (But != null)
            {
                But.SetActive(false);
            }
        }
        public void Disappear()
        {
            MsgBoxMainObj.SetActive(false);
        }
        /// <summary>
        /// Hides the box once, when the armed timer has run for _time seconds; it needs to be
        /// called repeatedly, as Update does for the error box.
        /// </summary>
        public void ToDisappear(int _time)
        {
            if (isKeepTime(MsgBoxMainObj, _time))
            {
                Disappear();
            }
        }
    }
    /// <summary>
    /// Two-button exchange box. Both buttons send to the same target, each with its own method
    /// name.
    /// </summary>
    [Serializable]
    public class MsgBoxC_DuiHuang : MsgBoxF
    {
        public UILabel Content;
        public UISprite Icon;
        public UIButtonMessage[] Btn;
        /// <summary>
        /// Requires Btn to hold at least two elements. ShowMessageBox passes "ExchangeAll" as the
        /// second name when a caller target is given, and ExitClick for both otherwise.
        /// </summary>
        public void Set(string _content, string _icon, GameObject _tar, string _funcName, string _funcName2)
        {
            if (Content != null)
            {
                Content.text = _content;
            }
            if (Icon != null)
            {
                Icon.spriteName = _icon;
            }
            if (Btn[0] != null)
            {
                SetButtonMsg(Btn[0], _tar, _funcName);
            }
            if (Btn[1] != null)
            {
                SetButtonMsg(Btn[1], _tar, _funcName2);
            }
            StartToDisappear();
            MsgBoxMainObj.SetActive(true);
        }
        public void Disappear()
        {
            MsgBoxMainObj.SetActive(false);
        }
        public void ToDisappear(int _time)
        {
            if (isKeepTime(MsgBoxMainObj, _time))
            {
                Disappear();
            }
        }
    }
    /// <summary>
    /// Item reward strip with sprite icons and counts. Update polls ToDisappear(2) on it, so it
    /// hides two seconds after Set.
    /// </summary>
    [Serializable]
    public class MsgBoxC_Reward : MsgBoxF
    {
        public UISprite[] Icon;
        public UILabel[] IconNum;

        /// <summary>
        /// Unlike the hidden-level box, a length mismatch between names and counts returns before
        /// the box is shown, leaving it hidden with cleared slots. The loop runs over the supplied
        /// names, so Icon and IconNum need at least that many entries; slots beyond them stay blank
        /// rather than hidden. For example, names {"a","b"} with counts {3,1} fill slots 0 and 1
        /// with "x3" and "x1".
        /// </summary>
        public void Set(string[] _icon, int[] _iconNum)
        {
            string strIconNum = "x";
            Clear();
            if (_icon.Length != _iconNum.Length)
                return;
            for (int i = 0; i < _icon.Length; i++)
            {
                Icon[i].spriteName = _icon[i];
                IconNum[i].text = strIconNum + _iconNum[i].ToString();
            }
            StartToDisappear();
            MsgBoxMainObj.SetActive(true);
        }
        public void Disappear()
        {
            MsgBoxMainObj.SetActive(false);
        }
        public void ToDisappear(int _time)
        {
            if (isKeepTime(MsgBoxMainObj, _time))
            {
                Disappear();
            }
        }
        private void Clear()
        {
            if (Icon.Length != IconNum.Length)
                return;
            for (int i = 0; i < Icon.Length; i++)
            {
                Icon[i].spriteName = string.Empty;
                IconNum[i].text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Level detail box: exp, a gold range, strength, remaining attempts, sweep count, an item drop
    /// slot and a key cost, plus fight and sweep buttons and the sweep progress animation.
    /// </summary>
    [Serializable]
    public class MsgBoxC_LevelInfo : MsgBoxF
    {
        public UIButtonMessage MopUpBtn;
        public GameObject ShaoDangZhong;
        public GameObject UIShaoDangZhong;
        public UIButtonMessage FightBtn;
        public UILabel JQ;
        public UILabel ShaoDangNO;
        public UILabel m_ulLeftTimes;
        public UILabel Content;
        public UISprite[] Icon;
        public UISprite[] background;
        public UITexture GateIco;
        public UILabel lab_Exp;
        public UILabel lab_Gold;
        public UILabel[] m_LbWupingShuzi;
        public UITexture[] m_SpWupingSprite;
        public UILabel needKey;
        public GameObject NeedKey;

        public GameObject LbChongzhi;
        public GameObject SprCOngzhi;


        /// <summary>
        /// Timeline from the start: the panel is shown and isshow set at 0 s, and the bar is
        /// tweened to width 888 over one second starting at 0.1 s. Then isrest is set at 1.6 s, the
        /// callback is invoked with true at 2.1 s, and the panel is hidden at 2.6 s.
        /// </summary>
        public IEnumerator SetShaoDangz(Action<bool> actiongo) 
        {
            ShaoDangZhong.SetActive(true);
            SaoDangMoveController.my.isshow = true;
            yield return new WaitForSeconds(0.1f);
            iTween.ScaleTo(UIShaoDangZhong, new Vector3(888, 30, 1), 1);
            yield return new WaitForSeconds(1.5f);
            SaoDangMoveController.my.isrest = true;
            yield return new WaitForSeconds(0.5f);
            actiongo(true);
            yield return new WaitForSeconds(0.5f);
            ShaoDangZhong.SetActive(false);
        }
        /// <summary>
        /// Returns the sweep bar to its 1-wide starting scale and hides the panel, so the next
        /// SetShaoDangz grows it from the start. When either field is unassigned, it looks the
        /// objects up by name under the root's parent instead.
        /// </summary>
        public void RestShaoDang() 
        {
            if (UIShaoDangZhong != null && ShaoDangZhong != null)
            {
                UIShaoDangZhong.transform.localScale = new Vector3(1f, 30f, 1f);
                ShaoDangZhong.SetActive(false);
            }
            else 
            {
               GameObject g= MsgBoxMainObj.transform.parent.FindChild("Button_saodng/lv").gameObject;
                if (g != null) 
                {
                    g.transform.localScale = new Vector3(1f, 30f, 1f);
                }
                GameObject go = MsgBoxMainObj.transform.parent.FindChild("Button_saodng").gameObject;
                if (go != null) 
                {
                    go.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Clamps remaining attempts at zero, so -3 shows as "0". The gold label is a range from
        /// nGold to five times nGold; for example, 20 gives "20-100". The box is shown first. The
        /// item slot and key are then hidden when the current dungeon id is above EGFBID_NORMAL_MAX
        /// and shown otherwise.
        /// </summary>
        public void Set(int nExp, int nGold, string strGateIco, int[] list, string[] _icon, int _jq, string _content, GameObject _tar, string _Fight_funcName, string _MopUp_funcName, int _leftTimes)
        {
            _leftTimes = _leftTimes <= 0 ? 0 : _leftTimes;
            Clear();
            ShaoDangNO.text = string.Empty;
            JQ.text = _jq.ToString();
            Content.text = _content;
            m_ulLeftTimes.text = _leftTimes.ToString();
            GateIco.mainTexture = Resources.Load(ClientGlobe.RP_FACE + strGateIco) as Texture2D;
            lab_Exp.text = nExp.ToString();
            lab_Gold.text = nGold.ToString() + "-"+((nGold*5).ToString());
            SetButtonMsg(FightBtn, _tar, _Fight_funcName);
            SetButtonMsg(MopUpBtn, _tar, _MopUp_funcName);
            MsgBoxMainObj.SetActive(true);
            if (CommonData.mIns.GetCurFBID() > (int)EGFBID.EGFBID_NORMAL_MAX)
            {
                m_SpWupingSprite[0].gameObject.SetActive(false);
                m_LbWupingShuzi[0].gameObject.SetActive(false);
                m_SpWupingSprite[0].transform.parent.gameObject.SetActive(false);
                NeedKey.SetActive(false);
            }
            else 
            {
                m_SpWupingSprite[0].transform.parent.gameObject.SetActive(true);
                m_SpWupingSprite[0].gameObject.SetActive(true);
                m_LbWupingShuzi[0].gameObject.SetActive(true);
                NeedKey.SetActive(true);
            }
        }
        /// <summary>
        /// Sweep variant: fills the box through the item overload and then writes the sweep count.
        /// This order matters because that overload empties ShaoDangNO.
        /// </summary>
        public void Set(string sdcs,int nExp, int nGold, string strGateIco, int[] list, string[] _icon, int _jq, string _content, GameObject _tar, string _Fight_funcName, string _MopUp_funcName, int _leftTimes, string WupingItemIcon, int WupingiconNum,int needNumber)
        {
            Set(nExp, nGold, strGateIco, list, _icon, _jq, _content, _tar, _Fight_funcName, _MopUp_funcName, _leftTimes, WupingItemIcon, WupingiconNum, needNumber);
            ShaoDangNO.text = sdcs;
        }
        /// <summary>
        /// Fills the same header as the shorter overload, but the item slot depends on
        /// WupingItemIcon instead of the dungeon id. A null icon hides the item slot and the key
        /// count. Otherwise the tool texture is loaded and the count shown as "X" plus the number.
        /// The key count is shown only when needNumber is above zero; for example, 3 gives "X3".
        /// The root is shown last.
        /// </summary>
        public void Set(int nExp, int nGold, string strGateIco, int[] list, string[] _icon, int _jq, string _content, GameObject _tar, string _Fight_funcName, string _MopUp_funcName, int _leftTimes, string WupingItemIcon, int WupingiconNum, int needNumber)
        {
            _leftTimes = _leftTimes <= 0 ? 0 : _leftTimes;
            Clear();
            ShaoDangNO.text = string.Empty;
            JQ.text = _jq.ToString();
            Content.text = _content;
            m_ulLeftTimes.text = _leftTimes.ToString();
            GateIco.mainTexture = Resources.Load(ClientGlobe.RP_FACE + strGateIco) as Texture2D;
            lab_Exp.text = nExp.ToString();
            lab_Gold.text = nGold.ToString()+"-"+((nGold * 5).ToString());
            SetButtonMsg(FightBtn, _tar, _Fight_funcName);
            SetButtonMsg(MopUpBtn, _tar, _MopUp_funcName);
            if (WupingItemIcon != null)
            {
                m_SpWupingSprite[0].mainTexture = Resources.Load(ClientGlobe.RP_TOOL + WupingItemIcon) as Texture2D;
                m_LbWupingShuzi[0].text = "X"+WupingiconNum.ToString();
                m_SpWupingSprite[0].transform.parent.gameObject.SetActive(true);
                m_SpWupingSprite[0].gameObject.SetActive(true);
                m_LbWupingShuzi[0].gameObject.SetActive(true);
                NeedKey.SetActive(true);
                if (needNumber > 0)
                {
                    needKey.text = "X" + needNumber;
                    needKey.transform.parent.gameObject.SetActive(true);
                }
                else 
                {
                    needKey.transform.parent.gameObject.SetActive(false);
                }
            }
            else 
            {
                m_SpWupingSprite[0].transform.parent.gameObject.SetActive(false);
                needKey.transform.parent.gameObject.SetActive(false);
            }
         
            MsgBoxMainObj.SetActive(true);
        }
    /// <summary>
    /// Hides the reset label and sprite when the reset cost is zero and shows them otherwise. If
    /// either object is unassigned, it only logs and changes nothing.
    /// </summary>
    public void IsFalseChongzhi(int nResetGold) 
    {
        if (nResetGold == 0)
        {
            if (LbChongzhi == null || SprCOngzhi == null)
            {
                Debug.Log("Wei sm wei kong a ");
                return;
            }
            LbChongzhi.SetActive(false);
            SprCOngzhi.SetActive(false);
        }
        else 
        {
            if (LbChongzhi == null || SprCOngzhi == null)
            {
                Debug.Log("Weism wen kong");
                return;
            }
            LbChongzhi.SetActive(true);
            SprCOngzhi.SetActive(true);
        }
    }
        /// <summary>
        /// Reloads the record for the current dungeon and level ids and pushes its remaining
        /// attempt and sweep counts to GateControl when that exists. It then writes the remaining
        /// attempts into the child label found by name. Update calls it when ResetNo is 0.
        /// </summary>
        public void Reset(int val) 
        {
            GuanKa ka = new GuanKa();
            LoadData.mIns.GetGuanKa(CommonData.mIns.GetCurFBID(), CommonData.mIns.GetCurGKID(), out ka);
            if (GateControl.my != null)
            {
                GateControl.my.SetLeftTims(CommonData.mIns.GetCurGKID(), ka.m_nLeftTimes);
                GateControl.my.SetSaodangLeftTime(CommonData.mIns.GetCurGKID(), ka.m_nSDLeftTimes);
            }
            UILabel lb = MsgBoxMainObj.transform.FindChild("Label_saodangzhi").GetComponent<UILabel>();
            if (lb != null)
            {
                lb.text = ka.m_nLeftTimes.ToString();
            }
        }
        public void Disappear()
        {
            MsgBoxMainObj.SetActive(false);
        }
        /// <summary>
        /// Empties only the strength, description and sweep count labels; each Set calls it before
        /// refilling.
        /// </summary>
        public void Clear()
        {
            JQ.text = string.Empty;
            Content.text = string.Empty;
            ShaoDangNO.text = string.Empty;
        }

    }
    /// <summary>
    /// Box instances assigned in the inspector. CloseAllBox and MsgBoxIsActive use their roots
    /// directly, and only the exchange box's root is null-checked, so the other roots are expected
    /// to be assigned.
    /// </summary>
    public MsgBoxC_HideLevel HideLevelMsgBox;
    public MsgBoxC_Reward RewardMsgBox;
    public MsgBoxC_Tips BuyMsgBox;
    public MsgBoxC_DuiHuang DuiHuangMsgBox;
    public MsgBoxC_Tips ErrorMsgBox;
    public MsgBoxC_Tips HZMsgBox;
    public MsgBoxC_Tips GiftMsgBox;
    public MsgBoxC_Tips UseMsgBox;
    public MsgBoxC_Tips SureMsgBox;
    public MsgBoxC_Tips ConnectNetMsgBox;
    public MsgBoxC_LevelInfo LevelInfoMsgBox;
    public MsgBoxC_Tips PVPRewardsMsgBox;
    public GameObject GameMainObj;
    private ConnectServer mySock;
    /// <summary>
    /// Starts at -1, which no scene build index equals, so the first OnLevelWasLoaded always counts
    /// as a change.
    /// </summary>
    private int mSceneName_ = -1;
    private int mSceneName
    {
        get { return this.mSceneName_; }
        // A change of scene closes all boxes when MsgBoxIsActive reports one open; assigning the
        // same index again does nothing.
        set
        {
            if (value != this.mSceneName_)
            {
                if (MsgBoxIsActive()) 
                {
                    SetMessageBoxActive(false);
                }
                this.mSceneName_ = value;
            }
        }
    }
    /** 场景切换监听 */
    void OnLevelWasLoaded(int _level)
    {
        mSceneName = _level;
    }

    /// <summary>
    /// Registers the singleton, keeps the controller across scene loads and hides every box root.
    /// The controller object itself is then forced active so Update keeps running.
    /// </summary>
    void Awake()
    {
        mIns = this;
        DontDestroyOnLoad(gameObject);
        SetMessageBoxActive(false);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Re-enables the reset-attempts button (white, collider on) and disables the sweep button
    /// (gray, collider off), looking up both children by name under the level box root.
    /// </summary>
    public void RestBut() 
    {
        UISprite SpriteCishu = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Spritejiabut").GetComponent<UISprite>();
        BoxCollider bBut = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Spritejiabut").GetComponent<BoxCollider>();
        SpriteCishu.color = Color.white;
        bBut.enabled = true;
        GameObject saodang = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Button_saodang").gameObject;
        BoxCollider SaodangBut = saodang.GetComponent<BoxCollider>();
        UISlicedSprite SaodangSp = saodang.transform.FindChild("Background").GetComponent<UISlicedSprite>();
        UILabel SaodangLabel = saodang.transform.FindChild("Sprite").GetComponent<UILabel>();
        SaodangBut.enabled = false;
        SaodangSp.color = Color.gray;
        SaodangLabel.color = Color.gray;
    }
    
    /// <summary>
    /// Closes every box before filling the level info box, so the new box is the only one open.
    /// </summary>
    public void ShowMessageBoxInGate(int nExp, int nGold, string strGateIco, int[] list, string[] _icon, int nStrength, string strInfo, GameObject Tar, string strFun, string strFun1, int leftTimes)
    {
        ExitClick();
        LevelInfoMsgBox.Set(nExp, nGold, strGateIco, list, _icon, nStrength, strInfo, Tar, strFun, strFun1, leftTimes);
    }
    /// <summary>
    /// Replaces the existing click handlers of the fight and sweep buttons with new ones that send
    /// SetJoinFightClick and HideMessage to pergo. A button that had no handler gets none added.
    /// Object.Destroy takes effect at the end of the frame, so the old and new components exist
    /// side by side until then.
    /// </summary>
    public void ShowMessageBoxInGate(GameObject pergo,int nExp, int nGold, string strGateIco, int[] list, string[] _icon, int nStrength, string strInfo, GameObject Tar, string strFun, string strFun1, int leftTimes)
    {
        GameObject fight = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Button_zhandou").gameObject;
        GameObject mopUp = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Button_saodang").gameObject;
        UIButtonMessage fightb = fight.GetComponent<UIButtonMessage>();
        UIButtonMessage mopUpb = mopUp.GetComponent<UIButtonMessage>();
        if (fightb != null)
        {
            Destroy(fightb);
            fightb = fight.AddComponent<UIButtonMessage>();
            fightb.target = pergo;
            fightb.functionName = "SetJoinFightClick";
        }
        if (mopUpb != null)
        {
            Destroy(mopUpb);
            mopUpb = mopUp.AddComponent<UIButtonMessage>();
            mopUpb.target = pergo;
            mopUpb.functionName = "HideMessage";
        }
        ExitClick();
        LevelInfoMsgBox.Set(nExp, nGold, strGateIco, list, _icon, nStrength, strInfo, Tar, strFun, strFun1, leftTimes);
    }
    public void RestShaoDang() 
    {
        LevelInfoMsgBox.RestShaoDang();
    }
    /// <summary>
    /// Started on the controller because the nested box class is not a MonoBehaviour and cannot run
    /// coroutines itself.
    /// </summary>
    public void ShowShaoDangZhong(Action<bool> actiongo) 
    {
        StartCoroutine(LevelInfoMsgBox.SetShaoDangz(actiongo));
    }
    //用于扫荡的特殊MessageInGate扫荡实现
    public void ShowMessageBoxInGate(GameObject pergo,int sdcs,int FBID,int GKID,int isopen, int nExp, int nGold, string strGateIco, int[] list, string[] _icon, int nStrength, string strInfo, GameObject Tar, string strFun, string strFun1, int leftTimes, string Wupingicon, int WupingiconNum,int needNumber)
    {
        GameObject fight = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Button_zhandou").gameObject;
        GameObject mopUp = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Button_saodang").gameObject;
        UIButtonMessage fightb = fight.GetComponent<UIButtonMessage>();
        UIButtonMessage mopUpb = mopUp.GetComponent<UIButtonMessage>();
        if (fightb != null)
        {
            Destroy(fightb);
            fightb = fight.AddComponent<UIButtonMessage>();
            fightb.target = pergo;
            fightb.functionName = "SetJoinFightClick";
        }
        if (mopUpb != null)
        {
            Destroy(mopUpb);
            mopUpb = mopUp.AddComponent<UIButtonMessage>();
            mopUpb.target = pergo;
            mopUpb.functionName = "HideMessage";
        }
        ShowMessageBoxInGate(sdcs, FBID, GKID, isopen, nExp, nGold, strGateIco, list, _icon, nStrength, strInfo, Tar, strFun, strFun1, leftTimes, Wupingicon, WupingiconNum, needNumber);
    }
    /// <summary>
    /// _SDCS feeds the sweep count label below. AddCiShu later overwrites the stored ids from
    /// CommonData before any purchase.
    /// </summary>
    public void ShowMessageBoxInGate(int sdcs,int FBID,int GKID,int isopen, int nExp, int nGold, string strGateIco, int[] list, string[] _icon, int nStrength, string strInfo, GameObject Tar, string strFun, string strFun1, int leftTimes, string Wupingicon, int WupingiconNum, int needNumber)
    {
        _FBID = FBID;
        _GKID = GKID;
        _SDCS = sdcs;
        GameObject scanBut = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Button_saodang").gameObject;
        BoxCollider bSao = scanBut.GetComponent<BoxCollider>();
        UISlicedSprite spriteBut = scanBut.transform.FindChild("Background").GetComponent<UISlicedSprite>();
        UILabel labelBut = scanBut.transform.FindChild("Sprite").GetComponent<UILabel>();
        // Sweep is clickable only when isopen is 3; any other value grays the button and disables
        // its collider.
        if (isopen == 3)
        {
            bSao.enabled = true;
            spriteBut.color = Color.white;
            labelBut.color = Color.white;
        }
        else {
            bSao.enabled = false;
            spriteBut.color = Color.gray;
            labelBut.color = Color.gray;
        }
        UISprite SpriteCishu = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Spritejiabut").GetComponent<UISprite>();
        BoxCollider bchongzhi = LevelInfoMsgBox.MsgBoxMainObj.transform.FindChild("Spritejiabut").GetComponent<BoxCollider>();
        // The reset-attempts button is enabled only when no attempts remain. For example,
        // leftTimes 0 enables it and leftTimes 2 grays it out.
        if (leftTimes <= 0)
        {
            SpriteCishu.color = Color.white;
            bchongzhi.enabled = true;
        }
        else {
            SpriteCishu.color = Color.gray;
            bchongzhi.enabled = false;
        }
        // The button states above are set before ExitClick. Closing only deactivates box roots, so
        // these states carry over into the shown box.
        ExitClick();
        LevelInfoMsgBox.Set(_SDCS.ToString(),nExp, nGold, strGateIco, list, _icon, nStrength, strInfo, Tar, strFun, strFun1, leftTimes, Wupingicon, WupingiconNum, needNumber);
    }
    /// <summary>
    /// Closes all boxes, then picks the box for the type. With no target or no method name, the
    /// button is wired to this object's ExitClick, so a click just closes the box. A type without a
    /// case here, such as Type_HZ, ends with every box closed and nothing shown.
    /// </summary>
    public void ShowMessageBox(MessageBoxEnum nType, string strInfo, GameObject Tar = null, string strFun = null)
	{

		ExitClick();

        // Method name sent to this object by default-wired buttons.
        string strMess1 = "ExitClick";

		Debug.Log ("类型：" + nType);
		switch (nType)
		{

			case MessageBoxEnum.Type_DuiHuang:
			
			{
                if (Tar == null || string.IsNullOrEmpty(strFun))
                {
                    DuiHuangMsgBox.Set(strInfo, null, this.gameObject, strMess1, strMess1);
                }
                else {
                    DuiHuangMsgBox.Set(strInfo, null, Tar, strFun, "ExchangeAll");
                }
            };
			break;
        case MessageBoxEnum.Type_Buy:

            {
                if (Tar == null || string.IsNullOrEmpty(strFun))
                {
                    BuyMsgBox.Set(strInfo, null, this.gameObject, strMess1);
                }
                else
                {
                    BuyMsgBox.Set(strInfo, null, Tar, strFun);
                }
            };
            break;
			
			
		case MessageBoxEnum.Type_Error:
		
			{
                if (Tar == null || string.IsNullOrEmpty(strFun))
                {
                    ErrorMsgBox.Set(strInfo, null, this.gameObject, strMess1);
                }
                else {
                    ErrorMsgBox.Set(strInfo, null, Tar, strFun);
                }
            };
            break;


        case MessageBoxEnum.Type_Sure:
        
        {
            if (Tar == null || string.IsNullOrEmpty(strFun))
            {
                SureMsgBox.Set(strInfo, null, this.gameObject, strMess1);
            }
            else {
                SureMsgBox.Set(strInfo, null, Tar, strFun);
            }
        };
			break;

        case MessageBoxEnum.Type_Use:

            {
                if (Tar == null || string.IsNullOrEmpty(strFun))
                {
                    UseMsgBox.Set(strInfo, null, this.gameObject, strMess1);
                }
                else
                {
                    UseMsgBox.Set(strInfo, null, Tar, strFun);
                }
            };
            break;
		
		// Achievement messages reuse the error box, so they also vanish after two seconds through
		// Update.
		case MessageBoxEnum.Type_Achievement:
			
		{
            if (Tar == null || string.IsNullOrEmpty(strFun))
            {
                ErrorMsgBox.Set(strInfo, null, this.gameObject, strMess1);
            }
            else {
                ErrorMsgBox.Set(strInfo, null, Tar, strFun);
            }
            };
			break;
        case MessageBoxEnum.Type_ConNet:
            {
                if (Tar == null || string.IsNullOrEmpty(strFun))
                {
                    ConnectNetMsgBox.Set(strInfo, null, this.gameObject, strMess1);
                }
                else
                {
                    ConnectNetMsgBox.Set(strInfo, null, Tar, strFun);
                }
            }; break;
        // Same box as Type_ConNet, but through the overload that hides the connect-net button.
        case MessageBoxEnum.Type_ConNetNoBut:
            {
                if (Tar == null || string.IsNullOrEmpty(strFun))
                {
                    ConnectNetMsgBox.Set(strInfo, null, this.gameObject, strMess1,false);
                }
                else
                {
                    ConnectNetMsgBox.Set(strInfo, null, Tar, strFun,false);
                }
            }; break;
        case MessageBoxEnum.Type_PVPRewards:
            {
                if (Tar == null || string.IsNullOrEmpty(strFun))
                {
                    PVPRewardsMsgBox.Set(strInfo, null, this.gameObject, strMess1);
                }
                else
                {
                    PVPRewardsMsgBox.Set(strInfo, null, Tar, strFun);
                }
                 } ;
             break;
        default: break;
		}
	}
	/// <summary>
	/// Only Type_HZ is handled; any other type just closes all boxes. The two target and method
	/// pairs map to the HZ box buttons in order, and a pair with a null target or an empty name
	/// leaves that button unchanged.
	/// </summary>
	public void ShowMessageBox(MessageBoxEnum _Type, string _strInfo, GameObject _tar0, string _strFun0, GameObject _tar1, string _strFun1)
	{
		ExitClick();
		if (_Type == MessageBoxEnum.Type_HZ)
		{
		    GameObject[] tarr = new GameObject[] {_tar0, _tar1};
			string[] funcStr = new string[]{_strFun0, _strFun1};
			HZMsgBox.Set(_strInfo, null, tarr, funcStr);
		}
	}
	
	public void ShowReward(string[] _icon, int[] _iconNum)
	{
        RewardMsgBox.Set(_icon, _iconNum);
	}
	/// <summary>
	/// Hides the reward box, then closes every box root.
	/// </summary>
	public void DisappearReward()
	{
		RewardMsgBox.Disappear();
		SetMessageBoxActive(false);
	}
	
	public void ShowHideLevel(string[] _icon, int[] _iconNum, string _time, GameObject _funcTarget, string _funcName)
	{
		HideLevelMsgBox.Set(_icon, _iconNum, _time, _funcTarget, _funcName);
	}
	public void DisappearHideLevel()
	{
		HideLevelMsgBox.Disappear();
		SetMessageBoxActive(false);
	}

	/// <summary>
	/// Sets every box root to _b, so true would open all of them at once; the calls in this class
	/// pass false. The controller object stays active either way so Update keeps running.
	/// </summary>
	public void CloseAllBox(bool _b)
	{
		HideLevelMsgBox.MsgBoxMainObj.SetActive(_b);
		RewardMsgBox.MsgBoxMainObj.SetActive(_b);
		BuyMsgBox.MsgBoxMainObj.SetActive(_b);
        if (DuiHuangMsgBox.MsgBoxMainObj != null)
        {
            DuiHuangMsgBox.MsgBoxMainObj.SetActive(_b);
        }
		ErrorMsgBox.MsgBoxMainObj.SetActive(_b);
		HZMsgBox.MsgBoxMainObj.SetActive(_b);
		GiftMsgBox.MsgBoxMainObj.SetActive(_b);
		UseMsgBox.MsgBoxMainObj.SetActive(_b);
		SureMsgBox.MsgBoxMainObj.SetActive(_b);
        LevelInfoMsgBox.MsgBoxMainObj.SetActive(_b);
        ConnectNetMsgBox.MsgBoxMainObj.SetActive(_b);
        PVPRewardsMsgBox.MsgBoxMainObj.SetActive(_b);
        this.gameObject.SetActive(true); 
	}
	/// <summary>
	/// Checks nine box roots. The exchange, connect-net and PVP reward roots are not among them, so
	/// a scene change with only one of those open does not trigger CloseAllBox.
	/// </summary>
	public bool MsgBoxIsActive()
	{
        if (HideLevelMsgBox.MsgBoxMainObj.activeSelf ||
            RewardMsgBox.MsgBoxMainObj.activeSelf ||
            BuyMsgBox.MsgBoxMainObj.activeSelf ||
            ErrorMsgBox.MsgBoxMainObj.activeSelf ||
            HZMsgBox.MsgBoxMainObj.activeSelf ||
            GiftMsgBox.MsgBoxMainObj.activeSelf ||
            UseMsgBox.MsgBoxMainObj.activeSelf ||
            SureMsgBox.MsgBoxMainObj.activeSelf ||
            LevelInfoMsgBox.MsgBoxMainObj.activeSelf
            )
		{
			return true;
		}
		return false;
	}
	public void SetMessageBoxActive(bool bAct)
	{
		CloseAllBox(bAct);
	}
	public void ExitClick()
	{
		SetMessageBoxActive(false);
	}
    /// <summary>
    /// Dungeon id, level id and sweep count of the level last shown or being reset.
    /// </summary>
    private int _FBID;
    private int _GKID;
    private int _SDCS;
    /// <summary>
    /// Captures the current dungeon and level ids, looks up the reset price and opens a buy box
    /// whose confirm button sends BuyCishu to this object. The button calls by method name, which
    /// is how the private BuyCishu is reached.
    /// </summary>
    public void AddCiShu() 
    {
        _FBID = CommonData.mIns.GetCurFBID();
        _GKID = CommonData.mIns.GetCurGKID();
        print(_FBID + "+++++++++" + _GKID);
        int val=LoadData.mIns.GetGuankaRelasetGold(_FBID, _GKID);
        mIns.ShowMessageBox(MessageBoxEnum.Type_Buy, "您确定花费"+val+"元宝重置此关卡吗?", this.gameObject, "BuyCishu");
    }
    /// <summary>
    /// Closes the buy box and rechecks the balance against the same reset price, showing a
    /// connect-net box with a message when it is short. Otherwise it sends a reset request as JSON
    /// holding the message type and both ids, followed by a carriage return.
    /// </summary>
    private void BuyCishu() 
    {
        mIns.ExitClick();

        Debug.Log(LocatValue.instance.jewel);
        if (LocatValue.instance.jewel < LoadData.mIns.GetGuankaRelasetGold(_FBID, _GKID)) 
        {
            mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet, "元宝不足！", null, null);
            return;
        }
        var obj = new System.Collections.Hashtable();
        obj["Type"] = (int)MessageAll.Battle_Req_ReRet;
        obj["FB"] = _FBID;
        obj["GQ"] = _GKID;
        string str = Manager.WebServer.Json(obj) + "\r"; ;
        ConnectServer.mIns.AsyncSend(str);
    }
    /// <summary>
    /// Pending reset result, where -1 means nothing is pending. Update handles the value in the
    /// next frame and sets it back to -1, so each value is acted on once.
    /// </summary>
    public int ResetNo = -1;
    void Update()
    {
        if (ResetNo != -1) 
        {
            // 0 refreshes the level box counts, 4 shows an error box, and any other value is
            // discarded.
            if (ResetNo == 0)
            {
                LevelInfoMsgBox.Reset(ResetNo);
            }
            else if(ResetNo==4)
            {
                mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "重置次数已满!", null, null);
            }
            ResetNo = -1;
                
        }
        // Polled each frame, so these two boxes close two seconds after their Set armed the timer;
        // the argument overrides KeepTime.
        ErrorMsgBox.ToDisappear(2);
		RewardMsgBox.ToDisappear(2);
	}
	
	/// <summary>
	/// Shared base of every box: the root object, button wiring and a one-shot timer started by
	/// StartToDisappear and tested by isKeepTime.
	/// </summary>
	public abstract class MsgBoxF
	{
        protected readonly string IconDefault = "zhuangbeisuodiwen";
        protected readonly string QualityDefault = "xioyudouicon_01";
        /// <summary>
        /// Fallback delay in seconds used by isKeepTime when given a negative time.
        /// </summary>
        protected readonly int KeepTime = 2;
		public string Name;
		public MessageBoxEnum ID;
		public GameObject MsgBoxMainObj;
		public BoxCollider StopClick;
		protected float StartTime;
		protected bool IsStartToDisappear;
		/// <summary>
		/// Records the start time and arms the timer; a later Set re-arms it, restarting the count.
		/// </summary>
		protected void StartToDisappear()
		{
			StartTime = Time.time;
			IsStartToDisappear = true;
		}
		/// <summary>
		/// Returns true once per armed timer, only while the root is active and the elapsed time
		/// has reached _time, and then disarms itself. For example, if armed at Time.time 10.0 with
		/// _time 2, a call at 11.5 returns false and the first call at 12.0 or later returns true.
		/// A null object means the box's own root.
		/// </summary>
		protected bool isKeepTime(GameObject _obj, int _time)
		{
			if (_obj == null)
			{
				_obj = MsgBoxMainObj;
			}
			if (_time < 0)
			{
				_time = KeepTime;
			}
			if (_obj.activeSelf && IsStartToDisappear && (Time.time - StartTime) >= _time)
			{
				IsStartToDisappear = false;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Points the button at the target and method name. Returns false and changes nothing when
		/// the button is null.
		/// </summary>
		protected bool SetButtonMsg(UIButtonMessage _btnMsg, GameObject _tar, string _strFun)
		{
			if (_btnMsg != null)
			{
				_btnMsg.target = _tar;
				_btnMsg.functionName = _strFun;
				return true;
			}
			return false;
		}
	}
}
