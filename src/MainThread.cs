/*
 * Lets any thread hand work to the Unity main thread. Callers enqueue delegates under a lock
 * through either Invoke overload. Each FixedUpdate drains that shared queue into a private run
 * queue and runs the entries in arrival order within a time budget. The two small wrapper classes
 * let parameterless and one-argument callbacks share one IInvoke queue. On Awake the component
 * registers itself and a new WebServer with Manager, so it must exist before anything uses
 * Manager.MainThread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal class InvokeInforParam : IInvoke
{
    private readonly Action<object> _handler; 

    private readonly object _data;

    public InvokeInforParam(Action<object> callBack, object param)
    {
        _handler = callBack;
        _data = param;
    }

    public void Invoke()
    {
        _handler(_data);
    }
}

internal class InvokeIn : IInvoke
{
    private readonly SimpleDelegate _handler;

    public InvokeIn(SimpleDelegate callBack)
    {
        _handler = callBack;
    }

    public void Invoke()
    {
        _handler();
    }
}

public class MainThread : MonoBehaviour, IMainThread
{
    bool isTime = true;
    private readonly object _queueMethodLock = new object();

    private readonly Queue<IInvoke> _queuedMethod = new Queue<IInvoke>();
    private readonly Queue<IInvoke> _toRun = new Queue<IInvoke>();
    /// <summary>
    /// 唤醒游戏
    /// </summary>
    void Awake()
    {
        Manager.MainThread = this;   
        Manager.WebServer= new WebServer();
        // On iOS and Android the storage path is set to persistentDataPath when the component
        // wakes.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            WebServer.LocalhostUrl = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            WebServer.LocalhostUrl = Application.persistentDataPath;
        }
    }
    /// <summary>
    /// 游戏开始
    /// </summary>
    void  Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Invoke(Action<object> handler, object data)
    {
        var runnableMethod = new InvokeInforParam(handler, data);

        lock (_queueMethodLock)
        {
            _queuedMethod.Enqueue(runnableMethod);
        }
    }

    public void Invoke(SimpleDelegate handler)
    {
        var runnableMethod = new InvokeIn(handler);

        lock (_queueMethodLock)
        {
            _queuedMethod.Enqueue(runnableMethod);
        }
    }

    void FixedUpdate()
    {
        
        // Only the handoff is locked, so callbacks run without holding the lock and may queue more
        // work, which waits for a later step.
        lock (_queueMethodLock)
        {
             while (_queuedMethod.Count > 0)
             {
                _toRun.Enqueue(_queuedMethod.Dequeue());
             }
        }

         var timestamp = Environment.TickCount;

         while (_toRun.Count > 0)
         {
            // The check comes before each call, so one slow callback can run past the roughly 15
            // ms budget; leftovers stay in _toRun and run first in the next step.
            if (Environment.TickCount - timestamp > 15)
                break;

            var runnableMethod = _toRun.Dequeue();

            runnableMethod.Invoke();
         }
        
    }
 
 
    public void Destroy()
    {
        Destroy(gameObject);
    }

    UnityEngine.Coroutine IMainThread.StartCoroutine(IEnumerator routine)
	{
        return StartCoroutine(routine);
	}
}
