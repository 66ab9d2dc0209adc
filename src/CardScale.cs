/*
 * Animates one card in the fight scene and keeps its bookkeeping. Each SetData overload stores a
 * mode number in nType, along with targets and poses. On the next frame, Update starts the
 * matching animation (ShowCard or a coroutine) and sets nType back to -1, so each request runs
 * once. The animations use iTween and TweenScale, then call ResetTransform to return to the saved
 * home pose, or to the special pose when bSpecial is set. The class also keeps per-card buff
 * entries and the current buff, and it triggers a one-second label via isbfcount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CardScale : MonoBehaviour {

    private float ftime = 1.0f;

    //结构体
    private float fPosX;
    private float fPosY;
    private float fPosZ;
    private float fScaleX;
    private float fScaleY;
    private float fScaleZ;

    private float fRotateX;
    private float fRotateY;
    private float fRotateZ;
    private float fRotateW;
	
	public GameObject fuchenpre;
    private GameObject obj;
    private GameObject Destobj = null;
    private GameObject ShakeObj = null;
    /// <summary>
    /// -1 means no current buff has been set through SetCurBuf.
    /// </summary>
    private int nCurID = -1;
    private GameObject bufferObj = null;
    private GameObject leftobj= null;
    private GameObject rightobj = null;


    /// <summary>
    /// Ids in this list are unique because AddBufferByID refuses an id that is already present.
    /// </summary>
    private List<BufferInfo> BufList = new List<BufferInfo>();
    private int nCurBufferLV = -1;
    /// <summary>
    /// Pending animation request: 1 to 5 pick an animation in Update, and -1 means none. It is
    /// cleared after one dispatch.
    /// </summary>
    private int nType = -1;
    /// <summary>
    /// Pending label request. Update starts ShowCardBaojiCount only for 1, and resets any other
    /// value to -1 without effect.
    /// </summary>
    private int isbfcount = -1;
    private GameObject bafacount = null;

    private ResultData hitresult = null;
    private ActionData Act = null;
    private SkillData Curskill = null;
    /// <summary>
    /// Impact point used by ShowCardbyClose. Its z sets the first lunge and its x and y the final
    /// spot.
    /// </summary>
    private Vector3 DestPos = new Vector3(0, 0, 0);
    private Vector3 bScale = new Vector3(0, 0, 0);
    /// <summary>
    /// Destination for CardDown and ShowCardErupt. Both drop its z to 0 before moving.
    /// </summary>
    private Vector3 nextpos = new Vector3(0, 0, 0);
    /// <summary>
    /// Scale the attacker shrinks to at the moment of impact in ShowCardbyClose.
    /// </summary>
    private Vector3 down = new Vector3(0, 0, 0);
    /// <summary>
    /// When true, ResetTransform returns to vecSpePos, vecSpeScale and vecSpeRotate instead of the
    /// float home pose.
    /// </summary>
    private bool bSpecial = false;
    private Vector3 vecSpePos;
    private Vector3 vecSpeScale;
    private Quaternion vecSpeRotate;
    /// <summary>
    /// Raises (true) or lowers (false) every cached child sprite's depth by 10, so calls must come
    /// in pairs. For example, depth 5 becomes 15 during an animation and 5 again after it.
    /// </summary>
    public void UpdateDath(bool flag)
    {
        if (flag)
        {
            for (int i = 0; i < sst.Length; i++)
            {
                if (sst[i]!=null)
                {
                    sst[i].depth += 10;
                }
            }
        }
        else
        {
            for (int i = 0; i < sst.Length;  i++)
            {
                if (sst[i] != null)
                {
                    sst[i].depth -= 10;
                }
            }
        }
    }
    public void SetCurBuf(int nId,int nLV,GameObject obj)
    {
        nCurID = nId;
        nCurBufferLV = nLV;
        bufferObj = obj;

    }

    public void GetCurBuf(out int nId, out int nLv, out GameObject obj)
    {
        nId = nCurID;
        nLv = nCurBufferLV;
        obj = bufferObj;
    }

    public void GetBufEffect(out GameObject obj)
    {
        obj = bufferObj;
    }

    public int GetCurBufID()
    {
        return nCurID;
    }
    /// <summary>
    /// Returns false and leaves the stored level unchanged when the id already exists. Otherwise it
    /// appends a new entry.
    /// </summary>
    public bool AddBufferByID(int Id,int lv)
    {
        if (IsHaveBuf(Id))
        {
            return false;
        }
        BufferInfo info = new BufferInfo();
        info.nId = Id;
        info.nLV = lv;
        BufList.Add(info);
        return true;
    }
    public bool IsHaveBuf(int nId)
    {
        for (int i = 0; i < BufList.Count; i++)
        {
            if (nId == BufList[i].nId)
            {
                return true;
            }
        }
        return false;
        
    }
    /// <summary>
    /// Removes the first entry with this id; since ids are unique, that is the only one. Returns
    /// false if the id is absent.
    /// </summary>
    public bool DelBufferById(int nId)
    {
        for (int i = 0; i < BufList.Count; i++)
        {
            if (nId == BufList[i].nId)
            {
                BufList.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Highest level among stored buffs, or -1 for an empty list. For levels 2, 5 and 3 the result
    /// is 5.
    /// </summary>
    public int GetMaxLvBuf()
    {
        int nLv = -1;
        for (int i = 0; i < BufList.Count; i++)
        {
            nLv = BufList[i].nLV > nLv ? BufList[i].nLV : nLv;
        }
        return nLv;
    }
    /// <summary>
    /// Sets the flag together with the pose ResetTransform uses in special mode. The one-argument
    /// overload below flips only the flag and reuses the pose stored here earlier.
    /// </summary>
    public void SetIsSpecial(bool bstatus,Vector3 pos,Vector3 scale,Quaternion rotate)
    {
        bSpecial = bstatus;
        vecSpePos = pos;
        vecSpeScale = scale;
        vecSpeRotate = rotate;
    }

    public void SetObjForSpecial(GameObject left, GameObject right)
    {
        leftobj = left;
        rightobj = right;
    }

    public void SetBaoFaCount(GameObject lable)
    {
        bafacount = lable;
    }
    public void SetIsSpecial(bool bstatus)
    {
        bSpecial = bstatus;
    }

    //设置源物体结构体
    public void SetLocalPos(float fx,float fy,float fz)
    {
        fPosX = fx;
        fPosY = fy;
        fPosZ = fz;
    }

    public void SetLocalPos(Vector3 pos)
    {
        fPosX = pos.x;
        fPosY = pos.y;
        fPosZ = pos.z;
    }

    //获取其相关结构体
    public Vector3 GetLocalPos()
    {
        return new Vector3(fPosX, fPosY, fPosZ);
    }
    public Vector3 GetLocalScale()
    {
        return new Vector3(fScaleX, fScaleY, fScaleZ);
    }

    public Quaternion GetLocalRotate()
    {
        // Rebuilds the quaternion from the four stored components as they are, without
        // normalizing.
        return new Quaternion(fRotateX, fRotateY, fRotateZ, fRotateW);
    }
    public void SetLocalScale(float fx,float fy,float fz)
    {
        fScaleX = fx;
        fScaleY = fy;
        fScaleZ = fz;
    }
    public void SetLocalScale(Vector3 scale)
    {
        fScaleX = scale.x;
        fScaleY = scale.y;
        fScaleZ = scale.z;
    }


    public void SetLocalRotate(float fX, float fY, float fZ, float fW)
    {
        fRotateX = fX;
        fRotateY = fY;
        fRotateZ = fZ;
        fRotateW = fW;
    }

    public void SetLocalRotate(Quaternion rotate)
    {
        fRotateX = rotate.x;
        fRotateY = rotate.y;
        fRotateZ = rotate.z;
        fRotateW = rotate.w;
    }

    public void SetFuchenEffect(GameObject obj)
    {
        fuchenpre = obj;
    }

    /// <summary>
    /// Looks up the FightIng component that ShowActForHit and ShowCardbyClose hand hits to. It also
    /// caches the child sliced sprites present now, so sprites added later are not shifted by
    /// UpdateDath.
    /// </summary>
    void Awake()
    {
		GameObject gb = GameObject.Find ("FightMessageMain");
	    if (gb != null) {
			fight = gb.GetComponent<FightIng>();
		}
        sst = transform.GetComponentsInChildren<UISlicedSprite>();
        
    }
	private FightIng fight;
    private UISlicedSprite[] sst;
    public void SetShakeObj(GameObject shake)
    {
        ShakeObj = shake;
    }

    //分次出手
    private bool bSplit = false;
    /// <summary>
    /// Destroys every iTween component on this object, which stops its running tweens. It walks
    /// backward through the array returned by GetComponents.
    /// </summary>
    public void SetIsSplitAttack(bool bAtt)
    {
        bSplit = bAtt;
        iTween[] allcom = gameObject.GetComponents<iTween>();
        for (int i = allcom.Length - 1; i >= 0; i--)
        {
            Destroy(allcom[i]);
        }
    }

    /// <summary>
    /// Each SetData overload only stores data; the animation starts on the next Update through
    /// nType. Fields an overload does not set keep whatever earlier calls stored.
    /// </summary>
    public void SetData(GameObject Cur, GameObject tar, Vector3 position,Vector3 NextScale ,Vector3 sScale,int type)
    {
        nType = type;
        obj = Cur;
        
        bScale = NextScale;
        Destobj = tar;
        DestPos = position;
        down = sScale;
    }
    public void SetData(GameObject Cur, Vector3 nextscale, Vector3 pos, int type)
    {
        nType = type;
        obj = Cur;
        bScale = nextscale;
        nextpos = pos;
    }

    /// <summary>
    /// A value of 1 makes the next Update show the count label for one second.
    /// </summary>
    public void SetData(int bfcount)
    {
        isbfcount = bfcount;
    }

    public void SetData(GameObject Cur, GameObject Dest, Vector3 pos,ResultData result,ActionData act, Vector3 Nextscale,Vector3 downScale,SkillData skill, int type)
    {
        hitresult = result;
        nType = type;
        obj = Cur;
        Destobj = Dest;
        bScale = Nextscale;
        DestPos = pos;
        Curskill = skill;
        Act = act;
        down = downScale;
    }
    public void SetData(ResultData result,ActionData actdata,GameObject cur,GameObject tar,SkillData skill,float time,int type)
    {
        hitresult = result;
        Act = actdata;
        obj = cur;
        Destobj = tar;
        Curskill = skill;
        this.ftime = time;
        nType = type;
    }
    //攻击者向前逻辑
    private void ShowCard()
    {
        if (obj == null)
        {
            this.nType = -1;
            return;
        }
		//修改卡牌的大小为此按钮的大小；
        TweenScale.Begin(obj, 0.2f, bScale).method = UITweener.Method.EaseInOut;
        ResetTransform(3,0.2f,0.2f);
    }

    /// <summary>
    /// 强拆展示
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowCardErupt()
    {
        UpdateDath(true);

        if (obj == null)
        {
            this.nType = -1;
            UpdateDath(false);
            yield break;
        }
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(2.0f, 2.0f, 1.0f), "time", 0.2f, "easetype", iTween.EaseType.easeInExpo));
        // Subtracting (0,0,z) zeroes only the depth, for example (30,40,7) becomes (30,40,0).
        iTween.MoveTo(obj, nextpos -new Vector3(0,0,nextpos.z), 0.2f);
        iTween.ScaleTo(obj, iTween.Hash("scale", bScale, "time", 0.1f, "delay", 0.3f, "easetype", iTween.EaseType.easeInExpo));

        yield return new WaitForSeconds(0.4f);

        if (ShakeObj!=null)
        {
            iTween.ShakePosition(ShakeObj, new Vector3(20.0f, 20.0f, 1.0f), 1.0f);
        }
        if (fuchenpre!=null)
        {
            // The effect is placed 100 units further along z than the card, at the card's x and y.
            GameObject deadeffect = Instantiate(fuchenpre, new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z + 100), Quaternion.identity) as GameObject;
            if (deadeffect!=null)
            {
                deadeffect.SetActive(true);
                Destroy(deadeffect, 1.0f);
            }
            
        }
        // The side pieces animate only when both are assigned. Each is still parked and hidden
        // separately afterwards.
        if (leftobj!=null && rightobj!=null)
        {
            leftobj.SetActive(true);
            rightobj.SetActive(true);
            iTween.MoveTo(leftobj, new Vector3(-100.0f, 0.0f, -100), 0.2f);
            iTween.MoveTo(rightobj, new Vector3(100.0f, 0.0f, -100), 0.2f);
            iTween.ShakePosition(leftobj, iTween.Hash("x", 10.0f, "y", 10.0f, "z", 10.0f, "time", 1.0f, "delay", 0.2f));
            iTween.ShakePosition(rightobj, iTween.Hash("x", 10.0f, "y", 10.0f, "z", 10.0f, "time", 1.0f, "delay", 0.2f));

        }
       
        yield return new WaitForSeconds(0.7f);

        if (leftobj!=null)
        {
            leftobj.transform.position = new Vector3(-750, 0, -100);
            leftobj.SetActive(false);
        }
        if (rightobj!=null)
        {
            rightobj.transform.position = new Vector3(750, 0, -100);
            rightobj.SetActive(false);
        }
        UpdateDath(false);
        

    }

    private IEnumerator ShowCardBaojiCount()
    {
        if (bafacount!=null)
        {
            bafacount.SetActive(true);
        }
        yield return new WaitForSeconds(1);
        if (bafacount!=null)
        {
            bafacount.SetActive(false);
        }

        
    }
  
    //击飞逻辑
    public void SetHitShow(int nSelf)
    {
        // An nSelf of 0 moves the card 50 units down and any other value moves it 50 up, over 0.2
        // s. The position reset then runs over 0.3 s after a 0.2 s delay.
        int nNum = nSelf == 0? -50:50;
        Vector3 dest = gameObject.transform.position;
        iTween.MoveTo(gameObject, new Vector3(dest.x, dest.y + nNum ,dest.z), 0.2f);
        ResetTransform(2,0.3f,0.2f);
    }
    /// <summary>
    /// 攻击者 贴近动画++ 触发动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowActForHit()
    {

        yield return new WaitForSeconds(1.5f);
        fight.ProcessHit(hitresult, Act, obj, Destobj, Curskill);

        if (Destobj!=null && hitresult.bStatus==false)
        {
            Vector3 scale = Destobj.transform.localScale;
			iTween.ScaleTo (Destobj, iTween.Hash ("scale", new Vector3(scale.x - 0.1f, scale.y - 0.1f, scale.z), "time", 0.1f, "easetype", iTween.EaseType.linear));
            
			iTween.ScaleTo (Destobj, iTween.Hash ("scale", scale, "time", 0.1f,"delay",0.2f,"easetype", iTween.EaseType.linear));
        }
    }

   
    /// <summary>
    /// 防御者或者己方被打动画 upHit (c#)  skillatkdef hurt1 (as3)
    /// </summary>
    public void ShowMissAction()
    {
        
		Vector3 dest = gameObject.transform.position;
		iTween.MoveTo(gameObject, new Vector3(dest.x - 120.0f,dest.y,dest.z), 0.2f);
        ResetTransform(2, 0.15f, 0.15f);
    }

    /// <summary>
    /// 撞击者回归动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowCardbyClose()
    {

        if (obj != null)
        {
            UpdateDath(true);
            Vector3 localpos = obj.transform.position;
            // Only depth changes here; x and y stay where the card currently is.
            iTween.MoveTo(obj, iTween.Hash("position", new Vector3(localpos.x, localpos.y, DestPos.z - 20), "time", 0.05f, "easetype", iTween.EaseType.easeInExpo));
            yield return new WaitForSeconds(0.05f);
            iTween.ScaleTo(obj, iTween.Hash("scale", bScale, "time", 0.2f, "easetype", iTween.EaseType.easeInCubic));
            iTween.MoveTo(obj, iTween.Hash("position", new Vector3(DestPos.x, DestPos.y, 0), "time", 0.2f, "easetype", iTween.EaseType.easeInCubic));
            iTween.RotateTo(obj, iTween.Hash("rotation", new Vector3(0, 0, 30), "time", 0.2f, "easetype", iTween.EaseType.easeInCubic));
            
            iTween.RotateTo(obj, iTween.Hash("rotation", new Vector3(0, 0, -30), "time", 0.1f, "easetype", iTween.EaseType.easeInCubic, "delay", 0.3f));
            iTween.ScaleTo(obj, iTween.Hash("scale", down, "time", 0.1f, "easetype", iTween.EaseType.easeInCubic, "delay", 0.3f));
            yield return new WaitForSeconds(0.4f);
            if (hitresult.bStatus == false && Destobj!=null)
            {
                iTween.ScaleTo(Destobj, new Vector3(0.5f,0.5f,1), 0.2f);

            }
            
      
            GameObject deadeffect = Instantiate(fuchenpre, new Vector3(obj.transform.position.x , obj.transform.position.y , obj.transform.position.z+100), Quaternion.identity) as GameObject;
            if (deadeffect != null)
            {
                deadeffect.SetActive(true);
                Destroy(deadeffect, 1.0f);
            }
		
		fight.ProcessHit(hitresult,Act,obj,Destobj,Curskill);
		
        yield return new WaitForSeconds(0.2f);
		if(bSplit)
		{
			obj.SetActive(false);
		}
  
        ResetTransform(0,0.1f,0f);
        if (Destobj!=null)
        {
            // The target must carry its own CardScale, whose saved pose decides where its scale
            // returns.
            Destobj.GetComponent<CardScale>().ResetTransform(3,0.1f,0.0f);
        }
        }
        
        UpdateDath(false);


    }
    /// <summary>
    /// 撞击后回归的动画
    /// </summary>
    /// <param name="hitscale"></param>

    public void SetShowCloseHit(Vector3 hitscale)
    {
        iTween.ScaleTo(gameObject, hitscale, 0.2f);
        ResetTransform(3,0.2f,0.3f);

    }
    /// <summary>
    /// 重置 整张牌的 transform 组件
    /// </summary>
    public void ResetTransform(int nType,float ftime,float delay)
    {
        if (nType == 1 || nType == 0)
        {
            if (bSpecial)
            {
                iTween.RotateTo(gameObject, iTween.Hash("rotation", vecSpeRotate, "time", ftime,"delay",delay, "easetype", iTween.EaseType.linear));
            }
            else
            {
                iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(fRotateX, fRotateY, fRotateZ), "time", ftime, "delay", delay, "easetype", iTween.EaseType.linear));
            }    
        }
		if(nType ==2 || nType == 0)
        {
            if (bSpecial)
            {
                iTween.MoveTo(gameObject, iTween.Hash("position", vecSpePos - new Vector3(0, 0, vecSpePos.z), "time", ftime, "delay", delay, "easetype", iTween.EaseType.linear));
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(fPosX, fPosY, 0), "time", ftime, "delay", delay, "easetype", iTween.EaseType.linear));
            }
            
		}
        
        if (nType == 3 || nType ==0)
        {
            if (bSpecial)
            {
                iTween.ScaleTo(gameObject, iTween.Hash("scale", vecSpeScale, "time", ftime, "delay", delay, "easetype", iTween.EaseType.linear));
            }
            else
            {
                iTween.ScaleTo(gameObject, iTween.Hash("scale", GetLocalScale(), "time", ftime, "delay", delay, "easetype", iTween.EaseType.linear));
            }
        }
    }
    /// <summary>
    /// 卡牌按顺序 落下
    /// </summary>
    /// <returns></returns>
    IEnumerator CardDown()
    {
        nextpos = nextpos - new Vector3(0, 0, nextpos.z);
        if (obj != null)
        {
            if (nextpos.x < -10)
            {
                nextpos.x = -250;
            }
            if (nextpos.x > 10)
            {
                nextpos.x = 250;
            }
            if (nextpos.x > -10 && nextpos.x < 10)
            {
                nextpos.x = 0;

            }
            GameObject fucheneffect = (GameObject)Instantiate(fuchenpre, new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z - 100), Quaternion.identity);
            if (fucheneffect != null)
            {
                fucheneffect.SetActive(true);
            }
            
            // Scale is tweened on this component's object while position is tweened on obj.
            iTween.ScaleTo(gameObject, iTween.Hash("scale", bScale, "time", 0.3f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(obj, iTween.Hash("position", nextpos, "time", 0.3f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(fucheneffect, iTween.Hash("position", nextpos, "time", 0.3f, "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(0.3f);
			Destroy (fucheneffect);

            // Storing the landed pose here is what later ResetTransform calls in non-special mode
            // return to.
            SetLocalPos(nextpos);
            obj.transform.position = nextpos;
            SetLocalScale(gameObject.transform.localScale);
            SetLocalRotate(gameObject.transform.rotation);
        }
        else
        {
            nType = -1;
        }
    }

    /// <summary>
    /// At most one animation request and one label request are handled per frame. Resetting the
    /// fields after dispatch stops a coroutine from being started again on every following frame.
    /// </summary>
    void Update()
    {
        if (nType != -1)
        {
            switch (nType)
            {
                case 1://攻击者向前逻辑
                    ShowCard();
                    break;
                case 2://撞击者回归动画
                    StartCoroutine(ShowCardbyClose());
                    break;
                case 3://卡牌按顺序 落下
                    StartCoroutine(CardDown());
                    break;
                case 4://强拆展示
                    StartCoroutine(ShowCardErupt());
                    break;
                case 5://攻击者 贴近动画++ 触发动画
                    StartCoroutine(ShowActForHit());
                    break;
            }
            nType = -1;
        }
		if (isbfcount != -1)
		{
            if (isbfcount == 1)
            {
                StartCoroutine(ShowCardBaojiCount());
            }
			isbfcount = -1;
		}

    }
}
