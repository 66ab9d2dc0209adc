/*
 * Turns a server fight message, given as nested string-keyed dictionaries, into a FightData tree
 * and hands it to CommonData and BattleControl. Init subscribes FightMsg to MsgReceipt's
 * ReciveFightMsg event and OnDestroy unsubscribes it; Awake must run first so MainMsgRecive is
 * set. FightMsg reads the win flag, an optional star count, passive skills, drops and a list of
 * rounds, each becoming a Respones with buff states and actions grouped by attacker id. One
 * FightData instance is reused for every message and reset before each parse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// In passives SkillList holds int skill ids; in round buffers it holds ResultData entries.
/// </summary>
public class StateData
{
    public int nOwnerID;
    public ArrayList SkillList = new ArrayList();
}

/// <summary>
/// When bStatus is true the parser fills only nID; otherwise it also sets life fraction, value and
/// death flag, and for action targets the removed and added buff ids and isbj.
/// </summary>
public class ResultData
{
    public int nID;
    public bool bStatus;
    public float fLifePer;
    public int nValue;
    public bool bIsDie;
    public ArrayList DelBuf = new ArrayList();
    public ArrayList AddBuf = new ArrayList();
    //0 没暴击 1 暴击 2 杀戮
    public int isbj = 0;
}
//结果集
public class ActionData
{
    /// <summary>
    /// fSelfLifePer and bDie are parsed only when nSelfValue is above zero; TargetList holds one
    /// ResultData per target.
    /// </summary>
    public int nAttackID;
    public int nSkillID;
    public int nSelfValue;
    public float fSelfLifePer;
    public bool bDie;
    public ArrayList TargetList = new ArrayList();
}

public class ActionDatas
{
    public ArrayList ActData = new ArrayList();
}

/// <summary>
/// BufferList holds one StateData per buff owner; ActionList groups ActionData by attacker id in
/// arrival order.
/// </summary>
public class Respones
{
    public ArrayList BufferList = new ArrayList();
    public Dictionary<int, ArrayList> ActionList = new Dictionary<int, ArrayList>();
}

public class FightData
{
    public int nWin;

	/// <summary>
	/// Static, so one value is shared by all instances; FightMsg sets it whenever GongJi is
	/// present, even when isOk then ends parsing.
	/// </summary>
	public static int Gongji;//由FIGHT 赋值
	/// <summary>
	/// ClearFightData does not reset Star, so a message without STAR leaves the previous value.
	/// </summary>
	public int Star;//关卡完成时是否获得星星

    public ArrayList PassiveList = new ArrayList();
    public ArrayList RoundList = new ArrayList();
    public List<DropData> DropList = new List<DropData>();
}

public class ReciveFightMsg : MonoBehaviour
{
    private GameObject GameMain;
    private MsgReceipt MainMsgRecive;
    private CommonData common = null;
    private ComChainingDate xComChainingDate;
    BattleControl ctrl;

    /// <summary>
    /// 战斗数据结构
    /// </summary>
    private FightData fightData = new FightData();

    void Awake()
    {
        GameMain = GameObject.Find("DontDestory");
        MainMsgRecive = GameMain.GetComponent<MsgReceipt>();
        if (MainMsgRecive)
        {
        }
        if (GameMain)
        {
            common = GameMain.GetComponent<CommonData>();
        }

        ctrl = gameObject.GetComponent<BattleControl>();
        xComChainingDate = GameMain.GetComponent<ComChainingDate>();
    }

    /// <summary>
    /// Each call adds one more subscription, and FightMsg then runs once per subscription for every
    /// message.
    /// </summary>
    public void Init()
    {
        if (MainMsgRecive)
        {
            MainMsgRecive.ReciveFightMsg += FightMsg;
        }
    }

    void ClearFightData()
    {
        // Resets the win flag and the passive and round lists; DropList is cleared separately in
        // FightMsg.
        fightData.nWin = -1;
        fightData.PassiveList.Clear();
        fightData.RoundList.Clear();
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Hands out the shared instance itself, so the next parsed message changes what callers
    /// already hold.
    /// </summary>
    public void GetFightData(out FightData data)
    {
        data = fightData;
    }

    void FightMsg(Dictionary<string, object> msg)
    {
		if(msg.ContainsKey("GongJi")&&msg["GongJi"]!=null){
			FightData.Gongji=int.Parse(msg["GongJi"].ToString());
		}

        // Parsing runs under a lock on this component, so two FightMsg calls cannot fill fightData
        // at once.
        lock (this)
        {
            if (msg == null)
            {
                return;
            }
            // Any isOk other than 0 returns before ClearFightData, so the previous fight data
            // stays as it was.
            int isok = int.Parse(msg["isOk"].ToString());
            if (isok != 0)
            {
                return;
            }
            ClearFightData();
            fightData.nWin = int.Parse(msg["Win"].ToString());
            // IsNotInitPvP is false only for a Win of 0; any other value, negatives included, sets
            // it true.
            xComChainingDate.IsNotInitPvP = fightData.nWin == 0 ? false : true;

			if(msg.ContainsKey("STAR")&&msg["STAR"]!=null){
				fightData.Star = int.Parse(msg["STAR"].ToString());
			}
            common.SetRobResult(fightData.nWin);
            if (msg.ContainsKey("Passive") && msg["Passive"] != null)
            {
                Dictionary<string, object>[] PassiveObj = msg["Passive"] as Dictionary<string, object>[];
                foreach (Dictionary<string, object> data in PassiveObj)
                {
                    StateData Passive = new StateData();
                    Passive.nOwnerID = int.Parse(data["OID"].ToString());

                    // SID arrives as an int array and each id is stored as an int in SkillList.
                    int[] SList = data["SID"] as int[];
                    for (int i = 0; i < SList.Length; i++)
                    {
                        Passive.SkillList.Add(int.Parse(SList[i].ToString()));
                    }
                    fightData.PassiveList.Add(Passive);
                }
            }
            //掉落
            fightData.DropList.Clear();
            // Each drop keeps Type and takes Value1 as nID; a missing or empty Drops leaves the
            // list empty.
            if (msg.ContainsKey("Drops") && msg["Drops"] != null)
            {
                Dictionary<string, object>[] ObjDrops = msg["Drops"] as Dictionary<string, object>[];
                if (ObjDrops.Length > 0)
                {
                    for (int i = 0; i < ObjDrops.Length; i++)
                    {
                        DropData xDropData = new DropData();
                        xDropData.Type = int.Parse(ObjDrops[i]["Type"].ToString());
                        xDropData.nID = int.Parse(ObjDrops[i]["Value1"].ToString());
                        fightData.DropList.Add(xDropData);
                    }
                }
            }
            if (msg.ContainsKey("Respones") && msg["Respones"] != null)
            {
                Dictionary<string, object>[] Respones = msg["Respones"] as Dictionary<string, object>[];

                foreach (Dictionary<string, object> resp in Respones)
                {
                    Respones rp = new Respones();
                    // The Buffer and Actions keys must exist, since the indexer is used, but a
                    // null or wrongly shaped value is skipped by the as cast.
                    Dictionary<string, object>[] Buffer = resp["Buffer"] as Dictionary<string, object>[];

                    if (Buffer != null)
                    {
                        for (int i = 0; i < Buffer.Length; i++)
                        {
                            Dictionary<string, object> data = Buffer[i];

                            StateData buf = new StateData();
                            buf.nOwnerID = int.Parse(data["OID"].ToString());
                            Dictionary<string, object>[] BfList = data["BFs"] as Dictionary<string, object>[];

                            foreach (Dictionary<string, object> BfSkill in BfList)
                            {
                                ResultData skill = new ResultData();
                                skill.nID = int.Parse(BfSkill["BID"].ToString());
                                int tem = int.Parse(BfSkill["Del"].ToString());
                                // A nonzero Del stores only the buff id; otherwise Per, HP and Die
                                // are read, e.g. Per 45 gives fLifePer 0.45.
                                skill.bStatus = (tem == 0) ? false : true;

                                if (skill.bStatus)
                                {
                                    buf.SkillList.Add(skill);
                                }
                                else
                                {
                                    int fPer = int.Parse(BfSkill["Per"].ToString());
                                    skill.fLifePer = fPer / 100.0f;
                                    skill.nValue = int.Parse(BfSkill["HP"].ToString());
                                    tem = int.Parse(BfSkill["Die"].ToString());
                                    skill.bIsDie = (tem == 0) ? false : true;
                                    buf.SkillList.Add(skill);
                                }
                            }
                            rp.BufferList.Add(buf);
                        }
                    }

                    //行动结果集
                    Dictionary<string, object>[] Actions = resp["Actions"] as Dictionary<string, object>[];
                    if (Actions != null)
                    {
                        for (int i = 0; i < Actions.Length; i++)
                        {
                            Dictionary<string, object> data = Actions[i];
                            ActionData Act = new ActionData();
                            // AId, SId and HP are required; Per and Die are read only for positive
                            // HP, so zero or negative HP leaves fSelfLifePer 0 and bDie false.
                            Act.nAttackID = int.Parse(data["AId"].ToString());
                            Act.nSkillID = int.Parse(data["SId"].ToString());
                            Act.nSelfValue = int.Parse(data["HP"].ToString());                      //<This part of health value
                            if (Act.nSelfValue > 0)
                            {
                                int fPer = int.Parse(data["Per"].ToString());
                                Act.fSelfLifePer = fPer / 100.0f;
                                int isDie = int.Parse(data["Die"].ToString());
                                Act.bDie = isDie == 0 ? false : true;
                            }

                            Dictionary<string, object>[] TarList = data["tar"] as Dictionary<string, object>[];
                            if (TarList != null)
                            {
                                for (int j = 0; j < TarList.Length; j++)
                                {
                                    Dictionary<string, object> targetData = TarList[j];
                                    ResultData StrTarget = new ResultData();
                                    StrTarget.nID = int.Parse(targetData["DId"].ToString());
                                    int MissFlag = int.Parse(targetData["Miss"].ToString());
                                    // A nonzero Miss stores only the target id; a hit also reads
                                    // Per, HP, Die, the DB and AB buff id arrays and Critical into
                                    // isbj.
                                    StrTarget.bStatus = (MissFlag == 0) ? false : true;
                                    if (StrTarget.bStatus)
                                    {
                                        Act.TargetList.Add(StrTarget);
                                    }
                                    else
                                    {
                                        int fPer = int.Parse(targetData["Per"].ToString());
                                        StrTarget.fLifePer = fPer / 100.0f;
                                        StrTarget.nValue = int.Parse(targetData["HP"].ToString());
                                        
                                        int isDie = int.Parse(targetData["Die"].ToString());
                                        StrTarget.bIsDie = isDie == 0 ? false : true;

                                        int[] stDelBuf = targetData["DB"] as int[];
                                        if (stDelBuf != null && stDelBuf.Length > 0)
                                        {
                                            for (int k = 0; k < stDelBuf.Length; k++)
                                            {
                                                StrTarget.DelBuf.Add(int.Parse(stDelBuf[k].ToString()));
                                            }
                                        }

                                        int[] stAddBuf = targetData["AB"] as int[];
                                        if (stAddBuf != null && stAddBuf.Length > 0)
                                        {
                                            for (int k = 0; k < stAddBuf.Length; k++)
                                            {
                                                StrTarget.AddBuf.Add(int.Parse(stAddBuf[k].ToString()));
                                            }
                                        }
                                        StrTarget.isbj = int.Parse(targetData["Critical"].ToString());
                                        Act.TargetList.Add(StrTarget);
                                    }
                                }
                            }
                            //Respones 加入到返回包中
                            if (rp.ActionList.ContainsKey(Act.nAttackID))
                            {
                                // Actions from one attacker in a round share one list in arrival
                                // order, e.g. two actions with AId 5 both end up in ActionList[5].
                                ArrayList templist = null;
                                rp.ActionList.TryGetValue(Act.nAttackID, out templist);
                                if (templist != null)
                                {
                                    templist.Add(Act);
                                }
                            }
                            else
                            {
                                ArrayList actionlist = new ArrayList();
                                actionlist.Add(Act);
                                rp.ActionList.Add(Act.nAttackID, actionlist);
                            }
                        }
                    }
                    // Rounds are appended in the order the Respones array lists them.
                    fightData.RoundList.Add(rp);

                }

            }
            // CommonData receives the drop list and the shared FightData before SetIsFight(1) is
            // called on BattleControl.
            common.SetFightDrop(fightData.DropList);
            common.SetFightData(fightData);
            Debug.Log("ctrl.SetIsFight(1)   ");
            ctrl.SetIsFight(1);
        }
    }

    /// <summary>
    /// Removes the handler added by Init, so MsgReceipt stops calling into this component; one
    /// removal undoes one Init.
    /// </summary>
    public void OnDestroy()
    {
        if (MainMsgRecive)
        {
            MainMsgRecive.ReciveFightMsg -= FightMsg;
        }
    }
}
