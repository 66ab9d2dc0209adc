/*
 * Component holding two UI textures and a bag index that defaults to -1.
 */
using UnityEngine;

public class HifoCard : MonoBehaviour {
							public UITexture						m_usIcon;
							public UITexture						m_usKuang;
							public int								m_nBagIndex=-1;
}
