/*
 * Drives the new-character screen: choosing a sex swaps the three head sprites between the nan and
 * nv sets, and dragging the panel makes the centred head's sprite name set myTouxiang, with the
 * other heads dimmed. Clicking a card sends CreatePlayer_C2S through AllMessage. Update then polls
 * two LocatValue flags and clears each after handling it. IsCongmingming returns to the selection
 * panels. IsNoCongmingming shows the drawn card and plays the ChouKa animation, and the Game scene
 * is loaded three seconds later.
 */
using UnityEngine;
using System.Net.Sockets;
using JsonFx.Json;

public class SelectRole : MonoBehaviour {
    public UISprite nan01, nan02, nan03;

    
    public Transform anchor;
    public Transform xuanzePanel;
    public Transform ChoukaPanel;


    public Transform boys;
    public Transform girls;


    
     /// <summary>
     /// Holds the three head sprites in panel order so DragFinished can compare each one with the
     /// centred head's name; Awake fills it.
     /// </summary>
     private  UISprite[] currentSprites = new UISprite[3];

     public UITexture kapai;

     public UITexture kapaikuang;

    public Transform Choudao;


    public Animation ChoudaoAnimaition;

     public int SelectCardId;
     public string myTouxiang;
     public int mySex;
     public int myCardID;

    private  CommonData common;
    private LoadData Load_Data;
    private readonly Color grayColor = new Color(77, 77, 77, 255);
    private readonly Color lightColor = new Color(255, 255, 255, 255);
    private LocatValue playerValue;
     private AllMessage xAllMessage;
     /// <summary>
     /// Stays true until NoCongmingming records waitTime, which holds back the scene change in
     /// Update until the card animation has had three seconds.
     /// </summary>
     private bool waitForZhuye=true;
    private float waitTime=0;

    public UISprite spriteBoy, spriteGirl;

    public UIDraggablePanel draggablePanel;
    public UICenterOnChild centerOnChold;
    public CardShow cardShow;
    public Socket mySock;

    private GameObject msgManager;

    void Awake()
    {
        currentSprites[0] = nan01;
        currentSprites[1] = nan02;
        currentSprites[2] = nan03;

        // Default head code, used until a drag or a sex choice calls SetMyHead.
        myTouxiang = "102";

        msgManager = GameObject.Find("DontDestory");
    }

	// Use this for initialization
	void Start () {
        GameObject obj = GameObject.Find("DontDestory");
        common = GameObject.Find("DontDestory").GetComponent<CommonData>();
        Load_Data = GameObject.Find("DontDestory").GetComponent<LoadData>();
        xAllMessage = GameObject.Find("MessageTaget").GetComponent<AllMessage>();
        playerValue = obj.GetComponent<LocatValue>();
        
        // Registers DragFinished so the chosen head is re-read each time a drag on the panel
        // stops.
        draggablePanel.onDragFinished += new UIDraggablePanel.OnDragFinished(DragFinished);
    }

    // Update is called once per frame
    void Update()
    {
        if (!waitForZhuye && Time.time - waitTime > 3f)
        {
            ///直接首次进入主页面
            PlayerPrefs.SetInt("FirstLogin", 0);
            Application.LoadLevel("Game");
        }

		// Each flag is reset right after its handler runs, so one response from elsewhere triggers
		// one panel change.
		if (playerValue.IsCongmingming == true) 
		{
			ResChouka();
            playerValue.IsCongmingming = false;
		}
		
		if (playerValue.IsNoCongmingming == true) 
		{
			NoCongmingming();
            playerValue.IsNoCongmingming = false;
		}
	}

    public void ShowGetCard()
    {
        anchor.gameObject.SetActive(false);       
        xuanzePanel.gameObject.SetActive(false);        
        ChoukaPanel.gameObject.SetActive(true);       
    }

    //卡牌点击
    void CardClicked(GameObject ObjId)
    {
        PlayerPrefs.SetInt("ISFirstShenggongfangYousuoKaiqi", 0);
        // The card id is parsed from the clicked object's name, so those objects must be named
        // with integers, or int.Parse throws; an id of 0 sends no request.
        SelectCardId = int.Parse(ObjId.name);
        if (SelectCardId != 0)
        {
            xAllMessage.MsgPass(MessageAll.CreatePlayer_C2S);
            PlayerPrefs.SetInt("FirstLogin", 1);
        }
    }
    void ResChouka()
    {
        Choudao.gameObject.SetActive(false);
        ChoukaPanel.gameObject.SetActive(false);

        anchor.gameObject.SetActive(true);
        xuanzePanel.gameObject.SetActive(true);      
    }
    //卡牌抽出后播放动画
    void NoCongmingming()
    {
        Choudao.gameObject.SetActive(true);
        ChoukaPanel.gameObject.SetActive(false);

        //显示卡牌
        cardShow.Initial(SelectCardId);

        //播放动画
        ChoudaoAnimaition.animation.Play("ChouKa");

        // Starts the three-second wait that Update measures against Time.time.
        waitTime = Time.time;
        waitForZhuye = false;
    }

    void ChooseSex(GameObject sexObj)
    {
        // Only the two button names change mySex and the sprite set; any other name leaves both
        // unchanged but still re-reads the centred head.
        if (sexObj.name == "btnSelBoy")
        {
            mySex = 0;
            nan01.spriteName = "nan01";
            nan02.spriteName = "nan02";
            nan03.spriteName = "nan03";

            spriteBoy.transform.localScale = new Vector3(140, 140, 1);
            spriteGirl.transform.localScale = new Vector3(100, 98, 1);
        }
        if (sexObj.name == "btnSelGirl")
        {
            mySex = 1;
            nan01.spriteName = "nv01";
            nan02.spriteName = "nv02";
            nan03.spriteName = "nv03";

            spriteBoy.transform.localScale = new Vector3(96, 98, 1);
            spriteGirl.transform.localScale = new Vector3(160, 158, 1);

        }


        // Re-reading after the swap keeps myTouxiang matched to the new set: with nan02 centred,
        // choosing the girl button renames it nv02 and SetMyHead gives "202".
        string head = centerOnChold.centeredObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName;
        SetMyHead(head);
    }

    void DragFinished()
    {
        string head = centerOnChold.centeredObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName;
        SetMyHead(head);
        // The sprite whose name equals the centred head gets full alpha and the other two 0.4; for
        // example, with nan03 centred, nan01 and nan02 fade.
        foreach (var obj in currentSprites)
        {
            if (obj.spriteName == head)
            {
                obj.alpha = 1;
            }
            else
            {
                obj.alpha = 0.4f;
            }
        }
    }

    /// <summary>
    /// Maps a head sprite name to its code; an unknown name falls back to "101", the same code as
    /// nan01.
    /// </summary>
    private void SetMyHead(string head)
    {
        switch (head)
        {
            case "nan01":
                myTouxiang = "101";
                break;
            case "nan02":
                myTouxiang = "102";
                break;
            case "nan03":
                myTouxiang = "103";
                break;

            case "nv01":
                myTouxiang = "201";
                break;
            case "nv02":
                myTouxiang = "202";
                break;
            case "nv03":
                myTouxiang = "203";
                break;
            default:
                myTouxiang = "101";
                break;
        }
    }
}
