/*
 * One row of the arena opponent list. UpdateInfo fills it from a PVPData entry, and its buttons
 * hand that entry to PVPInfoController, RewardPanel or PlayerDetailPanel.
 */
using UnityEngine;

public class PVPPlayerShow : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelRank;
	public UILabel labelBattlePoint;
	public UISprite spriteHead;
	public PVPData playerData;
	
	public GameObject buttonChallenge;
	public GameObject buttonRewards;
	
	
	// Use this for initialization
	void Start ()
	{
		if(buttonChallenge)
		{
			UIEventListener.Get(buttonChallenge).onClick += ChallengeClick;
		}
		if(buttonRewards)
		{
			UIEventListener.Get(buttonRewards).onClick += RewardsClick;
		}
		if(spriteHead)
		{
			UIEventListener.Get(spriteHead.gameObject).onClick += HeadClick;
		}
	}
	
	/// <summary>
	/// The challenge button is shown or hidden to match the opponent, so a reused row stays correct.
	/// </summary>
	public void UpdateInfo(PVPData data)
	{
		// InitialPVP calls this right after Instantiate, before Start has attached the click
		// handlers.
		playerData = data;
		labelName.text = playerData.name;
		labelRank.text = playerData.rank.ToString();
		labelBattlePoint.text = playerData.battleValue.ToString();
		GenderData gen = new GenderData();
		// If the gender lookup fails, the sprite keeps its previous name.
		if (LoadData.mIns.GetGender(data.headIcon, out gen))
		{
			spriteHead.spriteName= (gen.strImg+"icon");
		}

		buttonChallenge.SetActive(data.canBeChanenge);
	}
	
	#region
	
	void ChallengeClick(GameObject go)
	{
		// targetData is static, so the most recently clicked row decides which opponent
		// BeginBattle uses.
		PVPInfoController.targetData=playerData;
		PVPInfoController.mIns.BeginBattle();
	}
	
	void RewardsClick(GameObject go)
	{
		// For an opponent that cannot be challenged, the click only logs and the reward panel
		// stays closed.
		if(playerData.canBeChanenge)
		{
			PVPInfoController.targetData = playerData;
			if(RewardPanel.mIns != null)
			{
				RewardPanel.mIns.Show();
			}
		}
		else
		{
			print("不能挑战!");
		}
	}

	void HeadClick(GameObject go)
	{
		if(PlayerDetailPanel.mIns != null)
		{
			PlayerDetailPanel.mIns.Show(playerData);
		}
	}
	
	#endregion
}
