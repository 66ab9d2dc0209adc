/*
 * Shows the challenge panel for a PVP target. Start binds cancel and back to Hide, and the
 * challenge button to PVPInfoController.mIns.BeginBattle. It also fills the player's own name from
 * LocatValue.instance when one exists. Show fills the opponent's name and slides the panel to
 * local y 0; Hide slides it to y 2000.
 */
using UnityEngine;

public class RewardPanel : MonoBehaviour
{
    /// <summary>
    ///  初始化
    /// </summary>
    public static RewardPanel mIns;
    public GameObject buttonCancel;
    public GameObject buttonBack;
    public GameObject buttonChanllage;
    public UILabel labelMyName;
    public UILabel labelOtherName;

    #region custom function
    private void Awake()
    {
        // Each Awake overwrites the static mIns, so it refers to the last panel to wake.
        mIns = this;
    }
    private void Start()
    {
        if (buttonCancel)
        {
            UIEventListener.Get(buttonCancel).onClick += ButtonCancelClick;
        }
        if (buttonBack)
        {
            UIEventListener.Get(buttonBack).onClick += ButtonCancelClick;
        }
        if (buttonChanllage)
        {
            UIEventListener.Get(buttonChanllage).onClick += ButtonChanllageClick;
        }
        if (LocatValue.instance)
        {
            labelMyName.text = LocatValue.instance.myName;
        }

    }

    void ButtonCancelClick(GameObject go)
    {
        this.Hide();
    }
    void ButtonChanllageClick(GameObject go)
    {
        PVPInfoController.mIns.BeginBattle();
    }


    public void Show()
    {
        // The opponent name comes from the static targetData and is read only when a
        // PVPInfoController instance exists; otherwise the label keeps its old text.
        if (PVPInfoController.mIns)
        {
            labelOtherName.text = PVPInfoController.targetData.name;
        }
        
        
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 0, "time", 0.4f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
    }
    public void Hide()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 2000, "time", 0.4f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
    }
    #endregion 
}
