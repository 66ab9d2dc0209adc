using UnityEngine;

public class Announce {
    public int ID;
    public string Title;
    public string Descript;
}
/// <summary>
/// A zero unlock level or achievement is the default value when a field is not set.
/// </summary>
public class LockButton {
    public int ID;
    public string Name;
    /// <summary>
    /// 没有开启的描述
    /// </summary>
    public string Descript;
    /// <summary>
    /// 开启所需要的等级
    /// </summary>
    public int UnlockLevel;
    /// <summary>
    /// 开启所需要的成就
    /// </summary>
    public int UnlockAchievement;
}
