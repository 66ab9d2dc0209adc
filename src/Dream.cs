/*
 * Drives a panel whose labels and buttons are read from playerValue.gDreamValue. Update rebuilds
 * the panel whenever comData.IsNotGetTime() is false. It then redraws the countdown each frame
 * from Time.fixedTime while nColdTime is nonzero. ShowTeXiao is a two-second effect started by
 * ComChainingDate.mIns.bUpgrade or the k key. OnQiFu and OnLingQu send requests through
 * MsgSendDream on the same GameObject.
 */
using UnityEngine;
using System.Collections;

public class Dream : MonoBehaviour {
	public GameObject TeXiao;
	public GameObject box;
	public UILabel ColdTime;
	public UILabel QDTimes;
	public UILabel XYPoints;
	public UIButton btn_QiFu;
	public UIButton btn_LingQu;
	private int endTime;//到期时间；
	private int currentLeaveTime;//当前剩余时间；
	private int LeavestartTime;//起始剩余时间；
	private int hour;//时
	private int second;//秒；
	private int minute;//分
	private string printTime;//打印的时间
	private string stringEndTime;//拼接的时间
	
	LocatValue			playerValue;
	LoadData			myLoadData;
	MsgReceipt	        msgReceiptMgr;
	MsgSendDream      msgSendDream;
	GameObject messageMain;
	CommonData 			comData;
	bool bMove = false;
	CheckPackage        checkPackage;
	/// <summary>
	/// The DontDestory object must exist and carry these components, since Update and the handlers
	/// use them without null checks.
	/// </summary>
	public void Awake()
	{
		GameObject dontDestory=GameObject.Find("DontDestory");
		playerValue=dontDestory.GetComponent<LocatValue>();
		msgReceiptMgr=dontDestory.GetComponent<MsgReceipt>();
		myLoadData=dontDestory.GetComponent<LoadData>();
		comData=dontDestory.GetComponent<CommonData>();
		checkPackage = dontDestory.GetComponent<CheckPackage>();
		msgSendDream = this.gameObject.GetComponent<MsgSendDream>();

	}
	
	void Update () {
		// Each time IsNotGetTime() is false, the countdown start is recomputed and InitXiYuan
		// rebuilds the labels and buttons.
		if(!comData.IsNotGetTime())
		{
			comData.ShowNotGetTime(true);
			// The start is fixed when a reply brings the cold time, so its difference with the
			// current fixedTime in RefLeaveTime is the cooldown left in seconds.
			LeavestartTime = playerValue.gDreamValue.nColdTime+Mathf.CeilToInt(UnityEngine.Time.fixedTime);//获得开始的时间。
			InitXiYuan();
		}
		// The elapsed time follows fixedTime and is also refreshed inside RefLeaveTime.
		currentLeaveTime = Mathf.CeilToInt(UnityEngine.Time.fixedTime);//获得经过的时间
		// The flag is cleared before the coroutine starts, so each raised flag plays the effect
		// once.
		if(ComChainingDate.mIns.bUpgrade)
		{
			ComChainingDate.mIns.bUpgrade = false;
			StartCoroutine(ShowTeXiao());
		}
		if(Input.GetKeyDown("k"))
		{
			print("k");
			StartCoroutine(ShowTeXiao());
		}
		// With nColdTime at 0 the clock is not redrawn, so ColdTime keeps whatever InitXiYuan or
		// ShowTeXiao last wrote.
		if(playerValue.gDreamValue.nColdTime==0)
		{
			return ;
		}
		else
		{
			RefLeaveTime();
		}
  }
	/// <summary>
	/// An nResult of 1 shows a zeroed clock. Any other value hides btn_QiFu and starts the
	/// countdown from nColdTime. btn_LingQu shows only at 1000 points or more.
	/// </summary>
	void InitXiYuan()
	{
		if(XYPoints)
		{
			XYPoints.text = playerValue.gDreamValue.nDreamPoint.ToString();
		}
		if(QDTimes)
		{
		QDTimes.text = playerValue.gDreamValue.nQDTimes.ToString()+"/2";
		}
		if(playerValue.gDreamValue.nResult == 1)
		{
			ColdTime.text = "00："+"00："+"00";
		}else{
			btn_QiFu.gameObject.SetActive(false);
			LeavestartTime = playerValue.gDreamValue.nColdTime+Mathf.CeilToInt(UnityEngine.Time.fixedTime);//获得开始的时间。
			currentLeaveTime =  Mathf.CeilToInt(UnityEngine.Time.fixedTime);//获得经过的时间
			RefLeaveTime();
		}
		if(playerValue.gDreamValue.nDreamPoint>=1000)
		{
			btn_LingQu.gameObject.SetActive(true);
		}
		else
		{
			btn_LingQu.gameObject.SetActive(false);
			print(playerValue.gDreamValue.nDreamPoint+"bbbbbbbbbbb");
		}

	}
	/// <summary>
	///刷新剩余时间
	/// </summary>
	void RefLeaveTime()
	{
		// Once the countdown passes zero, endTime is held at zero.
		endTime = LeavestartTime-currentLeaveTime;
		if(endTime<0)
		{
			endTime = 0;
			// Reaching zero is also where btn_LingQu reappears once points are 1000 or more.
			if(playerValue.gDreamValue.nDreamPoint>=1000)
			{
				btn_LingQu.gameObject.SetActive(true);
			}
		}
		// Splits the seconds left: 3725 gives hour 1, minute 2, second 5, shown as 1:02:05.
		// Minutes and seconds under 10 get a leading zero; hours are not padded.
		second = endTime%60;
		minute = (endTime/60)%60;
		hour = (endTime/3600);
		// The refresh comes after the subtraction, so this frame's clock uses the value Update
		// stored.
		currentLeaveTime =  Mathf.CeilToInt(UnityEngine.Time.fixedTime);//获得经过的时间
		string fenshiStr = string.Empty;
		if(second<10)
		{
			printTime = ":0";
		}
		else
		{
			printTime = ":";
		}
		if(minute<10)
		{
			fenshiStr = ":0";
		}
		else
		{
			fenshiStr = ":";
		}
		stringEndTime = hour+ fenshiStr + minute + printTime + second;//组成最终剩余时间
		ColdTime.text = stringEndTime;
	}
	void RefLinquBtn()
	{
		if(playerValue.gDreamValue.nDreamPoint>=1000)
		{
			btn_LingQu.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Blanks the clock and points, shows TeXiao in place of box for two seconds, then restores box
	/// and re-checks btn_LingQu.
	/// </summary>
	IEnumerator ShowTeXiao()
	{
		btn_LingQu.gameObject.SetActive(false);
		ColdTime.text = "00："+"00："+"00";
		QDTimes.text = playerValue.gDreamValue.nQDTimes.ToString()+"/2";
		XYPoints.text = "0";
		if(TeXiao)
		{
			TeXiao.SetActive(true);
			box.SetActive(false);
		}
		yield return new WaitForSeconds(2f);
		TeXiao.SetActive(false);
		box.SetActive(true);
		RefLinquBtn();
	}
	void OnLingQu(GameObject go)//领取星愿宝箱
	{
				// When CheckedPackage() returns true, nothing is sent and no message box appears.
				if(checkPackage.CheckedPackage())
				{
					return;
				}
		msgSendDream.MsgSendToSever(MessageAll.Dream_LingQu_C2S);
		comData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_ConNet, "已领取星愿宝箱", null, null);
	}
	void BtnReturnHuoDong()//退出活动
	{
		ManagerController.my.Go(scentype.huodong, "huodong", 0);
	}
	void OnQiFu(GameObject go)
	{
		// Only nResult 1 sends the request. btn_QiFu is then hidden and nQDTimes is raised locally
		// without waiting for a reply.
		if(playerValue.gDreamValue.nResult==1)
		{
			comData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "祈祷成功", null, null);
		}
		else
		{
			comData.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "还在冷却中，请稍后再试", null, null);
			return;
		}
		msgSendDream.MsgSendToSever(MessageAll.Dream_QiFu_C2S);
		btn_QiFu.gameObject.SetActive(false);
		playerValue.gDreamValue.nQDTimes++;

	}
}
