/*
 * Awake looks up the persistent "DontDestory" object once, caches its player data, static tables
 * and selection state, and fills the labels by calling InitLabel. InitLabel recomputes everything
 * from the current selection each time it runs. It first totals the experience: the chosen card's
 * own experience plus everything each eaten card carries. It then spends that total level by level
 * up to the card's cap. Last it rebuilds life and attack for the new level from the ability, job
 * and rarity tables, and adds the equipment's attack on top.
 */
using UnityEngine;

/// <summary>
/// 升级预览: sits on Hupgrade2MessageMain beside HinfoLvUpControl. Its labels show the card chosen
/// for levelling (ComChainingDate.GetSelectHinfoServerID) as it will be after eating the chosen
/// cards (m_nArrSelectEatCardUID): level, experience left in that level, life and both attacks.
/// The experience and level rules are those of HinfoLvUpControl. With no card chosen the labels
/// are empty.
/// </summary>
public class HinfoPreviewControl : MonoBehaviour {
    /// <summary>
    /// Static handle to the latest instance to wake.
    /// </summary>
    public static HinfoPreviewControl my;
    private ComChainingDate ComDate;
    private LocatValue playerValue;
    private LoadData MyData;

    //吞噬后的预览
    public UILabel m_ulLevel, m_ulExp, m_ulHp, m_ulAtk_w, m_ulAtk_f;

    public void Awake()
    {
        my = this;
        GameObject xObjDontDestroy = GameObject.Find("DontDestory");
        playerValue = xObjDontDestroy.GetComponent<LocatValue>();
        MyData = xObjDontDestroy.GetComponent<LoadData>();
        ComDate = xObjDontDestroy.GetComponent<ComChainingDate>();
        // Runs only once here, so a later change of selection shows only after InitLabel is called
        // again.
        InitLabel();
    }

    public void InitLabel()
    {
        // Clearing first means every early return leaves empty labels rather than the previous
        // card's values.
        m_ulLevel.text = string.Empty;
        m_ulExp.text = string.Empty;
        m_ulHp.text = string.Empty;
        m_ulAtk_w.text = string.Empty;
        m_ulAtk_f.text = string.Empty;

        CardValue xCardValue = null;
        CardData cardData = new CardData();
        // The || stops at the first true, so GetCard is only reached when the server-ID lookup
        // returned true.
        if (!playerValue.GetCardBySeverID(ComDate.GetSelectHinfoServerID(), ref xCardValue)
            || !MyData.GetCard(xCardValue.id, out cardData))
        {
            return;
        }

        //吞噬获得的经验: 吞噬卡升到当前等级的全部经验加上它本身的经验
        int nExp = xCardValue.experience;
        foreach (int uID in ComDate.m_nArrSelectEatCardUID)
        {
            CardValue xEatValue = null;
            CardData eatData = new CardData();
            if (playerValue.GetCardBySeverID(uID, ref xEatValue) && MyData.GetCard(xEatValue.id, out eatData))
            {
                // An eaten card whose lookup fails adds nothing and is skipped without notice.
                nExp += GetComponent<HinfoLvUpControl>().GetCardAllExp(eatData, xEatValue.level) + eatData.nExp;
            }
        }

        //升级, 不超过卡牌最高等级
        int nLv = xCardValue.level;
        // Example: level 5 with nExp 250, needing 100 at level 5 and 200 at level 6, gives level 6
        // with 150 left and stops there because 150 < 200.
        while (nLv < cardData.nLvMax)
        {
            int needExp = playerValue.GetLvExpByAttr(nLv, cardData.nXiYouDu);
            if (nExp < needExp)
            {
                break;
            }
            nExp -= needExp;
            ++nLv;
            if (nLv >= cardData.nLvMax)
            {
                // At the cap the leftover is replaced by the last level's requirement, so the
                // shown experience is a full bar rather than the surplus.
                nExp = needExp;
            }
        }

        //升级后的属性
        int nPhyAtk = cardData.nPhyAtk;
        int nMagAtk = cardData.nMagAtk;
        int nLife = cardData.nLife;
        CardAbilityData cardAbilityData = new CardAbilityData();
        CardJobCoefData cardJobCoefData = new CardJobCoefData();
        if (MyData.GetCardAbility(nLv, out cardAbilityData) && MyData.GetCardJobCoef(cardData.nPro, out cardJobCoefData))
        {
            // nPro from 1 through Doctor rebuilds physical attack with coefficient slot 4. Above
            // Doctor through Abirthrone it rebuilds magic attack with slot 3. Any other nPro keeps
            // the base attacks, while life is always rebuilt with slot 0.
            if (cardData.nPro > 0 && cardData.nPro <= (int)E_Profession.Doctor)
            {
                // nStar and nXiYouDu are 1-based indices here. Example: base 120 × job 1.5 ×
                // rarity 1.2 = 216, and the int cast truncates any fraction.
                nPhyAtk = (int)(int.Parse(cardAbilityData.m_lStarData[cardData.nStar - 1].m_nAtk.ToString()) * playerValue.GetProfession(nLv, cardJobCoefData, 4) * MyData.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
            }
            else if (cardData.nPro > (int)E_Profession.Doctor && cardData.nPro <= (int)E_Profession.Abirthrone)
            {
                nMagAtk = (int)(int.Parse(cardAbilityData.m_lStarData[cardData.nStar - 1].m_nAtk.ToString()) * playerValue.GetProfession(nLv, cardJobCoefData, 3) * MyData.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
            }
            nLife = (int)(int.Parse(cardAbilityData.m_lStarData[cardData.nStar - 1].m_nHp.ToString()) * playerValue.GetProfession(nLv, cardJobCoefData, 0) * MyData.m_CardRareCoefData.m_fArrRareCoef[cardData.nXiYouDu - 1]);
        }
        //装备只加攻击
        for (int i = 0; i < xCardValue.equips.Length; i++)
        {
            EquipData equipData = new EquipData();
            if (MyData.GetEquip(xCardValue.equips[i], out equipData) == false)
            {
                continue;
            }
            nPhyAtk += equipData.nPhyAtk;
            nMagAtk += equipData.nMagAtk;
        }

        m_ulLevel.text = nLv.ToString();
        m_ulExp.text = nExp.ToString();
        m_ulHp.text = nLife.ToString();
        m_ulAtk_w.text = nPhyAtk.ToString();
        m_ulAtk_f.text = nMagAtk.ToString();
    }
}
