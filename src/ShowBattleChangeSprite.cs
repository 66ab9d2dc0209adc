/*
 * Animates a power readout: when LocatValue.instance.Power changes, the label counts from the old
 * value toward the new one in steps sized by the size of the change, then snaps to the real value.
 * The ShowBabbleChage object is shown during a change only while the two display flags allow it,
 * and is hidden one second after counting ends. SetShowBattles sets those flags from whether
 * ManagerController's zhuye object is active. The start value, difference and step total are
 * fields that persist between frames, so one change is spread over many Updates.
 */
using System;
using JsonFx.Json;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ShowBattleChangeSprite : MonoBehaviour
{
    int IFirstBattleValue = 0;
    int IBattleDifferenceValue = 0;
    int IAddNumShow = 0;
    public UILabel FirstBattleValue;
    public GameObject ShowBabbleChage;
    public bool bIsFirst = false;
    public bool bIsShowBattleLb = false;
    public bool bCtrShowZhuyeBattle = false;
    public bool bIsStopAlittle = false;
    public int IstateTime = 0;
    public static ShowBattleChangeSprite xShowBattleChangeSprite;
    void Awake()
    {
        xShowBattleChangeSprite = this;
    }

    public void Start()
    {
        // Takes the current power as the starting value so the first Update does not animate up
        // from zero.
        IFirstBattleValue = LocatValue.instance.Power;
        bIsFirst = true;
    }

    public void Update()
    {
        if (IFirstBattleValue != LocatValue.instance.Power)//步进变动
        {
            // Recomputed every frame while Power differs from the start value, so a further change
            // mid-count retargets the count from the same start.
            IBattleDifferenceValue = LocatValue.instance.Power - IFirstBattleValue;
            FirstBattleValue.text = IFirstBattleValue.ToString();
            if (bIsFirst)
            {
                if (!bIsShowBattleLb && bCtrShowZhuyeBattle)
                {
                    ShowBabbleChage.SetActive(true);
                }
            }
            else
            {
                Debug.Log("yuanlaizaizheli");
                ShowBabbleChage.SetActive(false);
            }
        }

        // Example: start 1000 and Power 1080 give a difference of 80 and a step of 4; IAddNumShow
        // goes 0, 4, … 84 over 21 frames, after which 84 <= 80 fails and the else branch snaps to
        // the real value.
        if ((IBattleDifferenceValue > 0 && IAddNumShow <= IBattleDifferenceValue)
         || (IBattleDifferenceValue < 0 && IAddNumShow <= -IBattleDifferenceValue))//步进数字
        {
            //发生变化刷显示时
            if (Math.Abs(IBattleDifferenceValue) <= 50)
            {
                // With both flags set, changes of 50 or less add no step, so IAddNumShow stays 0
                // and the label keeps showing the start value until Power changes again.
                if (bIsShowBattleLb && bCtrShowZhuyeBattle)
                {
                }
                else
                {
                    IAddNumShow += 2;
                }
            }
            else if (50 < Math.Abs(IBattleDifferenceValue) && Math.Abs(IBattleDifferenceValue) <= 100)
            {
                IAddNumShow += 4;
            }
            else if (100 < Math.Abs(IBattleDifferenceValue) && Math.Abs(IBattleDifferenceValue) <= 200)
            {
                IAddNumShow += 6;
            }
            else if (200 < Math.Abs(IBattleDifferenceValue) && Math.Abs(IBattleDifferenceValue) <= 500)
            {
                IAddNumShow += 10;
            }
            else if (500 < Math.Abs(IBattleDifferenceValue) && Math.Abs(IBattleDifferenceValue) <= 1000)
            {
                IAddNumShow += 40;
            }
            else if (1000 < Math.Abs(IBattleDifferenceValue) && Math.Abs(IBattleDifferenceValue) <= 10000)
            {
                IAddNumShow += 500;
            }
            else if (10000 < Math.Abs(IBattleDifferenceValue) && Math.Abs(IBattleDifferenceValue) <= 100000)
            {
                IAddNumShow += 5000;
            }
            else if (100000 < Math.Abs(IBattleDifferenceValue))
            {
                IAddNumShow += 50000;
            }
        }
        else//不发生变化
        {
            // Runs whenever no count is pending, and also clears the state once a count has passed
            // its difference.
            IAddNumShow = 0;
            IBattleDifferenceValue = 0;
            IFirstBattleValue = LocatValue.instance.Power;
            FirstBattleValue.text = LocatValue.instance.Power.ToString();
        }

        if (IAddNumShow != 0)
        {
            if (IBattleDifferenceValue > 0)
            {
                FirstBattleValue.text = (IFirstBattleValue + IAddNumShow).ToString();
            }
            else
            {
                FirstBattleValue.text = (IFirstBattleValue - IAddNumShow).ToString();
            }

            // bIsStopAlittle marks that a count is in progress, so the one-second hide below
            // starts once per count instead of on every idle frame.
            if (!bIsStopAlittle)
            {
                bIsStopAlittle = true;
            }
        }
        else
        {
            if (bIsStopAlittle)
            {
                bIsStopAlittle = false;
                StartCoroutine(WhaitOneSec());
            }
        }
    }

    private IEnumerator WhaitOneSec()
    {
        yield return new WaitForSeconds(1);
        ShowBabbleChage.SetActive(false);
    }
    
    //控制是否显示
    public void SetShowBattles()
    {
        IstateTime++;
        // On the zhuye view the first call sets both flags and later calls return early; off it
        // only bIsShowBattleLb is cleared, which with bCtrShowZhuyeBattle still set lets Update
        // show the popup on the next change.
        if (ManagerController.my.zhuye.active)
        {
            if (!bIsShowBattleLb && !bCtrShowZhuyeBattle)
            {
                bIsShowBattleLb = true;
                bCtrShowZhuyeBattle = true;
            }
            else
            {
                return;
            }
        }
        else
        {
            bIsShowBattleLb = false;
        }
    }
}
