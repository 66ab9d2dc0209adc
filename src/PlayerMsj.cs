/*
 * Manages the main-page player info box. Start reads level, strength, experience and power from
 * LocatValue into strings and looks up HeadData for PlyHead. WanJiaBox and WanJiaBoxClose swap
 * visibility between the main page and the box.
 */
using UnityEngine;

public class PlayerMsj : MonoBehaviour
{

    /// <summary>
    /// 界面信息初始化
    /// </summary>

    public GameObject playerMsjBox;//主页玩家信息框
    public GameObject objZhuYe;//主页对象

    public UILabel dengJiLabel;//主角等级
    public UILabel jingQiZhiLabel;//主角精气值
    public UILabel jingYanLabel;//主角经验值
    public UILabel zhanDouLiLabel;//主角战斗力
    public UISprite sex;
    public UISprite xinXiPhoto;//信息框的头像图片

    private string photoName;//本角头像

    private string dengJi;//等级变化后新值
    private string jingQiZhi;//精气值变化后新值
    private string jingYan;//经验值变化后新值
    private string zhanDouLi;//战斗力变化后新值


    LocatValue playerValue;
    LoadData load_data;

    void Start()
    {
        // Requires a DontDestory object with LocatValue and LoadData attached; otherwise the
        // lookups throw.
        GameObject dontDestoryObj = GameObject.Find("DontDestory");
        playerValue = dontDestoryObj.GetComponent<LocatValue>();
        load_data = dontDestoryObj.GetComponent<LoadData>();

        dengJi = playerValue.level.ToString();
        jingQiZhi = playerValue.nowStrength.ToString();
        jingYan = playerValue.nowExp.ToString();
        zhanDouLi = playerValue.Power.ToString();

        HeadData headData = new HeadData();
        load_data.GetHead(playerValue.PlyHead, out headData);
    }

    void WanJiaBoxClose()
    {
        // The two handlers are exact opposites, so after either one only the main page or only the
        // box is active.
        objZhuYe.SetActive(true);
        playerMsjBox.SetActive(false);
    }

    void WanJiaBox()
    {
        objZhuYe.SetActive(false);
        playerMsjBox.SetActive(true);
    }

}
