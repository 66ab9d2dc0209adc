/*
 * Keeps one GameObject in ListMusic active by name: MainMusic normally, BattleMusic in the Fight
 * or Battle levels, and none while the PlayerPrefs key music_stop is 1.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class Music : MonoBehaviour {
	SystemSetting sys_set;
	public List<GameObject> ListMusic = new List<GameObject>();//播放列表
	string strLevelName;
	// Use this for initialization
	void Start () {
		foreach(GameObject go in ListMusic)
		{
			if(go.transform.name=="MainMusic")
			{
				if(PlayerPrefs.GetInt("music_stop")==1)
				{
					go.SetActive(false);
				}
				else
				{
					go.SetActive(true);
				}
			}
			else
			{
				go.SetActive(false);
			}
		}
		// strLevelName records the level handled last, so tracks switch only when the loaded level
		// changes.
		strLevelName=Application.loadedLevelName;
	}

	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("music_stop")==1)
		{
			foreach(GameObject go in ListMusic)
			{
					go.SetActive(false);
			}
			// Clearing it means that once music_stop leaves 1, the loaded level differs from
			// strLevelName and a track is chosen again.
			strLevelName=string.Empty;
			return;
		}
		if(Application.loadedLevelName!=strLevelName)
		{
			switch(Application.loadedLevelName)
			{
				case "Fight":
				case "Battle":
				{
					foreach(GameObject go in ListMusic)
					{
						if(go.transform.name=="BattleMusic")
						{
							go.SetActive(true);
						}
						else
						{
							go.SetActive(false);
						}
					}
				}
				break;
			default:
				{
					foreach(GameObject go in ListMusic)
					{
						if(go.transform.name=="MainMusic")
						{
							go.SetActive(true);
						}
						else
						{
							go.SetActive(false);
						}
					}
				}
				break;
			
			}			
			strLevelName=Application.loadedLevelName;
		}
	}
	
	static Dictionary<string,int> fs;
}
