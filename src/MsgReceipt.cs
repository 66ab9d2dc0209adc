/*
 * Turns each JSON message from the server connection into updates of the client's shared state,
 * which other code then reads from polled flags. Awake finds the persistent "DontDestory" object,
 * caches its data components and subscribes MsgConduct to the connection's receive event, and
 * OnDestroy removes that subscription. MsgConduct parses the text and reads the numeric Type. It
 * then either hands battle replies to the ReciveFightMsg subscriber or runs one large switch that
 * rewrites player, bag, friend, mail, achievement, stage and arena data and raises booleans or
 * result codes on CommonData, ComChainingDate and this class. Update turns a few stored results
 * into message boxes on later frames. The remaining public string-argument methods react to
 * payment and close notifications by resending a refresh request or tearing down scene objects and
 * returning to the LOGO scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class MsgReceipt : MonoBehaviour
{
	/// <summary>
	/// Raised when card data changes, by Card_Add_S2C and Card_Update_S2C. This class only ever
	/// sets it to true; clearing it is left to whoever reads it.
	/// </summary>
	public bool CardAttrChange;

	public bool HinfoTeamChange;

	/// <summary>
	/// Set to true together with every login, purchase and player-check outcome written by
	/// MsgConduct, so a poller knows that tempMessage.state or res_state holds a fresh value. It is
	/// never reset here.
	/// </summary>
	public bool isComing;

	/// <summary>
	/// Set to true after achievement add, delete and update messages; only set here, never cleared.
	/// </summary>
	public bool AchievementChange;

	public bool RobMsgState;

	/// <summary>
	/// Set to true after arena info (under the rank condition in S2C_ArenaInfoRes) and always after
	/// an arena target list.
	/// </summary>
	public bool isPVP;

	/// <summary>
	/// Number of TAR entries in the last arena info message that had them. It is kept between
	/// messages, so an arena info without TAR is tested against the previous count.
	/// </summary>
	private int targetCount;

	/// <summary>
	/// Points at the instance whose Awake ran last; each new instance overwrites it.
	/// </summary>
	public static MsgReceipt mIns;

	/// <summary>
	/// Filled lazily by Update from the "MessageTaget" object. The login and player-check handlers
	/// write their outcome through it, so it must be found before those replies arrive, or the
	/// write throws and the outer catch only logs the type.
	/// </summary>
	public AllMessage tempMessage;

	/// <summary>
	/// Set when crisis info for the eighty-one feature has been copied into xEightyOneNanData; only
	/// set here.
	/// </summary>
	public bool Is81NanUpDateData;

	private LocatValue playerValue;

	private CardValue tempCard;

	private ComChainingDate ComDate;

	private FriendsValue friendsValue;

	private ApplyFriendsInf tempApplyFriend;

	private RecommendFriendsValue tempRecommendFriends;

	private GateControl gate_Control;

	private MailContentValue tempMailContentValue;

	private equip tempEquip;

	private item tempItem;

	private AchievementValue tempAchievement;

	/// <summary>
	/// Gives item table lookups for stacking in Bag_AddItem_S2C and holds AchievementListNoAccess,
	/// which the player-check handler trims as the player's own tasks arrive.
	/// </summary>
	private LoadData MyData;

	public GameObject MessageMain;

	public long clickControlFriID;

	public int RobFailIndex;

	public int RobTotleTime;

	/// <summary>
	/// Raw text of the last Battle_R_S2C that reached the switch. That only happens when no
	/// ReciveFightMsg subscriber exists, because otherwise the message is intercepted earlier and
	/// returns.
	/// </summary>
	public string jdstring;

	/// <summary>
	/// Purchase outcome from Shop_Buy_R_S2C, published together with isComing.
	/// </summary>
	public ResultState res_state;

	public SchoolState school_state;

	/// <summary>
	/// Reader for the message being handled; replaced on every call to MsgConduct.
	/// </summary>
	public JsonReader JsRedCounduct;

	/// <summary>
	/// Card array of the most recent player-check reply, kept after the handler ends.
	/// </summary>
	private Dictionary<string, object>[] myCardss;

	private ShopData shop_data;

	private RobberyData rob_data;

	private EnemyTeamData enemy_data;

	private RobberyRewardData rob_reward;

	private ConnectServer conServer;

	/// <summary>
	/// Handoff from MsgConduct to Update: set when a battle reply carries isOk "3", then shown as
	/// an error box and cleared on the next Update.
	/// </summary>
	private bool BattleTemp;

	private CommonData commondata;

	private NotesPlayerInfo notepalyerInfo;

	/// <summary>
	/// Result code of the last account and password check; -1 until the first reply arrives.
	/// </summary>
	public int CheckResultChange = -1;

	public List<GameObject> sets = new List<GameObject>();

	/// <summary>
	/// Pending reset result code for Update to show; -1 means none is pending.
	/// </summary>
	private int isResNo = -1;

	public MsgReceipt()
	{
	}

	public event MsgReceipt.MsgReceiptHandle MsgReceEvent;

	/// <summary>
	/// When it has a subscriber, battle, sweep and arena fight replies go to it instead of to the
	/// switch. A null value lets Battle_R_S2C reach the switch and be stored raw in jdstring.
	/// </summary>
	public event MsgReceipt.FightMsgHandle ReciveFightMsg;

	/// <summary>
	/// Wires this receiver to the persistent components; it must run before any message is handled,
	/// because MsgConduct dereferences every cached component.
	/// </summary>
	private void Awake()
	{
		// The object must exist by this name. If Find returns null, the GetComponent call below
		// throws and no subscription happens.
		GameObject gameMain = GameObject.Find("DontDestory");
		this.MyData = gameMain.GetComponent<LoadData>();
		this.playerValue = gameMain.GetComponent<LocatValue>();
		this.conServer = gameMain.GetComponent<ConnectServer>();
		// From here on every text message the connection raises is routed into MsgConduct;
		// OnDestroy undoes this.
		this.conServer.ReceiveMsgEvent += this.MsgConduct;
		this.commondata = gameMain.GetComponent<CommonData>();
		this.ComDate = gameMain.GetComponent<ComChainingDate>();
		this.notepalyerInfo = gameMain.GetComponent<NotesPlayerInfo>();
		// Drops any handlers attached to MsgReceEvent before Awake ran.
		this.MsgReceEvent = null;
		MsgReceipt.mIns = this;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Polls per frame for the UI objects and for results left by MsgConduct, showing message boxes
	/// from here rather than from inside the message handler.
	/// </summary>
	private void Update()
	{
		// Find runs again on every frame until the object exists; once found, the reference is
		// kept even if a later scene removes the object.
		if (this.MessageMain == null && GameObject.Find("MessageMain"))
		{
			this.MessageMain = GameObject.Find("MessageMain");
		}
		if (this.tempMessage == null && GameObject.Find("MessageTaget"))
		{
			this.tempMessage = GameObject.Find("MessageTaget").GetComponent<AllMessage>();
		}
		// Shows the full-battle-count error once, then clears the flag so the box is not repeated
		// next frame.
		if (this.BattleTemp)
		{
			this.commondata.msgBoxCtr.ShowMessageBox(MessageBoxEnum.Type_Error, "战斗次数已满\n无法进入", null, null);
			this.BattleTemp = false;
		}
		// The reset code waits here until both MessageBoxCtr.mIns and its LevelInfoMsgBox exist,
		// so a reply that arrives before the UI is built is shown later rather than lost.
		if (this.isResNo != -1)
		{
			if (MessageBoxCtr.mIns != null && MessageBoxCtr.mIns.LevelInfoMsgBox != null)
			{
				// Code 0 resets the level info box, 1 shows a reset-failed error and 4 shows the
				// reset-count-full error after a delay. Any other code is cleared without showing
				// anything.
				if (this.isResNo == 0)
				{
					MessageBoxCtr.mIns.LevelInfoMsgBox.Reset(this.isResNo);
				}
				else if (this.isResNo == 1)
				{
					MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "重置失败!", null, null);
				}
				else if (this.isResNo == 4)
				{
					// Code 4 goes through a coroutine, so its box appears half a second after this
					// frame.
					base.StartCoroutine(this.ShowMessage());
				}
				this.isResNo = -1;
			}
		}
	}

	/// <summary>
	/// Waits 0.5 seconds before showing the reset-count-full error; it stops early if this
	/// component is destroyed or its object is deactivated, as with any Unity coroutine.
	/// </summary>
	private IEnumerator ShowMessage()
	{
		yield return new WaitForSeconds(0.5f);
		MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_Error, "重置次数已满!", null, null);
		yield break;
	}

	/// <summary>
	/// Handles one server message: it parses the JSON into a dictionary, picks the branch from the
	/// numeric Type and updates shared state. Callers learn of the result only through the flags
	/// and fields it sets.
	/// </summary>
	public void MsgConduct(string myString)
	{
		// JsonFx deserializes objects into Dictionary<string, object> and arrays into typed
		// arrays, which is why later branches cast with "as int[]" or "as Dictionary<string,
		// object>[]".
		this.JsRedCounduct = new JsonReader(myString);
		Dictionary<string, object> dictionary = this.JsRedCounduct.Deserialize() as Dictionary<string, object>;
		// Set on every message, whatever its type.
		this.notepalyerInfo.IsLoginOnComplete = true;
		// Messages that carry a Password key, such as the quick-login reply, are not written to
		// the log.
		if (dictionary == null || !dictionary.ContainsKey("Password"))
		{
			Debug.Log("TotalMsgS2C        " + myString);
		}
		// Runs before the try block, so a message without a numeric Type throws out of MsgConduct
		// to the connection that raised the event, instead of being caught below.
		MessageAll messageAll = (MessageAll)int.Parse(dictionary["Type"].ToString());
		if (this.ReciveFightMsg != null)
		{
			// Only these three types are intercepted, and only while a subscriber exists; each
			// returns before the switch, so none of them updates shared state here.
			if (messageAll == MessageAll.Battle_R_S2C || messageAll == MessageAll.Battle_Result_ShaoDang || messageAll == MessageAll.C2S_ArenaFightReq)
			{
				string isOk = dictionary["isOk"].ToString();
				// isOk "0" forwards the whole dictionary to the subscriber and "3" schedules the
				// battle-count-full box. Any other value is dropped without further handling.
				switch (isOk)
				{
				case "0":
					this.ReciveFightMsg(dictionary);
					break;
				case "3":
					this.BattleTemp = true;
					break;
				}
				print("收到战斗huikui");
				return;
			}
		}
		// Any exception inside a branch (missing key, bad number, failed cast, null array) is
		// caught below and logged with the message type. Whatever the branch wrote before failing
		// stays in place.
		try
		{
			switch (messageAll)
			{
			case MessageAll.Login_ACK_Return:
				this.tempMessage.state = ResultState.Login_Return;
				this.isComing = true;
				break;
			// Rebuilds the goods list and the per-goods purchase counts from scratch; without
			// GoodsTimes the old data stays and no update flag is raised.
			case MessageAll.Shop_Update_S2C:
				if (dictionary.ContainsKey("GoodsTimes"))
				{
					this.playerValue.Goods_data.Clear();
					this.playerValue.GoodsIDs.Clear();
					Dictionary<string, object>[] goodsTimes = dictionary["GoodsTimes"] as Dictionary<string, object>[];
					for (int i = 0; i < goodsTimes.Length; i++)
					{
						this.shop_data = new ShopData();
						this.shop_data.GoodsID = int.Parse(goodsTimes[i]["GoodsID"].ToString());
						int times = int.Parse(goodsTimes[i]["Times"].ToString());
						this.playerValue.GoodsIDs.Add(this.shop_data.GoodsID);
						Debug.Log(this.shop_data.GoodsID);
						// Goods_data maps goods id to purchase times. Example: GoodsID 3 with
						// Times 2 stores 3→2 and appends 3 to GoodsIDs.
						this.playerValue.Goods_data.Add(this.shop_data.GoodsID, times);
					}
					this.commondata.IsUpdateGoods(true);
				}
				break;
			case MessageAll.Shop_Buy_R_S2C:
			{
				// Result 1 is success (also marking the item as bought for advancement), 2, 3 and
				// 4 map to specific failure states, and any other value is a generic failure.
				// Every path sets isComing.
				int result = int.Parse(dictionary["Result"].ToString());
				if (result == 1)
				{
					this.isComing = true;
					this.res_state = ResultState.Buy_Succes;
					this.playerValue.isJinjieItemBuy = true;
				}
				else if (result == 2)
				{
					this.isComing = true;
					this.res_state = ResultState.Buy_Fail_For_Bag;
				}
				else if (result == 3)
				{
					this.isComing = true;
					this.res_state = ResultState.NoPoint;
				}
				else if (result == 4)
				{
					this.isComing = true;
					this.res_state = ResultState.NoGood;
				}
				else
				{
					this.isComing = true;
					this.res_state = ResultState.Buy_Fail;
				}
				break;
			}
			// The stored pump cards are cleared even when Cards is missing, leaving the list
			// empty; the pump update flag is raised only when cards arrived.
			case MessageAll.LoadPumpCard_S2C:
				this.playerValue.PumpCardDate.Clear();
				if (dictionary.ContainsKey("Cards"))
				{
					int[] cards = dictionary["Cards"] as int[];
					for (int i = 0; i < cards.Length; i++)
					{
						int cardId = int.Parse(cards[i].ToString());
						this.playerValue.PumpCardDate.Add(cardId);
					}
					this.commondata.IsUpdatePump(true);
				}
				break;
			// Unlike LoadPumpCard_S2C, the old list is cleared only when new cards are present,
			// and a different CommonData flag is raised.
			case MessageAll.PumpCard_S2C:
				if (dictionary.ContainsKey("Cards"))
				{
					this.playerValue.PumpCardDate.Clear();
					int[] cards = dictionary["Cards"] as int[];
					for (int i = 0; i < cards.Length; i++)
					{
						int cardId = int.Parse(cards[i].ToString());
						this.playerValue.PumpCardDate.Add(cardId);
					}
					this.commondata.IsUpdatePumpCardID(true);
				}
				break;
			// Times must be present. Each cooldown and time key is optional, and a missing one
			// keeps its previous value. Both flags are raised once all fields are copied.
			case MessageAll.EnterLottery_S2c:
				if (this.JsRedCounduct != null)
				{
					this.commondata.LotteryTimes = int.Parse(dictionary["Times"].ToString());
					if (dictionary.ContainsKey("fourCardCD"))
					{
						this.commondata.CardCDFour = int.Parse(dictionary["fourCardCD"].ToString());
					}
					if (dictionary.ContainsKey("threeCardCD"))
					{
						this.commondata.CardCDThree = int.Parse(dictionary["threeCardCD"].ToString());
					}
					if (dictionary.ContainsKey("norCardCD"))
					{
						this.commondata.CardCDNor = int.Parse(dictionary["norCardCD"].ToString());
					}
					if (dictionary.ContainsKey("fourCardTime"))
					{
						this.commondata.CardTimeFour = int.Parse(dictionary["fourCardTime"].ToString());
					}
					if (dictionary.ContainsKey("norCardTime"))
					{
						this.commondata.CardTimeNor = int.Parse(dictionary["norCardTime"].ToString());
					}
					if (dictionary.ContainsKey("threeCardTime"))
					{
						this.commondata.CardTimeThree = int.Parse(dictionary["threeCardTime"].ToString());
					}
					this.commondata.IsGetLotteryTimes = true;
					this.commondata.isRfCD = true;
				}
				break;
			// Appends each friend without clearing or checking for an existing entry with the same
			// PID. The JingQi counters start at zero because this message does not carry them.
			case MessageAll.Friend_ShowAddFri_S2C:
				if (dictionary.ContainsKey("AllFriends"))
				{
					Dictionary<string, object>[] friends = dictionary["AllFriends"] as Dictionary<string, object>[];
					for (int i = 0; i < friends.Length; i++)
					{
						this.friendsValue = new FriendsValue();
						this.friendsValue.pid = long.Parse(friends[i]["PID"].ToString());
						this.friendsValue.friendName = friends[i]["Name"].ToString();
						this.friendsValue.friendlv = int.Parse(friends[i]["Level"].ToString());
						this.friendsValue.mainCardID = int.Parse(friends[i]["CardID"].ToString());
						this.friendsValue.mainCardLv = int.Parse(friends[i]["CardLevel"].ToString());
						if (int.Parse(friends[i]["IsOnline"].ToString()) == 1)
						{
							this.friendsValue.isOnLine = true;
						}
						else
						{
							this.friendsValue.isOnLine = false;
						}
						this.friendsValue.cardBattleValue = int.Parse(friends[i]["BattleValue"].ToString());
						this.friendsValue.VipLv = short.Parse(friends[i]["VipLv"].ToString());
						this.friendsValue.JingQiFriend = 0;
						this.friendsValue.JingQiSelf = 0;
						this.playerValue.myFriends.Add(this.friendsValue);
					}
				}
				break;
			// Removes only the first friend with the given PID. The return ends MsgConduct right
			// away, which skips nothing since the switch would end there too.
			case MessageAll.Friend_RefrushDelFri_S2C:
				for (int i = 0; i < this.playerValue.myFriends.Count; i++)
				{
					if (this.playerValue.myFriends[i].pid == long.Parse(dictionary["PID"].ToString()))
					{
						this.playerValue.myFriends.RemoveAt(i);
						return;
					}
				}
				break;
			// Refreshes only friends already in the list; unknown PIDs are ignored. The stats are
			// overwritten only for friends reported online, so an offline friend keeps its last
			// known level, card and JingQi values.
			case MessageAll.Friend_RefurshFriInfo_S2C:
				if (dictionary.ContainsKey("AllFriends"))
				{
					Dictionary<string, object>[] friends = dictionary["AllFriends"] as Dictionary<string, object>[];
					for (int i = 0; i < friends.Length; i++)
					{
						long pid = long.Parse(friends[i]["PID"].ToString());
						for (int j = 0; j < this.playerValue.myFriends.Count; j++)
						{
							if (pid == this.playerValue.myFriends[j].pid)
							{
								if (int.Parse(friends[i]["IsOnline"].ToString()) == 1)
								{
									this.playerValue.myFriends[j].isOnLine = true;
								}
								else
								{
									this.playerValue.myFriends[j].isOnLine = false;
								}
								if (this.playerValue.myFriends[j].isOnLine)
								{
									this.playerValue.myFriends[j].friendlv = int.Parse(friends[i]["Level"].ToString());
									this.playerValue.myFriends[j].mainCardID = int.Parse(friends[i]["CardID"].ToString());
									this.playerValue.myFriends[j].mainCardLv = int.Parse(friends[i]["CardLevel"].ToString());
									this.playerValue.myFriends[j].cardBattleValue = int.Parse(friends[i]["BattleValue"].ToString());
									this.playerValue.myFriends[j].VipLv = short.Parse(friends[i]["VipLv"].ToString());
									this.playerValue.myFriends[j].JingQiFriend = short.Parse(friends[i]["JingQiFriend"].ToString());
									this.playerValue.myFriends[j].JingQiSelf = short.Parse(friends[i]["JingQiSelf"].ToString());
								}
							}
						}
					}
				}
				break;
			// Replaces the recommended list with the new entries; a message without AllFriends
			// empties it.
			case MessageAll.Friend_Recommend_S2C:
				if (dictionary.ContainsKey("AllFriends"))
				{
					Dictionary<string, object>[] friends = dictionary["AllFriends"] as Dictionary<string, object>[];
					if (this.playerValue.myRecommendFriends.Count > 0)
					{
						this.playerValue.myRecommendFriends.Clear();
					}
					for (int i = 0; i < friends.Length; i++)
					{
						this.tempRecommendFriends = new RecommendFriendsValue();
						this.tempRecommendFriends.pid = long.Parse(friends[i]["PID"].ToString());
						this.tempRecommendFriends.friendName = friends[i]["Name"].ToString();
						this.tempRecommendFriends.friendlv = int.Parse(friends[i]["Level"].ToString());
						this.tempRecommendFriends.mainCardID = int.Parse(friends[i]["CardID"].ToString());
						this.tempRecommendFriends.mainCardLv = int.Parse(friends[i]["CardLevel"].ToString());
						this.tempRecommendFriends.cardBattleValue = int.Parse(friends[i]["BattleValue"].ToString());
						this.tempRecommendFriends.VipLv = short.Parse(friends[i]["VipLv"].ToString());
						this.playerValue.myRecommendFriends.Add(this.tempRecommendFriends);
					}
				}
				else
				{
					this.playerValue.myRecommendFriends.Clear();
				}
				break;
			// Result 0 stores the found name. Any other result stores the literal "None", which is
			// what a reader sees instead of a name.
			case MessageAll.Friend_SearchId_S2C:
			{
				int result = int.Parse(dictionary["Result"].ToString());
				if (result == 0)
				{
					this.playerValue.strSearchName = dictionary["Name"].ToString();
				}
				else
				{
					this.playerValue.strSearchName = "None";
				}
				break;
			}
			// Rebuilds the mail summary list from scratch. Mails whose Sign is 11, 12 or 13 are
			// parsed but left out of the list.
			case MessageAll.Mail_OnLineReceive_S2C:
				this.playerValue.myMailValue.Clear();
				if (dictionary.ContainsKey("Mail") && dictionary["Mail"] != null)
				{
					Dictionary<string, object>[] mails = dictionary["Mail"] as Dictionary<string, object>[];
					for (int i = 0; i < mails.Length; i++)
					{
						MailValue mailValue = new MailValue();
						mailValue.id = mails[i]["ID"].ToString();
						if (int.Parse(mails[i]["IfRead"].ToString()) == 1)
						{
							mailValue.bRead = true;
						}
						else
						{
							mailValue.bRead = false;
						}
						mailValue.senderName = mails[i]["SenderName"].ToString();
						mailValue.title = mails[i]["Title"].ToString();
						mailValue.sign = int.Parse(mails[i]["Sign"].ToString());
						// This later assignment decides bRead: Convert.ToBoolean treats any
						// nonzero IfRead as read. For example, IfRead 2 ends up true even though
						// the branch above set it false.
						mailValue.bRead = Convert.ToBoolean(int.Parse(mails[i]["IfRead"].ToString()));
						if (mailValue.sign != 11 && mailValue.sign != 12 && mailValue.sign != 13)
						{
							this.playerValue.myMailValue.Add(mailValue);
						}
					}
				}
				break;
			case MessageAll.Mail_SendResult_S2C:
				if (Convert.ToBoolean(int.Parse(dictionary["Result"].ToString())))
				{
					Debug.Log("Fa Song Seccessed");
				}
				break;
			// A newly pushed mail is stored as already read, and the new-mail flag is raised even
			// when its Sign keeps it out of the list.
			case MessageAll.Mail_AddNewMail_S2C:
			{
				MailValue newMail = new MailValue();
				newMail.id = dictionary["ID"].ToString();
				newMail.bRead = true;
				newMail.senderName = dictionary["SenderName"].ToString();
				newMail.title = dictionary["Title"].ToString();
				newMail.sign = int.Parse(dictionary["Sign"].ToString());
				if (newMail.sign != 11 && newMail.sign != 12 && newMail.sign != 13)
				{
					this.playerValue.myMailValue.Add(newMail);
				}
				this.ComDate.gIsGetNewMail = true;
				break;
			}
			// ID holds an array of mail ids; every stored mail whose id string matches one of them
			// is removed.
			case MessageAll.Mail_DelMail_S2C:
			{
				string[] ids = dictionary["ID"] as string[];
				for (int i = 0; i < ids.Length; i++)
				{
					for (int j = 0; j < this.playerValue.myMailValue.Count; j++)
					{
						if (string.Equals(this.playerValue.myMailValue[j].id, ids[i].ToString()))
						{
							this.playerValue.myMailValue.RemoveAt(j);
						}
					}
				}
				break;
			}
			// Only Sign 21 carries a Content text; other signs store the placeholder "123".
			// Attached items are copied from the optional Item array. IsMailMsgGo is set before
			// the content is appended to myMailContent.
			case MessageAll.Mail_ReadMailResult_S2C:
			{
				MailContentValue mailContentValue = new MailContentValue();
				mailContentValue.id = dictionary["ID"].ToString();
				mailContentValue.senderPID = long.Parse(dictionary["SenderPID"].ToString());
				mailContentValue.sign = int.Parse(dictionary["Sign"].ToString());
				if (int.Parse(dictionary["Sign"].ToString()) == 21)
				{
					mailContentValue.mailContent = dictionary["Content"].ToString();
				}
				else
				{
					mailContentValue.mailContent = "123";
				}
				if (dictionary.ContainsKey("Item"))
				{
					Dictionary<string, object>[] items = dictionary["Item"] as Dictionary<string, object>[];
					for (int i = 0; i < items.Length; i++)
					{
						MailItem mailItem = new MailItem();
						mailItem.type = int.Parse(items[i]["Type"].ToString());
						mailItem.id = int.Parse(items[i]["ID"].ToString());
						mailItem.num = int.Parse(items[i]["Num"].ToString());
						mailContentValue.mailItem.Add(mailItem);
					}
				}
				ComChainingDate.mIns.IsMailMsgGo = true;
				this.playerValue.myMailContent.Add(mailContentValue);
				break;
			}
			case MessageAll.Mail_SendMailResult_S2C:
				this.ComDate.gSentMailResult = int.Parse(dictionary["Result"].ToString());
				break;
			case MessageAll.Mail_GetMailItemResult_C2S:
				this.ComDate.IGetmailResult = int.Parse(dictionary["Result"].ToString());
				break;
			// Takes the same removal path as Mail_DelMail_S2C, but tolerates a message without ID.
			case MessageAll.Mail_GetMailFailure_S2C:
				if (dictionary.ContainsKey("ID"))
				{
					string[] ids = dictionary["ID"] as string[];
					for (int i = 0; i < ids.Length; i++)
					{
						for (int j = 0; j < this.playerValue.myMailValue.Count; j++)
						{
							if (string.Equals(this.playerValue.myMailValue[j].id, ids[i].ToString()))
							{
								this.playerValue.myMailValue.RemoveAt(j);
							}
						}
					}
				}
				break;
			// Appends one incoming friend application without checking whether the PID is already
			// listed.
			case MessageAll.Friend_AddShowApply_S2C:
				this.tempApplyFriend = new ApplyFriendsInf();
				this.tempApplyFriend.pid = long.Parse(dictionary["PID"].ToString());
				this.tempApplyFriend.friendName = dictionary["Name"].ToString();
				this.tempApplyFriend.friendlv = int.Parse(dictionary["Level"].ToString());
				this.tempApplyFriend.mainCardID = int.Parse(dictionary["CardID"].ToString());
				this.tempApplyFriend.mainCardLv = int.Parse(dictionary["CardLevel"].ToString());
				this.tempApplyFriend.isOnline = int.Parse(dictionary["IsOnline"].ToString());
				this.tempApplyFriend.cardBattleValue = int.Parse(dictionary["BattleValue"].ToString());
				this.tempApplyFriend.VipLv = short.Parse(dictionary["VipLv"].ToString());
				this.playerValue.myApplyFriends.Add(this.tempApplyFriend);
				break;
			case MessageAll.Friend_RecAddResult_S2C:
				break;
			// Removes the first recommended friend with the given PID and leaves MsgConduct at
			// once.
			case MessageAll.Friend_DelRecFriend_S2C:
				for (int i = 0; i < this.playerValue.myRecommendFriends.Count; i++)
				{
					if (this.playerValue.myRecommendFriends[i].pid == long.Parse(dictionary["PID"].ToString()))
					{
						this.playerValue.myRecommendFriends.RemoveAt(i);
						return;
					}
				}
				break;
			case MessageAll.Friend_AddDelApply_S2C:
				for (int i = 0; i < this.playerValue.myApplyFriends.Count; i++)
				{
					if (this.playerValue.myApplyFriends[i].pid == long.Parse(dictionary["PID"].ToString()))
					{
						this.playerValue.myApplyFriends.RemoveAt(i);
						return;
					}
				}
				break;
			case MessageAll.Login_R_S2C:
				if (int.Parse(dictionary["Result"].ToString()) == 1)
				{
					this.tempMessage.state = ResultState.loginR;
					this.isComing = true;
				}
				break;
			// Handles the full profile sent after login. It resets the local values, marks the
			// login as successful and blocks relogin, then either fills every part of the profile
			// (HavePlayer 1) or reports that no character exists.
			case MessageAll.CheckPlayer_S2C:
				// Runs before any field below is written, so the profile is filled after the reset
				// rather than being overwritten by it.
				this.playerValue.ResetValue();
				this.commondata.IsLoginSuccess = true;
				this.commondata.allowReLogin = false;
				if (int.Parse(dictionary["HavePlayer"].ToString()) == 1)
				{
					this.playerValue.PId = dictionary["PID"].ToString();
					this.playerValue.myName = dictionary["PlayerName"].ToString();
					this.playerValue.level = short.Parse(dictionary["Level"].ToString());
					this.playerValue.nowExp = int.Parse(dictionary["NowExp"].ToString());
					this.playerValue.fullExp = int.Parse(dictionary["FullExp"].ToString());
					this.playerValue.gold = int.Parse(dictionary["Money"].ToString());
					this.playerValue.jewel = int.Parse(dictionary["Jewel"].ToString());
					this.playerValue.nowStrength = int.Parse(dictionary["NowStrength"].ToString());
					this.playerValue.fullStrength = int.Parse(dictionary["FullStrength"].ToString());
					this.playerValue.cardBagMax = int.Parse(dictionary["CardBagMax"].ToString());
					this.playerValue.ItemBagMax = int.Parse(dictionary["ItemBagMax"].ToString());
					this.playerValue.equipBagMax = int.Parse(dictionary["EquipBagMax"].ToString());
					this.playerValue.lead = int.Parse(dictionary["Lead"].ToString());
					this.playerValue.nowlead = int.Parse(dictionary["NowLead"].ToString());
					this.playerValue.Power = int.Parse(dictionary["BattleValue"].ToString());
					// The friend cap starts at a fixed 100 here; a later Att_FriendMax change
					// replaces it.
					this.playerValue.gFriendMax = 100;
					this.playerValue.gJQEnrowNum = int.Parse(dictionary["JQEnrowNum"].ToString());
					this.playerValue.gJQEnrolNum = int.Parse(dictionary["JQEnrolNum"].ToString());
					this.playerValue.gAvoidTime = int.Parse(dictionary["AvoidFightLT"].ToString());
					this.playerValue.gAvoidFight = int.Parse(dictionary["AvoidFight"].ToString());
					this.playerValue.PlyHead = int.Parse(dictionary["PlyHead"].ToString());
					// The key is spelled "FJPonit" here, while the smelting replies read
					// "FJPoint"; without this key the previous count stays.
					if (dictionary.ContainsKey("FJPonit"))
					{
						this.playerValue.IPlayerHunpoNum = int.Parse(dictionary["FJPonit"].ToString());
					}
					ComChainingDate.mIns.nDouExpTime = int.Parse(dictionary["DblExpTime"].ToString());
					// A positive remaining time turns the double flag on. Zero leaves the flag as
					// it was rather than turning it off.
					if (ComChainingDate.mIns.nDouExpTime > 0)
					{
						ComChainingDate.mIns.bDoubleExp = true;
					}
					ComChainingDate.mIns.nDouGoldTime = int.Parse(dictionary["DblMnyTime"].ToString());
					if (ComChainingDate.mIns.nDouGoldTime > 0)
					{
						ComChainingDate.mIns.bDoubleGold = true;
					}
					// Only the values 0 and 1 change the avoid-fight setting; any other value
					// leaves CommonData unchanged.
					if (this.playerValue.gAvoidFight == 1)
					{
						this.commondata.SetAvoidFight(true);
					}
					if (this.playerValue.gAvoidFight == 0)
					{
						this.commondata.SetAvoidFight(false);
					}
					this.playerValue.gCanGetGift = int.Parse(dictionary["CanGetGift"].ToString());
					// Only a value of 1 is passed on; 0 does not turn the gift flag off here.
					if (this.playerValue.gCanGetGift == 1)
					{
						this.commondata.SetCanGetGift(true);
					}
					// Parses every owned card. Its own catch logs any failure and keeps the cards
					// parsed so far, so a bad card entry ends card loading without aborting the
					// rest of the profile.
					if (dictionary.ContainsKey("Card") && dictionary["Card"] != null)
					{
						this.myCardss = (dictionary["Card"] as Dictionary<string, object>[]);
						this.playerValue.SkillAwakeUpList.Clear();
						try
						{
							for (int i = 0; i < this.myCardss.Length; i++)
							{
								this.tempCard = new CardValue();
								this.tempCard.index = short.Parse(this.myCardss[i]["SID"].ToString());
								this.tempCard.id = short.Parse(this.myCardss[i]["Id"].ToString());
								this.tempCard.locket = short.Parse(this.myCardss[i]["LK"].ToString());
								this.tempCard.level = short.Parse(this.myCardss[i]["Lev"].ToString());
								this.tempCard.experience = int.Parse(this.myCardss[i]["Exp"].ToString());
								this.tempCard.battleValue = int.Parse(this.myCardss[i]["BV"].ToString());
								this.tempCard.life = int.Parse(this.myCardss[i]["HP"].ToString());
								// The card is added before its arrays are filled. Because the list
								// holds the same object, the equips and skills set below still
								// show up in the stored card.
								this.playerValue.myCards.Add(this.tempCard);
								// Fixed capacities: four equipment slots and five skill slots. A
								// server array longer than that throws and ends card parsing
								// through the inner catch.
								this.tempCard.equips = new int[4];
								int[] cardEquips = this.myCardss[i]["equip"] as int[];
								for (int j = 0; j < cardEquips.Length; j++)
								{
									this.tempCard.equips[j] = cardEquips[j];
								}
								this.tempCard.Skill = new int[5];
								int[] cardSkills = this.myCardss[i]["skill"] as int[];
								for (int j = 0; j < cardSkills.Length; j++)
								{
									this.tempCard.Skill[j] = cardSkills[j];
								}
								// AS is optional. When present, the three active-skill arrays get
								// its length, but only ActiveSkill is filled here; the other two
								// stay zeroed.
								int[] activeSkills = this.myCardss[i]["AS"] as int[];
								if (activeSkills != null)
								{
									this.tempCard.ActiveSkill = new int[activeSkills.Length];
									this.tempCard.ActiveSkillNeedCard = new int[activeSkills.Length];
									this.tempCard.ActiveSKillLv = new int[activeSkills.Length];
									for (int j = 0; j < activeSkills.Length; j++)
									{
										this.tempCard.ActiveSkill[j] = int.Parse(activeSkills[j].ToString());
									}
								}
								// The awakening map is keyed by the card's server index (SID) and
								// gets the card's ActiveSkill array, whatever it holds when AS is
								// absent.
								this.playerValue.SkillAwakeUpList.Add((int)this.tempCard.index, this.tempCard.ActiveSkill);
							}
						}
						catch
						{
							Debug.Log("you have reconnected");
						}
					}
					// The friend entries here use short keys (pid, PN, OL, ...). Only friends
					// reported online (OL 1) are added; offline friends are skipped entirely.
					if (dictionary.ContainsKey("Friends") && dictionary["Friends"] != null)
					{
						Dictionary<string, object>[] friends = dictionary["Friends"] as Dictionary<string, object>[];
						for (int i = 0; i < friends.Length; i++)
						{
							this.friendsValue = new FriendsValue();
							this.friendsValue.pid = long.Parse(friends[i]["pid"].ToString());
							this.friendsValue.friendName = friends[i]["PN"].ToString();
							if (int.Parse(friends[i]["OL"].ToString()) == 1)
							{
								this.friendsValue.isOnLine = true;
								this.friendsValue.friendlv = int.Parse(friends[i]["PLV"].ToString());
								this.friendsValue.mainCardID = int.Parse(friends[i]["MCID"].ToString());
								this.friendsValue.mainCardLv = int.Parse(friends[i]["MCLv"].ToString());
								this.friendsValue.cardBattleValue = int.Parse(friends[i]["BV"].ToString());
								this.friendsValue.VipLv = short.Parse(friends[i]["VipLv"].ToString());
								this.friendsValue.JingQiFriend = short.Parse(friends[i]["JQF"].ToString());
								this.friendsValue.JingQiSelf = short.Parse(friends[i]["JQS"].ToString());
								this.playerValue.myFriends.Add(this.friendsValue);
							}
						}
					}
					if (dictionary.ContainsKey("ApplyFriends") && dictionary["ApplyFriends"] != null)
					{
						Dictionary<string, object>[] applyFriends = dictionary["ApplyFriends"] as Dictionary<string, object>[];
						if (this.playerValue.myApplyFriends.Count > 0)
						{
							this.playerValue.myApplyFriends.Clear();
						}
						// Online applicants are filled from the message and added. Offline ones
						// get placeholder values (card 10001, level 0), but the continue skips the
						// Add, so they are not stored.
						for (int i = 0; i < applyFriends.Length; i++)
						{
							this.tempApplyFriend = new ApplyFriendsInf();
							this.tempApplyFriend.pid = long.Parse(applyFriends[i]["pid"].ToString());
							this.tempApplyFriend.friendName = applyFriends[i]["PN"].ToString();
							if (int.Parse(applyFriends[i]["OL"].ToString()) == 1)
							{
								this.tempApplyFriend.isOnline = int.Parse(applyFriends[i]["OL"].ToString());
								this.tempApplyFriend.friendlv = int.Parse(applyFriends[i]["PLV"].ToString());
								this.tempApplyFriend.mainCardID = int.Parse(applyFriends[i]["MCID"].ToString());
								this.tempApplyFriend.mainCardLv = int.Parse(applyFriends[i]["MCLv"].ToString());
								this.tempApplyFriend.cardBattleValue = int.Parse(applyFriends[i]["BV"].ToString());
								this.tempApplyFriend.VipLv = short.Parse(applyFriends[i]["VipLv"].ToString());
							}
							else
							{
								this.tempApplyFriend.isOnline = int.Parse(applyFriends[i]["OL"].ToString());
								this.tempApplyFriend.friendlv = 0;
								this.tempApplyFriend.mainCardID = 10001;
								this.tempApplyFriend.mainCardLv = 0;
								this.tempApplyFriend.cardBattleValue = 0;
								this.tempApplyFriend.VipLv = 0;
								continue;
							}
							this.playerValue.myApplyFriends.Add(this.tempApplyFriend);
						}
					}
					// Each team entry replaces zxValue with a new object, so after the loop only
					// the last entry in TeamInf remains current.
					if (dictionary.ContainsKey("TeamInf") && dictionary["TeamInf"] != null)
					{
						Dictionary<string, object>[] teams = dictionary["TeamInf"] as Dictionary<string, object>[];
						for (int i = 0; i < teams.Length; i++)
						{
							this.playerValue.zxValue = new ZhenXingValue();
							this.playerValue.zxValue.nId = int.Parse(teams[i]["ZXID"].ToString());
							// The formation level is read from ZXLEV only when the entry also
							// carries a GongJi key; otherwise nLev keeps the new object's default.
							if (teams[i].ContainsKey("GongJi"))
							{
								this.playerValue.zxValue.nLev = int.Parse(teams[i]["ZXLEV"].ToString());
							}
							int[] teamCards = teams[i]["TCARD"] as int[];
							// The sizes of nCard and nPos decide how many values are read, so
							// TCARD and ZX must have at least that many entries.
							for (int j = 0; j < this.playerValue.zxValue.nCard.Length; j++)
							{
								this.playerValue.zxValue.nCard[j] = int.Parse(teamCards[j].ToString());
							}
							int[] teamPos = teams[i]["ZX"] as int[];
							for (int j = 0; j < this.playerValue.zxValue.nPos.Length; j++)
							{
								this.playerValue.zxValue.nPos[j] = int.Parse(teamPos[j].ToString());
								// Creates the Formation slots that Team_HInfo_Change_S2C later
								// writes into without recreating them, so that handler depends on
								// this one having run first.
								this.playerValue.Formation[j] = new memberData();
								this.playerValue.Formation[j].nIndex = this.playerValue.zxValue.nPos[j];
							}
						}
					}
					// Equipment entries are appended to myEquips, which this handler does not
					// clear itself.
					if (dictionary.ContainsKey("Equip") && dictionary["Equip"] != null)
					{
						Dictionary<string, object>[] equipList = dictionary["Equip"] as Dictionary<string, object>[];
						for (int i = 0; i < equipList.Length; i++)
						{
							this.tempEquip = new equip();
							this.tempEquip.index = int.Parse(equipList[i]["SID"].ToString());
							this.tempEquip.id = int.Parse(equipList[i]["ID"].ToString());
							this.tempEquip.locket = int.Parse(equipList[i]["Locked"].ToString());
							this.playerValue.myEquips.Add(this.tempEquip);
						}
					}
					// ItemsIDs and ItemsList are rebuilt while myItems is appended to. ItemsIDs
					// holds each item id once, and ItemsList maps each id to the first item seen
					// with it.
					if (dictionary.ContainsKey("Item") && dictionary["Item"] != null)
					{
						Dictionary<string, object>[] itemList = dictionary["Item"] as Dictionary<string, object>[];
						this.playerValue.ItemsIDs.Clear();
						this.playerValue.ItemsList.Clear();
						for (int i = 0; i < itemList.Length; i++)
						{
							this.tempItem = new item();
							this.tempItem.index = int.Parse(itemList[i]["SID"].ToString());
							this.tempItem.id = int.Parse(itemList[i]["ID"].ToString());
							this.tempItem.locket = int.Parse(itemList[i]["Locked"].ToString());
							this.tempItem.num = int.Parse(itemList[i]["num"].ToString());
							this.playerValue.myItems.Add(this.tempItem);
							if (!this.playerValue.ItemsIDs.Contains(this.tempItem.id))
							{
								this.playerValue.ItemsIDs.Add(this.tempItem.id);
							}
							item existing;
							if (!this.playerValue.ItemsList.TryGetValue(this.tempItem.id, out existing))
							{
								this.playerValue.ItemsList.Add(this.tempItem.id, this.tempItem);
							}
						}
					}
					// Stores the player's tasks and removes each from
					// MyData.AchievementListNoAccess. Every id left there is then added as an
					// unfinished task with value 0, unless it is already present. All of this
					// happens only when Task is present.
					if (dictionary.ContainsKey("Task") && dictionary["Task"] != null)
					{
						Dictionary<string, object>[] tasks = dictionary["Task"] as Dictionary<string, object>[];
						for (int i = 0; i < tasks.Length; i++)
						{
							this.tempAchievement = new AchievementValue();
							this.tempAchievement.id = int.Parse(tasks[i]["TID"].ToString());
							int finished = int.Parse(tasks[i]["FIN"].ToString());
							if (finished <= 0)
							{
								this.tempAchievement.finished = false;
							}
							else
							{
								this.tempAchievement.finished = true;
							}
							this.tempAchievement.nRewardYet = int.Parse(tasks[i]["RewardYet"].ToString());
							this.tempAchievement.currentvalue = short.Parse(tasks[i]["Value"].ToString());
							this.playerValue.myAchievement.Add(this.tempAchievement.id, this.tempAchievement);
							this.MyData.AchievementListNoAccess.Remove(this.tempAchievement.id);
						}
						foreach (KeyValuePair<int, AchievementData> pair in this.MyData.AchievementListNoAccess)
						{
							this.tempAchievement = new AchievementValue();
							this.tempAchievement.finished = false;
							this.tempAchievement.currentvalue = 0;
							this.tempAchievement.id = pair.Key;
							if (!this.playerValue.myAchievement.ContainsKey(pair.Key))
							{
								this.playerValue.myAchievement.Add(pair.Key, this.tempAchievement);
							}
						}
					}
					// The stage list is cleared even when FB is missing, so a profile without FB
					// leaves no stages known.
					this.playerValue.FBList.Clear();
					if (dictionary.ContainsKey("FB") && dictionary["FB"] != null)
					{
						Dictionary<string, object>[] fbs = dictionary["FB"] as Dictionary<string, object>[];
						for (int i = 0; i < fbs.Length; i++)
						{
							FBInfoFormSever fbinfoFormSever = new FBInfoFormSever();
							fbinfoFormSever.nID = int.Parse(fbs[i]["FBID"].ToString());
							int finished = int.Parse(fbs[i]["FIN"].ToString());
							// Any nonzero FIN counts as complete. For example, FIN 2 gives true.
							fbinfoFormSever.bComplete = (finished != 0);
							this.playerValue.FBList.Add(fbinfoFormSever.nID, fbinfoFormSever);
						}
					}
					// The outcome is published last, after every part of the profile is stored, so
					// a poller seeing isComing finds the data already filled.
					this.tempMessage.state = ResultState.havePlayer;
					this.isComing = true;
				}
				else
				{
					this.tempMessage.state = ResultState.noPlayer;
					this.isComing = true;
				}
				this.notepalyerInfo.IsLoginOnComplete = true;
				break;
			// Only results 1 and 2 are reported; any other result sets nothing here.
			case MessageAll.CreatePlayer_R_S2C:
				if (int.Parse(dictionary["Result"].ToString()) == 1)
				{
					this.tempMessage.state = ResultState.sameName;
					this.isComing = true;
				}
				else if (int.Parse(dictionary["Result"].ToString()) == 2)
				{
					this.tempMessage.state = ResultState.CD_KeyError;
					this.isComing = true;
				}
				break;
			// Result 0 sets IsNoCongmingming; any other value leaves it unchanged.
			case MessageAll.Login_NewPlayer:
				if (int.Parse(dictionary["Result"].ToString()) == 0)
				{
					this.playerValue.IsNoCongmingming = true;
				}
				break;
			case MessageAll.Battle_R_S2C:
				this.jdstring = myString;
				break;
			// Each listed card is parsed like a login card and then stored. When AS is present,
			// its entry in the awakening map is replaced, keyed by SID.
			case MessageAll.Card_Add_S2C:
				this.CardAttrChange = true;
				if (dictionary.ContainsKey("AllCards"))
				{
					Dictionary<string, object>[] cards = dictionary["AllCards"] as Dictionary<string, object>[];
					for (int i = 0; i < cards.Length; i++)
					{
						this.tempCard = new CardValue();
						this.tempCard.index = short.Parse(cards[i]["SID"].ToString());
						this.tempCard.id = short.Parse(cards[i]["Id"].ToString());
						this.tempCard.locket = short.Parse(cards[i]["LK"].ToString());
						this.tempCard.level = short.Parse(cards[i]["Lev"].ToString());
						this.tempCard.experience = int.Parse(cards[i]["Exp"].ToString());
						this.tempCard.battleValue = int.Parse(cards[i]["BV"].ToString());
						this.tempCard.life = int.Parse(cards[i]["HP"].ToString());
						this.tempCard.equips = new int[4];
						int[] cardEquips = cards[i]["equip"] as int[];
						for (int j = 0; j < cardEquips.Length; j++)
						{
							this.tempCard.equips[j] = int.Parse(cardEquips[j].ToString());
						}
						this.tempCard.Skill = new int[5];
						int[] cardSkills = cards[i]["skill"] as int[];
						for (int j = 0; j < cardSkills.Length; j++)
						{
							this.tempCard.Skill[j] = int.Parse(cardSkills[j].ToString());
						}
						// Contains and Remove go by CardValue's equality, and tempCard is a
						// freshly built object.
						if (this.playerValue.myCards.Contains(this.tempCard))
						{
							this.playerValue.myCards.Remove(this.tempCard);
						}
						this.playerValue.myCards.Add(this.tempCard);
						int[] activeSkills = cards[i]["AS"] as int[];
						if (activeSkills != null)
						{
							this.tempCard.ActiveSkill = new int[activeSkills.Length];
							this.tempCard.ActiveSkillNeedCard = new int[activeSkills.Length];
							this.tempCard.ActiveSKillLv = new int[activeSkills.Length];
							for (int j = 0; j < activeSkills.Length; j++)
							{
								this.tempCard.ActiveSkill[j] = int.Parse(activeSkills[j].ToString());
							}
							if (this.playerValue.SkillAwakeUpList.ContainsKey((int)this.tempCard.index))
							{
								this.playerValue.SkillAwakeUpList.Remove((int)this.tempCard.index);
							}
							this.playerValue.SkillAwakeUpList.Add((int)this.tempCard.index, this.tempCard.ActiveSkill);
						}
					}
				}
				break;
			// Adds or updates bag items. Item table data decides whether an item stacks: nNum of 1
			// or less means every entry is a separate bag row.
			case MessageAll.Bag_AddItem_S2C:
			{
				Dictionary<string, object>[] items = dictionary["AllItems"] as Dictionary<string, object>[];
				ItemData itemData = new ItemData();
				for (int i = 0; i < items.Length; i++)
				{
					item newItem = new item();
					newItem.index = int.Parse(items[i]["ServerID"].ToString());
					// A ServerID of -1 ends the whole message through return, so later entries in
					// AllItems are not added.
					if (newItem.index == -1)
					{
						return;
					}
					newItem.id = int.Parse(items[i]["Id"].ToString());
					newItem.locket = int.Parse(items[i]["Locked"].ToString());
					newItem.num = int.Parse(items[i]["ItemNum"].ToString());
					this.MyData.GetItem(newItem.id, out itemData);
					if (itemData.nNum <= 1)
					{
						this.playerValue.myItems.Add(newItem);
					}
					else if (this.playerValue.myItems.Count > 0)
					{
						for (int j = 0; j < this.playerValue.myItems.Count; j++)
						{
							if (this.playerValue.myItems[j].id == newItem.id)
							{
								this.playerValue.myItems[j].num = newItem.num;
								break;
							}
							if (j == this.playerValue.myItems.Count - 1)
							{
								this.playerValue.myItems.Add(newItem);
							}
						}
					}
					else
					{
						this.playerValue.myItems.Add(newItem);
					}
					if (!this.playerValue.ItemsIDs.Contains(newItem.id))
					{
						this.playerValue.ItemsIDs.Add(newItem.id);
					}
					item existing;
					if (!this.playerValue.ItemsList.TryGetValue(newItem.id, out existing))
					{
						this.playerValue.ItemsList.Add(newItem.id, newItem);
					}
				}
				break;
			}
			case MessageAll.Bag_AddEquip_S2C:
			{
				Dictionary<string, object>[] equips = dictionary["AllEquips"] as Dictionary<string, object>[];
				for (int i = 0; i < equips.Length; i++)
				{
					this.tempEquip = new equip();
					this.tempEquip.index = int.Parse(equips[i]["ServerID"].ToString());
					this.tempEquip.id = int.Parse(equips[i]["Id"].ToString());
					this.tempEquip.locket = int.Parse(equips[i]["Locked"].ToString());
					this.playerValue.myEquips.Add(this.tempEquip);
				}
				break;
			}
			// Sets the lock state on every card whose server index matches; an unknown ServerID
			// changes nothing.
			case MessageAll.Bag_KaPaiSetLockResult_S2C:
			{
				this.tempCard = new CardValue();
				int serverId = int.Parse(dictionary["ServerID"].ToString());
				int locked = int.Parse(dictionary["Lock"].ToString());
				for (int i = 0; i < this.playerValue.myCards.Count; i++)
				{
					if (this.playerValue.myCards[i].index == serverId)
					{
						this.playerValue.myCards[i].locket = locked;
					}
				}
				break;
			}
			case MessageAll.Bag_DaoJuSetLockResult_S2C:
			{
				this.tempItem = new item();
				int serverId = int.Parse(dictionary["ServerID"].ToString());
				int locked = int.Parse(dictionary["Lock"].ToString());
				for (int i = 0; i < this.playerValue.myItems.Count; i++)
				{
					if (this.playerValue.myItems[i].index == serverId)
					{
						this.playerValue.myItems[i].locket = locked;
					}
				}
				break;
			}
			case MessageAll.Bag_ZhuangBeiSetLockResult_S2C:
			{
				this.tempEquip = new equip();
				int serverId = int.Parse(dictionary["ServerID"].ToString());
				int locked = int.Parse(dictionary["Lock"].ToString());
				for (int i = 0; i < this.playerValue.myEquips.Count; i++)
				{
					if (this.playerValue.myEquips[i].index == serverId)
					{
						this.playerValue.myEquips[i].locket = locked;
					}
				}
				break;
			}
			// AllCards here is an array of server indexes; for each one, the first card with that
			// index is removed.
			case MessageAll.Bag_DelCard_S2C:
			{
				int[] cards = dictionary["AllCards"] as int[];
				for (int i = 0; i < cards.Length; i++)
				{
					for (int j = 0; j < this.playerValue.myCards.Count; j++)
					{
						if (this.playerValue.myCards[j].index == int.Parse(cards[i].ToString()))
						{
							this.playerValue.myCards.RemoveAt(j);
							break;
						}
					}
				}
				break;
			}
			// A positive NUM becomes the remaining count, and zero or less removes the row. The
			// delete flag is raised only when a matching row was found.
			case MessageAll.Bag_DelItem_S2C:
			{
				Dictionary<string, object>[] items = dictionary["AllItems"] as Dictionary<string, object>[];
				for (int i = 0; i < items.Length; i++)
				{
					for (int j = 0; j < this.playerValue.myItems.Count; j++)
					{
						if (this.playerValue.myItems[j].index == int.Parse(items[i]["SID"].ToString()))
						{
							int num = int.Parse(items[i]["NUM"].ToString());
							if (num > 0)
							{
								this.playerValue.myItems[j].num = num;
							}
							else
							{
								this.playerValue.myItems.RemoveAt(j);
							}
							this.ComDate.m_bDelItem = true;
							break;
						}
					}
				}
				break;
			}
			case MessageAll.Bag_DelEquip_S2C:
			{
				int[] equips = dictionary["AllEquips"] as int[];
				for (int i = 0; i < equips.Length; i++)
				{
					for (int j = 0; j < this.playerValue.myEquips.Count; j++)
					{
						if (this.playerValue.myEquips[j].index == int.Parse(equips[i].ToString()))
						{
							this.playerValue.myEquips.RemoveAt(j);
							break;
						}
					}
				}
				break;
			}
			case MessageAll.Bag_FullTips_S2C:
				this.ComDate.gBagFullTips = int.Parse(dictionary["BagType"].ToString());
				break;
			case MessageAll.Dream_Data_S2C:
				this.playerValue.gDreamValue.nDreamPoint = int.Parse(dictionary["XYPoint"].ToString());
				this.playerValue.gDreamValue.nQDTimes = short.Parse(dictionary["QDTimes"].ToString());
				this.playerValue.gDreamValue.nResult = short.Parse(dictionary["Result"].ToString());
				// The cold time is read only while fewer than two QDTimes are used. For example,
				// with QDTimes 2 the stored cold time keeps its previous value and ColdTime may be
				// absent.
				if (this.playerValue.gDreamValue.nQDTimes < 2)
				{
					this.playerValue.gDreamValue.nColdTime = int.Parse(dictionary["ColdTime"].ToString());
				}
				this.commondata.ShowNotGetTime(false);
				break;
			case MessageAll.Dream_ReQiFu_S2C:
				this.playerValue.gDreamValue.nDreamPoint = int.Parse(dictionary["XYPoint"].ToString());
				this.playerValue.gDreamValue.nColdTime = int.Parse(dictionary["ColdTime"].ToString());
				this.commondata.ShowNotGetTime(false);
				break;
			case MessageAll.Dream_ReLingQu_S2C:
				this.playerValue.gDreamValue.nDreamPoint = int.Parse(dictionary["XYPoint"].ToString());
				this.ComDate.bUpgrade = true;
				break;
			case MessageAll.Dream_CanLingQu_S2C:
				this.ComDate.bCarLingQu = true;
				break;
			// Passes the account name and password to the message target so it can offer quick
			// login.
			case MessageAll.Login_Quick_Ack:
			{
				this.tempMessage.SetIsShowQuickLogin(true);
				string accName = dictionary["AccName"].ToString();
				string password = dictionary["Password"].ToString();
				this.tempMessage.SetUserInfo(accName, password);
				break;
			}
			case MessageAll.Login_Normal_Ack:
			{
				// Result is unboxed directly, so it must arrive as a boxed int; anything else
				// throws and is handled by the outer catch. Results other than 0, 1 and 2 are
				// ignored.
				int result = (int)dictionary["Result"];
				Debug.Log("LoginResult:" + result);
				switch (result)
				{
				case 0:
					this.tempMessage.state = ResultState.Login_Succes;
					this.isComing = true;
					break;
				case 1:
					this.tempMessage.state = ResultState.Login_Fail;
					this.isComing = true;
					break;
				case 2:
					this.tempMessage.state = ResultState.Login_Same;
					this.isComing = true;
					break;
				}
				break;
			}
			// Applies a batch of attribute changes. Each entry has a ChangeAtt type and an int
			// Value, and types not listed are ignored. Some types also raise the flag for the
			// panel that shows them: exp, bag limits, or power and leadership.
			case MessageAll.Player_Value_Change_S2C:
			{
				foreach (Dictionary<string, object> changed in (dictionary["Changed"] as Dictionary<string, object>[]))
				{
					ChangeAtt changeAtt = (ChangeAtt)int.Parse(changed["Type"].ToString());
					// Value is unboxed directly, so a non-int boxed value throws and aborts the
					// rest of the batch through the outer catch.
					int value = (int)changed["Value"];
					switch (changeAtt)
					{
					case ChangeAtt.Att_Lv:
						// The cast to short keeps only the low 16 bits, so levels above 32767
						// would wrap.
						this.playerValue.level = (short)value;
						break;
					case ChangeAtt.Att_Exp:
						this.playerValue.nowExp = value;
						this.ComDate.PlayerAttributeChange = true;
						break;
					case ChangeAtt.Att_FullExp:
						this.playerValue.fullExp = value;
						this.ComDate.PlayerAttributeChange = true;
						break;
					case ChangeAtt.Att_Money:
						this.playerValue.gold = value;
						break;
					case ChangeAtt.Att_Jewel:
						this.playerValue.jewel = value;
						break;
					case ChangeAtt.Att_NowStr:
						this.playerValue.nowStrength = value;
						break;
					case ChangeAtt.Att_FullStr:
						this.playerValue.fullStrength = value;
						break;
					case ChangeAtt.Att_CardMax:
						this.playerValue.cardBagMax = value;
						this.ComDate.m_bUpdatePlayerBagCount = true;
						break;
					case ChangeAtt.Att_ItemMax:
						this.playerValue.ItemBagMax = value;
						this.ComDate.m_bUpdatePlayerBagCount = true;
						break;
					case ChangeAtt.Att_Power:
						this.playerValue.Power = value;
						this.ComDate.PlayerReste = true;
						break;
					case ChangeAtt.Att_Leader:
						this.playerValue.nowlead = value;
						this.ComDate.PlayerReste = true;
						break;
					case ChangeAtt.Att_FullLeader:
						this.playerValue.lead = value;
						this.ComDate.PlayerReste = true;
						break;
					case ChangeAtt.Att_FriendMax:
						this.playerValue.gFriendMax = value;
						break;
					case ChangeAtt.Att_EquipMax:
						this.playerValue.equipBagMax = value;
						this.ComDate.m_bUpdatePlayerBagCount = true;
						break;
					case ChangeAtt.Att_VipLv:
						this.playerValue.gVipLv = value;
						break;
					case ChangeAtt.Att_JQEnrowNum:
						this.playerValue.gJQEnrowNum = value;
						break;
					case ChangeAtt.Att_JQEnrolNum:
						this.playerValue.gJQEnrolNum = value;
						break;
					case ChangeAtt.Att_AvoidFight:
					{
						this.playerValue.gAvoidFight = value;
						if (this.playerValue.gAvoidFight == 1)
						{
							this.commondata.SetAvoidFight(true);
						}
						if (this.playerValue.gAvoidFight == 0)
						{
							this.commondata.SetAvoidFight(false);
						}
						break;
					}
					case ChangeAtt.Att_AvoidTime:
						this.playerValue.gAvoidTime = value;
						break;
					}
				}
				// Raised after the whole batch, whatever types it held. While the bag return state
				// is 1, the equipment view is told to refresh too.
				this.ComDate.GIsChangeAttributePlayer = true;
				if (this.ComDate.gCurrBagReturnState == 1)
				{
					this.ComDate.GIsEquipItem = true;
				}
				break;
			}
			// Replaces one stage record with a new FBInfoFormSever built from the message and
			// copies its per-stage lists and end time into the player's current stage fields.
			case MessageAll.FB_Update:
			{
				int finished = int.Parse(dictionary["Finished"].ToString());
				FBInfoFormSever fbInfo = new FBInfoFormSever();
				fbInfo.nID = int.Parse(dictionary["FBID"].ToString());
				fbInfo.bComplete = (finished != 0);
				fbInfo.EndTime = int.Parse(dictionary["LeftTime"].ToString());
				// GuanQia is read only when the key is present. Without it the stage lists stay
				// empty.
				Dictionary<string, object>[] guanQia = dictionary.ContainsKey("GuanQia") ? dictionary["GuanQia"] as Dictionary<string, object>[] : null;
				if (dictionary.ContainsKey("GuanQia") && dictionary["GuanQia"] != null)
				{
					for (int i = 0; i < guanQia.Length; i++)
					{
						fbInfo.GKList.Add(int.Parse(guanQia[i]["GQID"].ToString()));
						fbInfo.m_liTHLeftTimes.Add(int.Parse(guanQia[i]["THTimes"].ToString()));
						fbInfo.m_liTSLeftTimes.Add(int.Parse(guanQia[i]["TSTimes"].ToString()));
						if (guanQia[i].ContainsKey("STAR"))
						{
							// STAR is optional per stage, so m_Star can hold fewer values than
							// GKList. For example, with three stages where only the first and
							// third carry STAR, m_Star has two entries, and index 1 refers to the
							// third stage.
							fbInfo.m_Star.Add(int.Parse(guanQia[i]["STAR"].ToString()));
						}
					}
				}
				// A StarRwd that is present but null clears the claimed star rewards, and a
				// present array replaces them and records this stage id. A missing key leaves both
				// unchanged.
				if (dictionary.ContainsKey("StarRwd"))
				{
					if (dictionary["StarRwd"] == null)
					{
						this.playerValue.xResultStarRwd.ListStarRwd.Clear();
					}
					else
					{
						this.playerValue.xResultStarRwd.ListStarRwd.Clear();
						int[] starRewards = dictionary["StarRwd"] as int[];
						this.playerValue.xResultStarRwd.FBID = fbInfo.nID;
						for (int i = 0; i < starRewards.Length; i++)
						{
							this.playerValue.xResultStarRwd.ListStarRwd.Add(int.Parse(starRewards[i].ToString()));
						}
					}
				}
				this.playerValue.m_liID = fbInfo.GKList;
				this.playerValue.m_liTHLeftTimes = fbInfo.m_liTHLeftTimes;
				this.playerValue.m_liTSLeftTimes = fbInfo.m_liTSLeftTimes;
				this.playerValue.EndTime = fbInfo.EndTime;
				// The indexer adds the stage when it is new and replaces the old record otherwise.
				this.playerValue.FBList[fbInfo.nID] = fbInfo;
				// These five ids take the other branch: they set the event-return flag and skip
				// the stage-list update flag.
				if (fbInfo.nID == 70010 || fbInfo.nID == 70011 || fbInfo.nID == 70012 || fbInfo.nID == 70013 || fbInfo.nID == 70014)
				{
					this.commondata.SetIsHuodongBack(true);
				}
				else
				{
					this.commondata.SetIsHuodongBack(false);
					this.commondata.SetIsUpdateGK(true);
				}
				// An EndTime of 0 turns the countdown refresh off; any other value turns it on.
				if (fbInfo.EndTime == 0)
				{
					this.commondata.SetUpdateTime(false);
				}
				else
				{
					this.commondata.SetUpdateTime(true);
				}
				break;
			}
			// Only Res 1 replaces the claimed star rewards; other results leave them unchanged.
			case MessageAll.StarRewards_R_S2C:
			{
				int res = int.Parse(dictionary["Res"].ToString());
				if (res == 1)
				{
					this.playerValue.xResultStarRwd.ListStarRwd.Clear();
					this.playerValue.xResultStarRwd.FBID = int.Parse(dictionary["FBID"].ToString());
					int[] starRewards = dictionary["StarRwd"] as int[];
					for (int i = 0; i < starRewards.Length; i++)
					{
						this.playerValue.xResultStarRwd.ListStarRwd.Add(int.Parse(starRewards[i].ToString()));
						Debug.Log(this.playerValue.xResultStarRwd.ListStarRwd[i] + "zayang xiaoxi chenggongle");
					}
				}
				break;
			}
			// Replaces each listed task with a new entry. Finished tasks are also reported to
			// ComDate. nRewardYet is not read here, so a replaced entry starts with the default
			// reward state.
			case MessageAll.Achievement_Add_S2C:
				if (dictionary.ContainsKey("Tasks") && dictionary["Tasks"] != null)
				{
					Dictionary<string, object>[] tasks = dictionary["Tasks"] as Dictionary<string, object>[];
					for (int i = 0; i < tasks.Length; i++)
					{
						this.tempAchievement = new AchievementValue();
						this.tempAchievement.id = int.Parse(tasks[i]["TaskID"].ToString());
						int finished = int.Parse(tasks[i]["Finished"].ToString());
						if (finished <= 0)
						{
							this.tempAchievement.finished = false;
						}
						else
						{
							this.tempAchievement.finished = true;
							this.ComDate.AddAchievementChangeId(this.tempAchievement.id);
						}
						this.tempAchievement.currentvalue = short.Parse(tasks[i]["Value"].ToString());
						if (this.playerValue.myAchievement.ContainsKey(this.tempAchievement.id))
						{
							this.playerValue.myAchievement.Remove(this.tempAchievement.id);
						}
						this.playerValue.myAchievement.Add(this.tempAchievement.id, this.tempAchievement);
					}
					this.AchievementChange = true;
					this.ComDate.haveNewAchievement = true;
				}
				break;
			// Same parsing as the login Task list, but each entry replaces any existing one. Task
			// must be present, or the loop throws on the null array.
			case MessageAll.QiandaoGongde_S2C:
			{
				Dictionary<string, object>[] tasks = dictionary["Task"] as Dictionary<string, object>[];
				for (int i = 0; i < tasks.Length; i++)
				{
					this.tempAchievement = new AchievementValue();
					this.tempAchievement.id = int.Parse(tasks[i]["TID"].ToString());
					int finished = int.Parse(tasks[i]["FIN"].ToString());
					if (finished <= 0)
					{
						this.tempAchievement.finished = false;
					}
					else
					{
						this.tempAchievement.finished = true;
					}
					this.tempAchievement.nRewardYet = int.Parse(tasks[i]["RewardYet"].ToString());
					this.tempAchievement.currentvalue = short.Parse(tasks[i]["Value"].ToString());
					if (this.playerValue.myAchievement.ContainsKey(this.tempAchievement.id))
					{
						this.playerValue.myAchievement.Remove(this.tempAchievement.id);
					}
					this.playerValue.myAchievement.Add(this.tempAchievement.id, this.tempAchievement);
				}
				break;
			}
			case MessageAll.Achievement_Delete_S2C:
				if (dictionary.ContainsKey("Tasks") && dictionary["Tasks"] != null)
				{
					int[] tasks = dictionary["Tasks"] as int[];
					for (int i = 0; i < tasks.Length; i++)
					{
						this.playerValue.myAchievement.Remove(int.Parse(tasks[i].ToString()));
					}
					this.AchievementChange = true;
				}
				break;
			// Updates one task in place, creating an empty entry first when it is unknown. The two
			// listed task ids also set their flags on LoadData.
			case MessageAll.Achievement_Updata_S2C:
			{
				Debug.Log(string.Concat(new string[]
				{
					"taskId",
					dictionary["TaskID"].ToString(),
					"Finished",
					dictionary["Finished"].ToString(),
					"Value",
					dictionary["Value"].ToString()
				}));
				Debug.Log("Count:" + this.playerValue.myAchievement.Count);
				int taskId = int.Parse(dictionary["TaskID"].ToString());
				if (taskId == 50018)
				{
					this.MyData.DuMuQiao = true;
				}
				else if (taskId == 55000)
				{
					this.MyData.AllHuaGuoShan = true;
				}
				int finished = int.Parse(dictionary["Finished"].ToString());
				if (!this.playerValue.myAchievement.ContainsKey(taskId))
				{
					this.playerValue.myAchievement.Add(taskId, new AchievementValue());
				}
				// Zero or less means unfinished. A finished task is also added to ComDate's change
				// list so the UI can point it out.
				if (finished <= 0)
				{
					this.playerValue.myAchievement[taskId].finished = false;
				}
				else
				{
					this.playerValue.myAchievement[taskId].finished = true;
					this.ComDate.AddAchievementChangeId(taskId);
				}
				this.playerValue.myAchievement[taskId].nRewardYet = int.Parse(dictionary["RewardYet"].ToString());
				this.playerValue.myAchievement[taskId].currentvalue = short.Parse(dictionary["Value"].ToString());
				this.AchievementChange = true;
				this.ComDate.haveNewAchievement = true;
				break;
			}
			// Records that a task's reward was taken. The task must already be in myAchievement.
			// The three listed ids also raise the sign-in result flag.
			case MessageAll.Achievement_Result_S2C:
			{
				int taskId = int.Parse(dictionary["TaskId"].ToString());
				this.playerValue.myAchievement[taskId].nRewardYet = int.Parse(dictionary["RewardYet"].ToString());
				if (taskId == 58000 || taskId == 58001 || taskId == 58002)
				{
					this.ComDate.BisQiandaoResult = true;
				}
				break;
			}
			// Rewrites the stored card whose server index equals SID. The selected food cards are
			// cleared first, whether or not a card matches.
			case MessageAll.Card_Update_S2C:
			{
				this.ComDate.m_nArrSelectEatCardUID.Clear();
				short sid = short.Parse(dictionary["SID"].ToString());
				for (int i = 0; i < this.playerValue.myCards.Count; i++)
				{
					if (sid == this.playerValue.myCards[i].index)
					{
						this.playerValue.myCards[i].index = short.Parse(dictionary["SID"].ToString());
						this.playerValue.myCards[i].id = short.Parse(dictionary["Id"].ToString());
						this.playerValue.myCards[i].locket = short.Parse(dictionary["LK"].ToString());
						this.playerValue.myCards[i].level = short.Parse(dictionary["Lev"].ToString());
						this.playerValue.myCards[i].experience = int.Parse(dictionary["Exp"].ToString());
						this.playerValue.myCards[i].battleValue = int.Parse(dictionary["BV"].ToString());
						this.playerValue.myCards[i].life = int.Parse(dictionary["HP"].ToString());
						Debug.Log("----生命：" + dictionary["HP"].ToString());
						// Writes into the card's existing arrays, which were sized 4 and 5 when
						// the card was added, so the server arrays must not be longer than that.
						int[] cardEquips = dictionary["equip"] as int[];
						for (int j = 0; j < cardEquips.Length; j++)
						{
							this.playerValue.myCards[i].equips[j] = int.Parse(cardEquips[j].ToString());
						}
						int[] cardSkills = dictionary["skill"] as int[];
						for (int j = 0; j < cardSkills.Length; j++)
						{
							this.playerValue.myCards[i].Skill[j] = int.Parse(cardSkills[j].ToString());
						}
						break;
					}
				}
				this.CardAttrChange = true;
				// While the bag return state is 1, the equipment and player attribute views are
				// also told to refresh.
				if (this.ComDate.gCurrBagReturnState == 1)
				{
					this.ComDate.GIsEquipItem = true;
					this.ComDate.GIsChangeAttributePlayer = true;
				}
				break;
			}
			// Puts the new skill id into the given slot of the card found by server id. The
			// success flag is raised even when no card matches.
			case MessageAll.Skill_RestResult_S2C:
			{
				int cardServerId = int.Parse(dictionary["CardServerID"].ToString());
				int skillId = int.Parse(dictionary["SkillID"].ToString());
				int skillIndex = int.Parse(dictionary["SkillIndex"].ToString());
				CardValue cardValue = new CardValue();
				if (this.playerValue.GetCardBySeverID(cardServerId, ref cardValue))
				{
					cardValue.Skill[skillIndex] = skillId;
				}
				this.ComDate.gSkillRestSuccessed = true;
				break;
			}
			// Updates the current team like the player-check handler, but writes nIndex into
			// existing Formation entries and never reads ZXLEV.
			case MessageAll.Team_HInfo_Change_S2C:
				if (dictionary.ContainsKey("TeamInf") && dictionary["TeamInf"] != null)
				{
					Dictionary<string, object>[] teams = dictionary["TeamInf"] as Dictionary<string, object>[];
					for (int i = 0; i < teams.Length; i++)
					{
						this.playerValue.zxValue = new ZhenXingValue();
						this.playerValue.zxValue.nId = int.Parse(teams[i]["ZXID"].ToString());
						int[] teamCards = teams[i]["TCARD"] as int[];
						for (int j = 0; j < this.playerValue.zxValue.nCard.Length; j++)
						{
							this.playerValue.zxValue.nCard[j] = int.Parse(teamCards[j].ToString());
						}
						int[] teamPos = teams[i]["ZX"] as int[];
						for (int j = 0; j < this.playerValue.zxValue.nPos.Length; j++)
						{
							this.playerValue.zxValue.nPos[j] = int.Parse(teamPos[j].ToString());
							this.playerValue.Formation[j].nIndex = this.playerValue.zxValue.nPos[j];
						}
					}
				}
				// Raised once the team is stored: this runs on the socket's thread, and the main
				// page redraws its team as soon as it sees the flag.
				this.ComDate.HinfoTeamChange = true;
				break;
			// The change flag is raised for every result. Result 0 stores the generated item id, 1
			// stores -1, and any other result keeps the previous id.
			case MessageAll.Ronglian_LianHua_S2C:
			{
				this.ComDate.LianHuaMessageChange = true;
				int result = int.Parse(dictionary["Result"].ToString());
				if (result == 0)
				{
					this.ComDate.RongLianGenSID = int.Parse(dictionary["GenItemID"].ToString());
				}
				else if (result == 1)
				{
					this.ComDate.RongLianGenSID = -1;
				}
				break;
			}
			case MessageAll.Ronglian_ShengXing_S2C:
				this.ComDate.ShengxingResult = int.Parse(dictionary["Result"].ToString());
				break;
			// Hands the raw message to the chat store and sets a counter of 3 with its flag.
			case MessageAll.Chat_Recive:
				this.commondata.AddNewChat(dictionary);
				this.commondata.IsForThrStr = true;
				this.commondata.NumThrTimes = 3;
				break;
			// IsStart above 0 marks the boss as running and reads its live values. Otherwise the
			// boss is marked ended, with time, HP and revive time zeroed. Both paths reset
			// gChuMoUpDate to 0.
			case MessageAll.Boss_S2C:
			{
				this.playerValue.BossLocalValue.WorldBossID = int.Parse(dictionary["WorldBossID"].ToString());
				int isStart = int.Parse(dictionary["IsStart"].ToString());
				if (isStart > 0)
				{
					this.playerValue.BossLocalValue.IsStart = true;
					this.playerValue.BossLocalValue.IsEnd = false;
					this.commondata.ShowNotGetTime(false);
				}
				else
				{
					this.playerValue.BossLocalValue.IsStart = false;
					this.playerValue.BossLocalValue.IsEnd = true;
					this.playerValue.BossLocalValue.LeftTime = 0;
					this.playerValue.BossLocalValue.CurHP = 0;
					this.playerValue.BossLocalValue.ReviveTime = 0;
				}
				if (this.playerValue.BossLocalValue.IsStart)
				{
					this.playerValue.BossLocalValue.CurHP = int.Parse(dictionary["CurHP"].ToString());
					this.playerValue.BossLocalValue.MaxHP = int.Parse(dictionary["MaxHP"].ToString());
					this.playerValue.BossLocalValue.LeftTime = int.Parse(dictionary["LeftTime"].ToString());
					this.playerValue.BossLocalValue.ReviveTime = int.Parse(dictionary["ReviveTime"].ToString());
					this.playerValue.BossLocalValue.GongJi = int.Parse(dictionary["GongJi"].ToString());
					this.playerValue.BossLocalValue.Rank = int.Parse(dictionary["Rank"].ToString());
				}
				else
				{
					this.commondata.ShowNotGetTime(true);
				}
				this.ComDate.gChuMoUpDate = 0;
				break;
			}
			// gChuMoUpDate is a shared status code: 0 after a boss status, 1 after a successful
			// instant revive, 3 after a successful reward exchange.
			case MessageAll.Boss_LiJiFuHuoResult_S2C:
			{
				int result = int.Parse(dictionary["Result"].ToString());
				if (result == 1)
				{
					this.ComDate.gChuMoUpDate = 1;
				}
				break;
			}
			case MessageAll.Boss_DuiHuanJiangLiResult_S2C:
			{
				int result = int.Parse(dictionary["Result"].ToString());
				if (result == 0)
				{
					this.ComDate.gChuMoUpDate = 3;
				}
				break;
			}
			// Rebuilds the list of selectable teammates in CommonData, skipping null entries, and
			// raises the refresh flag only when Teamer is present.
			case MessageAll.Battle_Ack_Teamer:
				if (dictionary.ContainsKey("Teamer") && dictionary["Teamer"] != null)
				{
					Dictionary<string, object>[] teamers = dictionary["Teamer"] as Dictionary<string, object>[];
					this.commondata.ClearPlayerList();
					for (int i = 0; i < teamers.Length; i++)
					{
						Dictionary<string, object> teamer = teamers[i];
						if (teamer != null)
						{
							this.tempRecommendFriends = new RecommendFriendsValue();
							this.tempRecommendFriends.pid = long.Parse(teamer["PID"].ToString());
							this.tempRecommendFriends.friendName = teamer["Name"].ToString();
							this.tempRecommendFriends.friendlv = int.Parse(teamer["Level"].ToString());
							this.tempRecommendFriends.mainCardID = int.Parse(teamer["CardID"].ToString());
							this.tempRecommendFriends.mainCardLv = int.Parse(teamer["CardLevel"].ToString());
							this.tempRecommendFriends.cardBattleValue = int.Parse(teamer["BattleValue"].ToString());
							this.tempRecommendFriends.VipLv = short.Parse(teamer["VipLv"].ToString());
							this.commondata.SetPlayerList(this.tempRecommendFriends);
						}
					}
					this.commondata.SetIsRefreshPlayer(true);
				}
				break;
			// Updates only the completion of a known stage. An unknown stage is added with just
			// its id and completion.
			case MessageAll.FB_Refresh:
			{
				int fbId = int.Parse(dictionary["FBID"].ToString());
				int finished = int.Parse(dictionary["Finished"].ToString());
				if (this.playerValue.FBList.ContainsKey(fbId))
				{
					FBInfoFormSever existing = (FBInfoFormSever)this.playerValue.FBList[fbId];
					existing.bComplete = (finished != 0);
					this.playerValue.FBList[fbId] = existing;
				}
				else
				{
					FBInfoFormSever newInfo = new FBInfoFormSever();
					newInfo.nID = fbId;
					newInfo.bComplete = (finished != 0);
					this.playerValue.FBList.Add(fbId, newInfo);
				}
				break;
			}
			case MessageAll.GetReward_R_S2C:
			{
				int rewardID = int.Parse(dictionary["PacketID"].ToString());
				this.commondata.SetRewardID(rewardID);
				this.commondata.SetCanGetGift(false);
				break;
			}
			// Only a value of 1 is passed on; this reply never turns the gift flag off.
			case MessageAll.CanGetReward:
			{
				int canGet = int.Parse(dictionary["Can"].ToString());
				if (canGet == 1)
				{
					this.commondata.SetCanGetGift(true);
				}
				break;
			}
			case MessageAll.Check_AccountPassword_S2C:
				this.CheckResultChange = int.Parse(dictionary["Result"].ToString());
				break;
			case MessageAll.Login_Repeat_S2C:
				this.ComDate.SetRepeatLogin(true);
				break;
			// Skill ids are appended to skill_list without clearing it first.
			case MessageAll.Skill_NeedCardToLevelUp_S2C:
				if (dictionary.ContainsKey("SkillIds") && dictionary["SkillIds"] != null)
				{
					int[] skillIds = dictionary["SkillIds"] as int[];
					for (int i = 0; i < skillIds.Length; i++)
					{
						int skillId = int.Parse(skillIds[i].ToString());
						this.playerValue.skill_list.Add(skillId);
					}
					this.commondata.SetUpdateSkillInfo(true);
				}
				break;
			// Stores the skill ids for a card's awakening, keyed by CardServerID, the same key
			// space as the SID used by the card handlers. ArrayList.ToArray(typeof(int)) yields an
			// int[].
			case MessageAll.Skill_EatCard_S2C:
			{
				SkillAwakeUpData skillAwakeUpData = new SkillAwakeUpData();
				skillAwakeUpData.CardServerID = int.Parse(dictionary["CardSvrId"].ToString());
				ArrayList skillList = new ArrayList();
				if (dictionary.ContainsKey("SkillIds") && dictionary["SkillIds"] != null)
				{
					int[] skillIds = dictionary["SkillIds"] as int[];
					for (int i = 0; i < skillIds.Length; i++)
					{
						int skillId = int.Parse(skillIds[i].ToString());
						skillList.Add(skillId);
					}
					skillAwakeUpData.SkillIDs = (skillList.ToArray(typeof(int)) as int[]);
					if (this.playerValue.SkillAwakeUpList.ContainsKey(skillAwakeUpData.CardServerID))
					{
						this.playerValue.SkillAwakeUpList.Remove(skillAwakeUpData.CardServerID);
					}
					this.playerValue.SkillAwakeUpList.Add(skillAwakeUpData.CardServerID, skillAwakeUpData.SkillIDs);
					this.ComDate.gSelectedLevelUpSkillID = skillAwakeUpData.CardServerID;
					this.commondata.SetUpdateJueXing(true);
				}
				break;
			}
			// Rank picks the board. Board 1 also reads Exp for each entry and board 3 reads Hurt,
			// so those keys must be present for those boards.
			case MessageAll.PaiHangBang_GetInfo_S2C:
			{
				if (this.playerValue.RankListDatas.Count != 0)
				{
					this.playerValue.RankListDatas.Clear();
				}
				this.commondata.Rank = int.Parse(dictionary["Rank"].ToString());
				this.commondata.Relust = int.Parse(dictionary["Result"].ToString());
				this.commondata.Has = int.Parse(dictionary["Has"].ToString());
				if (dictionary.ContainsKey("Info") && dictionary["Info"] != null)
				{
					Dictionary<string, object>[] infos = dictionary["Info"] as Dictionary<string, object>[];
					foreach (Dictionary<string, object> info in infos)
					{
						RankListData rankListData = new RankListData();
						rankListData.nPID = long.Parse(info["PID"].ToString());
						rankListData.strName = info["Name"].ToString();
						rankListData.nLv = int.Parse(info["Lev"].ToString());
						rankListData.nBattle = int.Parse(info["BatVal"].ToString());
						rankListData.nPortrait = int.Parse(info["Portrait"].ToString());
						if (this.commondata.Rank == 1)
						{
							rankListData.nExp = int.Parse(info["Exp"].ToString());
						}
						else if (this.commondata.Rank == 3)
						{
							rankListData.nHurt = int.Parse(info["Hurt"].ToString());
						}
						this.playerValue.RankListDatas.Add(rankListData);
					}
				}
				// Boards 1 and 2 ask for a redraw only when Result is nonzero, board 3 always
				// does, and any other board never does.
				switch (this.commondata.Rank)
				{
				case 1:
				case 2:
					if (this.commondata.Relust != 0)
					{
						this.ComDate.bRefesh = true;
					}
					break;
				case 3:
					this.ComDate.bRefesh = true;
					break;
				}
				this.commondata.IsUpdataHas = true;
				break;
			}
			case MessageAll.ZhenXing_ReWard_S2C:
				this.playerValue.zxValue.nId = int.Parse(dictionary["ID"].ToString());
				this.playerValue.zxValue.nLev = int.Parse(dictionary["LEV"].ToString());
				break;
			// Rebuilds the formation list. The redraw flag is raised only when INFO is present, so
			// a message without it leaves an empty list and no flag.
			case MessageAll.ZhenXing_Response_S2C:
				this.playerValue.ZhenXinList.Clear();
				if (dictionary.ContainsKey("INFO") && dictionary["INFO"] != null)
				{
					Dictionary<string, object>[] infos = dictionary["INFO"] as Dictionary<string, object>[];
					for (int i = 0; i < infos.Length; i++)
					{
						ZhenXingValue zhenXingValue = new ZhenXingValue();
						zhenXingValue.nExp = int.Parse(infos[i]["EXP"].ToString());
						zhenXingValue.nID = int.Parse(infos[i]["ID"].ToString());
						zhenXingValue.nLev = int.Parse(infos[i]["LEV"].ToString());
						this.playerValue.ZhenXinList.Add(zhenXingValue);
					}
					this.ComDate.bRefesh = true;
				}
				break;
			case MessageAll.ZhenXing_UnlockRes_S2C:
			{
				int res = int.Parse(dictionary["RES"].ToString());
				if (res == 0)
				{
					this.ComDate.bUnlock = true;
				}
				break;
			}
			// Rebuilds the arena list in three steps. TOP entries are added as not challengeable.
			// TAR entries are merged in by name, updating a matching TOP entry or being appended,
			// and marked challengeable. The player's own entry, found by name, is updated or added
			// with the player's rank, power and head.
			case MessageAll.S2C_ArenaInfoRes:
			{
				this.playerValue.PVPData.Clear();
				this.playerValue.hornourPoint = int.Parse(dictionary["HPT"].ToString());
				this.playerValue.pvpTimes = int.Parse(dictionary["TIMES"].ToString());
				this.playerValue.pvpRank = int.Parse(dictionary["RANK"].ToString());
				this.playerValue.yesterdayRank = int.Parse(dictionary["OR"].ToString());
				if (dictionary.ContainsKey("CD"))
				{
					this.commondata.PVPTime = int.Parse(dictionary["CD"].ToString());
				}
				this.playerValue.PVPData.Clear();
				int topCount = 0;
				if (dictionary.ContainsKey("TOP") && dictionary["TOP"] != null)
				{
					Dictionary<string, object>[] tops = dictionary["TOP"] as Dictionary<string, object>[];
					topCount = tops.Length;
					this.playerValue.PVPData.Clear();
					for (int i = 0; i < tops.Length; i++)
					{
						Dictionary<string, object> top = tops[i];
						this.tempPVPData = new PVPData();
						this.tempPVPData.name = top["NAME"].ToString();
						this.tempPVPData.rank = int.Parse(top["RANK"].ToString());
						this.tempPVPData.battleValue = int.Parse(top["BV"].ToString());
						this.tempPVPData.canBeChanenge = false;
						this.tempPVPData.headIcon = int.Parse(top["HEAD"].ToString());
						this.tempPVPData.zXID = int.Parse(top["ZXID"].ToString());
						this.tempPVPData.Level = int.Parse(top["LEV"].ToString());
						this.tempPVPData.Honour = int.Parse(top["HONOUR"].ToString());
						int[] teamIds = top["ZX"] as int[];
						if (teamIds != null)
						{
							for (int j = 0; j < teamIds.Length; j++)
							{
								// teamID and cardID are written by index, so PVPData must create
								// them large enough for the server arrays.
								this.tempPVPData.teamID[j] = int.Parse(teamIds[j].ToString());
							}
						}
						Dictionary<string, object>[] cards = top["CARD"] as Dictionary<string, object>[];
						if (cards != null)
						{
							for (int j = 0; j < cards.Length; j++)
							{
								this.tempPVPData.cardID[j] = int.Parse(cards[j]["ID"].ToString());
							}
						}
						this.playerValue.PVPData.Add(this.tempPVPData);
					}
				}
				if (dictionary.ContainsKey("TAR") && dictionary["TAR"] != null)
				{
					Dictionary<string, object>[] targets = dictionary["TAR"] as Dictionary<string, object>[];
					this.targetCount = targets.Length;
					for (int i = 0; i < targets.Length; i++)
					{
						Dictionary<string, object> target = targets[i];
						string targetName = target["NAME"].ToString();
						// targetName is captured by the lambda so
						// each iteration searches for its own name.
						PVPData existing = this.playerValue.PVPData.Find((PVPData p) => p.name == targetName);
						this.tempPVPData = new PVPData();
						if (existing != null)
						{
							this.tempPVPData = existing;
						}
						this.tempPVPData.name = targetName;
						this.tempPVPData.rank = int.Parse(target["RANK"].ToString());
						this.tempPVPData.battleValue = int.Parse(target["BV"].ToString());
						this.tempPVPData.canBeChanenge = true;
						this.tempPVPData.headIcon = int.Parse(target["HEAD"].ToString());
						this.tempPVPData.zXID = int.Parse(target["ZXID"].ToString());
						this.tempPVPData.Level = int.Parse(target["LEV"].ToString());
						Debug.Log("Level   " + this.tempPVPData.Level);
						this.tempPVPData.Honour = int.Parse(target["HONOUR"].ToString());
						int[] teamIds = target["ZX"] as int[];
						if (teamIds != null)
						{
							for (int j = 0; j < teamIds.Length; j++)
							{
								this.tempPVPData.teamID[j] = int.Parse(teamIds[j].ToString());
							}
						}
						Dictionary<string, object>[] cards = target["CARD"] as Dictionary<string, object>[];
						if (cards != null)
						{
							for (int j = 0; j < cards.Length; j++)
							{
								this.tempPVPData.cardID[j] = int.Parse(cards[j]["ID"].ToString());
							}
						}
						if (existing == null)
						{
							this.playerValue.PVPData.Add(this.tempPVPData);
						}
					}
				}
				PVPData self = this.playerValue.PVPData.Find((PVPData p) => p.name == LocatValue.instance.myName);
				if (self == null)
				{
					PVPData newSelf = new PVPData();
					newSelf.name = LocatValue.instance.myName;
					newSelf.rank = int.Parse(dictionary["RANK"].ToString());
					newSelf.battleValue = LocatValue.instance.Power;
					newSelf.canBeChanenge = false;
					newSelf.headIcon = LocatValue.instance.PlyHead;
					this.playerValue.PVPData.Add(newSelf);
				}
				else
				{
					self.name = LocatValue.instance.myName;
					self.rank = int.Parse(dictionary["RANK"].ToString());
					self.battleValue = LocatValue.instance.Power;
					self.canBeChanenge = false;
					self.headIcon = LocatValue.instance.PlyHead;
				}
				// Raises isPVP when five targets arrived, when fewer than five top entries
				// arrived, or when there are five top entries and the player ranks fifth or
				// better. For example, targetCount 4, topCount 5 and rank 20 leave it unset, while
				// rank 3 sets it.
				if (this.targetCount == 5 || topCount < 5 || (topCount == 5 && this.playerValue.pvpRank <= 5))
				{
					this.isPVP = true;
				}
				break;
			}
			case MessageAll.S2CPVPLeftTime:
				this.commondata.PVPTime = int.Parse(dictionary["CDTime"].ToString());
				break;
			// Merges new targets into the current list without clearing it. Unlike arena info,
			// ZXID is not read here, so a reused entry keeps its old formation id. isPVP is raised
			// in every case.
			case MessageAll.S2C_ArenaTargetRes:
				if (dictionary.ContainsKey("TAR") && dictionary["TAR"] != null)
				{
					Dictionary<string, object>[] targets = dictionary["TAR"] as Dictionary<string, object>[];
					for (int i = 0; i < targets.Length; i++)
					{
						Dictionary<string, object> target = targets[i];
						string targetName = target["NAME"].ToString();
						PVPData existing = this.playerValue.PVPData.Find((PVPData p) => p.name == targetName);
						this.tempPVPData = new PVPData();
						if (existing != null)
						{
							this.tempPVPData = existing;
						}
						this.tempPVPData.name = targetName;
						this.tempPVPData.rank = int.Parse(target["RANK"].ToString());
						this.tempPVPData.battleValue = int.Parse(target["BV"].ToString());
						this.tempPVPData.canBeChanenge = true;
						this.tempPVPData.headIcon = int.Parse(target["HEAD"].ToString());
						this.tempPVPData.Level = int.Parse(target["LEV"].ToString());
						this.tempPVPData.Honour = int.Parse(target["HONOUR"].ToString());
						int[] teamIds = target["ZX"] as int[];
						if (teamIds != null)
						{
							for (int j = 0; j < teamIds.Length; j++)
							{
								this.tempPVPData.teamID[j] = int.Parse(teamIds[j].ToString());
							}
						}
						Dictionary<string, object>[] cards = target["CARD"] as Dictionary<string, object>[];
						if (cards != null)
						{
							for (int j = 0; j < cards.Length; j++)
							{
								this.tempPVPData.cardID[j] = int.Parse(cards[j]["ID"].ToString());
							}
						}
						if (existing == null)
						{
							this.playerValue.PVPData.Add(this.tempPVPData);
						}
					}
				}
				this.isPVP = true;
				break;
			case MessageAll.S2C_ArenaGetRewardRes:
				print("竞技场领取奖励返回");
				break;
			case MessageAll.S2C_ArenaHornourSyn:
				// The change flag is raised before the new honour value is stored.
				ComChainingDate.mIns.IsChangeHonourpoint = true;
				LocatValue.instance.hornourPoint = int.Parse(dictionary["HN"].ToString());
				print("同步竞技场荣誉" + LocatValue.instance.hornourPoint);
				break;
			case MessageAll.ZhenXing_LevelUpRes_S2C:
			{
				int res = int.Parse(dictionary["RES"].ToString());
				if (res == 0)
				{
					ComChainingDate.mIns.bUpgrade = true;
				}
				break;
			}
			case MessageAll.EightyOne_DifCrisisCrisisInfoResS2C:
			{
				this.playerValue.xEightyOneNanData.nCrisisID = int.Parse(dictionary["ID"].ToString());
				this.playerValue.xEightyOneNanData.nCrisisStep = int.Parse(dictionary["STEP"].ToString());
				this.playerValue.xEightyOneNanData.nDoubleDiceNum = int.Parse(dictionary["DBL"].ToString());
				this.playerValue.xEightyOneNanData.nThrowDiceNum = int.Parse(dictionary["NUM"].ToString());
				this.playerValue.xEightyOneNanData.nLastRecoverTime = int.Parse(dictionary["TIME"].ToString());
				this.Is81NanUpDateData = true;
				break;
			}
			case MessageAll.EightyOne_DifCrisisThrowDiceResS2C:
			{
				// Only RET 0 copies the dice values; any other result leaves the previous roll in
				// place.
				int ret = int.Parse(dictionary["RET"].ToString());
				if (ret == 0)
				{
					this.playerValue.xEightyOneDiceData.nRetCode = int.Parse(dictionary["RET"].ToString());
					this.playerValue.xEightyOneDiceData.nDiceOne = int.Parse(dictionary["ONE"].ToString());
					this.playerValue.xEightyOneDiceData.nDiceTwo = int.Parse(dictionary["TWO"].ToString());
					this.playerValue.xEightyOneDiceData.nEventID = int.Parse(dictionary["EID"].ToString());
				}
				break;
			}
			// Usable 0 marks the item as usable. Otherwise the cooldown type chooses which double
			// effect to turn on: 10 or 11 for exp and 20 or 21 for gold, taking its remaining time
			// from LfTime. Other types change nothing.
			case MessageAll.UseItem_Respond_S2C:
			{
				int usable = int.Parse(dictionary["Usable"].ToString());
				if (usable == 0)
				{
					ComChainingDate.mIns.bUsable = true;
				}
				else
				{
					int cdType = int.Parse(dictionary["CdType"].ToString());
					if (cdType == 10 || cdType == 11)
					{
						ComChainingDate.mIns.bDoubleExp = true;
						ComChainingDate.mIns.nDouExpTime = int.Parse(dictionary["LfTime"].ToString());
					}
					else if (cdType == 20 || cdType == 21)
					{
						ComChainingDate.mIns.bDoubleGold = true;
						ComChainingDate.mIns.nDouGoldTime = int.Parse(dictionary["LfTime"].ToString());
					}
				}
				break;
			}
			// Rebuilds the claim record for each reward from Rewards after storing the total
			// recharge amount, then asks for a redraw.
			case MessageAll.AddFund_Response_S2C:
				LocatValue.instance.GetGiftRecordData.Clear();
				LocatValue.instance.nAddFundNum = int.Parse(dictionary["TotRech"].ToString());
				if (dictionary.ContainsKey("Rewards") && dictionary["Rewards"] != null)
				{
					Dictionary<string, object>[] rewards = dictionary["Rewards"] as Dictionary<string, object>[];
					for (int i = 0; i < rewards.Length; i++)
					{
						GetGiftRecord getGiftRecord = new GetGiftRecord();
						getGiftRecord.nID = int.Parse(rewards[i]["Id"].ToString());
						getGiftRecord.nGot = int.Parse(rewards[i]["IsRec"].ToString());
						LocatValue.instance.GetGiftRecordData.Add(getGiftRecord);
					}
				}
				ComChainingDate.mIns.bRefesh = true;
				break;
			case MessageAll.AddFund_GetResponse_S2C:
				ComChainingDate.mIns.nAddFundResult = int.Parse(dictionary["Result"].ToString());
				break;
			case MessageAll.Battle_Ack_ReRet:
			{
				// Stored for Update, which shows the matching reset box once the UI exists.
				this.isResNo = int.Parse(dictionary["RES"].ToString());
				break;
			}
			case MessageAll.CDK_S2C:
				this.commondata.IsCDK = int.Parse(dictionary["RET"].ToString());
				break;
			case MessageAll.CardSmelting_S2C:
			{
				// A positive result clears the selected cards and stores the new point total; zero
				// or less only marks failure.
				int result = int.Parse(dictionary["Result"].ToString());
				if (result > 0)
				{
					this.ComDate.m_nArrSelectFenjieCardUID.Clear();
					this.commondata.IsLianHunSucceed = true;
					this.playerValue.IPlayerHunpoNum = int.Parse(dictionary["FJPoint"].ToString());
				}
				else
				{
					this.commondata.IsLianHunSucceed = false;
				}
				break;
			}
			case MessageAll.CardHecheng_S2C:
			{
				int result = int.Parse(dictionary["Result"].ToString());
				if (result > 0)
				{
					this.commondata.IsHechengSucceed = true;
					this.playerValue.IPlayerHunpoNum = int.Parse(dictionary["FJPoint"].ToString());
				}
				else
				{
					this.commondata.IsHechengSucceed = false;
				}
				break;
			}
			}
		}
		catch
		{
			Debug.Log("jie shou cuo wu -----------------" + messageAll.ToString());
		}
	}

	/// <summary>
	/// Scratch entry reused by the arena handlers; after a message it refers to the last entry they
	/// touched.
	/// </summary>
	private PVPData tempPVPData;

	/// <summary>
	/// Unsubscribes so the connection stops calling into a destroyed component. The Unity bool test
	/// skips this when the connection component is already destroyed.
	/// </summary>
	private void OnDestroy()
	{
		if (this.conServer)
		{
			this.conServer.ReceiveMsgEvent -= this.MsgConduct;
		}
	}

	/// <summary>
	/// Only the value "1" starts the refresh; any other value is ignored. The other payment
	/// callbacks below follow the same rule, except On360PayCallback.
	/// </summary>
	public void On91PayCallback(string val)
	{
		if (val == "1")
		{
			base.StartCoroutine(this.RechargeCallback());
		}
	}

	public void OnDLPayCallback(string val)
	{
		if (val == "1")
		{
			base.StartCoroutine(this.RechargeCallback());
		}
	}

	public void OnMIPayCallback(string val)
	{
		if (val == "1")
		{
			base.StartCoroutine(this.RechargeCallback());
		}
	}

	public void OnAZPayCallback(string val)
	{
		if (val == "1")
		{
			base.StartCoroutine(this.RechargeCallback());
		}
	}

	/// <summary>
	/// Destroys the listed scene objects that exist, then waits half a second through waitLogo
	/// before loading the LOGO scene.
	/// </summary>
	public void OnAZClose(string val)
	{
		GameObject mainCamera = GameObject.Find("Main Camera");
		if (mainCamera != null)
		{
			UnityEngine.Object.Destroy(mainCamera);
		}
		GameObject fadingTexture = GameObject.Find("Fading texture");
		if (fadingTexture != null)
		{
			UnityEngine.Object.Destroy(fadingTexture);
		}
		GameObject mainThread = GameObject.Find("MainThread");
		if (mainThread != null)
		{
			UnityEngine.Object.Destroy(mainThread);
		}
		GameObject transitionManager = GameObject.Find("TransitionManager");
		if (transitionManager != null)
		{
			UnityEngine.Object.Destroy(transitionManager);
		}
		GameObject messageBox = GameObject.Find("UI_MessageBox");
		if (messageBox != null)
		{
			UnityEngine.Object.Destroy(messageBox);
		}
		base.StartCoroutine(this.waitLogo());
	}

	/// <summary>
	/// Loads LOGO and then destroys the persistent "DontDestory" object that holds the cached data
	/// components. Application.LoadLevel takes effect at the end of the frame, so the destroy below
	/// still runs.
	/// </summary>
	private IEnumerator waitLogo()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("LOGO");
		GameObject gameMain = GameObject.Find("DontDestory");
		if (gameMain != null)
		{
			UnityEngine.Object.Destroy(gameMain);
		}
		yield break;
	}

	public void AZQuitApp()
	{
		Application.Quit();
	}

	/// <summary>
	/// Quits after three seconds when started as a coroutine; calling the method directly only
	/// creates the iterator.
	/// </summary>
	public IEnumerator QuitApp()
	{
		yield return new WaitForSeconds(3f);
		Application.Quit();
		yield break;
	}

	public void OnABPayCallback(string val)
	{
		if (val == "1")
		{
			base.StartCoroutine(this.RechargeCallback());
		}
	}

	/// <summary>
	/// Unlike the other payment callbacks, it starts the refresh whatever value it receives.
	/// </summary>
	public void On360PayCallback(string val)
	{
		base.StartCoroutine(this.RechargeCallback());
	}

	/// <summary>
	/// Sends a type-18 JSON request, terminated by "\r", to refresh the player's currency. It sends
	/// it again after 60 seconds unless this component is destroyed or deactivated first, which
	/// stops the coroutine.
	/// </summary>
	public IEnumerator RechargeCallback()
	{
		this.conServer.isAZ = false;
		print("...刷新金币");
		ConnectServer conserver = GameObject.Find("DontDestory").GetComponent<ConnectServer>();
		string sendmsg = string.Empty;
		Hashtable data = new Hashtable();
		data["Type"] = 18;
		sendmsg = Manager.WebServer.Json(data) + "\r";
		conserver.AsyncSend(sendmsg);
		yield return new WaitForSeconds(60f);
		conserver.AsyncSend(sendmsg);
		yield break;
	}

	/// <summary>
	/// Ignores its argument and hands the event to ConnectServer.NetNot.
	/// </summary>
	public void OnRestLog(string val)
	{
		ConnectServer.mIns.NetNot();
	}

	public delegate void MsgReceiptHandle();

	/// <summary>
	/// Receives the whole parsed dictionary of a battle reply whose isOk is "0".
	/// </summary>
	public delegate void FightMsgHandle(Dictionary<string, object> msg);
}
