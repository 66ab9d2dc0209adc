using UnityEngine;

public class ClientGlobe
{
    // Resource
    public static string RN_CARDDI = "kapai_dixq";
    /// <summary>
    /// The star number is appended to these name prefixes, so star 3 gives "dikuang_003" or
    /// "ICON_03".
    /// </summary>
    public static string RN_KUANG = "dikuang_00";//公共目录
    public static string RN_SNKUANG = "ICON_01";
    public static string RN_SKUANG = "ICON_0";

    public static string RN_SUO = "zhuangbeisuodiwen";

    public static string RP_PUBLIC = "ICON/Pub/";
    public static string RP_TILANTSKILL = "ICON/TilantSkills/";
    public static string RP_ACTIVESKILL = "ICON/ActiveSkill/";
    public static string RP_CARD = "ICON/Card/";
    public static string RP_EQUIP = "ICON/Equip/";
    public static string RP_FACE = "ICON/Face/";
    public static string RP_TOOL = "ICON/Tools/"; 
    public static string RP_PLAYERICO = "ICON/PlayerIco/";
    public static string RP_PLAYERHEAD = "ICON/playimage/";
    public static string RP_CardName = "ICON/Cardname/";//卡牌名字图片
}
