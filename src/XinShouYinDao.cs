using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 新手引导. Sits on "DontDestory". sequence is the current step: 1 is set when a new player is
/// created, each screen the player opens while the guide runs moves it on by one, and at 90 the
/// guide is over (ManagerController.waitxinshou re-enables the buttons from 90 on). While no guide
/// runs it stays at 90, so the step checks elsewhere never match and Escape works.
/// The saved string "XinShouYinDao" is "true" while the guide runs.
/// </summary>
public class XinShouYinDao : MonoBehaviour
{
    public static XinShouYinDao my;

    //引导结束的步骤
    public const int END_SEQUENCE = 90;

    //当前引导步骤
    public int sequence = END_SEQUENCE;

    //引导箭头预设 (Arrow)
    public GameObject ArrowPre;

    //已添加的箭头, 换界面时清除
    private List<GameObject> m_listArrows = new List<GameObject>();

    //上次前进一步的帧 (the frame of the last step)
    private int m_nStepFrame = -1;

    void Awake()
    {
        my = this;
        // A guide left running when the game was closed starts again from its first step.
        if (PlayerPrefs.GetString("XinShouYinDao") == "true")
        {
            sequence = 1;
        }
        else
        {
            sequence = END_SEQUENCE;
        }
    }

    /// <summary>
    /// True when step index is the current step.
    /// </summary>
    public bool isTrue(int index)
    {
        return sequence == index;
    }

    /// <summary>
    /// Sent by the engine after a scene load, and called by ManagerController.Go on every screen
    /// change while the guide runs: the arrows of the old screen go, and the guide moves on one
    /// step. When Go reloads "Game", the engine's call for that load (at the end of the same frame,
    /// or the next) is the same screen change and takes no second step. Reaching END_SEQUENCE ends
    /// the guide.
    /// </summary>
    public void OnLevelWasLoaded()
    {
        if (sequence <= 0 || sequence >= END_SEQUENCE || Time.frameCount - m_nStepFrame <= 1)
        {
            return;
        }
        m_nStepFrame = Time.frameCount;
        ClearArrows();
        sequence++;
        if (sequence >= END_SEQUENCE)
        {
            CloseWizard();
        }
    }

    /// <summary>
    /// 新玩家创建角色时开始引导
    /// </summary>
    public void NewWizard()
    {
        sequence = 0;
        WizardInitialize();
    }

    /// <summary>
    /// Starts the guide at step 1 unless one is running, in which case it keeps its step (after a
    /// reconnect).
    /// </summary>
    public void WizardInitialize()
    {
        PlayerPrefs.SetString("XinShouYinDao", "true");
        if (sequence <= 0 || sequence >= END_SEQUENCE)
        {
            sequence = 1;
        }
        ClearArrows();
    }

    /// <summary>
    /// 关闭引导: the guide ends, its arrows go and every button comes back.
    /// </summary>
    public void CloseWizard()
    {
        PlayerPrefs.SetString("XinShouYinDao", "false");
        sequence = END_SEQUENCE;
        ClearArrows();
        EnableAllButtons("Buttons");
    }

    /// <summary>
    /// Turns back on the BoxCollider of every object with the given tag.
    /// </summary>
    public void EnableAllButtons(string tag)
    {
        GameObject[] obj = GameObject.FindGameObjectsWithTag(tag);
        for (int i = 0; i < obj.Length; i++)
        {
            if (obj[i].GetComponent<BoxCollider>())
            {
                obj[i].GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Step 46: the bag shows only the guided card, and the arrow points at it.
    /// </summary>
    public IEnumerator Index46(GameObject card)
    {
        yield return StartCoroutine(waitAddArrows(card, "Sprite", new Vector3(0, 150, 0), new Vector3(0, -50, 0), Quaternion.identity));
    }

    /// <summary>
    /// Waits until the screen has been built, then puts an arrow named strName under parent at
    /// localPosition pos and rotation rot, with its pointing child (Arrow.arrowChild) at childPos.
    /// A parent that is gone by then gets no arrow.
    /// </summary>
    public IEnumerator waitAddArrows(GameObject parent, string strName, Vector3 pos, Vector3 childPos, Quaternion rot)
    {
        yield return new WaitForSeconds(0.5f);
        if (parent == null)
        {
            yield break;
        }
        GameObject go = Instantiate(ArrowPre) as GameObject;
        go.name = strName;
        go.transform.parent = parent.transform;
        go.transform.localPosition = pos;
        go.transform.localRotation = rot;
        go.transform.localScale = Vector3.one;
        Arrow arrow = go.GetComponent<Arrow>();
        if (arrow != null)
        {
            arrow.arrowChild.localPosition = childPos;
        }
        m_listArrows.Add(go);
    }

    private void ClearArrows()
    {
        for (int i = 0; i < m_listArrows.Count; i++)
        {
            if (m_listArrows[i] != null)
            {
                Destroy(m_listArrows[i]);
            }
        }
        m_listArrows.Clear();
    }
}
