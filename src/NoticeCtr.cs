/*
 * Scrolls a notice across the screen on this object's UILabel. Each frame, when CommonData reports
 * a pending notice with NoticeType 3, the label is shown, but the text is taken only while
 * ManagerController's zhuye or Fight object is active; otherwise the label is disabled and the
 * notice stays pending. A taken notice starts an iTween move and is cleared in CommonData so it is
 * handled once. Each finished move calls LoopAnima, which restarts it until MaxLoopTime is reached
 * and then blanks the text.
 */
using UnityEngine;

public class NoticeCtr : MonoBehaviour
{
    UILabel Notice;
    public float fStartX;
    public float fSpeed;
    public int MaxLoopTime = 10;
    private int nCurLoopTime;
    private Vector3 BeginPos;
    private Vector3 EndPos;

    private CommonData common = null;
    private ManagerController xManagerController;
    int nLen = 0;                 //文字长度
    void Awake()
    {
        GameObject GameApp = GameObject.Find("DontDestory");
        if (GameApp != null)
        {
            common = GameApp.GetComponent<CommonData>();
        }
		Notice = this.gameObject.GetComponent<UILabel>();
		Vector3 vNow = this.gameObject.transform.position;
        // BeginPos takes x from fStartX but keeps the object's y and z as they are in Awake.
        BeginPos = new Vector3(fStartX, vNow.y, vNow.z);
        xManagerController = GameObject.Find("ManagerController").GetComponent<ManagerController>();
	}	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
        if (common!=null&&Notice!=null)
		{
			if(common.IsNotice() && common.NoticeType == 3)
			{	
				if(!Notice.gameObject.active){
					Notice.gameObject.SetActive(true);
				}
				//推迟滚动条的出场
				if((xManagerController.zhuye != null && xManagerController.zhuye.active) || (xManagerController.Fight != null && xManagerController.Fight.active)){
					Notice.gameObject.SetActive(true);
					Notice.enabled = true;
				}else{
					Notice.enabled = false;
					return;
				}
	   			
	   			string strTemp=	common.GetNotice();
				nLen=strTemp.Length;
				// The end point lies 50 units left per character plus 1000 more, e.g. fStartX 500
				// with 10 characters gives 500 - 500 - 1000 = -1000.
				float fTemptEndX = fStartX - 50f * nLen - 1000;
			    EndPos = new Vector3(fTemptEndX, BeginPos.y, BeginPos.z);
				Notice.text = strTemp;
				BeginToMove();
				common.SetNotice(string.Empty,false);
			}
		}
	}
	
	void BeginToMove()
	{
	    this.gameObject.transform.position = BeginPos;
		// With 'speed' instead of 'time', iTween derives the duration from the distance, so longer
		// notices scroll longer; each pass waits one second first.
		iTween.MoveTo(this.gameObject, iTween.Hash(
            "position", EndPos, "speed", fSpeed, 
            "easetype", iTween.EaseType.linear,
			"oncomplete","LoopAnima","oncompletetarget",gameObject,
			"delay",1.0f));
	}
    //触发循环
	void LoopAnima()
	{
	    nCurLoopTime++;
	    // With MaxLoopTime 10 the text runs ten passes, the first plus nine restarts, then the
	    // counter resets and the label is emptied.
	    if(nCurLoopTime<MaxLoopTime)
	    {
	        BeginToMove();
	    }else
	    {
	        nCurLoopTime = 0;
			Notice.text = string.Empty;
			
	    }
	}
}
