/*
 * Runs the mail screen. It lists each entry of the shared player mail list as a row, shows the
 * body and attached goods of a clicked mail, and checks and sends new mails and replies through
 * the MsgSendMail component on the mailMessageMain object. Start finds the components on the
 * DontDestory object and draws the list. Update then polls flags, counters and result codes held
 * in shared objects, and redraws or shows a message box when they change. Clicking a row sends a
 * read request; RefrushMailContent later reads the first myMailContent entry and then clears it.
 * SetMailActive switches between the list, content and compose panels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using System.Timers;

public class Mail : MonoBehaviour {
	/// <summary>
	/// Template cloned once per mail by RefrushMail. Each clone must have Label_name,
	/// Label_neirong, Texture_TouXiang, Button_delete and "Sprite (tuodongtiao)" children, plus
	/// Press and UIButton components. Without them the row setup throws a NullReferenceException.
	/// </summary>
	public GameObject mailPrefab;
	public Transform itemMailFather ;
	public GameObject mailContent ;
	public GameObject mailReply ;
	
	/// <summary>
	/// The list, content and compose panels that SetMailActive shows for values 0, 1 and 2.
	/// ObjShouxin is only hidden by this class and checked by FanhuiJiemia.
	/// </summary>
	public GameObject objGetMail ;
	public GameObject objMailContent ;
	public GameObject objReplyMail ;
	public GameObject ObjShouxin ;
	public GameObject msgObj ;

	/// <summary>
	/// RefrushMailContent shows lingquButton, the claim button, only for system mails with a
	/// nonzero attachment ID. For other mails it shows huifuButton, the reply button.
	/// </summary>
	public GameObject lingquButton;
	public GameObject huifuButton;
	
	UIGrid gridMail ;
	/// <summary>
	/// Rows created by RefrushMail, kept so that the next refresh can destroy them before it
	/// rebuilds the list.
	/// </summary>
	public List<GameObject> allMails;
	public GameObject wupin1 ;
	public GameObject wupin2 ;
	public GameObject wupin3 ;

	public GameObject xinxiangButton;
	public GameObject faxinButton;
	public GameObject objTip;

	public UITexture Goods1;
	public UITexture Goods2;
	public UITexture Goods3;
	public UILabel GoodsNum1;
	public UILabel GoodsNum2;
	public UILabel GoodsNum3;
	/// <summary>
	/// Type, count and ID of up to three attachments of the open mail, filled by
	/// RefrushMailContent. GetMailItem sums eNum by eType, with 1 for cards, 2 for items and 3 for
	/// equipment.
	/// </summary>
	int[] eType = new int[3];
	int[] eNum = new int[3];
	int[] eID = new int[3];

	public GameObject playerInfoShow;
	public GameObject getMail;

	LocatValue playerValue ;
	LoadData loadData;
	ComChainingDate comDate;
	CommonData comDateMsgBox;

	MsgReceipt msgReceiptMgr;
	MsgSendMail msgSendMail;
	GameObject messageMain ;

	/// <summary>
	/// -1 means there is no reply target. MailContentReply refuses to open a reply while the value
	/// is -1, and a sent reply resets it to -1.
	/// </summary>
	long currReplyId = -1;
	
	CommonButton xCommonButton ;
	
	/// <summary>
	/// Nonzero means a reply to currReplyId, sent as Mail_Send_C2S. Zero means a new mail to a
	/// typed name, sent as Mail_WriteMail_C2S. WriteMail sets it to 0 and MailContentReply sets it
	/// to 1.
	/// </summary>
	int writeReplyMail;
	/// <summary>
	/// Last seen size of myMailValue. Update rebuilds the list when the size differs while the list
	/// panel is active.
	/// </summary>
	int currMailCounter;
	int currMailContentCounter;
	/// <summary>
	/// Name of the clicked row, which is the mail ID. Null means no mail is waiting to be drawn.
	/// RefrushMailContent sets it back to null after drawing.
	/// </summary>
	public string clickReadMailId;
	string currReplyName;
	string inputSentContent;
	UIInput inputSent;

	public UIScrollBar ScrollBar;
	
	/// <summary>
	/// The mailMessageMain and DontDestory objects must exist when Start runs, since their
	/// components are used without null checks.
	/// </summary>
	public void Start () {
		writeReplyMail = 1;
		if (itemMailFather != null)
		{
			//获取字段绑定的对象
			gridMail = itemMailFather.GetComponent<UIGrid> ();//获取大的物体组件MailScrollView
			
		}
		messageMain = GameObject.Find ("mailMessageMain");//获取message脚本	
		msgSendMail = messageMain.GetComponent<MsgSendMail>();
		GameObject dontDesObj = GameObject.Find ("DontDestory");
		playerValue = dontDesObj.GetComponent<LocatValue> ();
		loadData = dontDesObj.GetComponent<LoadData> ();
		msgReceiptMgr = dontDesObj.GetComponent<MsgReceipt> ();
		comDate = dontDesObj.GetComponent<ComChainingDate>();
		comDateMsgBox = dontDesObj.GetComponent<CommonData>();
		xCommonButton = dontDesObj.GetComponent<CommonButton>();
		clickReadMailId = null;

		currMailContentCounter = -1;

		// The reply target and the visible panel come from ComChainingDate rather than from
		// defaults. gMailState picks the panel through SetMailActive.
		currReplyId = comDate.gMailReplyId;
		currReplyName = comDate.gMailReplyName;
		// Recording the count here keeps Update from rebuilding the list again right after this
		// Start call has drawn it.
		currMailCounter = playerValue.myMailValue.Count;
		Debug.Log(currMailCounter);

		SetMailActive(comDate.gMailState);


		RefrushMail ();
	}

	/// <summary>
	/// Each handled flag or result code is reset after use, so its redraw or message box happens
	/// only once.
	/// </summary>
	void Update(){
		
		// IsMailMsgGo asks for a redraw of the pending mail's content, and it is reset once that
		// redraw is done.
		if(ComChainingDate.mIns.IsMailMsgGo){
			RefrushMailContent(clickReadMailId);
			ComChainingDate.mIns.IsMailMsgGo = false;
		}

		//阅读邮件
		if(currMailCounter != playerValue.myMailValue.Count && objGetMail.activeSelf ){
			currMailCounter = playerValue.myMailValue.Count;
			RefrushMail ();
		}
		//邮件内部界面
		if(currMailContentCounter != playerValue.myMailContent.Count && clickReadMailId != null&&objMailContent.activeSelf ){
			InitMailJiemian();
			currMailCounter = playerValue.myMailContent.Count;
			RefrushMailContent (clickReadMailId);
		}
		//发件返回处理函数
		if (comDate.gSentMailResult!=-1)
		{
			// Result 0 shows the MailSendOK text, 1 shows MailSendFail, 2 shows NoZhangHao and 3
			// shows a fixed literal. Any other value shows nothing, but every value other than -1
			// is consumed.
			switch(comDate.gSentMailResult)
			{
			case 0:
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.MailSendOK].Content,null,null);
				break;
			case 1:
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.MailSendFail].Content,null,null);
				break;
			case 2:
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.NoZhangHao].Content,null,null);
				break;
				case 3:
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"对方邮箱已满",null,null);
				break;
			default:
				break;
			}
			comDate.gSentMailResult=-1;
		}
		//处理邮件界面的初始化
		if(comDate.IsInitMailObj){
			objGetMail.SetActive(true);
			objReplyMail.SetActive(false);
			ObjShouxin.SetActive(false);
			objMailContent.SetActive(false);
			objTip.SetActive(true);
			getMail.SetActive(true);
			comDate.IsInitMailObj = false;
		}
		//邮件中领取邮件的返回
		if(comDate.IGetmailResult == 1){
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"背包已满,领取失败!",null,null);
			comDate.IGetmailResult = -1;
		}
	}

	/// <summary>
	/// Rebuilds the list from scratch. It destroys the old rows, then clones mailPrefab for each
	/// myMailValue entry in order. Each row is named with its mail ID, so ReadCurrMail and
	/// DelMailBtn can recover the ID from the clicked object.
	/// </summary>
	void RefrushMail( )
	{
		//先释放所有子结点
		for (int j = 0; j < allMails.Count; j ++)
		{
			// DestroyImmediate removes the old rows before the new ones are parented under the
			// grid.
			DestroyImmediate (allMails [j]);
		}
		allMails.Clear ();
		
		//动态创建预设物体
		for( int i = 0 ; i < playerValue.myMailValue.Count ; ++i ){
			
			GameObject itemMail = Instantiate(mailPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			itemMail.name = playerValue.myMailValue[i].id;//被点击时要找到对应的ID
			//获取邮件数据表中的发件人和主题

			MailData thisMail = GetMail(playerValue.myMailValue[i].sign);
			// Sign 21 mails show the server's sender name and title; all other mails show the
			// table's sender and topic.
			if(playerValue.myMailValue[i].sign != 21){
				itemMail.transform.FindChild("Label_name").GetComponent<UILabel>().text = thisMail.m_strSender;
				itemMail.transform.FindChild("Label_neirong").GetComponent<UILabel>().text = thisMail.m_strTopic;
			}else{
				itemMail.transform.FindChild("Label_name").GetComponent<UILabel>().text = playerValue.myMailValue[i].senderName;
				itemMail.transform.FindChild("Label_neirong").GetComponent<UILabel>().text = playerValue.myMailValue[i].title;
			}

			FriendsValue friendtemp = new FriendsValue();
			
			// Only senders found in the friend list get an avatar, taken from their main card's
			// icon. Other rows keep the prefab's texture.
			if(playerValue.GetFriendsValueByName(playerValue.myMailValue[i].senderName,ref friendtemp)){
				CardData cardinfo = new CardData();
				if(loadData.GetCard(friendtemp.mainCardID, out cardinfo)){
					itemMail.transform.FindChild("Texture_TouXiang").GetComponent<UITexture>().mainTexture = Resources.Load(ClientGlobe.RP_FACE  + cardinfo.strIcon) as Texture2D;
				}
			}
			 

			// Presses on the row and on its delete button are sent to messageMain rather than
			// handled by the row itself.
			itemMail.transform.FindChild("Button_delete").GetComponent<Press>().target = messageMain;
			itemMail.GetComponent<Press>().target = messageMain;
			
			itemMail.GetComponent<UIButton>().tweenTarget = itemMail.transform.FindChild("Sprite (tuodongtiao)").gameObject;
			itemMail.transform.parent = itemMailFather;
			// The scale is reset to 1 after reparenting, so the parent's scale does not distort
			// the row.
			itemMail.transform.localScale = new Vector3(1f,1f,1f);
			itemMail.gameObject.SetActive(true);//否则显示错乱
			
			// Each row sets the flag again; the grid lays out all children when it next updates.
			gridMail.repositionNow = true;//重排条
			gridMail.sorted =true;
			//保存
			allMails.Add (itemMail);	
		}
		//默认设置滚动条至顶端
		ScrollBar.scrollValue = 0;
	}

	/// <summary>
	/// Back button. If the reply, content or receive panel is open, it returns to the list; from
	/// the list itself it leaves for the main scene.
	/// </summary>
	private void FanhuiJiemia()
	{
		if(objReplyMail.active || objMailContent.active || ObjShouxin.active)
		{
			InitMail();
		}
		else
		{
			ManagerController.my.Go(scentype.zhuye, "zhuye", 0);
		}
	}

	//初始化邮件界面
	void InitMail()
	{
		objGetMail.SetActive(true);
		objReplyMail.SetActive(false);
		ObjShouxin.SetActive(false);
		objMailContent.SetActive(false);
		objTip.SetActive(true);
		getMail.SetActive(true);
		ManagerController.my.UserMessage.SetActive(true);
	}

	/// <summary>
	/// Scans every MailList value for one whose m_nID equals id and returns the first match, or
	/// null if none matches. The dictionary key is not used.
	/// </summary>
	MailData GetMail( int id )
	{
		foreach(KeyValuePair<int,MailData> _MailData in loadData.MailList)
		{
			if(_MailData.Value.m_nID == id)
			{
				return _MailData.Value;
			}
		}
		return null;
	}
	
	//从服务器获取物品信息
	public void RefrushMailContent( string idValue)
	{
		// Fills the content panel for idValue from the first myMailContent entry. When that list
		// is empty nothing happens and clickReadMailId stays set, so Update can try again. index
		// counts the goods slots filled so far.
		int index = 0;
		//显示正文
		if (playerValue.myMailContent.Count > 0)
		{
			//从数据表中获得邮件的数据
			for (int n =0; n < playerValue.myMailValue.Count;n++)
			{
				// If no summary row matches, the labels keep their old text, but the attachment
				// and reply-button handling below still runs.
				if (playerValue.myMailValue[n].id  == idValue)
				{
					MailData thisMail = GetMail(playerValue.myMailValue[n].sign);

					// Table-defined mails show the table's text. The reply target still comes from
					// the mail content, as for other mails.
					if(playerValue.myMailValue[n].sign != 21 ){
						mailContent.transform.FindChild("Label(fajianren)").GetComponent<UILabel>().text = thisMail.m_strSender;
						currReplyName = thisMail.m_strSender;
						mailContent.transform.FindChild("Label(zhuti)").GetComponent<UILabel>().text = thisMail.m_strTopic;
						mailContent.transform.FindChild("Label(neirong)").GetComponent<UILabel>().text = thisMail.m_strContent;
						currReplyId = playerValue.myMailContent[0].senderPID;
						break;
					}
					mailContent.transform.FindChild("Label(fajianren)").GetComponent<UILabel>().text = playerValue.myMailValue[n].senderName;
					currReplyName = playerValue.myMailValue[n].senderName;
					mailContent.transform.FindChild("Label(zhuti)").GetComponent<UILabel>().text = playerValue.myMailValue[n].title ;
					mailContent.transform.FindChild("Label(neirong)").GetComponent<UILabel>().text = playerValue.myMailContent[0].mailContent;
					currReplyId = playerValue.myMailContent[0].senderPID;
					break;
				}
			}
			//判断是否添加物品// 否的话内部信息简化至邮件内部
			msgSendMail.getMailItem = playerValue.myMailContent[0].id;

			// Attachments are read only when the sender name equals this fixed literal, and
			// mailItem must then hold at least three entries. For any other sender the slots are
			// hidden and the reply button is shown.
			if(currReplyName == "西游斗创世系统"){
				for (int j = 0 ;j <3;j++)
				{
					eType[j] = 0;
					eID[j] = 0;
					eNum[0] = 0;
				}
				for(int i = 0; i < 3;i ++)
				{
					eType[i] = playerValue.myMailContent [0].mailItem [i].type;
					eNum[i] = playerValue.myMailContent [0].mailItem [i].num;
					eID[i] = playerValue.myMailContent [0].mailItem [i].id;
					Debug.Log(eType[i]+"   "+eNum[i]+"    "+eID[i]);

					// The reset above zeroes all IDs, so on the first pass this test depends only
					// on eID[0]. For example, IDs 0, 5, 0 hide the slots at i = 0, and then i = 1
					// shows the claim button and one slot.
					if(eID[0] == 0 && eID[1] == 0 && eID[2] == 0){
						InitMailJiemian();
					}
					// Each nonzero ID is looked up as a card, then as an item, then as equipment.
					// Every table that knows the ID fills the next free slot and advances index.
					if (eID[i] != 0)
					{
						lingquButton.SetActive(true);
						huifuButton.SetActive(false);
						//根据ID找到相应的数据
						CardData cardInfo = new CardData();
						if(loadData.GetCard(eID[i],out cardInfo))
						{
							
							if( index == 0)
							{
								Debug.Log("cardInfo.strImg"+cardInfo.strImg);
								Goods1.mainTexture = Resources.Load(ClientGlobe.RP_FACE+cardInfo.strIcon) as Texture2D;
								GoodsNum1.text = "X"+eNum[i].ToString();
							}
							if(index == 1)
							{
								Goods2.mainTexture = Resources.Load(ClientGlobe.RP_FACE+cardInfo.strImg) as Texture2D;
								GoodsNum2.text = "X"+eNum[i].ToString();
							}
							if(index == 2)
							{
								Goods3.mainTexture= Resources.Load(ClientGlobe.RP_FACE+cardInfo.strImg) as Texture2D;
								GoodsNum3.text = "X"+eNum[i].ToString();
							}
							index ++;
						}
						ItemData itemInfo = new ItemData();
						if(loadData.GetItem( eID[i],out itemInfo))
						{
							if(index == 0)
							{
								Goods1.mainTexture = Resources.Load(ClientGlobe.RP_TOOL + itemInfo.strIcon) as Texture2D;
								GoodsNum1.text = "X"+eNum[i].ToString();
							}
							if(index == 1)
							{
								Goods2.mainTexture = Resources.Load(ClientGlobe.RP_TOOL + itemInfo.strIcon) as Texture2D;
								GoodsNum2.text = "X"+eNum[i].ToString();
							}
							if(index == 2)
							{
								Goods3.mainTexture = Resources.Load(ClientGlobe.RP_TOOL + itemInfo.strIcon) as Texture2D;
								GoodsNum3.text = "X"+eNum[i].ToString();
							}
							index ++;
						}
						EquipData equipInfo = new EquipData();
						// Equipment images load from the equip folder by strImg, while items load
						// from the tool folder by strIcon.
						if(loadData.GetEquip( eID[i],out equipInfo))
						{
							if(index == 0)
							{
								Goods1.mainTexture = Resources.Load(ClientGlobe.RP_EQUIP + equipInfo.strImg) as Texture2D;
								GoodsNum1.text = "X"+eNum[i].ToString();
							}
							if(index == 1)
							{
								Goods2.mainTexture= Resources.Load(ClientGlobe.RP_EQUIP + equipInfo.strImg) as Texture2D;
								GoodsNum2.text = "X"+eNum[i].ToString();
							}
							if(index == 2)
							{
								Goods3.mainTexture = Resources.Load(ClientGlobe.RP_EQUIP + equipInfo.strImg) as Texture2D;
								GoodsNum3.text = "X"+eNum[i].ToString();
							}
							index ++;
						}
						// Slot visibility follows index. For example, two resolved attachments
						// give index 2, which shows wupin1 and wupin2 and hides wupin3. An ID that
						// no table knows leaves index unchanged.
						if(index == 0)
						{
							wupin1.SetActive(false);
							wupin2.SetActive(false);
							wupin3.SetActive(false);
						}
						if(index == 1)
						{
							wupin1.SetActive(true);
							wupin2.SetActive(false);
							wupin3.SetActive(false);
						}
						if(index == 2)
						{
							wupin1.SetActive(true);
							wupin2.SetActive(true);
							wupin3.SetActive(false);
						}
						if(index == 3)
						{
							wupin1.SetActive(true);
							wupin2.SetActive(true);
							wupin3.SetActive(true);
						}
					}
				}
				
			}
			else
			{
				// Mails from other senders have no goods here: the three slots and the claim
				// button are hidden, and the reply button is shown.
				wupin1.SetActive(false);
				wupin2.SetActive(false);
				wupin3.SetActive(false);
				lingquButton.SetActive(false);
				huifuButton.SetActive(true);

			}
			// Clearing both the consumed content and the pending ID stops Update's content check
			// from firing again until the next click.
			playerValue.myMailContent.Clear();
			clickReadMailId = null;
		}

	}
	
	/// <summary>
	/// Hides the goods slots and the claim button; the reply button is left as it is.
	/// </summary>
	void InitMailJiemian()
	{
		wupin1.SetActive(false);
		wupin2.SetActive(false);
		wupin3.SetActive(false);
		lingquButton.SetActive(false);
	}
	
	/// <summary>
	/// Send button. A nonzero writeReplyMail replies to msgSendMail.replyId; zero sends a new mail
	/// to the name typed in Input_shoujianren. Any failed check shows a message and returns without
	/// clearing the inputs.
	/// </summary>
	private void FaSongMail()
	{
		if (writeReplyMail != 0)
		{
			//邮件主题
			inputSent = mailReply.transform.FindChild("Input_zhuti").GetComponent<UIInput>() ;
			//邮件主题内容
			inputSentContent = mailReply.transform.FindChild("Input_neirong").GetComponent<UIInput>().text ;
			// Replies check only the title and content, because the recipient comes from replyId.
			if(inputSent.text ==  string.Empty)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.TitleEmpty].Content,null,null);
				return;
			}
			if(inputSentContent ==  string.Empty)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.ContentEmpty].Content,null,null);
				return;
			}
			
			// FilterStr deletes sensitive-word matches, so a shorter result means something was
			// removed. For example, a 10-character title that filters down to 8 characters is
			// rejected and the title box is cleared.
			msgSendMail.replyTitle = FilterStr(inputSent.text);
			if (inputSent.text.ToString().Length != msgSendMail.replyTitle.Length)
			{
				
				mailReply.transform.FindChild("Input_zhuti").GetComponent<UIInput>().text = string.Empty;
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"邮件主题含有敏感词!\n请重新输入",null,null);
				return;
			}
			msgSendMail.replyContent = FilterStr(inputSentContent);
			if (inputSentContent.Length != msgSendMail.replyContent.Length)
			{
				mailReply.transform.FindChild("Input_neirong").GetComponent<UIInput>().text = string.Empty;
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"邮件内容含有敏感词!\n请重新输入",null,null);
				return;
			}
			
			//发送请求给服务器	
			currReplyId = -1;
			// currReplyId was reset just above, so another reply needs a mail to be opened again.
			// The success box appears straight after sending, before any server answer.
			msgSendMail.MsgSendToSever(MessageAll.Mail_Send_C2S);
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"发送成功",null,null);
		}
		else
		{

			inputSent = mailReply.transform.FindChild("Input_zhuti").GetComponent<UIInput>() ;
			inputSentContent = mailReply.transform.FindChild("Input_neirong").GetComponent<UIInput>().text ;
			msgSendMail.sendName = mailReply.transform.FindChild("Input_shoujianren").GetComponent<UIInput>().text ;
			// A new mail also needs a non-empty recipient name that differs from the player's own
			// name.
			if(msgSendMail.sendName == null ||msgSendMail.sendName.Length == 0)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.ReceiverEmpty].Content,null,null);
				return;
			}
			if(msgSendMail.sendName == playerValue.myName)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"自己不能发给自己",null,null);
				return;
			}
			if(inputSent.text == null ||inputSent.text.Length == 0 )
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.TitleEmpty].Content,null,null);
				return;
			}
			if(inputSentContent == null ||inputSentContent.Length == 0)
			{
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.ContentEmpty].Content,null,null);
				return;
			}
			
			msgSendMail.replyTitle = FilterStr(inputSent.text);
			if (inputSent.text.ToString().Length != msgSendMail.replyTitle.Length)
			{
				mailReply.transform.FindChild("Input_zhuti").GetComponent<UIInput>().text = string.Empty;
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"邮件主题含有敏感词!\n请重新输入",null,null);
				return;
			}
			msgSendMail.replyContent = FilterStr(inputSentContent);
			if (inputSentContent.Length != msgSendMail.replyContent.Length)
			{
				mailReply.transform.FindChild("Input_neirong").GetComponent<UIInput>().text = string.Empty;
				comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"邮件内容含有敏感词!\n请重新输入",null,null);
				return;
			}
			
			msgSendMail.MsgSendToSever(MessageAll.Mail_WriteMail_C2S);
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,"发送成功",null,null);
		}
		//清除文本输入框
		inputSent.text = null;
		// Reached only after a send. It clears the stored strings and all three input boxes, so
		// the next mail starts empty.
		inputSentContent = null;
		msgSendMail.sendName = null;

		mailReply.transform.FindChild("Input_zhuti").GetComponent<UIInput>().text = string.Empty;
		mailReply.transform.FindChild("Input_neirong").GetComponent<UIInput>().text = string.Empty;
		mailReply.transform.FindChild("Input_shoujianren").GetComponent<UIInput>().text = string.Empty;
	}
	
	/// <summary>
	/// Builds a Regex from the pattern text in loadData.builder on every call and returns SelectStr
	/// with every match deleted. An invalid pattern makes the Regex constructor throw
	/// ArgumentException.
	/// </summary>
	private string FilterStr(string SelectStr)
	{
		Regex filter = new Regex(loadData.builder.ToString());
		
		string filterStr = filter.Replace(SelectStr,string.Empty); //用string.Empty 替换SelectStr 
		
		
		Debug.Log(filterStr);
		return filterStr;
	}
	
	
	/// <summary>
	/// Cancel on the compose panel. It returns to the list and shows again the UserMessage bar and
	/// the getMail object that WriteMail hid.
	/// </summary>
	private void QuXiaoSend()
	{
		//回到邮件界面
		SetMailActive(0);

		ManagerController.my.UserMessage.SetActive(true);
		getMail.SetActive(true);
	}
	
	//邮件内部盘友回复
	private void MailContentReply()
	{
		//获取收件人的邮箱
		//当写邮件时的处理
		if (currReplyId != -1)
		{
			//被点前状态
			if (!objReplyMail.activeSelf)
			{
				//写信状态
				SetMailActive(2);
			}
			// Runs only with a reply target, set when a mail's content was shown. If the compose
			// panel was hidden, SetMailActive(2) calls back into this method, which then finds the
			// panel active and does not switch again. Both passes fill the recipient label and
			// replyId.
			mailReply.transform.FindChild("Input_shoujianren").GetComponentInChildren<UILabel>().text = currReplyName;//发给谁
			msgSendMail.replyId = currReplyId;
			writeReplyMail = 1;
		}
		else
		{
			Debug.Log("Reply Error");
		}
	}
	
	//邮件内容回复
	private void MailContentReturn()
	{
		SetMailActive(0);
	}
	
	//点击的时候触发的函数
	private void ReadCurrMail(GameObject objGame)
	{
		// The clicked row's name is the mail ID, stored both for the redraw and for the read
		// request. The content count is captured before any answer, so Update redraws once
		// myMailContent's size changes.
		ManagerController.my.UserMessage.SetActive(false);

		clickReadMailId = objGame.name;//ID
		msgSendMail.contentMailId = objGame.name;

		if (msgSendMail)
		{
			msgSendMail.MsgSendToSever(MessageAll.Mail_ReadMail_C2S);
		}
		//处理数据
		currMailContentCounter = playerValue.myMailContent.Count;
		InitMailJiemian();
		RefrushMail ();

		Debug.Log (clickReadMailId);
		SetMailActive(1);

		comDate.gIsGetNewMail = false;
	}
	
	//删除邮件函数处理
	private void DelMailBtn(GameObject objGame )
	{
		// The button's parent is the row, whose name is the mail ID. The list is cleared first so
		// only this mail is queued. This object and the method name SureDelMail are passed to the
		// confirmation box.
		if (msgSendMail.delMailIdList.Count > 0)
		{
			msgSendMail.delMailIdList.Clear();
		}
		msgSendMail.delMailIdList.Add(objGame.transform.parent.name);
		comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Sure,"你确定要删除邮件吗?",gameObject,"SureDelMail");
		
	}
	
	//点击确定按钮进行删除
	private void SureDelMail()
	{
		// Closes the box and sends the delete request; MsgSendMail empties delMailIdList while it
		// builds that request.
		comDateMsgBox.msgBoxCtr.ExitClick();
		if (msgSendMail)
		{
			//发送请求给服务器	
			msgSendMail.MsgSendToSever(MessageAll.Mail_DelMail_C2S);
		}
	}
	
	//邮件的读写状态
	private void SetMailActive( int eValue )//active 活动的
	{
		// Hides the list, content and compose panels and the tip first, then shows the one for
		// eValue. Any value other than 0, 1 or 2 shows the list without the tip, and value 2 also
		// runs MailContentReply.
		print (eValue + "eValue");
		objGetMail.SetActive(false);
		objMailContent.SetActive(false);
		objReplyMail.SetActive(false);
		objTip.SetActive(false);
		//0返回界面1邮件内容界面2回复界面
		if(eValue == 0)
		{
			objGetMail.SetActive(true);
			objTip.SetActive(true);
			//收信   发信
			if(xinxiangButton != null && faxinButton != null)
			{
				// Sets the tab labels to their list-view state; this is skipped when either tab
				// button is unassigned.
				xinxiangButton.transform.FindChild("Sprite (waizhuan1)").GetComponent<UILabel>().enabled = true;
				xinxiangButton.transform.FindChild("Sprite (waizhuan)").GetComponent<UILabel>().enabled = false;
				faxinButton.transform.FindChild("Sprite (zhengzhuan)").GetComponent<UILabel>().enabled = false;
				faxinButton.transform.FindChild("Sprite (zhengzhuan1)").GetComponent<UILabel>().enabled = true;

			}
		}else if(eValue == 1)
		{
			objMailContent.SetActive(true);
		}
		else if(eValue == 2)
		{
			objReplyMail.SetActive(true);
			MailContentReply();
		}else
		{
			objGetMail.SetActive(true);
		}
	}
	
	//写信函数处理
	private void WriteMail()
	{
		SetMailActive(2);	
		mailReply.transform.FindChild("Input_shoujianren").GetComponentInChildren<UIInput>().enabled = true;
		mailReply.transform.FindChild("Input_shoujianren").GetComponentInChildren<UIInput>().text = string.Empty;
		
		// Assigned after SetMailActive(2), whose call into MailContentReply can set the flag to 1
		// when a reply target exists. Setting 0 afterwards keeps this a new mail.
		writeReplyMail = 0;
		ManagerController.my.UserMessage.SetActive(false);
		getMail.SetActive(false);

	}
	
	//领取物品
	private void GetMailItem()
	{
		//假如领取物品之前，判断背包容量是否足够存放物品
		GameObject locNode = GameObject.Find ( "DontDestory" );
		// Sums attachment counts per type and compares each sum with the free space in that bag.
		LocatValue loc = locNode.GetComponent<LocatValue> ();
		int cardMaxVlaue = loc.cardBagMax;
		int itemMaxValue = loc . ItemBagMax; 
		int equipMaxValue = loc.equipBagMax;

		int cardNumValue = loc.myCards.Count;
		int itemNumValue =  loc . myItems.Count ; 
		int equipNumValue = loc.myEquips.Count;
		int cardCount = 0;
		int itemCount = 0;
		int equipCount = 0;
		for (int i=0;i<3;i++)
		{
			switch (eType[i])
			{
				case 1:
				cardCount += eNum[i];
				break;
				case 2:
				itemCount += eNum[i];
				break;
				case 3:
				equipCount += eNum[i];
				break;
			}
		}
		// Free space is the bag maximum minus the owned count. For example, cardBagMax 50 with 48
		// cards leaves 2, so 3 card attachments fail here. Only the first full bag, checked in
		// card, item, equipment order, gets a purchase prompt aimed at DontDestory, and a
		// Mail_GetMailItemResult_C2S message is sent.
		if (cardCount > (cardMaxVlaue - cardNumValue))
		{
			//背包将满提示
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreHero2HourDelete].Content,locNode,"BuyCardAsk");
			msgSendMail.MsgSendToSever(MessageAll.Mail_GetMailItemResult_C2S);
		}
		else if (itemCount > (itemMaxValue - itemNumValue))
		{
			//背包将满提示
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreItem2HourDelete].Content, locNode, "BuyItemAsk");
			msgSendMail.MsgSendToSever(MessageAll.Mail_GetMailItemResult_C2S);
		}
		else if (equipCount > (equipMaxValue - equipNumValue))
		{
			//背包将满提示
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Buy, loadData.MsgBoxInfoList[MsgBoxInfo.MoreEquip2HourDelete].Content, locNode, "BuyEquipAsk");
			msgSendMail.MsgSendToSever(MessageAll.Mail_GetMailItemResult_C2S);
		}
		else
		{
			//发送服务器消息
			msgSendMail.MsgSendToSever(MessageAll.Mail_GetMailItem_C2S);
			// With room in every bag the claim is sent, then the local attachment data and count
			// labels are cleared and the claim button is hidden.
			MailItemClear();
			lingquButton.SetActive(false);
		}
	}
	//邮件物品清除
	private void MailItemClear()
	{
		// Zeroes the type and ID of all three attachments and blanks the count labels; textures
		// and slot visibility are left unchanged.
		for (int j = 0; j < 3;j ++)
		{
			eType[j] = 0;
			eID[j] = 0;
			eNum[0] = 0;
		}
		GoodsNum1.text = string.Empty;
		GoodsNum2.text = string.Empty;
		GoodsNum3.text = string.Empty;
	}
}
