/*
 * Springs the gate panel back to a y position set by the current stage's phase when the scene
 * opens. Awake caches the shared components and the current FB ID. Start calls ExcutePosition,
 * which finds the FB's GuanKa whose nGKID equals gateControl.CurrentGKID. It hands a y offset for
 * that GuanKa's jieduan to SpringPlans, which springs the container named after the FB ID.
 */
using UnityEngine;
/// <summary>
/// 布阵关卡节点容器位置纠正类
/// 由于节点UI问题,阶段小于3在又回来的时候没有定位,所以添加这个类,有节点节点数据状态,直接定位到该容器
/// </summary>
public class GatePosition : MonoBehaviour {

    private GameObject guankaObj;
    private LoadData MyData;
    private CommonData CData;
    private GameObject GameMain;
    private GateControl gateControl;
    /// <summary>
    /// -1 means there is no current FB, and ExcutePosition then does nothing.
    /// </summary>
    private int curFBID = -1;

    private void Awake()
    {
        GameMain = GameObject.Find("DontDestory");
        MyData = GameMain.GetComponent<LoadData>();
        CData = GameMain.GetComponent<CommonData>();
        curFBID = CData.GetCurFBID();
        gateControl = GameObject.Find("MessageMain").GetComponent<GateControl>();
    }
	// Use this for initialization
	void Start () {
        ExcutePosition();
	}
    private void ExcutePosition()
    {
        //如果有当前地粉本ID
        if(curFBID!=-1)
        {
            GuanKa gk = new GuanKa();
            FBData fb = new FBData();
            MyData.GetFB(curFBID, out fb);
            //如果没有地粉本数据,返回
            if (gateControl == null || fb == null)
                return;
            //获取当前关卡ID
            int curGuankaID=-1;
            if(gateControl!=null)
            {
                curGuankaID = gateControl.CurrentGKID;
            }
            //如果当前关卡ID不为-1
            if(curGuankaID!=-1)
            {
                //遍历所有关卡
                foreach (GuanKa tmpGK in fb.GKList)
                {
                    //如果找到对应关卡,进行操作
                    if (tmpGK.nGKID == curGuankaID)
                    {
                        gk = tmpGK;
                        break;
                    }
                }
                // If no entry matched, gk is still the GuanKa made above. jieduan 0, 1 and 2 give
                // y = -1300, -2200 and -2800; any other value leaves the panel where it is.
                if (gk.jieduan == 0)
                {
                    SpringPlans(-1300);
                }
                if (gk.jieduan == 1)
                {
                    SpringPlans(-2200);
                }
                if (gk.jieduan == 2)
                {
                    SpringPlans(-2800);
                }
            }
        }
        //如果没有,默认执行位置
    }
    private void SpringPlans(int offectPosition)
    {
        FBData fb=new FBData();
        if(GameMain==null || gateControl==null || MyData==null)
            return;
        if (CData != null)
        {
            MyData.GetFB(curFBID,out fb);
            // The container is looked up by a path ending in the FB ID, so each FB's gate node
            // must be named by its number.
            GameObject guankaObj = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelXMB/Gate/" + curFBID.ToString());
            SpringPanel springView=null;
            springView = guankaObj.GetComponent<SpringPanel>();
            if(springView==null)
            {
                springView = guankaObj.AddComponent<SpringPanel>();
            }
            // Only y is set; the target's other axes keep their current values.
            springView.target.y = offectPosition;
            springView.strength = 5.0f;
        }
    }
}
