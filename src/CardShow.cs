/*
 * Draws one card slot. Initial(id) looks the card up through LoadData.mIns.GetCard and loads its
 * type, type-background, name, portrait and star-frame textures from Resources. It then sets the
 * role label from nPro, enables the rarity effects and shows nXiYouDu star sprites. Reset puts the
 * slot back to a blank look with fixed textures and hides the stars, effects and label. ShowEffect
 * and ShowShuxin apply the rarity effect or the role label from values passed in, using the same
 * mappings as Initial.
 */
using UnityEngine;

public class CardShow : MonoBehaviour
{

    public UITexture textureName;

    public UITexture textureType;

    public UITexture textureBack;

    public UITexture textureHead;

    public UITexture texturePingzi;

    public Transform xiypudu;

    /// <summary>
    /// Initial tolerates these effect objects being unassigned, but Reset and ShowEffect use them
    /// without checks, so they need to be set.
    /// </summary>
    public GameObject m_goXiWuCardEffect = null;

    public GameObject m_goXiSanCardEffect = null;

    public GameObject m_goXiSiCardEffect = null;

    public UILabel nType;
    string nfang = "fang";
    string nfu = "fu";
    string ngong = "gong";
    string nliao = "liao";

    public void Initial(int id)
    {

        CardData card = new CardData();
        // If the id is not in the card table nothing changes, and the slot keeps whatever it
        // showed before.
        if (LoadData.mIns.GetCard(id, out card))
        {
            textureType.enabled = true;
            textureType.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeString(card.nType)) as Texture2D;
            textureBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + FightControl.TypeBackString(card.nType)) as Texture2D;
            textureName.enabled = true;
            textureName.mainTexture = Resources.Load(ClientGlobe.RP_CardName + card.nCardName) as Texture2D;
            textureHead.mainTexture = Resources.Load(ClientGlobe.RP_CARD + card.strImg) as Texture2D;

            // The frame texture name is RN_KUANG followed by the star count; for example, a 3-star
            // card loads RN_KUANG + "3".
            texturePingzi.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + card.nStar) as Texture2D;


            // The role label, rarity effects and star sprites are all inside this check, so when
            // nType is unassigned none of them are set.
            if (nType)
            {
                nType.gameObject.SetActive(true);
                // nPro groups: 1,4,7,12,15,18 show 防; 2,5,8,13,16,19 show 攻; 3,6,9 show 辅;
                // 14,17,20 show 疗; any other value hides the label. ShowShuxin repeats this
                // mapping, so the two must change together.
                if (card.nPro == 1 || card.nPro == 4 || card.nPro == 7 || card.nPro == 12 || card.nPro == 15 || card.nPro == 18)
                {
                    nType.text = "防";
                }
                else if (card.nPro == 2 || card.nPro == 5 || card.nPro == 8 || card.nPro == 13 || card.nPro == 16 || card.nPro == 19)
                {
                    nType.text = "攻";
                }
                else if (card.nPro == 3 || card.nPro == 6 || card.nPro == 9)
                {
                    nType.text = "辅";
                }
                else if (card.nPro == 14 || card.nPro == 17 || card.nPro == 20)
                {
                    nType.text = "疗";
                }
                else
                {
                    nType.gameObject.SetActive(false);
                }

                // nXiYouDu 5 turns on m_goXiWuCardEffect, and both 4 and 3 turn on
                // m_goXiSiCardEffect; m_goXiSanCardEffect is not turned on anywhere in this class.
                if (card.nXiYouDu == 5)
                {
                    if (m_goXiWuCardEffect != null)
                        m_goXiWuCardEffect.SetActive(true);
                }
                else if (card.nXiYouDu == 4)
                {
                    if (m_goXiSiCardEffect != null)
                        m_goXiSiCardEffect.SetActive(true);
                }
                else if (card.nXiYouDu == 3)
                {
                    if (m_goXiSiCardEffect != null)
                        m_goXiSiCardEffect.SetActive(true);
                }
                else
                {

                }
                // Enables Sprite_1 through Sprite_n for n = nXiYouDu, so 3 shows Sprite_1 to
                // Sprite_3. Each of those children must exist because the FindChild result is used
                // directly. Stars are only switched on here, so call Reset before reusing the slot
                // for a card with fewer stars.
                for (int i = 0; i < card.nXiYouDu; i++)
                {
                    string node = "Sprite_" + (i + 1);
                    xiypudu.FindChild(node).gameObject.SetActive(true);
                }
            }
        }
    }

    public void Reset()
    {
        textureType.enabled = false;

        // Back, portrait and frame get fixed placeholder textures, with the frame using star 1.
        // The type and name textures are hidden by disabling them rather than cleared.
        textureBack.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "ren") as Texture2D;

        textureName.enabled = false;

        textureHead.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + "kapai_dixq") as Texture2D;

        texturePingzi.mainTexture = Resources.Load(ClientGlobe.RP_PUBLIC + ClientGlobe.RN_KUANG + "1") as Texture2D;

        // Clears Sprite_1 to Sprite_5 and skips any child that is missing.
        for (int i = 0; i < 5; i++)
        {
            string node = "Sprite_" + (i + 1);
            Transform tx = xiypudu.FindChild(node);
            if (tx)
                tx.gameObject.SetActive(false);
        }

        // Each effect is switched off only when it is currently active.
        if (m_goXiSanCardEffect.active == true)
            m_goXiSanCardEffect.SetActive(false);
        if (m_goXiSiCardEffect.active == true)
            m_goXiSiCardEffect.SetActive(false);
        if (m_goXiWuCardEffect.active == true)
            m_goXiWuCardEffect.SetActive(false);
            // This line runs whatever the effect checks above decide, despite its indentation, so
            // nType must be assigned before Reset is called.
            nType.gameObject.SetActive(false);


    }

    /// <summary>
    /// Only switches effects on: values below 3 do nothing, and no effect is ever turned off here.
    /// </summary>
    public void ShowEffect(int Nxiyoudu)
    {
        if (Nxiyoudu == 5)
        {
            m_goXiWuCardEffect.SetActive(true);
        }
        else if (Nxiyoudu == 4)
        {
            m_goXiSiCardEffect.SetActive(true);
        }
        else if (Nxiyoudu == 3)
        {
            m_goXiSiCardEffect.SetActive(true);
        }
        else
        {

        }
    }

    /// <summary>
    /// Takes the role value directly instead of a card id and applies Initial's label mapping.
    /// </summary>
    public void ShowShuxin(short xShuxing)
    {
        if (nType)
        {
            nType.gameObject.SetActive(true);
            if (xShuxing == 1 || xShuxing == 4 || xShuxing == 7 || xShuxing == 12 || xShuxing == 15 || xShuxing == 18)
            {
                nType.text = "防";
            }
            else if (xShuxing == 2 || xShuxing == 5 || xShuxing == 8 || xShuxing == 13 || xShuxing == 16 || xShuxing == 19)
            {
                nType.text = "攻";
            }
            else if (xShuxing == 3 || xShuxing == 6 || xShuxing == 9)
            {
                nType.text = "辅";
            }
            else if (xShuxing == 14 || xShuxing == 17 || xShuxing == 20)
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
