/*
 * Detail panel that registers as the static instance on its first Awake and hides itself straight
 * away. Open and Close toggle its visibility and track isOpen. CloseXinXi hides it and restores
 * the previous view. When ManagerController.my.TipsIsBag is set it shows the bag panel with user
 * info; otherwise it shows the PVP info scene with user info hidden. In both cases it then clears
 * the flag.
 */
using UnityEngine;

public class PannalPinZhi : MonoBehaviour {

	public static PannalPinZhi instance;
	public GameObject obj;
	public UITexture pinZhi;
	public UITexture Icon;
	public UILabel xuQiuLV;
	public UILabel wuQiLV;
	public UILabel miaoshu;
	public UILabel mingzi;
	public GameObject  BeiBaoPanel;
	public GameObject xinxiwuqi;
	public GameObject xinxifangju;
    public GameObject xinxizuoji;
	public GameObject xinxizuoji4;
	
	public bool isOpen;

	void Awake ()
	{
		// Only the first instance registers and starts hidden; a second copy stays active and is
		// not registered.
		if (instance == null) {
			instance = this;
			obj = this.gameObject;
			this.gameObject.SetActive(false);
		}
	}
	
	public void Open ()
	{
		isOpen = true;
		this.gameObject.SetActive (true);
	}

	public void Close ()
	{
		// isOpen is only set by Open, so Close does nothing for a panel that was made visible some
		// other way.
		if (isOpen) {
			isOpen = false;
			this.gameObject.SetActive (false);
		}
	}

	void CloseXinXi()
	{
		isOpen = false;
		if(ManagerController.my.TipsIsBag)
		{
			BagControl.my.BeiBaoPanel.SetActive(true);
			ManagerController.my.UserMessage.SetActive(true);
		}
		else
		{
			ManagerController.my.PVPInfoScene.SetActive(true);
			ManagerController.my.UserMessage.SetActive(false);
		}
		ManagerController.my.TipsIsBag=false;
		
		obj.SetActive(false);
	}
}
