/*
 * Holds the UI references for one card, and through ShowType turns a numeric type code into a
 * single-character label on nType. Codes fall into four fixed groups. Any code outside them, such
 * as 0, 10 or 11, hides the label instead.
 */
using UnityEngine;

public class Card_pump : MonoBehaviour
{
    /// <summary>
    /// 卡片选择，卡片信息
    /// 触发PumpCard信息选择
    /// </summary>

    public UITexture m_utIcon;
    public UITexture m_utDi;
    public UITexture m_utKuang;
    public UITexture textyreCloud;
    public UITexture textureName;
    public UITexture textureType;
    public UITexture textureTypeBack;

    public Transform m_tfStar;
    public GameObject m_goBack;
    public GameObject m_goTouch;
    public GameObject m_goTongYongEffect;
    public GameObject m_goXiSanEffect;
    public GameObject m_goXiSiEffect;
    public GameObject m_goXiWuEffect;

    public UILabel nType;

    private string nfang = "fang";
    private string nfu = "fu";
    private string ngong = "gong";
    private string nliao = "liao";

    public void ShowType(short xType)
    {
        // Unity's object-to-bool test is false for an unassigned or destroyed label, and then
        // nothing changes.
        if (nType)
        {
            // The label is switched on first so a hide from an earlier call is undone; only the
            // last else turns it off again.
            nType.gameObject.SetActive(true);

            // Example: xType 13 fails this test, matches the second group and shows 攻.
            if (xType == 1 || xType == 4 || xType == 7 || xType == 12 || xType == 15 || xType == 18)
            {
                nType.text = "防";
            }
            else if(xType == 2 || xType == 5 || xType == 8 || xType == 13 || xType == 16 || xType == 19)
            {
                nType.text = "攻";
            }
            else if (xType == 3 || xType == 6 || xType == 9)
            {
                nType.text = "辅";
            }
            else if (xType == 14 || xType == 17 || xType == 20)
            {
                nType.text = "疗";
            }
            else
            {
                nType.gameObject.SetActive(false);
            }

        }
    }
}
