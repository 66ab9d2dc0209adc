/*
 * Shows the description of the current eighty-one crisis and sends that crisis's dice-throw
 * request. Awake looks up the shared components once. Update then polls the flag on MsgReceipt and
 * clears it before redrawing, and the redraw reads the crisis id held in LocatValue.
 */
using UnityEngine;

public class FightOneNanControl : MonoBehaviour 
{
	LocatValue xLocatValue;
	LoadData  xLoadData;
	SendMsgInGK xSendMsgInGK;
	GameObject GameMain;
	CommonData xCommonData;

	public UILabel LbDescribe;
	public UILabel LbTitle;
	public UILabel LbBout;
	public UILabel LbRadomNum;
	public GameObject Btn_Chuangguan;
	public GameObject LbCardTitle;
	public UITexture TextureCard;
	public UITexture TextureCardName;
	public GameObject SprNumBg;
	public UITexture TextureBackground;
	
	GameObject MsgMain;
    MsgReceipt xMsgReceipt;
    
    public UILabel LbRewards;                   //显示奖励
    public UILabel LbRewardTitle;              //显示奖励标题 
    
    public GameObject PlaneTexiao;             //旋转骰子特效

	void Awake()
	{
		GameMain = GameObject.Find("DontDestory");
		xCommonData = GameMain.GetComponent<CommonData>();
		xLocatValue = GameMain.GetComponent<LocatValue>();
		xLoadData = GameMain.GetComponent<LoadData>();

		MsgMain = GameObject.Find("MessageMain");
        xMsgReceipt = GameMain.GetComponent<MsgReceipt>();
		xSendMsgInGK = MsgMain.GetComponent<SendMsgInGK>();
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        // A new state (Type 131) redraws the description once.
        if(xMsgReceipt.Is81NanUpDateData)
        {
            xMsgReceipt.Is81NanUpDateData = false;
            Init81NanMsg();
		}
	}
    
	/// <summary>
	/// SendMsgInGK is given only the message type; no payload is built here.
	/// </summary>
	void EventEightOneBeat()
	{
		xSendMsgInGK.SendMsg(MessageAll.EightyOne_DifCrisisThrowDiceReqC2S);
	}
	public void Init81NanMsg()
	{
		adventureData xData;
		// When no adventure entry matches the crisis id, the label keeps its previous text.
		if(xLoadData.Getadventure(xLocatValue.xEightyOneNanData.nCrisisID,out xData))
		{
			LbDescribe.text = xData.nDescribe;
		}
	}
}
