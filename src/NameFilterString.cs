/*
 * Watches an input label each frame and, when its text changes and contains a loaded filter
 * string, shows an error message box whose callback, ClearName, hides the box and strips that
 * string. Filter strings come from a JSON resource requested in Start and are stored by array
 * index in NameFilterList. tempName holds the last text checked, so unchanged text is not
 * rescanned, and FilterName carries the match from OnInput to ClearName.
 */
using UnityEngine;
using System.Collections.Generic;

public class NameFilterString : MonoBehaviour {

    public TextAsset TextNameFilter; //过滤关键词
    public GameObject inputName;

    private string tempName;
    private CommonData common;
    private LoadData loadData;
    private string FilterName;
    /// <summary>
    /// Keyed by position in the loaded array, which is what OnInput's index loop from 0 to Count-1
    /// reads.
    /// </summary>
    public Dictionary<int, string> NameFilterList = new Dictionary<int, string>();

    void Start()
    {
        GameObject GameMain = GameObject.Find("DontDestory");
        common = GameMain.GetComponent<CommonData>();
        loadData = GameMain.GetComponent<LoadData>();

        LoadNameFilterText();
        tempName = inputName.GetComponent<UILabel>().text;
    }

    void Update()
    {
        OnInput();
    }

    void OnInput()
    {
        string str = inputName.GetComponent<UILabel>().text;
        // Any '|' anywhere in the text drops the final character before comparing, e.g. 'abc|'
        // becomes 'abc'.
        if (str.Contains("|"))
            str = str.Substring(0, str.Length - 1);

        if (tempName != str)
        {
            tempName = str;
            for (int i = 0; i < NameFilterList.Count; ++i)
            {
                FilterName = NameFilterList[i];
                if (str.Contains(FilterName))
                {
                    if (common != null && common.msgBoxCtr != null)
                        common.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, 
                            loadData.MsgBoxInfoList[MsgBoxInfo.FeiFaChar].Content, this.gameObject, "ClearName");
                    // Only the first matching filter string is reported and kept in FilterName.
                    break;
                }
            }
        }
    }

    void ClearName()
    {
        common.msgBoxCtr.SetMessageBoxActive(false);
        // Removes every occurrence of the matched string from the last checked text, e.g. 'xbadx'
        // with 'bad' becomes 'xx'.
        string temp = tempName.Replace(FilterName, string.Empty);
        inputName.GetComponent<UILabel>().text = temp;
    }

    void LoadNameFilterText()
    {
        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("FilterString.txt", false, BaseJson =>
        {
            Dictionary<string, object> root = BaseJson.Deserialize() as Dictionary<string, object>;
            Dictionary<string, object>[] filterStrings = root["FilterString"] as Dictionary<string, object>[];
            AddNameFilterString(ref filterStrings);
        });
    }

    void AddNameFilterString(ref Dictionary<string, object>[] NameFilterData)
    {
        if (NameFilterData == null)
            return;
        // Clearing first lets a reload replace the entries, since Dictionary.Add rejects a key
        // already present.
        NameFilterList.Clear();

        for (int i = 0; i < NameFilterData.Length; i++)
        {
            Dictionary<string, object> ht = NameFilterData[i];
            if (ht == null) continue;
            string str = ht["String"].ToString();
            NameFilterList.Add(i,str);
        }
    }
}
