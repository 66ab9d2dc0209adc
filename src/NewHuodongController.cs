/*
 * Adds a new-activity button to a grid when LoadData reports an activity. Awake takes the message
 * box controller, LoadData and LocatValue from the persistent DontDestory object. Start spawns the
 * button. On the next Update, the button is found by path and its Press component is set to call
 * LoadNewHuodong on xMessageMain.
 */
using UnityEngine;

public class NewHuodongController : MonoBehaviour {
	public GameObject   HuoDongPerfab;                              //新活动
	public Transform    NewHuodongFather;                           //父亲
	public UIGrid       HuoDongGrid;                                //适应，排序
	private LoadData     MyData;
	private GameObject  GameMain;

	private GameObject  ClickYuandan;
	public GameObject   xMessageMain;                               //调用CommenData里的方法
	public MessageBoxCtr msgCtr;                                    //CommenData
	
	private LocatValue  playerValue;
	
	private bool        IsYuandao;
	
	void Awake()
	{
		GameMain        = GameObject.Find("DontDestory");
		// Any message box controller set in the inspector is replaced by the one from CommonData.
		msgCtr          = GameMain.GetComponent<CommonData>().msgBoxCtr;
		MyData	        = GameMain.GetComponent<LoadData>();
		
		playerValue     = GameMain. GetComponent<LocatValue>();
	}
	
	// Use this for initialization
	void Start () 
	{
		NewHuodong();
	}


	void Update ()
	{
	
		if (IsYuandao  == true)
		{
			// The path depends on the name given in NewHuodong and on the parent object being
			// named Grid.
			ClickYuandan = GameObject.Find("Grid/1_xinhuodong");
			ClickYuandan.GetComponent<Press>().target=xMessageMain;
			ClickYuandan.GetComponent<Press>().functionName="LoadNewHuodong";
			// Clearing the flag makes the rewiring happen once.
			this.IsYuandao = false;
		}
	
	}
	
	private void NewHuodong()                                   //加载新活动键
	{
		if (this.MyData.IsHuodong == true)
		{
			GameObject newhuodong   = Instantiate(HuoDongPerfab,Vector3.zero,Quaternion.identity) as GameObject;
			newhuodong.transform.parent=NewHuodongFather;
			// Assigning the parent keeps the world transform, so the local scale is reset to 1
			// afterwards.
			newhuodong.transform.localScale=new Vector3(1f,1f,1f);
			newhuodong.name         = "1_xinhuodong";
			// Asks the grid to lay out its children again on its next update, which places the new
			// button.
			this.HuoDongGrid.repositionNow = true;
			IsYuandao=true;
			
		}
	
	}
}
