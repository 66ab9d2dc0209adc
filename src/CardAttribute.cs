using UnityEngine;

/// <summary>
/// Raw combat values shared by a card display; Card fills them in.
/// </summary>
public class CardAttribute : MonoBehaviour
{
	public int m_nLife;				//生命力

	public int m_nLeader;		//统帅力

	public int m_nAtk_w;		//物理攻击力
	
	public int m_nAtk_f;		//法术攻击力
	
	public int m_nDef_w;		//物理防御力

	public int m_nDef_f;		//法术防御力

	public int nCrit;//暴击
	
	public int nDodge;//闪避

	public int nCritDamage;//暴击伤害

	public float fHit;//命中
	
	public int nSpeed;//速度
}
