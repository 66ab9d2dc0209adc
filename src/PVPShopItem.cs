/*
 * Fills one PVP shop row from a PVPShopItemData and passes its buy click to PVPInfoController.
 */
using UnityEngine;

public class PVPShopItem : MonoBehaviour {

	public UILabel labelName;
	public UILabel labelDescript;
	public UILabel labelPrice;
	public UITexture textureIcon;

	public PVPShopItemData mData;

	public GameObject buttonBuy;

	void Start()
	{
		UIEventListener.Get(buttonBuy).onClick += BuyClick;
	}

	public void UpdateInfo(PVPShopItemData data)
	{
		mData = data;
		labelName.text = data.Name;
		labelDescript.text = data.Descript;
		labelPrice.text = data.Price.ToString();
		// Loads from Resources at ICON/<Address>/<IconName>. The cast yields null if nothing
		// matches or the asset is not a Texture2D.
		textureIcon.mainTexture = Resources.Load("ICON/" + data.Address + "/" + data.IconName) as Texture2D;
	}

	void BuyClick(GameObject go)
	{
		// Clicks before UpdateInfo has supplied data do nothing.
		if(mData != null)
		{
			PVPInfoController.mIns.BuyItem(mData);
		}
	}
}
