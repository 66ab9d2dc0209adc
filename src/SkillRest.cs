/*
 * Drives a skill reset screen for one card. It looks up the card whose server id is held in the
 * shared ComChainingDate and fills up to five skill slots, each with an icon, a star count and an
 * enabled checkbox. The selected slot is mirrored into a larger preview that shows its name and
 * description. The checkbox handlers keep one selection in both nSelectSkillIndex and the shared
 * gSkillSelectSkillIndex, then redraw. The reset button checks the selection and a balance of 150
 * jewels, then asks for confirmation; SkillRes sends the request, and Update redraws once the
 * shared success flag is raised.
 */
using UnityEngine;

public class SkillRest : MonoBehaviour
{
	/// <summary>
	/// Root of the screen. Start finds the description label, the five checkboxes and the reset
	/// button under it by child path, so those child names must stay as they are.
	/// </summary>
	public GameObject objSkillRest;
	
	LocatValue			playerValue = null;
	LoadData			loadData = null;
	GameObject			messageMain = null;
	ComChainingDate 	comDate = null;
	CommonData			comDateMsgBox = null;
	MsgSengSkillRest	msgSendSkillRest = null;
	MessageBoxCtr		msgctr=null;
	
	UILabel				lblDescribe1;
	
	public UITexture	ut_sptSkill1;
	public UITexture	ut_sptSkill2;
	public UITexture	ut_sptSkill3;
	public UITexture	ut_sptSkill4;
	public UITexture	ut_sptSkill5;
	public UITexture	ut_sptForeSkill;
	
	UICheckbox			checkBox1;
	UICheckbox			checkBox2;
	UICheckbox			checkBox3;
	UICheckbox			checkBox4;
	UICheckbox			checkBox5;
	
	UIButton			btnChongZhi;
	
	/// <summary>
	/// Star groups, one per slot. Each needs children named "Sprite1 (xingxing)" to "Sprite3
	/// (xingxing)" for SetStarShow. beforetianfuStar is the group for the selected skill.
	/// </summary>
	public GameObject tianfuStar1;
	public GameObject tianfuStar2;
	public GameObject tianfuStar3;
	public GameObject tianfuStar4;
	public GameObject tianfuStar5;
	
	public GameObject beforetianfuStar;
	public GameObject aftertianfuStar;
	
	/// <summary>
	/// Zero-based slot of the selected skill, or -1 for none. After a successful reset it can
	/// differ from the shared index, because Update clears only the shared one.
	/// </summary>
	private int nSelectSkillIndex;
			
	private bool isShowBackSkill;
	/// <summary>
	/// Starts true and turns false only when a box is checked while a shared selection already
	/// exists. While it is true, uncheck events leave the preview and the selection untouched.
	/// </summary>
	private bool bFirstEnter;
	
	public void Start ()
	{
		isShowBackSkill=false;
		
		bFirstEnter=true;
	
		messageMain=GameObject.Find("MessageMain");
		
		//1.找到playerValue
		GameObject obj=GameObject.Find("DontDestory");
		playerValue=obj.GetComponent<LocatValue>();
		loadData = obj.GetComponent<LoadData>();
		
		comDate = obj.GetComponent<ComChainingDate>();
		
		comDateMsgBox = obj.GetComponent<CommonData>();
		
		msgctr=(comDateMsgBox.msgBox).GetComponent<MessageBoxCtr>(); 

		msgSendSkillRest = messageMain.GetComponent<MsgSengSkillRest>();
		
		// The selection is read back from the shared object. The checkbox handlers write that
		// value, and Update and BtnReturn reset it to -1, so a slot chosen earlier and not cleared
		// is shown again.
		nSelectSkillIndex = comDate.gSkillSelectSkillIndex;
		
		lblDescribe1 = objSkillRest.transform.FindChild("Panel_shuoming/Label_jinengshuoming1").GetComponent<UILabel>();
		
		lblDescribe1.text = string.Empty;
		
		checkBox1 = objSkillRest.transform.FindChild("Checkbox_1").GetComponent<UICheckbox>();
		checkBox2 = objSkillRest.transform.FindChild("Checkbox_2").GetComponent<UICheckbox>();
		checkBox3 = objSkillRest.transform.FindChild("Checkbox_3").GetComponent<UICheckbox>();
		checkBox4 = objSkillRest.transform.FindChild("Checkbox_4").GetComponent<UICheckbox>();
		checkBox5 = objSkillRest.transform.FindChild("Checkbox_5").GetComponent<UICheckbox>();
		
		// All boxes start disabled until RefrushSkillFace enables them.
		checkBox1.enabled=false;
		checkBox2.enabled=false;
		checkBox3.enabled=false;
		checkBox4.enabled=false;
		checkBox5.enabled=false;
		
		btnChongZhi = objSkillRest.transform.FindChild("Button_chongzhi").GetComponent<UIButton>();
		
		// A server id of -1 means no card is chosen, so the slots stay empty.
		if (comDate.gSkillRestCardSeverId != -1)
		{
			RefrushSkillFace();
		}
	}
	
	void Update()
	{
		// The flag is cleared first so the redraw runs once per success. Only the shared index is
		// reset, so the preview still draws the slot held in nSelectSkillIndex.
		if (comDate.gSkillRestSuccessed)
		{
			isShowBackSkill = true;
			comDate.gSkillRestSuccessed = false;
			
			comDate.gSkillSelectSkillIndex = -1;
			
			RefrushSkillFace();
		}
	}
	
	void RefrushSkillFace()
	{
		CardData cdTem = new CardData();
		CardValue cvTem = new CardValue();
		
		// The card must be found by server id in playerValue and also in loadData. If either
		// lookup fails nothing is drawn, but the button rule below still runs.
		if (playerValue.GetCardBySeverID(comDate.gSkillRestCardSeverId, ref cvTem ))
		{
			if (loadData.GetCard(cvTem.id, out cdTem))
			{
				SkillData sd = new SkillData();
				
				// Each entry in Skill is a skill id. Slots past index 4 are looked up but not
				// drawn, and a null sd leaves its slot unchanged. For example, with
				// nSelectSkillIndex 2 the third skill fills both its own slot and the preview,
				// whose label reads the name, a colon, then the description.
				for (int i = 0; i < cvTem.Skill.Length; i++)
				{
					loadData.GetSkillByID(cvTem.Skill[i], out sd);
					
					if (sd != null)
					{
						if (i == 0)
						{
							SetStarShow(sd.nStar, tianfuStar1);
							checkBox1.enabled=true;
							ut_sptSkill1.mainTexture=Resources.Load(ClientGlobe.RP_TILANTSKILL + sd.strImgBig) as Texture2D ;
						}
						else if (i==1)
						{
							SetStarShow(sd.nStar, tianfuStar2);
							checkBox2.enabled=true;
							ut_sptSkill2.mainTexture=Resources.Load(ClientGlobe.RP_TILANTSKILL + sd.strImgBig) as Texture2D ;
						}
						else if (i==2)
						{
							SetStarShow(sd.nStar, tianfuStar3);
							checkBox3.enabled=true;
							ut_sptSkill3.mainTexture=Resources.Load(ClientGlobe.RP_TILANTSKILL + sd.strImgBig) as Texture2D ;
						}
						else if (i==3)
						{
							SetStarShow(sd.nStar, tianfuStar4);
							checkBox4.enabled=true;
							ut_sptSkill4.mainTexture=Resources.Load(ClientGlobe.RP_TILANTSKILL + sd.strImgBig) as Texture2D ;
						}
						else if (i==4)
						{
							SetStarShow(sd.nStar, tianfuStar5);
							checkBox5.enabled=true;
							ut_sptSkill5.mainTexture=Resources.Load(ClientGlobe.RP_TILANTSKILL + sd.strImgBig) as Texture2D ;
						}
						
						if(nSelectSkillIndex  == i)
						{
							SetStarShow(sd.nStar, beforetianfuStar);
							ut_sptForeSkill.mainTexture=Resources.Load(ClientGlobe.RP_TILANTSKILL + sd.strImgBig) as Texture2D ;
							
							lblDescribe1.text = sd.StrName +":"+ sd.strDsc;
						}
					}
				}
				
				SetCheckState(cvTem.Skill.Length);
			}
		}
		
		// The reset button is disabled whenever nothing is selected.
		if (nSelectSkillIndex == -1)
		{
			btnChongZhi.enabled=false;
		}
	}
	
	void OnCheckBox1(bool bCheck)
	{
		// Checking selects slot 0, unchecks the other boxes and writes the choice to both indexes.
		// Unchecking clears the preview and the selection only once bFirstEnter is false. The
		// screen is redrawn either way.
		if (bCheck)
		{
			if (comDate.gSkillSelectSkillIndex!=-1)
			{
				bFirstEnter=false;
			}
			SetIsCheck(0);
			nSelectSkillIndex =0;
			comDate.gSkillSelectSkillIndex = 0;
			
		}else
		{
			if(!bFirstEnter)
			{
				RestImgLabel();
				
				nSelectSkillIndex = -1;
			}
		}
		
		RefrushSkillFace();
	}
	
	void OnCheckBox2(bool bCheck)
	{
		// Same flow as OnCheckBox1, for slot 1.
		if (bCheck)
		{
			if (comDate.gSkillSelectSkillIndex!=-1)
			{
				bFirstEnter=false;
			}
			SetIsCheck(1);
			nSelectSkillIndex =1;
			comDate.gSkillSelectSkillIndex = 1;
			
			
		}else
		{
			if(!bFirstEnter)
			{
				RestImgLabel();
				nSelectSkillIndex = -1;
			}
		}
		
		RefrushSkillFace();
	}
	
	void OnCheckBox3(bool bCheck)
	{

		// Same flow as OnCheckBox1, for slot 2.
		if (bCheck)
		{
			if (comDate.gSkillSelectSkillIndex!=-1)
			{
				bFirstEnter=false;
			}
			SetIsCheck(2);
			nSelectSkillIndex =2;
			comDate.gSkillSelectSkillIndex = 2;
			
		}else
		{
			if(!bFirstEnter)
			{
				RestImgLabel();
				nSelectSkillIndex = -1;
			}
		}
		
		RefrushSkillFace();

	}
	
	void OnCheckBox4(bool bCheck)
	{
		// Same flow as OnCheckBox1, for slot 3.
		if (bCheck)
		{
			if (comDate.gSkillSelectSkillIndex!=-1)
			{
				bFirstEnter=false;
			}
			SetIsCheck(3);
			nSelectSkillIndex =3;
			comDate.gSkillSelectSkillIndex = 3;
			
		}else
		{
			if(!bFirstEnter)
			{
				RestImgLabel();
				nSelectSkillIndex = -1;
			}
		}
		
		RefrushSkillFace();
	}
	
	void OnCheckBox5(bool bCheck)
	{
		// Same flow as OnCheckBox1, for slot 4.
		if (bCheck)
		{
			if (comDate.gSkillSelectSkillIndex!=-1)
			{
				bFirstEnter=false;
			}
			SetIsCheck(4);
			nSelectSkillIndex =4;
			comDate.gSkillSelectSkillIndex = 4;
			
		}else
		{
			if(!bFirstEnter)
			{
				RestImgLabel();
				nSelectSkillIndex = -1;
			}
		}
		
		RefrushSkillFace();
	}
	
	void BtnChongZhi()
	{
		// Checks run in order: no selection shows the select-skill error, then a balance under 150
		// shows the not-enough error, and only then, with a card set, the confirmation appears.
		// For example, a balance of 149 gives the error and 150 gives the confirmation.
		if (nSelectSkillIndex == -1)
		{
			comDateMsgBox.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.SelectResetSkill].Content,null,null);
			return;
		}
		
		if (playerValue.jewel < 150)
		{
			msgctr.ShowMessageBox(MessageBoxEnum.Type_Error,loadData.MsgBoxInfoList[MsgBoxInfo.NoYuanBao].Content,null,string.Empty);
			
		}else
		{
			if (nSelectSkillIndex != -1 && comDate.gSkillRestCardSeverId != -1)
			{
				// The box receives this object and the string "SkillRes", which is the name of the
				// method below that sends the request.
				msgctr.ShowMessageBox(MessageBoxEnum.Type_Sure,"是否花费150元宝",this.gameObject,"SkillRes");
			}
		}
	}
	
	void SkillRes()
	{
		comDateMsgBox.msgBox.SetActive(false);
		
		msgSendSkillRest.msgCardSeverId = comDate.gSkillRestCardSeverId;
		msgSendSkillRest.msgSkillIndex = this.nSelectSkillIndex;
		
		if (msgSendSkillRest)
		{
			msgSendSkillRest.MsgSendToSever(MessageAll.Skill_Rest_C2S);
		}
	}
	
	void BtnAddProps()
	{
		// These shared fields tell the bag scene to open in props mode, filtered to SkillRest
		// props with -1 as the level filter, and which return state to use.
		comDate.gCurrBagState = (int)BagStateEnum.BagPropsState;
		comDate.gCurrBagReturnState = (int)BagReturnStateEnum.SkillRestReturnState;
		comDate.gBagPropsType = (int)PropsType.SkillRest;
		comDate.gFilterPropsLv = -1;
		
		ManagerController.my.Go(scentype.beibao, "beibao", 0);
	}
	
	void BtnReturn()
	{
		// Clearing the shared index before leaving means the next visit starts with nothing
		// selected.
		comDate.gSkillSelectSkillIndex = -1;
		
		RestImgLabel();
		
		ManagerController.my.Go(scentype.Hdeploy, "Hdeploy", 0);
	}
	
	void SetIsCheck(int iValue)
	{
		// Unchecks every box except the one at zero-based iValue. Values outside 0 to 4 change
		// nothing.
		switch (iValue)
		{
		case 0:
			checkBox2.isChecked=false;
			checkBox3.isChecked=false;
			checkBox4.isChecked=false;
			checkBox5.isChecked=false;
			break;
		case 1:
			checkBox1.isChecked=false;
			checkBox3.isChecked=false;
			checkBox4.isChecked=false;
			checkBox5.isChecked=false;
			break;
		case 2:
			checkBox1.isChecked=false;
			checkBox2.isChecked=false;
			checkBox4.isChecked=false;
			checkBox5.isChecked=false;
			break;
		case 3:
			checkBox1.isChecked=false;
			checkBox2.isChecked=false;
			checkBox3.isChecked=false;
			checkBox5.isChecked=false;
			break;
		case 4:
			checkBox1.isChecked=false;
			checkBox2.isChecked=false;
			checkBox3.isChecked=false;
			checkBox4.isChecked=false;
			break;
		default:
			break;
		}
	}
	
	void SetCheckState(int iValue)
	{
		// For iValue 0 to 4, enables the first iValue + 1 boxes; for example, 3 enables boxes 1 to
		// 4. Any other value enables none. This method never disables a box.
		switch (iValue)
		{
		case 0:
			checkBox1.enabled=true;
			break;
		case 1:
			checkBox1.enabled=true;
			checkBox2.enabled=true;
			break;
		
		case 2:
			checkBox1.enabled=true;
			checkBox2.enabled=true;
			checkBox3.enabled=true;
			break;
		case 3:
			checkBox1.enabled=true;
			checkBox2.enabled=true;
			checkBox3.enabled=true;
			checkBox4.enabled=true;
			break;
		case 4:
			checkBox1.enabled=true;
			checkBox2.enabled=true;
			checkBox3.enabled=true;
			checkBox4.enabled=true;
			checkBox5.enabled=true;
			break;
		default:
			break;
		}
	}
	void RestImgLabel()
	{
		// Empties the description and puts a placeholder texture from the ClientGlobe.RP_PUBLIC
		// folder into the preview.
		lblDescribe1.text = string.Empty;
		ut_sptForeSkill.mainTexture=Resources.Load(ClientGlobe.RP_PUBLIC + "rongliansuiji") as Texture2D ;
	}
	
	void SetStarShow(int n, GameObject go)
	{
		// For n from 1 to 3, shows that many of the three star children. Any other value, such as
		// 0 or 4, hides all three. A null go is skipped.
		if (go != null)
		{
			switch (n)
			{
			case 1:
				go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(true);
				go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(false);
				go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(false);
				break;
			case 2:
				go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(true);
				go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(true);
				go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(false);
				break;
			case 3:
				go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(true);
				go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(true);
				go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(true);
				break;
			default:
				go.transform.FindChild("Sprite1 (xingxing)").gameObject.SetActive(false);
				go.transform.FindChild("Sprite2 (xingxing)").gameObject.SetActive(false);
				go.transform.FindChild("Sprite3 (xingxing)").gameObject.SetActive(false);
				break;
			}	
		}
	}
}
