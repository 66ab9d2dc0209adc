/// <summary>
/// A value-type record whose five skill fields are all set in one constructor, plus a class pairing
/// a card id with a skill id array that stays null until assigned.
/// </summary>
public struct SkillAwakeUp {

    public int SkillLv;
    public string SKillName;
    public int CardStarLv;
    public int Num;
    public int Money;

    public SkillAwakeUp(int _skillLv, string _skillName, int _cardStarLv, int _num, int _money)
    {
        SkillLv = _skillLv;
        SKillName = _skillName;
        CardStarLv = _cardStarLv;
        Num = _num;
        Money = _money;
    }
}

public class SkillAwakeUpData {
    public int CardServerID;
    public int[] SkillIDs;
}
