/*
 * Slides in a panel for yesterday's arena reward when that rank is 1..3000, filling it from
 * PVPInfoController's reward formulas. Claiming sends a reward request to the server and slides
 * the panel away.
 */
using UnityEngine;
using System.Collections;

public class LastRewardPanel : MonoBehaviour
{
	public static LastRewardPanel mIns;
	public UILabel labelRank;
	public UILabel labelMoney;
	public UILabel labelHonour;
	public GameObject buttonGet;

	void Awake()
	{
		mIns = this;
	}

	void Start()
	{
		if(buttonGet)
		{
			UIEventListener.Get(buttonGet).onClick += ButtonGetClick;
		}
		if(LocatValue.instance.yesterdayRank > 0 &&
		   LocatValue.instance.yesterdayRank <= 3000)
		{
			Show();
		}
	}

	public void Show()
	{
		labelRank.text = "昨日排名" + LocatValue.instance.yesterdayRank + ",可领取";
		labelMoney.text = "铜钱:" + PVPInfoController.mIns.RewardsMoney(LocatValue.instance.yesterdayRank);
		labelHonour.text = "点卷:" + PVPInfoController.mIns.RewardsHonour(LocatValue.instance.yesterdayRank);

		// Show and Hide only tween local y: 0 puts the panel on screen and 2000 moves it off.
		iTween.MoveTo(gameObject,iTween.Hash(
			"y",0,
			"time",0.4f,
			"easetype",iTween.EaseType.easeOutBack,
			"islocal",true
			));
	}

	public void Hide()
	{
		iTween.MoveTo(gameObject,iTween.Hash(
			"y",2000,
			"time",0.4f,
			"easetype",iTween.EaseType.easeInBack,
			"islocal",true
			));

	}

	void ButtonGetClick(GameObject go)
	{
		// The request is a JSON message ending in '\r', and the panel hides at once without
		// waiting for a reply.
		Hashtable data = new Hashtable();  
		data["Type"] = (int)MessageAll.C2S_ArenaGetRewardReq;
		string msg = Manager.WebServer.Json(data);
		msg += '\r';
		ConnectServer.mIns.AsyncSend(msg);  
		Hide();
	}
}
