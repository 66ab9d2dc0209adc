using UnityEngine;
using System.Collections;

/// <summary>
/// 打字效果: the UILabel on this object types its text out, charsPerSecond characters a second.
/// The text is taken at Start, so the caller sets it right after adding this component. When the
/// whole text shows, the effect removes itself and TipsController shows the next tip.
/// </summary>
public class MyTypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 10;

    private UILabel m_label;
    private string m_strText;

    void Start()
    {
        m_label = GetComponent<UILabel>();
        m_strText = m_label.text;
        m_label.text = string.Empty;
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        float fDelay = 1f / charsPerSecond;
        for (int i = 1; i <= m_strText.Length; i++)
        {
            yield return new WaitForSeconds(fDelay);
            m_label.text = m_strText.Substring(0, i);
        }
        Destroy(this);
        if (TipsController.mIns != null)
        {
            TipsController.mIns.ShowOver();
        }
    }
}
