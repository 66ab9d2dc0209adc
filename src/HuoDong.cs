/*
 * Drives the activity stage screen. Awake caches the shared LoadData, CommonData, LocatValue and
 * CheckPackage components, the message object, the dialog controller and the current dungeon id.
 * ToPuTong, ToKunNan and ToDiYu refuse to continue when the formation holds no card; otherwise
 * they set stage 0, 1 or 2 and call SetGkClick. SetGkClick loads that stage into gkData and stores
 * the dungeon, stage and fight type. SetShowMessageboxClick then fills the drop slots and opens
 * the stage box with the rewards, drops and remaining attempts, passing this object with
 * SetJoinFightClick and HideMessage as its button callbacks.
 */
using UnityEngine;
using JsonFx.Json;


public class HuoDong : MonoBehaviour {

	private LoadData MyData;
	private GameObject GameMain;
	private int CurID;
	private CommonData CData;
	private LocatValue playerValue;
	private GameObject MsgMain;  //客户端消息对象
	int nGkID = 0; // 关卡ID
	GuanKa gkData = new GuanKa();  //关卡数据
	/// <summary>
	/// Filled by SetGKDrop, one slot per drop: the quality goes into QualityNum and the icon name
	/// into DropList.
	/// </summary>
	int[] QualityNum = new int[3];
	string[] DropList = new string[3];
	
	//提示窗
	MessageBoxCtr BoxCtr;
	
	private CheckPackage m_CheckPackage;
	
	public void Awake(){
		GameMain = GameObject.Find("DontDestory");
		
		MyData = GameMain.GetComponent<LoadData>();
		
		CurID = -1;
		
		CData = GameMain.GetComponent<CommonData>();
		MsgMain=GameObject.Find("MessageMain");
		m_CheckPackage=GameMain.GetComponent<CheckPackage>();
		if(CData != null){
			CurID = CData.GetCurFBID();
		}
		playerValue = GameMain.GetComponent<LocatValue>();
		
		//获得提示窗对象
		BoxCtr = CData.msgBox.GetComponent<MessageBoxCtr>();
	}
	
	//副本是否到达要求的等级
	bool IsRestrictLV(int nLV){
		if(playerValue.level >= nLV){
			return true;
		}
		else{
			return false;
		}
	}
	
	//防本是否完成
	public bool IsComplete(int nID){
		// Checks the dungeon CurID, not a dungeon passed in; when FBList is empty the answer is
		// false.
		if(playerValue.FBList.Count == 0){
			return false;
		}else{
			// A stage counts as done when the whole dungeon is marked complete or when nID is in
			// that dungeon's cleared list GKList.
			if(playerValue.FBList.ContainsKey(CurID)){
				FBInfoFormSever m_FBInfo = (FBInfoFormSever)playerValue.FBList[CurID];
				if(m_FBInfo.bComplete){
					return true;
				}else{
					for(int i=0; i< m_FBInfo.GKList.Count ; i++){
						if(nID == m_FBInfo.GKList[i]){
							return true;
						}
					}
				}
			}
			return false;
		}
	}
	
	//关卡是否可以进入（已完成的关卡）
	bool IsCanJoin(int nGkId){
	
		GuanKa data = new GuanKa();
		MyData.GetGuanKa(CurID, nGkId, out data);
			if(IsComplete(nGkId)){//当前关卡完成了
				return true;
			}
			return false;
	}
	
	//是否还有足够的体力
	bool IsEnoughStrength(int nGkID){
		
		// Reads the dungeon id from CData at call time instead of using the cached CurID.
		int nStrenth = MyData.GetGuankaStrength(CData.GetCurFBID(), nGkID);
		if(playerValue.nowStrength >= nStrenth){
			return true;
		}else{
			return false;
		}
	}
	
    void SetGkClick()
	{
		MessageBoxCtr.mIns.RestBut();
		GuanKa gk = new GuanKa();
		// Fills the gkData field, not the local gk, and SetShowMessageboxClick reads that field
		// next; nGkID must be set before this call.
		MyData.GetGuanKa(CurID, nGkID, out gkData);
     
	    // The ids and fight type are stored before the box is shown, because the reward lookup
	    // that follows asks CommonData.mIns for the current ids.
	    CData.SetCurFBID(CurID);
	    CData.SetCurGKID(nGkID);
		CommonData.mIns.SetFightType((int)EFightType.EFIGHT_GK);//当前战斗类型为关卡

        SetShowMessageboxClick();

	}
	
	void SetShowMessageboxClick()
	{		
		// If GetGuanKa left gkData null, nothing is shown.
		if(gkData==null)
		{
			return ;
		}
		SetGKDrop(gkData.DropId);
		RewardData Reward = new RewardData();
		LoadData.mIns.GetGuankaReward(CommonData.mIns.GetCurFBID(), CommonData.mIns.GetCurGKID(), out Reward);
		MessageBoxCtr.mIns.LevelInfoMsgBox.IsFalseChongzhi(gkData.ResetGold);
		CData.msgBoxCtr.ShowMessageBoxInGate(this.gameObject, Reward.nExp, Reward.nMoney, gkData.strGateIco, QualityNum, DropList, gkData.nJingqi, gkData.strIntro, MsgMain, "SetJoinFightClick", "HideMessage",
		                                     GetLeftTims(gkData.nGKID));
	}
	
	int GetLeftTims(int GKId)
	{
		// Prefers the player's own remaining count from the parallel lists m_liID and
		// m_liTHLeftTimes, which share an index. If the stage is not in those lists it falls back
		// to the table value m_nLeftTimes.
		for(int i=0;i<playerValue.m_liID.Count;i++)
		{
			if(GKId==playerValue.m_liID[i])
			{
				return playerValue.m_liTHLeftTimes[i];
			}
		}
		GuanKa data = new GuanKa();
		MyData.GetGuanKa(CurID, GKId, out data);
		return data.m_nLeftTimes;
	}
	
	public void SetGKDrop(int[] drop)
	{
		// Needs a drop array with at least three entries; a null array or missing data leaves the
		// previous slots unchanged.
		if(drop==null||MyData==null)
			return;
		for(int i=0;i<3;i++)
		{
			// A slot is reset to the placeholder icon with quality 0 only when its id is 0 or the
			// slot is still unset. A non-zero id found in no table keeps the slot's previous
			// value.
			if(drop[i]==0||DropList[i]==null )
			{
				DropList[i]="zhuangbeisuodiwen";
				QualityNum[i] = 0;
			}
			int DropID=drop[i];
			// The card, equipment and item tables are checked in that order, and each match
			// overwrites the slot, so an id present in several tables takes the last match. Items
			// always get quality 0.
			if(MyData.CardIDs.Contains(DropID))
			{
				CardData CARD=new CardData();
				MyData.GetCard(DropID,out CARD);
				QualityNum[i] = CARD.nStar;
				DropList[i]=CARD.strIcon;
			}
			if(MyData.EquipList.ContainsKey(DropID))
			{
				EquipData EquipDataInstance = new EquipData();
				MyData.GetEquip(DropID,out EquipDataInstance);
				QualityNum[i] = EquipDataInstance.nQuality;
				DropList[i]=EquipDataInstance.strImg;
			}
		    if(MyData.ItemsIDs.Contains(DropID))
		    {
				ItemData tempItemdata = new ItemData();
				tempItemdata = MyData.ItemList[DropID];
				QualityNum[i] = 0;
				DropList[i] = tempItemdata.strIcon;
		    }
		}
	}
	
	//返回活动界面
	void BtnReturnHuoDong()
	{
	    ManagerController.my.Go (scentype.huodong,"huodong",0);
	}
	
	/// <summary>
	/// The three stage handlers differ only in the stage id they set: 0, 1 or 2.
	/// </summary>
	void ToPuTong()
	{
		// An empty formation shows the SetZhenXing error and the stage box is not opened.
		if(CheckParty())
		{
			BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SetZhenXing].Content);
			return;
		}
		nGkID = 0;
		SetGkClick();
		Debug.Log("ToPuTong");
		
	}
	void ToKunNan()
	{
		if(CheckParty())
		{
			BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SetZhenXing].Content);
			return;
		}
		nGkID = 1;
		SetGkClick();
		Debug.Log("ToKunNan");
	}
	void ToDiYu()
	{
		if(CheckParty())
		{
			BoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, MyData.MsgBoxInfoList[MsgBoxInfo.SetZhenXing].Content);
			return;
		}
		nGkID = 2;
		SetGkClick();
		Debug.Log("ToDiYu");
	}
	bool CheckParty()
	{
		// A slot value of -1 or less means empty; the formation counts as empty only when every
		// slot is.
		for(int i=0; i<playerValue.zxValue.nCard.Length; i++)
		{
			if(playerValue.zxValue.nCard[i]>-1)
				return false;
		}
		return true;
	}
}
