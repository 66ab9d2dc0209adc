/*
 * Slides a label, the left and right objects and the daoleft and daoright objects on and off
 * screen with iTween. Setting isshow or isrest from outside makes the next Update run show or rest
 * once and clear the flag. show moves the label, left and right in over 0.4 s, then a coroutine
 * waits 0.5 s and moves and shrinks the two dao objects into place. rest sends every object back
 * out and restores the dao scale. All moves and scales use local coordinates, and my refers to the
 * instance set in Awake.
 */
using UnityEngine;
using System.Collections;

public class SaoDangMoveController : MonoBehaviour {


    /// <summary>
    /// Assigned in Awake, so with several instances it refers to whichever one awoke last.
    /// </summary>
    public static SaoDangMoveController my;

    public GameObject daoleft;
    public GameObject daoright;
    public GameObject left;
    public GameObject right;
    public GameObject label;

    public bool isshow;
    public bool isrest;

    void Awake()
    {
       
        my = this;
    }

	void Start () {
	    
	}
	
	/// <summary>
	/// Each flag is a one-shot trigger cleared before its action runs, so one set causes one show
	/// or rest; setting both in the same frame runs show and then rest.
	/// </summary>
	void Update () {

        if (isshow)
        {
            isshow = false;
        
            show();
        }

        if (isrest)
        {
            isrest = false;
         
            rest();
        }
	}


    void show()
    {

        iTween.MoveTo(label,iTween.Hash("position",new Vector3(222.0f,228f,0.0f),"time",0.4f,"easetype",iTween.EaseType.easeInOutBack,"islocal",true));

        iTween.MoveTo(left, iTween.Hash("position", new Vector3(200f, 500f, 0.0f), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        iTween.MoveTo(right, iTween.Hash("position", new Vector3(200f, 1000f, 0.0f), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        // The dao objects start after a 0.5 s delay, just after the 0.4 s moves above have
        // finished, and take 0.2 s, so the full show takes about 0.7 s.
        StartCoroutine(showdao());
    }


    void rest()
    {
        iTween.MoveTo(label, iTween.Hash("position", new Vector3(900.0f, 228f, 0.0f), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));

        // Restores the dao scale to four times the 122 x 370 that showdao shrinks them to, so a
        // later show again animates from the large size.
        iTween.ScaleTo(daoleft, iTween.Hash("scale", new Vector3(488.0f, 1480f, 0.0f), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        iTween.ScaleTo(daoright, iTween.Hash("scale", new Vector3(488.0f, 1480f, 0.0f), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));

        iTween.MoveTo(daoleft, iTween.Hash("position", new Vector3(-1380f, 770f, 0.0f), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        iTween.MoveTo(daoright, iTween.Hash("position", new Vector3(1800f, 770f, 0.0f), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));

        iTween.MoveTo(left, iTween.Hash("position", new Vector3(1300f, 500f, 0.0f), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        iTween.MoveTo(right, iTween.Hash("position", new Vector3(-850f, 1000f, 0.0f), "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
    }

    IEnumerator showdao()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(daoleft, iTween.Hash("position", new Vector3(190f, 770f, 0.0f), "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        iTween.MoveTo(daoright, iTween.Hash("position", new Vector3(240f, 770f, 0.0f), "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));


        iTween.ScaleTo(daoleft, iTween.Hash("scale", new Vector3(122.0f, 370f, 0.0f), "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
        iTween.ScaleTo(daoright, iTween.Hash("scale", new Vector3(122.0f, 370f, 0.0f), "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
    }
}
