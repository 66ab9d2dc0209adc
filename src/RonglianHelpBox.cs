/*
 * Shows one shared help box with either the star-up page or the refine page visible, and hides the
 * whole box on close.
 */
using UnityEngine;

public class RonglianHelpBox : MonoBehaviour {
    public GameObject helpBox;
    public GameObject shengXing;
    public GameObject lianHua;
    //生星
    void ShengXingBox()
    {
        helpBox.gameObject.SetActive(true);
        shengXing.gameObject.SetActive(true);
        lianHua.gameObject.SetActive(false);
    }
    //炼化
    void RongLianBox()
    {
        helpBox.gameObject.SetActive(true);
        shengXing.gameObject.SetActive(false);
        lianHua.gameObject.SetActive(true);
    }
    //关闭
    void RongLianBoxClose()
    {
        helpBox.gameObject.SetActive(false);
    }
}
