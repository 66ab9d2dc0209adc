/*
 * Holds shared texture names, Resources folder prefixes and integer constants for the UI scripts.
 * Callers build a load path by joining a folder prefix, a base name and sometimes a number, as
 * Hdeploy2 and RecommendFriend do.
 */
using UnityEngine;

public class ClientGlobe
{
    // Resource
    public static string RN_CARDDI = "kapai_dixq";
    /// <summary>
    /// A star count is appended to this name. For example, RP_PUBLIC + RN_KUANG + 3 loads the
    /// texture for a three-star card in Hdeploy2.ShowInitData.
    /// </summary>
    public static string RN_KUANG = "dikuang_00";//公共目录
    public static string RN_SNKUANG = "ICON_01";
    /// <summary>
    /// RecommendFriend appends the card's nStar to this name, so a four-star card loads RP_PUBLIC +
    /// RN_SKUANG + 4.
    /// </summary>
    public static string RN_SKUANG = "ICON_0";

    public static string RN_SUO = "zhuangbeisuodiwen";

    /// <summary>
    /// Each RP_ prefix ends with a slash, so a file name can be appended directly and passed to
    /// Resources.Load.
    /// </summary>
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

    // 装备类型, 同 EquipType
    public const int EQUIP_WEAPON = (int)EquipType.Weapon;
    /// <summary>
    /// These are const, unlike the static string fields, so they can be used as case labels. Each
    /// one equals the matching EquipType member cast to int.
    /// </summary>
    public const int EQUIP_ARMOR = (int)EquipType.Arm;
    public const int EQUIP_HORSE = (int)EquipType.Horse;
    public const int EQUIP_TREASURE = (int)EquipType.FaBao;

    // LocatValue.GetProfession 的系数下标 (0生命 1法防 2物防 3法攻, Card.cs)
    public const int PLAYERVALUE_GETPROFESSION_0 = 0;
    public const int PLAYERVALUE_GETPROFESSION_1 = 1;
    public const int PLAYERVALUE_GETPROFESSION_2 = 2;
    public const int PLAYERVALUE_GETPROFESSION_3 = 3;
}
