/*
 * Shows the player's name, level, leadership as current/max, power, experience bar and head
 * picture, all read from LocatValue. Initial redraws everything. Update calls it again whenever
 * one of four refresh flags is set, and clears each flag it handles.
 */
using UnityEngine;

//首页，人物信息
public class PlayerInfoShow : MonoBehaviour {

	public static PlayerInfoShow my;
	public UILabel labelName;
	public UILabel labelLevel;
	public UILabel labelLeaderValue;
	public UILabel labelBattleValue;
	public UILabel labelMoney;
	public UILabel labelGold;
	public UITexture textureHead;
	public UIFilledSprite filledSpriteExp;

	void Awake()
	{
		// Static handle so other code can reach this panel.
		my = this;
	}

	void Start () 
	{
		Initial();
	}

	public void Initial()
	{
		labelName.text = LocatValue.instance.myName;
		labelLevel.text = LocatValue.instance.level.ToString();
		labelLeaderValue.text = LocatValue.instance.nowlead.ToString() + "/" + LocatValue.instance.lead.ToString();
		labelBattleValue.text = LocatValue.instance.Power.ToString();

		int fullExp = LocatValue.instance.fullExp;
		// Clamps the max to at least 1 so the division below cannot divide by zero.
		fullExp = fullExp <= 0 ? 1 : fullExp;
		if(LocatValue.instance.fullExp != 0)
		{
			filledSpriteExp.fillAmount = (float)LocatValue.instance.nowExp / (float)LocatValue.instance.fullExp;
		}
		// With fullExp 200 and nowExp 50, the bar fills to 0.25. A zero or negative max divides by
		// 1 instead.
		filledSpriteExp.fillAmount = (float)LocatValue.instance.nowExp / (float)fullExp;
		HeadData headdata = new HeadData();
		// The head data comes back through the out parameter, replacing the instance created
		// above.
		LoadData.mIns.GetHead(LocatValue.instance.PlyHead, out headdata);
		if(headdata != null)
		{
			textureHead.mainTexture = Resources.Load(ClientGlobe.RP_PLAYERHEAD + headdata.h_image) as Texture2D;
		}
	}

	void Update()
	{
		// The flags are checked on their own, so if several are set in one frame, Initial runs
		// once for each.
		if(ComChainingDate.mIns.PlayerAttributeChange == true)
		{
			ComChainingDate.mIns.PlayerAttributeChange = false;
			Initial();
		}

		//协助购买之后 重置的时候刷新 顶部玩家相关数据
		if(ComChainingDate.mIns.PlayerReste == true)
		{
			ComChainingDate.mIns.PlayerReste = false;
			Initial();
		}

		if(LocatValue.instance.IsRefPlayerInfoShow)
		{
			Initial();
			LocatValue.instance.IsRefPlayerInfoShow = false;
		}

		if(ComChainingDate.mIns.IsRewardBattat == true)
		{
			Initial();
			ComChainingDate.mIns.IsRewardBattat = false;
		}
		
	}
}
