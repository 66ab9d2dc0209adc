/*
 * Holds plain settable values that PlayerInfo reads as its starting level, money, experience and
 * full experience, plus a scene name, a login-complete flag and a ZhanDouBefore reference. Awake
 * stores the instance in the static mIns, so code using mIns sees whichever instance woke last.
 */
using UnityEngine;

public class NotesPlayerInfo : MonoBehaviour
{
    private int beforeLevel;
    private int beforeMoney;
    private int beforeExp;
    private int beforeFullExp;

    private string currentSceneName;
    public string CurrentSceneName
    {
        get { return currentSceneName; }
        set { currentSceneName = value; }
    }

    public static NotesPlayerInfo mIns;
    void Awake()
    {
        mIns = this;
    }

    //对服务器请求确认
    bool isLoginOnComplete;
    public bool IsLoginOnComplete
    {
        get{return isLoginOnComplete;}
        set{isLoginOnComplete=value;}
    }

    public int BeforeFullExp
    {
        get{return beforeFullExp;}
        set{beforeFullExp = value;}
    }

    ZhanDouBefore zhandouBefore;
    public int BeforeLevel
    {
        get { return beforeLevel; }
        set { beforeLevel = value; }
    }
    public int BeforeExp
    {
        get { return beforeExp; }
        set { beforeExp = value; }
    }
    public int BeforeMoney
    {
        get { return beforeMoney; }
        set { beforeMoney = value; }
    }

    public ZhanDouBefore ZhandouBefore
    {
        get { return zhandouBefore; }
        set { zhandouBefore = value; }
    }
}
