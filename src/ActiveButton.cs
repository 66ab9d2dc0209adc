/*
 * Prepares the activity difficulty screen when it wakes. It finds the persistent "DontDestory"
 * object and tags its NotesPlayerInfo with ZhanDouBefore.HuoDong. It caches that object's
 * LoadData, CommonData and LocatValue components and the "MessageMain" object, and reads the
 * current dungeon id. It then restyles the three difficulty buttons and the title label according
 * to CommonData.mIns.HuoDongString. For five known keys each button gets a sprite name and a
 * 782×276 scale, and the title gets matching text. Any other key leaves the buttons and title as
 * they were set up in the scene.
 */
using UnityEngine;

public class ActiveButton : MonoBehaviour {
	
	
	public int FBid;
	
	private CommonData CData;
	
	//主工程对象
	private GameObject GameMain;
	
	private LoadData MyData;
	
	private GameObject MsgMain;  //客户端消息对象
	
	private LocatValue playerValue;
	
	private int CurID;  //当前副本id
	
	public GameObject easyIcon;	//普通战斗按钮贴图
	public GameObject hardIcon;	//困难战斗按钮贴图
	public GameObject hillIcon;	//地狱战斗按钮贴图
	
	public UILabel SceneTitle;//标题
	
	public void Awake(){
		// GameObject.Find returns null when no object has this name, and the very next line then
		// throws, so the persistent object must already exist when this screen wakes.
		GameMain = GameObject.Find("DontDestory");
		GameMain.GetComponent<NotesPlayerInfo>().ZhandouBefore = ZhanDouBefore.HuoDong;
		
		MyData = GameMain.GetComponent<LoadData>();
		
		// -1 stands for "no dungeon" and is kept when the shared object has no CommonData
		// component.
		CurID = -1;
		
		CData = GameMain.GetComponent<CommonData>();
		
		MsgMain=GameObject.Find("MessageMain");
		
		if(CData != null){
			CurID = CData.GetCurFBID();
		}
		playerValue = GameMain.GetComponent<LocatValue>();
		
		// These are separate ifs rather than else-ifs, but the keys are distinct strings, so at
		// most one block runs.
		if(CommonData.mIns.HuoDongString=="pantaoyuanbq")
		{
			easyIcon.GetComponent<UISprite>().spriteName = "pantaoyuanbq";
			// Every branch gives all three buttons the same 782×276 scale; only the sprite names
			// and the title text differ between keys.
			easyIcon.transform.localScale=new Vector3(782,276,0);
			hardIcon.GetComponent<UISprite>().spriteName = "pantaoyuanbq";
			hardIcon.transform.localScale=new Vector3(782,276,0);
			Debug.Log(hillIcon.GetComponent<UISprite>().spriteName);
			hillIcon.GetComponent<UISprite>().spriteName = "pantaoyuanbq";
			hillIcon.transform.localScale=new Vector3(782,276,0);
			
			SceneTitle.GetComponent<UILabel>().text="蟠桃园";

		}
		if(CommonData.mIns.HuoDongString=="wuzhuangguanbq")
		{
			easyIcon.GetComponent<UISprite>().spriteName = "wuzhuangguanbq";
			easyIcon.transform.localScale=new Vector3(782,276,0);
			hardIcon.GetComponent<UISprite>().spriteName = "wuzhuangguanbq";
			hardIcon.transform.localScale=new Vector3(782,276,0);
			hillIcon.GetComponent<UISprite>().spriteName = "wuzhuangguanbq";
			hillIcon.transform.localScale=new Vector3(782,276,0);
			
			SceneTitle.GetComponent<UILabel>().text="五庄观";
		}
		if(CommonData.mIns.HuoDongString=="zuoqibq")
		{
			easyIcon.GetComponent<UISprite>().spriteName = "zuoqibq";
			easyIcon.transform.localScale=new Vector3(782,276,0);
			hardIcon.GetComponent<UISprite>().spriteName = "zuoqibq";
			hardIcon.transform.localScale=new Vector3(782,276,0);
			hillIcon.GetComponent<UISprite>().spriteName = "zuoqibq";
			hillIcon.transform.localScale=new Vector3(782,276,0);
			
			SceneTitle.GetComponent<UILabel>().text="仙家坐骑";
		}
		if(CommonData.mIns.HuoDongString=="wuzhonghuiju")
		{
			// This key is the only one that gives each difficulty button its own sprite; the
			// others reuse one sprite for all three.
			easyIcon.GetComponent<UISprite>().spriteName = "liangren";
			easyIcon.transform.localScale=new Vector3(782,276,0);
			hardIcon.GetComponent<UISprite>().spriteName = "sanren";
			hardIcon.transform.localScale=new Vector3(782,276,0);
			hillIcon.GetComponent<UISprite>().spriteName = "wuren";
			hillIcon.transform.localScale=new Vector3(782,276,0);
			
			SceneTitle.GetComponent<UILabel>().text="五众汇聚";
		}
		if(CommonData.mIns.HuoDongString=="shengdan")
		{
			easyIcon.GetComponent<UISprite>().spriteName = "shengdanxuanze";
			easyIcon.transform.localScale=new Vector3(782,276,0);
			hardIcon.GetComponent<UISprite>().spriteName = "shengdanxuanze";
			hardIcon.transform.localScale=new Vector3(782,276,0);
			hillIcon.GetComponent<UISprite>().spriteName = "shengdanxuanze";
			hillIcon.transform.localScale=new Vector3(782,276,0);
			
			SceneTitle.GetComponent<UILabel>().text="圣诞活动";
		}
	}
}
