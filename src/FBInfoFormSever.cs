using System.Collections.Generic;

/// <summary>
/// 副本进度 (from the server): one FB's state as the login snapshot (FB) and FB_Update report it,
/// kept in LocatValue.FBList by nID. GKList, m_liTHLeftTimes and m_liTSLeftTimes are index-aligned
/// per stage; m_Star holds the stars of the stages that report them.
/// </summary>
public class FBInfoFormSever
{
    public int nID;                                     //副本ID
    public bool bComplete;                              //是否通关
    public int EndTime;                                 //剩余时间, 0为不限时
    public List<int> GKList = new List<int>();          //已通关的关卡ID
    public List<int> m_liTHLeftTimes = new List<int>(); //关卡剩余挑战次数
    public List<int> m_liTSLeftTimes = new List<int>(); //关卡剩余扫荡次数
    public List<int> m_Star = new List<int>();          //关卡星级
}
