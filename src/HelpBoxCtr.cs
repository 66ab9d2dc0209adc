/*
 * Toggles a help box: LianHua and ShengXing open it showing lian or sheng and hiding the other,
 * while BangZhuBox and CloseBangZhuBox just show or hide the box.
 */
using UnityEngine;

public class HelpBoxCtr : MonoBehaviour {

    public GameObject bangZhuBox;
    public GameObject lian;
    public GameObject sheng;
  

    private void BangZhuBox()
    {
        bangZhuBox.SetActive(true);
    }

    private void LianHua()
    {
        bangZhuBox.SetActive(true);
        lian.SetActive(true);
        sheng.SetActive(false);
    }
    private void ShengXing()
    {
        bangZhuBox.SetActive(true);
        lian.SetActive(false);
        sheng.SetActive(true);
    }


    private void CloseBangZhuBox()
    {
        bangZhuBox.SetActive(false);
    }
}
