/*
 * Gates the move to the login scene. Update hides the tip once LoadData reports that server info
 * has arrived. LoadLogin loads "denglu" only if that flag is set and ConnectServer.GetLoginAddress
 * returns true.
 */
using UnityEngine;

public class LoadingLogin : MonoBehaviour {

	public GameObject m_ugoTip;

	private ConnectServer connectServer;
	private LoadData loadData = new LoadData();

	void Start () 
	{
		GameObject goControl = GameObject.Find("DontDestory");
		loadData = goControl.GetComponent<LoadData>();
		connectServer = goControl.GetComponent<ConnectServer>();
	}
	
	void Update () 
	{
		if(m_ugoTip.activeSelf && loadData.m_bIsGetServerInfo)
		{
			m_ugoTip.SetActive(false);
		}
	}

	public void LoadLogin()
	{
		if(loadData.m_bIsGetServerInfo && connectServer.GetLoginAddress())
		{
			SelectType.GetInstance().InitSelectType();
			Application.LoadLevel("denglu");
		}
	}
}
