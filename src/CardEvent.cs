/*
 * Calls MakeCardCanPump(true) on the linked PumpCard whenever ShowSelect runs.
 */
using UnityEngine;

public class CardEvent : MonoBehaviour
{
    /// <summary>
    /// 卡片打开触发的选中事件
    /// 只是在卡片打开的时候触发ShowSelect
    /// </summary>

    public PumpCard m_pumpCard;

    void ShowSelect()
    {

        m_pumpCard.MakeCardCanPump(true);
    }
}
