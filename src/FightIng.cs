/*
 * Plays back a precomputed battle on screen; it does not decide outcomes, and every damage, miss,
 * buff and death comes from the FightData it is handed. Start preloads effect prefabs into
 * EffectList for every skill and status the combatants can use. Fighting attaches passive effects
 * and then awaits RoundFight for each round. RoundFight applies buff ticks and then runs each
 * action group through ActFight, either the single-action overload or the combo overload that
 * wraps it. Hits reach ProcessHit, which updates buffs and then calls SetHitShow for labels, HP
 * bars and deaths. The EffectRls, EffectTrc and EffectHit fields and the bSpecialAct flag are
 * shared scratch state, so these coroutines must run one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Expects a FightControl on the same GameObject and a scene object named "DontDestory" that
/// carries CommonData, LoadData and LocatValue; Start resolves all of them.
/// </summary>
public class FightIng : MonoBehaviour
{
    /// <summary>
    /// Source of card, monster, skill and status definitions; every effect name and buff level is
    /// looked up here.
    /// </summary>
    private LoadData myData;

    private GameObject GameMain;

    /// <summary>
    /// Maps combatant ids to scene objects and camp indices, and receives the final battle state.
    /// </summary>
    private FightControl contrl;

    private CommonData common;

    /// <summary>
    /// Effect name to prefab, filled once in Start. Lookups use TryGetValue, so an unknown name
    /// yields null and that visual is simply not spawned.
    /// </summary>
    private Dictionary<string, GameObject> EffectList = new Dictionary<string, GameObject>();

    /// <summary>
    /// Owner id to the passive effect instance attached in Fighting; the entry is removed when its
    /// owner dies and everything left is destroyed in EndFight.
    /// </summary>
    private Dictionary<int, GameObject> PassiveList = new Dictionary<int, GameObject>();

    /// <summary>
    /// Holds effect assets; nothing in this class reads or writes it.
    /// </summary>
    private UnityEngine.Object[] Effect;

    public GameObject FightInfo;

    public GameObject RoundCtrl;

    public GameObject FightWin;

    public GameObject FightFail;

    public GameObject shakeTar;

    /// <summary>
    /// Used only for the world boss HP bar, which reads the shared boss HP instead of the per-hit
    /// life ratio.
    /// </summary>
    private LocatValue playerValue;

    /// <summary>
    /// Gathering point for combo and multi-target attacks, indexed by the value GetCampByPos
    /// returns; the array has two entries.
    /// </summary>
    public Vector3[] vecCenter = new Vector3[2];

    public FightData fightdata = new FightData();

    public GameObject CardFather;

    public GameObject leftFont;

    public GameObject rightFont;

    public GameObject lblljcount;

    public GameObject diePre;

    public GameObject yanPre;

    public GameObject loadPre;

    public GameObject blackPre;

    public GameObject gbaoPre;

    public GameObject sjcPre;

    public GameObject deadPre;

    /// <summary>
    /// The three slots below hold the release, tracer and hit prefabs of the skill being played.
    /// Each action resets and refills them, and ProcessHit overwrites EffectHit, so they are only
    /// valid during the current step.
    /// </summary>
    private GameObject EffectRls;

    private GameObject EffectTrc;

    private GameObject EffectHit;

    /// <summary>
    /// One-based round number shown by RfreshRound and set from the round index in Fighting.
    /// </summary>
    private int nCurRound;

    /// <summary>
    /// fEffectTime and fSpeed are multiplied to get the lifetime of hit effects and floating
    /// labels; with both at 1 that is one second.
    /// </summary>
    private float fEffectTime = 1f;

    private float fSpeed = 1f;

    public AudioClip m_mHit;

    public AudioClip m_mBaoFa;

    public AudioClip m_mYuanCheng;

    public Vector3 cameshake = new Vector3(10f, 10f, 1f);

    public Vector3 cardshake = new Vector3(10f, 10f, 1f);

    /// <summary>
    /// True while the combo overload of ActFight is running; it makes the nested single actions use
    /// bigger scales and shorter waits.
    /// </summary>
    private bool bSpecialAct;

    private bool m_bIsFinishedAction;

    public AudioSource audio;

    /// <summary>
    /// Preloads effects so that later lookups hit the dictionary instead of loading resources
    /// mid-fight.
    /// </summary>
    private void Start()
    {
        this.fEffectTime = 1f;
        this.fSpeed = 1f;
        // GameObject.Find returns null when no object has this name, and the GetComponent calls
        // below would then throw.
        this.GameMain = GameObject.Find("DontDestory");
        this.common = this.GameMain.GetComponent<CommonData>();
        this.myData = this.GameMain.GetComponent<LoadData>();
        this.playerValue = this.GameMain.GetComponent<LocatValue>();
        this.contrl = base.gameObject.GetComponent<FightControl>();
        // Takes the fight result as an out parameter; IsWin reads it later.
        this.GameMain.GetComponent<CommonData>().GetFightData(out this.fightdata);
        this.nCurRound = 1;
        this.common.ShowBox = false;
        // AllCardIDList pairs a combatant id with its kind: 0 for a player card, 1 for a monster;
        // any other kind loads no effects.
        if (this.common.AllCardIDList.Count > 0)
        {
            foreach (KeyValuePair<int, int> current in this.common.AllCardIDList)
            {
                if (current.Value == 0)
                {
                    CardData cardData = null;
                    this.myData.GetCard(current.Key, out cardData);
                    if (cardData != null)
                    {
                        // Cards carry three talent skills plus one normal skill, so all four ids
                        // go into a single array; for example, talents 12, 0 and 7 with normal
                        // skill 3 give {12, 0, 7, 3}, and the 0 is skipped in LoadEffect.
                        int[] array = new int[4];
                        for (int i = 0; i < 3; i++)
                        {
                            array[i] = cardData.TalentSkill[i];
                        }
                        array[3] = cardData.nNormalSkill;
                        this.LoadEffect(array);
                    }
                }
                else if (current.Value == 1)
                {
                    MonsterData monsterData = null;
                    this.myData.GetMonsterByID(current.Key, out monsterData);
                    if (monsterData != null)
                    {
                        this.LoadEffect(monsterData.SkillList);
                    }
                }
            }
        }
        // The fixed effects are registered under literal keys after the skill effects.
        // Dictionary.Add throws if a skill effect with the same name was already stored.
        if (this.diePre != null)
        {
            this.EffectList.Add("die", this.diePre);
        }
        if (this.yanPre != null)
        {
            this.EffectList.Add("yan", this.yanPre);
        }
        if (this.loadPre != null)
        {
            this.EffectList.Add("load", this.loadPre);
        }
        if (this.deadPre != null)
        {
            this.EffectList.Add("dead", this.deadPre);
        }
        if (this.gbaoPre != null)
        {
            this.EffectList.Add("gbao", this.gbaoPre);
        }
        if (this.sjcPre != null)
        {
            this.EffectList.Add("sjc", this.sjcPre);
        }
        if (this.blackPre != null)
        {
            this.EffectList.Add("black", this.blackPre);
        }
    }

    /// <summary>
    /// Skill ids of 0 or below are skipped. For each found skill, both status effects (when
    /// non-zero) and the hit, release and tracer names are queued for loading.
    /// </summary>
    private void LoadEffect(int[] skillList)
    {
        for (int i = 0; i < skillList.Length; i++)
        {
            SkillData skillData = null;
            if (skillList[i] > 0)
            {
                this.myData.GetSkillByID(skillList[i], out skillData);
            }
            if (skillData != null)
            {
                if (skillData.nStatusID1 != 0)
                {
                    this.AddEffect(skillData.nStatusID1);
                }
                if (skillData.nStatusID2 != 0)
                {
                    this.AddEffect(skillData.nStatusID2);
                }
                this.AddEffectToList(skillData.strHit);
                this.AddEffectToList(skillData.strRls);
                this.AddEffectToList(skillData.strTrc);
            }
        }
    }

    /// <summary>
    /// Scans the whole status table and loads the hit effect of every status whose type id matches,
    /// so one type id can add several effects.
    /// </summary>
    private void AddEffect(int nStatusID)
    {
        foreach (KeyValuePair<int, StatusData> current in this.myData.StatusList)
        {
            if (nStatusID == current.Value.nstatustypeID)
            {
                this.AddEffectToList(current.Value.strHit);
            }
        }
    }

    /// <summary>
    /// "0" is the marker for no effect. The prefab is loaded from the combat effects folder on
    /// every call, but only the first prefab for a name is kept; a name that fails to load is still
    /// stored, with a null value.
    /// </summary>
    private void AddEffectToList(string HitName)
    {
        if (HitName != "0")
        {
            GameObject value = (GameObject)Resources.Load("xiyoudou_tx/zhandoutexiao/" + HitName);
            if (!this.EffectList.ContainsKey(HitName))
            {
                this.EffectList.Add(HitName, value);
            }
        }
    }

    /// <summary>
    /// Only nWin equal to 1 counts as a win; a missing result counts as a loss.
    /// </summary>
    public bool IsWin()
    {
        if (this.fightdata == null)
        {
            return false;
        }
        if (this.fightdata.nWin == 1)
        {
            return true;
        }
        return false;
    }

    private void RfreshRound()
    {
        if (this.RoundCtrl == null)
        {
            return;
        }
        // For round 3 this gives "3 / 30".
        string text = this.nCurRound.ToString() + " / 30";
        this.RoundCtrl.GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// Shows the outcome of one hit on obj. A miss shows a MISS label and the miss animation and
    /// then stops. Otherwise it plays the hit effect, shows a styled value label and rescales the
    /// HP bar, and finally starts the death check. A value of 0 returns right after the hit effect,
    /// with no label, no bar update and no death handling.
    /// </summary>
    public void SetHitShow(ResultData data, GameObject obj, GameObject hit)
    {
        if (obj == null || data == null)
        {
            return;
        }
        this.AddMusic(this.m_mHit);
        if (data.bStatus)
        {
            this.SetShowHitInfo(obj, "MISS", 1);
            obj.GetComponent<CardScale>().ShowMissAction();
            return;
        }
        this.SetHitEffect(obj, hit);
        string text = string.Empty;
        if (data.nValue == 0)
        {
            return;
        }
        int bAdd = 0;
        // The style code picks the label colors in SetShowHitInfo: 4 for healing, shown with a
        // plus sign; 3 for the isbj case, with a prefixed label; 2 for plain damage. For example,
        // nValue -120 without isbj shows "-120" in style 2.
        if (data.nValue > 0)
        {
            text = "+" + data.nValue.ToString();
            bAdd = 4;
        }
        else if (data.isbj == 1)
        {
            text = " 爆击\n" + data.nValue.ToString();
            bAdd = 3;
        }
        else
        {
            text = data.nValue.ToString();
            bAdd = 2;
        }
        this.SetShowHitInfo(obj, text, bAdd);
        // A card under a parent named "10", with a world boss object three levels above it, takes
        // its bar from the shared boss HP; for example, CurHP 500 and MaxHP 2000 give 0.25, so a
        // bar x scale of 82.5 out of 330.
        if (obj.transform.parent.name == "10")
        {
            Transform worldBoss = obj.transform.parent.parent.parent.FindChild("shijieboss(Clone)");
            if (worldBoss != null)
            {
                Transform bossHpBar = obj.transform.FindChild("HP").FindChild("HP_value");
                float bossHpRatio = (float)this.playerValue.BossLocalValue.CurHP / (float)this.playerValue.BossLocalValue.MaxHP;
                bossHpBar.localScale = new Vector3(330f * bossHpRatio, bossHpBar.localScale.y, bossHpBar.localScale.z);
                base.StartCoroutine(this.SetDieEffectShow(data, obj));
                return;
            }
        }
        // The full bar width is 330, so fLifePer 0.5 gives an x scale of 165.
        Transform hpBar = obj.transform.FindChild("HP").FindChild("HP_value");
        hpBar.localScale = new Vector3(330f * data.fLifePer, hpBar.localScale.y, hpBar.localScale.z);
        base.StartCoroutine(this.SetDieEffectShow(data, obj));
    }

    /// <summary>
    /// Runs all of its work before the first yield, so the death visuals start in the same frame as
    /// the hit.
    /// </summary>
    private IEnumerator SetDieEffectShow(ResultData data, GameObject obj)
    {
        if (data.bIsDie)
        {
            GameObject passiveObj;
            // The owner's passive effect is removed first, so EndFight will not try to destroy it
            // again.
            if (this.PassiveList.TryGetValue(data.nID, out passiveObj))
            {
                UnityEngine.Object.Destroy(passiveObj, this.fEffectTime * this.fSpeed);
                this.PassiveList.Remove(data.nID);
            }
            this.EffectList.TryGetValue("die", out passiveObj);
            if (passiveObj != null)
            {
                // The death effect is placed at z -150 and tilted 270 degrees on x; it is cleaned
                // up after 5 seconds whether or not its animation has finished.
                GameObject deadeffect = UnityEngine.Object.Instantiate(passiveObj, new Vector3(obj.transform.position.x, obj.transform.position.y, -150f), Quaternion.identity) as GameObject;
                if (deadeffect != null)
                {
                    deadeffect.name = "dead!!!";
                    deadeffect.transform.Rotate(new Vector3(270f, 0f, 0f));
                    deadeffect.SetActive(true);
                    UnityEngine.Object.Destroy(deadeffect, 5f);
                }
            }
            // The card fades over one second and is destroyed at the same moment, so it is gone
            // before the next round's lookups.
            TweenAlpha.Begin(obj, 1f, 0f);
            UnityEngine.Object.Destroy(obj, 1f);
        }
        yield return 0;
    }

    private void SetHitEffect(GameObject obj, GameObject Hit)
    {
        if (obj == null || Hit == null)
        {
            return;
        }
        // The hit effect is spawned 60 units nearer the camera than the target and parented to the
        // target's parent rather than the target, then destroyed after fEffectTime times fSpeed.
        GameObject hitEffect = UnityEngine.Object.Instantiate(Hit, new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z - 60f), Quaternion.identity) as GameObject;
        if (hitEffect)
        {
            hitEffect.name = "hitshow";
            hitEffect.SetActive(true);
            hitEffect.transform.parent = obj.transform.parent;
            UnityEngine.Object.Destroy(hitEffect, this.fEffectTime * this.fSpeed);
        }
    }

    /// <summary>
    /// Floating combat text. The label spawns 80 units left of the card at a random height of 0 to
    /// 149 units below it, at z -150, and drifts to 80 left and 100 above the card before it is
    /// destroyed; for a card at (0, 0) it might start at (-80, -37) and end at (-80, 100).
    /// </summary>
    public void SetShowHitInfo(GameObject obj, string strInfo, int bAdd)
    {
        if (obj == null || this.FightInfo == null)
        {
            return;
        }
        Vector3 position = obj.transform.position;
        Vector3 to = new Vector3(position.x - 80f, position.y + 100f, position.z);
        System.Random random = new System.Random();
        int randomDrop = random.Next(0, 150);
        GameObject hitLabel = UnityEngine.Object.Instantiate(this.FightInfo, new Vector3(position.x - 80f, position.y - (float)randomDrop, -150f), Quaternion.identity) as GameObject;
        if (hitLabel)
        {
            hitLabel.name = "hitinfo";
            hitLabel.transform.FindChild("Label_zhandoushuzhi").GetComponent<UILabel>().text = strInfo;
            // Style codes 1 to 4 set the label and outline colors; any other code keeps the colors
            // of the prefab.
            if (bAdd == 1)
            {
                hitLabel.transform.FindChild("Label_zhandoushuzhi").GetComponent<UILabel>().effectColor = new Color(0f, 0f, 0f, 255f);
                hitLabel.transform.FindChild("Label_zhandoushuzhi").GetComponent<UILabel>().color = new Color(0f, 255f, 0f, 1f);
            }
            else if (bAdd == 2)
            {
                hitLabel.transform.FindChild("Label_zhandoushuzhi").GetComponent<UILabel>().effectColor = new Color(0f, 0f, 0f, 255f);
                hitLabel.transform.FindChild("Label_zhandoushuzhi").GetComponent<UILabel>().color = new Color(255f, 0f, 0f, 1f);
            }
            else if (bAdd == 3)
            {
                hitLabel.transform.FindChild("Label_zhandoushuzhi").GetComponent<UILabel>().effectColor = new Color(255f, 255f, 0f, 0f);
                hitLabel.transform.FindChild("Label_zhandoushuzhi").GetComponent<UILabel>().color = new Color(255f, 0f, 0f, 1f);
            }
            else if (bAdd == 4)
            {
                hitLabel.transform.FindChild("Label_zhandoushuzhi").GetComponent<UILabel>().effectColor = new Color(0f, 0f, 0f, 255f);
                hitLabel.transform.FindChild("Label_zhandoushuzhi").GetComponent<UILabel>().color = new Color(0f, 255f, 0f, 1f);
            }
            hitLabel.SetActive(true);
            iTween.MoveTo(hitLabel, to, this.fEffectTime * this.fSpeed);
            UnityEngine.Object.Destroy(hitLabel, this.fEffectTime * this.fSpeed);
        }
    }

    /// <summary>
    /// Entry point for playback, started elsewhere with the battle data. Passive effects are
    /// attached first and then each round is awaited in order, so rounds never overlap. With null
    /// data it loads the "Gate" scene instead.
    /// </summary>
    public IEnumerator Fighting(FightData data)
    {
        if (data != null)
        {
            for (int i = 0; i < data.PassiveList.Count; i++)
            {
                StateData Passive = (StateData)data.PassiveList[i];
                if (Passive != null)
                {
                    GameObject Member;
                    this.contrl.GetMemberById(Passive.nOwnerID, out Member);
                    if (!(Member == null))
                    {
                        for (int n = 0; n < Passive.SkillList.Count; n++)
                        {
                            // In passive entries SkillList holds skill ids, unlike the BufferList
                            // entries in RoundFight, which hold ResultData.
                            int nID = (int)Passive.SkillList[n];
                            SkillData skill = new SkillData();
                            this.myData.GetSkillByID(nID, out skill);
                            if (skill != null)
                            {
                                this.EffectRls = null;
                                this.EffectHit = null;
                                if (skill.strRls != "0")
                                {
                                    this.EffectList.TryGetValue(skill.strRls, out this.EffectRls);
                                }
                                if (skill.strHit != "0")
                                {
                                    this.EffectList.TryGetValue(skill.strHit, out this.EffectHit);
                                }
                                if (this.EffectHit)
                                {
                                    // Passive effects sit 20 units in front of the member and are
                                    // parented to it, so they follow the card until they are
                                    // destroyed.
                                    GameObject CurEffect = UnityEngine.Object.Instantiate(this.EffectHit, new Vector3(Member.transform.position.x, Member.transform.position.y, Member.transform.position.z - 20f), Quaternion.identity) as GameObject;
                                    if (CurEffect)
                                    {
                                        CurEffect.name = skill.strHit;
                                        CurEffect.transform.parent = Member.transform;
                                        CurEffect.SetActive(true);
                                        // PassiveList keeps the first effect per owner id. A
                                        // further passive effect on that owner is not tracked
                                        // there and stays parented to the member.
                                        if (!this.PassiveList.ContainsKey(Passive.nOwnerID))
                                        {
                                            this.PassiveList.Add(Passive.nOwnerID, CurEffect);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            for (int i = 0; i < data.RoundList.Count; i++)
            {
                // The round label is refreshed before the round plays, so it shows the round in
                // progress.
                this.nCurRound = i + 1;
                this.RfreshRound();
                Respones Round = (Respones)data.RoundList[i];
                yield return base.StartCoroutine(this.RoundFight(Round));
            }
            // Set only after every round coroutine has finished.
            this.contrl.battleState = FightControl.BattleState.end;
        }
        else
        {
            Application.LoadLevel("Gate");
        }
        yield break;
    }

    /// <summary>
    /// Plays one round: buff ticks first, then every action group in the dictionary's enumeration
    /// order.
    /// </summary>
    private IEnumerator RoundFight(Respones round)
    {
        if (round == null)
        {
            yield return 0;
        }
        for (int i = 0; i < round.BufferList.Count; i++)
        {
            StateData data = (StateData)round.BufferList[i];
            GameObject mem;
            this.contrl.GetMemberById(data.nOwnerID, out mem);
            if (!(mem == null))
            {
                for (int n = 0; n < data.SkillList.Count; n++)
                {
                    ResultData result = (ResultData)data.SkillList[n];
                    int nbuf = result.nID;
                    // A true bStatus on a buffer entry means the buff with id nID has expired and
                    // is removed; otherwise the entry is a tick of damage or healing shown without
                    // a hit effect.
                    if (result.bStatus)
                    {
                        CardScale scr = mem.GetComponent<CardScale>();
                        if (!(scr == null))
                        {
                            this.Delbuffer(nbuf, mem, scr.GetCurBufID());
                        }
                    }
                    else
                    {
                        this.SetHitShow(result, mem, null);
                    }
                }
            }
        }
        foreach (KeyValuePair<int, ArrayList> temp in round.ActionList)
        {
            ArrayList actList = temp.Value;
            // An empty group is skipped, several actions in one group play as a combo, and a
            // single action plays normally.
            if (actList.Count == 0)
            {
            }
            else if (actList.Count > 1)
            {
                yield return base.StartCoroutine(this.ActFight(temp.Value));
            }
            else if (actList.Count == 1)
            {
                yield return base.StartCoroutine(this.ActFight((ActionData)temp.Value[0]));
            }
        }
        yield break;
    }

    /// <summary>
    /// Plays one action. The attacker grows, the release effect plays, then each target is handled
    /// by one of four paths: close dash, split clones, ranged tracer, or an instant hit. The method
    /// then waits, shows drain and self effects, and removes any clones. Every wait here adds to
    /// the total length of the round.
    /// </summary>
    private IEnumerator ActFight(ActionData Act)
    {
        GameObject obj;
        this.contrl.GetMemberById(Act.nAttackID, out obj);
        SkillData skill = new SkillData();
        this.myData.GetSkillByID(Act.nSkillID, out skill);
        if (obj != null && skill != null)
        {
            // The scratch effect slots are cleared before they are filled, so a skill without a
            // given effect never inherits one from the previous action.
            this.EffectHit = null;
            this.EffectRls = null;
            this.EffectTrc = null;
            if (skill != null)
            {
                if (skill.strRls != "0")
                {
                    this.EffectList.TryGetValue(skill.strRls, out this.EffectRls);
                }
                if (skill.strTrc != "0")
                {
                    this.EffectList.TryGetValue(skill.strTrc, out this.EffectTrc);
                }
                if (skill.strHit != "0")
                {
                    this.EffectList.TryGetValue(skill.strHit, out this.EffectHit);
                }
            }
            Vector3 local = obj.transform.localScale;
            Vector3 next = new Vector3(local.x + 0.2f, local.y + 0.2f, local.z);
            CardScale MainScri = obj.GetComponent<CardScale>();
            ArrayList Childlist = new ArrayList();
            // The attacker's base transform is saved so that split clones start from it rather
            // than from the enlarged scale.
            Vector3 MainPos = MainScri.GetLocalPos();
            Vector3 MainScale = MainScri.GetLocalScale();
            Quaternion MainRotate = MainScri.GetLocalRotate();
            // Ranged skills first enlarge the attacker by 0.2 and pause 0.4 seconds; close skills
            // skip this because their dash animation covers it.
            if (obj != null && !skill.bClose)
            {
                MainScri.SetData(obj, next, Vector3.zero, 1);
                yield return new WaitForSeconds(0.4f);
            }
            // Drain skills, where fDrains is above 0, play their release effect after the hits
            // instead of before them.
            if (this.EffectRls && skill.fDrains == 0f)
            {
                GameObject CurEffect = UnityEngine.Object.Instantiate(this.EffectRls, new Vector3(obj.transform.position.x, obj.transform.position.y, -150f), Quaternion.identity) as GameObject;
                if (CurEffect)
                {
                    CurEffect.transform.parent = obj.transform;
                    CurEffect.name = skill.strRls;
                    CurEffect.SetActive(true);
                    UnityEngine.Object.Destroy(CurEffect, this.fEffectTime * this.fSpeed);
                }
            }
            for (int n = 0; n < Act.TargetList.Count; n++)
            {
                ResultData result = (ResultData)Act.TargetList[n];
                GameObject tar;
                this.contrl.GetMemberById(result.nID, out tar);
                if (!(tar == null))
                {
                    int nPos = this.contrl.GetCampByPos(result.nID);
                    // Only the first target of a close skill drives the dash; CardScale.SetData
                    // receives that target's result, and later targets fall through to the other
                    // paths.
                    if (n == 0 && skill.bClose)
                    {
                        if (obj != null)
                        {
                            Vector3 localscale = obj.transform.localScale;
                            Vector3 bScale;
                            Vector3 sScale;
                            Vector3 position;
                            // A multi-target dash goes to the camp center point. In combo mode the
                            // attacker grows by 0.4 and then shrinks to 0.2 below its current
                            // scale, otherwise it uses a fixed 1.2. A single target is reached at
                            // its own position, 10 units in front.
                            if (Act.TargetList.Count > 1)
                            {
                                if (this.bSpecialAct)
                                {
                                    bScale = new Vector3(localscale.x + 0.4f, localscale.y + 0.4f, 1f);
                                    sScale = new Vector3(localscale.x - 0.2f, localscale.y - 0.2f, 1f);
                                }
                                else
                                {
                                    bScale = new Vector3(1.2f, 1.2f, 1f);
                                    sScale = localscale;
                                }
                                position = this.vecCenter[nPos];
                            }
                            else
                            {
                                bScale = new Vector3(localscale.x + 0.2f, localscale.y + 0.2f, 1f);
                                sScale = new Vector3(0.4f, 0.4f, 0.4f);
                                position = tar.GetComponent<CardScale>().GetLocalPos();
                                position.z -= 10f;
                            }
                            obj.GetComponent<CardScale>().SetFuchenEffect(this.yanPre);
                            obj.GetComponent<CardScale>().SetData(obj, tar, position, result, Act, bScale, sScale, skill, 2);
                            yield return new WaitForSeconds(0.65f);
                        }
                        continue;
                    }
                    // Split attacks reuse the attacker for the first target and a clone for each
                    // later one; the clones are collected in Childlist and destroyed at the end of
                    // this action.
                    if (skill.bFenShen)
                    {
                        GameObject src = null;
                        if (n == 0)
                        {
                            src = obj;
                        }
                        else
                        {
                            src = (UnityEngine.Object.Instantiate(obj, obj.transform.position, Quaternion.identity) as GameObject);
                            if (src != null)
                            {
                                CardScale childscr = src.GetComponent<CardScale>();
                                childscr.SetLocalPos(MainPos);
                                childscr.SetLocalRotate(MainRotate);
                                childscr.SetLocalScale(MainScale);
                                childscr.SetIsSplitAttack(true);
                                childscr.SetFuchenEffect(this.yanPre);
                                Childlist.Add(src);
                            }
                        }
                        if (src != null)
                        {
                            Vector3 localscale = src.transform.localScale;
                            Vector3 bScale = new Vector3(localscale.x + 0.2f, localscale.y + 0.2f, 1f);
                            Vector3 sScale = new Vector3(0.4f, 0.4f, 1f);
                            Vector3 position = tar.GetComponent<CardScale>().GetLocalPos();
                            position.z -= 10f;
                            src.GetComponent<CardScale>().SetData(src, tar, position, result, Act, bScale, sScale, skill, 2);
                        }
                    }
                    else if (skill != null)
                    {
                        // A tracer is fired only when the skill has one and the target is not the
                        // attacker; self-targeted skills take the instant hit path below.
                        if (skill.strTrc != "0" && Act.nAttackID != result.nID)
                        {
                            this.AddMusic(this.m_mYuanCheng);
                            if (this.EffectTrc)
                            {
                                GameObject CurEffect = UnityEngine.Object.Instantiate(this.EffectTrc, new Vector3(obj.transform.position.x, obj.transform.position.y, -150f), Quaternion.identity) as GameObject;
                                if (CurEffect)
                                {
                                    CurEffect.name = skill.strTrc;
                                    iTween.MoveTo(CurEffect, iTween.Hash(new object[]
									{
										"position",
										new Vector3(tar.transform.position.x, tar.transform.position.y, tar.transform.position.z - 1f),
										"time",
										0.4f,
										"easetype",
										iTween.EaseType.linear
									}));
                                    UnityEngine.Object.Destroy(CurEffect, 0.5f);
                                    Vector3 localScale = tar.transform.localScale;
                                    // The target dips by 0.1 at 0.4 seconds, which is when the 0.4
                                    // second tracer arrives. Its onstart callback sends
                                    // ProcessHit(HitPrams) to this component, and the second tween
                                    // restores the scale at 0.5 seconds.
                                    iTween.ScaleTo(tar, iTween.Hash(new object[]
									{
										"scale",
										new Vector3(localScale.x - 0.1f, localScale.y - 0.1f, 1f),
										"time",
										0.1f,
										"delay",
										0.4f,
										"easetype",
										iTween.EaseType.linear,
										"onstart",
										"ProcessHit",
										"onstarttarget",
										base.gameObject,
										"onstartparams",
										new HitPrams(result, Act, obj, tar, skill)
									}));
                                    iTween.ScaleTo(tar, iTween.Hash(new object[]
									{
										"scale",
										localScale,
										"time",
										0.1f,
										"delay",
										0.5f,
										"easetype",
										iTween.EaseType.linear
									}));
                                }
                            }
                        }
                        else
                        {
                            // The instant path plays the target's hit reaction and resolves the
                            // hit within this frame.
                            tar.GetComponent<CardScale>().SetHitShow(nPos);
                            this.ProcessHit(result, Act, obj, tar, skill);
                        }
                    }
                }
            }
            // Non-close skills wait here for their hits: 0.7 seconds for split attacks, 0.2
            // otherwise. Close skills already waited 0.65 seconds after the dash.
            if (!skill.bClose && skill.bFenShen)
            {
                yield return new WaitForSeconds(0.7f);
            }
            else if (!skill.bClose)
            {
                yield return new WaitForSeconds(0.2f);
            }
            if (skill.fDrains > 0f)
            {
                this.EffectList.TryGetValue(skill.strRls, out this.EffectRls);
                if (this.EffectRls != null)
                {
                    GameObject CurEffect = UnityEngine.Object.Instantiate(this.EffectRls, new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z - 1f), Quaternion.identity) as GameObject;
                    if (CurEffect)
                    {
                        CurEffect.name = skill.strRls;
                        CurEffect.transform.parent = obj.transform;
                        CurEffect.SetActive(true);
                        UnityEngine.Object.Destroy(CurEffect, this.fEffectTime * this.fSpeed);
                    }
                }
            }
            // Change to the attacker's own HP, such as a drain or a self cost: a positive value is
            // style 4 with a plus sign, a negative one style 2; for example, fSelfLifePer 0.8
            // gives a bar x scale of 264.
            if (Act.nSelfValue != 0)
            {
                string text = string.Empty;
                int bAdd = 4;
                if (Act.nSelfValue > 0)
                {
                    text = "+" + Act.nSelfValue.ToString();
                }
                else
                {
                    bAdd = 2;
                    text = Act.nSelfValue.ToString();
                }
                Transform hp = obj.transform.FindChild("HP").FindChild("HP_value");
                hp.localScale = new Vector3(330f * Act.fSelfLifePer, hp.localScale.y, hp.localScale.z);
                this.SetShowHitInfo(obj, text, bAdd);
            }
            // In combo mode each action is shortened to 0.2 seconds so that the chain plays
            // faster.
            if (this.bSpecialAct)
            {
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                yield return new WaitForSeconds(0.4f);
            }
            for (int i = 0; i < Childlist.Count; i++)
            {
                UnityEngine.Object.Destroy((GameObject)Childlist[i]);
            }
            Childlist.Clear();
        }
        yield break;
    }

    /// <summary>
    /// Plays a group of actions by one attacker as a combo. The attacker moves to the camp center
    /// with the "gbao" and "black" effects, the count label is shown, each action is played through
    /// the single-action overload, and normal mode is restored at the end. The attacker is taken
    /// from the first action only.
    /// </summary>
    private IEnumerator ActFight(ArrayList ActList)
    {
        if (ActList != null && ActList.Count > 0)
        {
            ActionData data = (ActionData)ActList[0];
            int nAttID = data.nAttackID;
            GameObject obj = null;
            this.contrl.GetMemberById(nAttID, out obj);
            if (obj != null)
            {
                int nPos = this.contrl.GetCampByPos(nAttID);
                Vector3 local = obj.transform.localScale;
                Vector3 next = new Vector3(local.x + 0.2f, local.y + 0.2f, local.z);
                GameObject Acteffect = null;
                GameObject cureffect = null;
                GameObject blackeffect = null;
                this.EffectList.TryGetValue("gbao", out Acteffect);
                if (Acteffect != null)
                {
                    cureffect = (UnityEngine.Object.Instantiate(Acteffect, new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z), Quaternion.identity) as GameObject);
                    if (cureffect != null)
                    {
                        cureffect.transform.parent = obj.transform;
                        cureffect.SetActive(true);
                        UnityEngine.Object.Destroy(cureffect, 1f);
                    }
                }
                this.EffectList.TryGetValue("black", out Acteffect);
                if (Acteffect != null)
                {
                    blackeffect = (UnityEngine.Object.Instantiate(Acteffect, Acteffect.transform.position, Quaternion.identity) as GameObject);
                    if (blackeffect != null)
                    {
                        blackeffect.transform.Rotate(new Vector3(270f, 0f, 0f));
                        blackeffect.SetActive(true);
                        UnityEngine.Object.Destroy(blackeffect, 1f);
                    }
                }
                CardScale scr = obj.GetComponent<CardScale>();
                // Set before any nested action runs; the nested ActFight calls read it for their
                // scales and waits.
                this.bSpecialAct = true;
                if (scr != null)
                {
                    scr.SetObjForSpecial(this.leftFont, this.rightFont);
                    scr.SetShakeObj(this.shakeTar);
                    scr.SetFuchenEffect(this.yanPre);
                    scr.SetData(obj, next, this.vecCenter[nPos], 4);
                    scr.SetIsSpecial(true, this.vecCenter[nPos], next, obj.transform.localRotation);
                    this.AddMusic(this.m_mBaoFa);
                }
                yield return new WaitForSeconds(1f);
                // The label shows the number of actions followed by fixed text; for three actions
                // it starts with "3".
                this.lblljcount.GetComponent<UILabel>().text = ActList.Count + "\n连\n击";
                scr.SetBaoFaCount(this.lblljcount);
                scr.SetData(1);
                SkillData skill = null;
                for (int i = 0; i < ActList.Count; i++)
                {
                    // bSpecialAct is cleared before the last action so it uses normal timing. A
                    // close last skill leaves special mode before its dash; a ranged one leaves it
                    // after the loop, in the !skill.bClose check below.
                    if (i == ActList.Count - 1)
                    {
                        ActionData actdata = (ActionData)ActList[i];
                        this.myData.GetSkillByID(actdata.nSkillID, out skill);
                        if (skill == null)
                        {
                            // If the last action's skill cannot be found, that action is skipped
                            // and bSpecialAct stays true until the line after the loop.
                            continue;
                        }
                        this.bSpecialAct = false;
                        if (skill.bClose)
                        {
                            obj.GetComponent<CardScale>().SetIsSpecial(false);
                        }
                    }
                    yield return base.StartCoroutine(this.ActFight((ActionData)ActList[i]));
                }
                // skill is assigned only for the last action, so this check follows the last
                // skill's close or ranged type.
                this.bSpecialAct = false;
                if (skill != null && !skill.bClose)
                {
                    obj.GetComponent<CardScale>().SetIsSpecial(false);
                    obj.GetComponent<CardScale>().ResetTransform(0, 0.2f, 0f);
                }
                yield return new WaitForSeconds(0.3f);
            }
        }
        yield break;
    }

    /// <summary>
    /// Removes a buff from the card. If it was the buff on display, the current effect is destroyed
    /// and the effect of the highest-level remaining buff is shown, 1 unit in front of the card.
    /// SetCurBuf is called even when no prefab was found, with a null effect.
    /// </summary>
    private void Delbuffer(int ndel, GameObject des, int nCurBuf)
    {
        if (des == null)
        {
            return;
        }
        CardScale component = des.GetComponent<CardScale>();
        component.DelBufferById(ndel);
        if (ndel == nCurBuf)
        {
            GameObject original = null;
            component.GetBufEffect(out original);
            if (original != null)
            {
                UnityEngine.Object.Destroy(original);
            }
            int maxLvBuf = component.GetMaxLvBuf();
            int statusLv = this.myData.GetStatusLv(maxLvBuf);
            string statusEffect = this.myData.GetStatusEffect(maxLvBuf);
            this.EffectList.TryGetValue(statusEffect, out original);
            Debug.Log("TryGetValue" + statusEffect);
            GameObject curEffect = null;
            if (original != null)
            {
                float num = des.transform.position.x;
                float num2 = des.transform.position.y;
                curEffect = (UnityEngine.Object.Instantiate(original, new Vector3(num, num2, des.transform.position.z - 1f), Quaternion.identity) as GameObject);
                if (curEffect)
                {
                    curEffect.name = maxLvBuf.ToString();
                    curEffect.transform.parent = des.transform;
                    curEffect.SetActive(true);
                }
            }
            component.SetCurBuf(maxLvBuf, statusLv, curEffect);
        }
    }

    /// <summary>
    /// Applies one hit's buff changes: removals first, then additions. The current buff id is read
    /// again for each removal, because Delbuffer can change it.
    /// </summary>
    private void ProcessBuffer(ResultData result, GameObject des)
    {
        CardScale component = des.GetComponent<CardScale>();
        GameObject original = null;
        if (result.DelBuf.Count > 0 && des != null)
        {
            for (int i = 0; i < result.DelBuf.Count; i++)
            {
                this.Delbuffer((int)result.DelBuf[i], des, component.GetCurBufID());
            }
        }
        if (result.AddBuf.Count > 0 && des != null && component != null)
        {
            for (int i = 0; i < result.AddBuf.Count; i++)
            {
                int statusId = (int)result.AddBuf[i];
                int statusLv = this.myData.GetStatusLv(statusId);
                // A level of -1 marks a status that was not found, and it is ignored.
                if (statusLv != -1)
                {
                    GameObject curBufEffect = null;
                    int major;
                    int curBufId;
                    component.GetCurBuf(out curBufId, out major, out curBufEffect);
                    // A buff the card already has is not added again, but it can still take over
                    // the display below.
                    if (!component.IsHaveBuf(statusId))
                    {
                        component.AddBufferByID(statusId, statusLv);
                    }
                    // The display changes only to a strictly higher level than the current one;
                    // with current level 2, a new level-3 buff replaces the effect and another
                    // level-2 buff does not.
                    if (statusLv > major)
                    {
                        string statusEffect = this.myData.GetStatusEffect(statusId);
                        Debug.Log(statusEffect);
                        // A status with no effect skips only the display change; later AddBuf
                        // entries are still processed.
                        if (statusEffect == "0")
                        {
                            continue;
                        }
                        if (this.EffectList.TryGetValue(statusEffect, out original))
                        {
                            // The old effect is destroyed only after the new prefab has been
                            // found, so a failed lookup leaves the previous visual in place.
                            if (original != null && curBufEffect != null)
                            {
                                UnityEngine.Object.Destroy(curBufEffect);
                            }
                            Debug.Log(statusEffect);
                            float num3 = des.transform.position.x;
                            float num4 = des.transform.position.y;
                            GameObject curEffect = (UnityEngine.Object.Instantiate(original, new Vector3(num3, num4, des.transform.position.z - 50f), Quaternion.identity) as GameObject);
                            if (curEffect)
                            {
                                curEffect.name = statusId.ToString();
                                curEffect.transform.parent = des.transform;
                                curEffect.SetActive(true);
                            }
                            component.SetCurBuf(statusId, statusLv, curEffect);
                        }
                        else
                        {
                            Debug.Log("Error........." + statusEffect);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Target of the iTween onstart message for ranged hits; the HitPrams object bundles the same
    /// five values the other overload takes.
    /// </summary>
    public void ProcessHit(HitPrams data)
    {
        if (data.result.bStatus)
        {
            this.SetShowHitInfo(data.tar, "MISS", 1);
            // A miss on another card stops here with the miss animation. A miss on the attacker
            // itself still goes through buff processing and SetHitShow.
            if (data.Act.nAttackID != data.result.nID)
            {
                data.tar.GetComponent<CardScale>().ShowMissAction();
                return;
            }
        }
        this.ProcessBuffer(data.result, data.tar);
        this.EffectList.TryGetValue(data.skill.strHit, out this.EffectHit);
        this.SetHitShow(data.result, data.tar, this.EffectHit);
    }

    /// <summary>
    /// Direct-call version used by the instant hit path; it keeps the same order: miss check, then
    /// buffs, then the hit display.
    /// </summary>
    public void ProcessHit(ResultData result, ActionData Act, GameObject obj, GameObject tar, SkillData skill)
    {
        if (result.bStatus)
        {
            this.SetShowHitInfo(tar, "MISS", 1);
            if (Act.nAttackID != result.nID)
            {
                tar.GetComponent<CardScale>().ShowMissAction();
                return;
            }
        }
        this.ProcessBuffer(result, tar);
        this.EffectList.TryGetValue(skill.strHit, out this.EffectHit);
        this.SetHitShow(result, tar, this.EffectHit);
    }

    /// <summary>
    /// Passive effects are cleared before the result panel appears. nWin 1 shows the win panel and
    /// 0 the fail panel, and any other value shows neither.
    /// </summary>
    public IEnumerator FinishBattle(FightData data)
    {
        this.EndFight();
        if (data.nWin == 1 && this.FightWin != null)
        {
            this.FightWin.SetActive(true);
        }
        if (data.nWin == 0 && this.FightFail != null)
        {
            this.FightFail.SetActive(true);
        }
        // The result panel stays up for 5 seconds before the scene changes.
        yield return new WaitForSeconds(5f);
        // The next scene depends on the fight type: type 2 loads "qiangduo" and flags its
        // settlement, challenge fights store the PvP outcome and open the PvP info scene, and all
        // others go to FightBalance.
        if (this.common.GetFightType() == 2)
        {
            Application.LoadLevel("qiangduo");
            this.common.SetIsCanQDJieSuan(true);
        }
        else if(this.common.GetFightType() == (int)EFightType.EFIGHT_CHALLENGE){
			if(data.nWin==1){
				LocatValue.instance.pvpInType = PVPInType.Sucess;
			}else if(data.nWin==0){
				LocatValue.instance.pvpInType = PVPInType.Fail;
			}
			ManagerController.my.Go (scentype.PVPInfoScene,"PVPInfoScene", 0);
		}
		else
        {
            ManagerController.my.Go(scentype.FightBalance, "FightBalance", 0);
        }
        ComChainingDate.mIns.IsNotInitPvP = false;
        yield break;
    }

    /// <summary>
    /// Destroys every passive effect still tracked and empties the map, so no passive visuals
    /// outlive the fight.
    /// </summary>
    private void EndFight()
    {
        foreach (KeyValuePair<int, GameObject> current in this.PassiveList)
        {
            if (!(current.Value == null))
            {
                UnityEngine.Object.Destroy(current.Value);
            }
        }
        this.PassiveList.Clear();
    }

    /// <summary>
    /// Gives the point just above the card's "Sprite_touxiang" child, or (-1, -1) for a null
    /// object; for a child y scale of 100 on a card scaled 0.5, y is the card's y plus 25 plus 2.
    /// </summary>
    private void GetEffectPos(GameObject obj, out float x, out float y)
    {
        if (obj == null)
        {
            x = -1f;
            y = -1f;
            return;
        }
        Vector3 localScale = obj.transform.localScale;
        Vector3 localScale2 = obj.transform.FindChild("Sprite_touxiang").localScale;
        x = obj.transform.position.x;
        y = obj.transform.position.y + localScale2.y / 2f * localScale.y;
        y += 2f;
    }

    private void AddMusic(AudioClip _audioClip)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so effect sounds play unless
        // "effect_stop" has been set to 1.
        if (PlayerPrefs.GetInt("effect_stop") == 1)
        {
            return;
        }
		this.audio.PlayOneShot (_audioClip);
        this.audio.Play();
    }
}
