/*
 * Holds per-channel settings as public fields: integer codes, URL and name strings, and boolean
 * switches for login, update, logout and similar behaviour. Until a record is filled in, every
 * boolean is false and every string is null, so code reading an unset record sees all switches
 * off.
 */
using UnityEngine;
using LitJson;

public class PayInterfaceData
{
    public int code;       //渠道码
    public int channel;

    public string name;

    public string strUrl;  //下载渠道文件url

    //渠道自己的版本升级检测URL
    public string versionCheckURL;

    public string forumUrl;
    public string listUrl;
    public string className;

    //渠道初始化回调函数的名称
    public string actionName;

    //点击按钮是否弹出登录框
    public bool isLogin;

    //断网是否要回调
    public bool isNeedReturn;

    //渠道文件是否含有版本升级功能
    public bool isUpdate;

    //登录页面是否显示升级弹框  true显示  false不显示
    public bool isShowUpdateDialog;
    //网游添加账号显示
    public string pfUser;
    public bool isPfHide;

    //退出功能
    public bool isLogout;
    public bool isSaveActivity;

    public bool isOwn;
}
