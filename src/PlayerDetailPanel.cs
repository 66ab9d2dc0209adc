/*
 * Shows another player's details in a panel that slides in and out with iTween. Awake stores the
 * instance in the static mIns. Show fills the labels and moves the panel to local y 0, and Hide,
 * also bound to the cancel button, moves it to y 2000.
 */
using UnityEngine;

public class PlayerDetailPanel : MonoBehaviour 
{
    /// <summary>
    ///  初始化
    /// </summary>

    public static PlayerDetailPanel mIns;
    public UILabel labelName; 
    public UILabel labelSex; 
    public UILabel labelLevel; 
    public UILabel labelBattlePoint;
    public UILabel labelHonour;
    public UISprite spriteHead;
    public GameObject buttonCancel;

    #region custom function
    private void Awake()
    {
        mIns = this;
    }
    private void Start()
    {
        if (buttonCancel)
        {
            UIEventListener.Get(buttonCancel).onClick += CancelClick;
        }
    }

    public void Show(PVPData data)
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 0, "time", 0.4f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        labelName.text = data.name;
        print(data.headIcon);
        // Sex comes from the hundreds digit of headIcon: 205 / 100 = 2 shows 女, and any result
        // other than 2 shows 男.
        if (data.headIcon/100 == 1)
        {
            labelSex.text = "男";
        }
        else if (data.headIcon/100==2)
            labelSex.text = "女";
        else
            labelSex.text = "男";
        labelLevel.text = data.Level.ToString();
        labelBattlePoint.text = data.battleValue.ToString() ;
        labelHonour.text = data.Honour.ToString();
        GenderData gender = new GenderData();
        // The head sprite changes only when LoadData.mIns finds the icon id; the sprite name is
        // the found image name plus "icon".
        if (LoadData.mIns.GetGender(data.headIcon, out gender))
            spriteHead.spriteName = gender.strImg + "icon";

    }
    public void Hide()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 2000, "time", 0.4f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
    }

    void CancelClick(GameObject go)
    {
        this.Hide();
    }
    
    #endregion 
}
