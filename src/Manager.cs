/*
 * Static registry for the shared main-thread dispatcher and web server, plus a helper that clones
 * a prefab under a parent.
 */
using System;
using UnityEngine;

public class Manager
{
    private static IMainThread _mainThread = null;
    private static IWebServer _webServer;

    /// <summary>
    /// 运行在主线程的管理器
    /// </summary>
    public static IMainThread MainThread
    {
        // Null assignments are ignored, so once set the instance can be replaced but not cleared.
        internal set { if (value != null) _mainThread = value;}
        get { return _mainThread; }
    }

    /// <summary>
    /// 网络管理
    /// </summary>
    public static IWebServer WebServer
    {
        internal set { if (value != null) _webServer = value; }
        get { return _webServer; }
    }
    public static GameObject CreateGameObject(GameObject target,GameObject parent)
    {
        GameObject g=UnityEngine.Object.Instantiate(target) as GameObject;
        SetGameObjectParent(g,parent);
        return g;
    }

    private static void SetGameObjectParent(GameObject target,GameObject parent)
    {
        target.transform.parent=parent.transform;
        // Scale is reset to 1 after reparenting; a null parent throws at parent.transform.
        target.transform.localScale=new Vector3(1f,1f,1f);
    }
}
