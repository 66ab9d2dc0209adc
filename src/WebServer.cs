/*
 * Sends signed form posts to a pay service and loads JSON resources, routing all WWW work through
 * Manager.MainThread so the coroutines start on the Unity main thread. LoadDBCode builds a
 * parameter string, signs it with Utility.Md5Sum, encrypts it with DesEncrypt and posts it; the
 * Post overloads and PostWWWForm turn the response into a string callback. LoadResourcesJson picks
 * a local or remote source, tracks progress in a static lock-guarded dictionary, parses the text
 * into a JsonReader and may cache the bytes through WriteFile.
 */
using System;
using System.Threading;
using System.Collections;
using UnityEngine;
using JsonFx.Json;
using System.IO;
using System.Collections.Generic;

public class WebServer: IWebServer
{
	/// <summary>
	/// Initial AddressAssetsUrl
	/// </summary>
    private static string InitAddressAssetsUrl = "jar:file://" + Application.dataPath + "!/assets";
    public string AddressAssetsUrl = string.Empty;
    /// <summary>
    /// LocalhostUrl to save update files
    /// </summary>
    public static string LocalhostUrl = Application.persistentDataPath;
    public bool isUpdate=false; 
    private static readonly ReaderWriterLock RequestLock = new ReaderWriterLock();
    private static readonly Dictionary<string, WWW> RequestProcessList = new Dictionary<string, WWW>();

    #region Abstract Code
    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="page">webserver PHP文件夹名</param>
    /// <param name="method">PHP文件名</param>
    /// <param name="postvalue">获取参数</param>
    /// <param name="result">返回回调</param>
    public void LoadDBCode(string page, string method, Hashtable postvalue, Action<string> result)
    {
        WWWForm form = new WWWForm();
        // Builds "[{...}]" text by hand with each value as quoted ToString output, and
        // concatenates the non-null values into Key in Hashtable enumeration order.
        string _dic = "[{";
        string Key = string.Empty;
        if (postvalue != null) {
            foreach (object _a in postvalue.Keys) {
                object _v = postvalue [_a];
                string val;
                if (_v != null) {
                    val = _v.ToString ();
                    _dic += "\"" + _a + "\":\"" + val + "\",";
                    Key += val;
                } else {
                    _dic += "\"" + _a + "\":null,";
                }
            }
        }
        string _time = Convert.ToString (Utility.UnixTimeStamp());
        Key += _time;
        _dic += "\"sys_current\":\"" + _time + "\"";
        // sys_auth is the MD5 of all non-null values, then the timestamp, then the encrypted
        // constant. For example, values "a","b" at time 100 hash "ab100" plus that cipher text, so
        // the result depends on Hashtable key order.
        _dic += ",\"sys_auth\":\"" + Utility.Md5Sum(Key + Utility.Encrypt ("CHANGEME")) + "\"";
        _dic += "}]";
        _dic = Utility.DesEncrypt(_dic);
        form.AddField("request_json", _dic);
        // An empty page or method adds nothing; otherwise each adds a path segment, and the method
        // gets .aspx appended.
        string strUrl = "http://paycenter.example/" +
            (page != string.Empty ? "/" + page : string.Empty) +
            (method != string.Empty ? "/" + method + ".aspx" : string.Empty);
        
        Post(strUrl, form, result);
    }

    void Post(string url, WWWForm form, Action<string> result)
	{
		Post(url, form, (WWW w) => {
			if(result != null)
				result(w.text);
			else 
				UnityEngine.Debug.Log("Null callback specified in Post() request");
		});
	}

    void Post(string url, WWWForm form, Action<WWW> result)
    {
        // The work is enqueued rather than started directly, so the coroutine begins on the main
        // thread during FixedUpdate whichever thread calls.
        Manager.MainThread.Invoke(() => Manager.MainThread.StartCoroutine(PostWWWForm(url, form, result)));
    }

    IEnumerator PostWWWForm(string url, WWWForm form, Action<WWW> result)
    {
        WWW post = new WWW(url, form);

        yield return post;

        // Callbacks run only on success; on a transport error the request is only logged and the
        // caller receives nothing.
        if(string.IsNullOrEmpty(post.error))
        {
            if(result != null)
                result(post);
            else
                UnityEngine.Debug.Log("No callback specified in post to URL: " + post.url);
        }
        else
        {
            UnityEngine.Debug.Log("Post error " + post.error + ": " + post.url);
        }
        
        post.Dispose();
    }

	public string Json(Hashtable postvalue)
	{
		// Unlike LoadDBCode, this writes ints and longs bare, turns int and string arrays into
		// JSON arrays, quotes other values and writes nulls as null. For example, a=1 and b={2,3}
		// give {"a":1,"b":[2,3]}, in enumeration order.
		string _dic = "{";
		if (postvalue != null)
			foreach (object _a in postvalue.Keys) {
				object _v = postvalue [_a];
				if (_v != null) {
					if (_v.GetType() == typeof(System.Int32)) {
						string val = _v.ToString ();
						_dic += "\"" + _a + "\":" + val + ",";
					} else if (_v.GetType() == typeof(System.Int64)) {
						string val = _v.ToString ();
						_dic += "\"" + _a + "\":" + val + ",";
					} else if (_v.GetType() == typeof(System.Int32[])) {
						string val = null;
						int[] _V = _v as int[];
						for (int i = 0; i < _V.Length; i++) {
							if(val != null)
								val += ",";
							val += _V [i];
						}
						// An empty array leaves val null, which concatenates as nothing, so it is
						// written as [].
						_dic += "\"" + _a + "\":[" + val + "],";
					} else if (_v.GetType() == typeof(System.String[])) {
						string val = null;
						string[] _V = _v as string[];
						for (int i = 0; i < _V.Length; i++) {
							if(val != null)
								val += ",";
							val += "\"" + _V[i] + "\"";
						}
						_dic += "\"" + _a + "\":[" + val + "],";
					} else {
						string val = _v.ToString ();
						_dic += "\"" + _a + "\":\"" + val + "\",";
					}
				} else {
					_dic += "\"" + _a + "\":null,";
				}
			}
		// Drops the trailing comma; with no entries the result is {}.
		if (_dic.EndsWith (","))
			_dic = _dic.Substring (0, _dic.Length - 1);
		_dic += "}";
		return _dic;
	}
    #endregion
	/// <summary>
	/// Set AddressAssetsUrl
	/// </summary>
	/// <param name="url">URL.</param>
	public void SetAddressAssetsUrl(string url)
	{
		AddressAssetsUrl = url;
	}


    #region InterFace Implement
    public bool IsUpdate
    {
        get { return isUpdate; }
        set { isUpdate = value; }
    }
    public float CurrentLoadingRate
    {
        get { return LoadObjectProcess; }
    }
    public float LoadObjectProcess
    {
        get
        {
            float i = 0.0f;
            float _progress = 0.0f;
            float _allprogress = 0.0f;
            RequestLock.AcquireReaderLock(-1);
            var _count = RequestProcessList.Count;
            if (_count > 0)
            {
                foreach (var _keyvalue in RequestProcessList)
                {
                    i++;
                    _progress += _keyvalue.Value.progress * 1;
                    _allprogress += _keyvalue.Value.progress;
                }
            }
            RequestLock.ReleaseReaderLock();
            // Sums the progress of the tracked requests and divides by 34, so 17 finished requests
            // report 0.5, and more than 34 can push the value past 1.
            return _allprogress / 34;
        }
    }

    public void LoadResourcesJson<T>(string reletivePath, bool showProccess, Action<T> handler) where T : JsonReader
    {
        string url = LocalhostUrl + "/" + reletivePath;
        if (isUpdate)
		{
			url = AddressAssetsUrl+"/"+reletivePath;
			Manager.MainThread.Invoke(() => Manager.MainThread.StartCoroutine(LoadResourcesJson<T>(url, showProccess, true,handler)));
		}
		else if(File.Exists(url))
	    {
            url = "file://" + url;
            Manager.MainThread.Invoke(() => Manager.MainThread.StartCoroutine(LoadResourcesJson<T>(url, showProccess, false, handler)));
		}
		else 
		{
			url = AddressAssetsUrl+"/"+reletivePath;
			Manager.MainThread.Invoke(() => Manager.MainThread.StartCoroutine(LoadResourcesJson<T>(url, showProccess,true , handler)));
		} 
    }

    public IEnumerator LoadResourcesJson<T>(string reletivePath, bool showProccess,bool write, Action<T> handler) where T : JsonReader 
    {
        string url = System.Uri.EscapeUriString(reletivePath);
        Type type = typeof(T);
        WWW rerquest = new WWW(url);

        if(showProccess)
        {
            RequestLock.AcquireWriterLock(-1);

            // Registered once per escaped URL when progress is shown; this class never removes
            // entries, so they keep counting toward LoadObjectProcess.
            if (!RequestProcessList.ContainsKey(url))
            {
                RequestProcessList[url] = rerquest;
            }

            RequestLock.ReleaseWriterLock();
        }

        while (!rerquest.isDone)
        {
            // Polls every 0.2 s rather than yielding on the WWW itself.
            yield return new WaitForSeconds(0.2f);
        }

        // A body exactly equal to "404 Not Found" calls the handler with null.
        if (rerquest.isDone && string.Compare("404 Not Found",rerquest.text)==0)
        {
            Debug.Log("找不到文件或目录");
            if (handler != null)
                handler(null as T);
        }
        else
        {
            if (string.IsNullOrEmpty(rerquest.error))
            {
                if (type != null && handler != null)
                {
                    JsonReader reader = null;
                    try
                    {
                        // On a parse exception reader stays null and the handler still runs with
                        // null; the as cast also gives null when T is a subclass of JsonReader.
                        reader = new JsonReader(rerquest.text);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("LoadResourcesJson-----------" + rerquest.text + "--------------"+ex.Message);
                    }
                    handler(reader as T);
                    // Caching happens after the handler returns, so a handler that throws skips
                    // the write.
                    if(write)
						WriteFile(rerquest.bytes,url);
                }
                else
                {
                    Debug.Log("LoadHelp : Load failed");
                }
            }
            else
            {
                Debug.Log("LoadHelp " + rerquest.error + ": " + url);
            }
        }
        
    }
    #endregion
    #region Particular block Code
    public static void WriteFile(byte[] by, string path)
    {
        try
        {
            // Keeps only the text after the last '/': for example, .../data/items.json is saved as
            // LocalhostUrl/items.json, replacing any existing file. I/O errors are swallowed.
            string filePath = path.Substring(path.LastIndexOf("/") + 1);
            FileStream fs = new FileStream(LocalhostUrl + "/" + filePath, FileMode.Create, FileAccess.Write);
            BinaryWriter w = new BinaryWriter(fs);
            w.Write(by);
            w.Flush();
            w.Close();
            fs.Close();

        }
        catch { }
    }
    #endregion
}
