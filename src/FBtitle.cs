/*
 * Sets the Title sprite name to cdata.GetCurFBID() as text, once at Start.
 */
using UnityEngine;
public class FBtitle : MonoBehaviour {
	public CommonData cdata;
	public UISprite Title;

	void Start () {
	cdata =	GameObject.Find("DontDestory").GetComponent<CommonData>();
		Title.spriteName = cdata.GetCurFBID().ToString();
	}
	
	void Update () {
	}

}
