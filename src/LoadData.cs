/*
 * Loads and holds the game's static configuration and data tables on the client. On Awake, the
 * singleton parses two bundled JSON text assets, one for pay channels and one for the platform. It
 * then starts coroutines that fetch a server list, two feature flags, announcements and tips from
 * URLs built from the channel settings. A version check runs first. Only when the server's client
 * version is not newer does it compare the data version kept in PlayerPrefs and request every
 * table file through Manager.WebServer. Each callback hands its parsed JSON array to a matching
 * Add method, which clears and refills one collection that the Get methods then look up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Settings for one pay channel, filled field by field from one entry of the Pay array by
/// LoadData.AddPay. Each boolean field becomes true only when the JSON value prints as "True".
/// </summary>
public class PayInterfaceData
{
    /// <summary>
    /// AddPay files each entry under two keys: channel in channel_data and code in paydata_list. A
    /// repeat of either value in the Pay array throws during loading.
    /// </summary>
    public int code;
    public int channel;
    public string name;
    public string strUrl;
    
    /// <summary>
    /// The URL strings are copied from the JSON as they are. AddPay also copies versionCheckURL and
    /// forumUrl onto LoadData itself, where the copy from the last Pay entry is the one that stays.
    /// </summary>
    public string versionCheckURL;
    public string baseURL;
    public string updateURL;
    public string forumUrl;
    public string listUrl;
    public string className;
    public string actionName;
    public string pfUser;
    public float version;
    
	public bool  isLogin;
    public bool isNeedReturn;
    public bool isUpdate;
	public bool isShowUpdateDialog;
	public bool isPfHide;
	public bool isLogout;
    public bool isSaveActivity;
	
	public bool isOwn;
    
}

/// <summary>
/// One element of the content array in the bundled Platform asset. AddPlatform reads pay_code,
/// isDebug and channel with int.Parse, so isDebug here holds an integer flag, not a bool.
/// </summary>
public class PlatformData
{
    public int pay_code;
    public int isDebug;
    public int channel;
    
}

/// <summary>
/// MonoBehaviour that owns every parsed table. Awake must have run before any Get method is used.
/// Most tables fill only later, when the asynchronous callbacks queued by UpdateBase complete, so a
/// lookup made too early finds an empty collection and returns false, null, -1 or an empty string.
/// </summary>
public class LoadData : MonoBehaviour {

	/// <summary>
	/// Set to this instance in Awake. With two LoadData components in a scene, it holds whichever
	/// one ran Awake last.
	/// </summary>
	public static LoadData mIns;
	
	/// <summary>
	/// Set to true once AddAddress has built AddressList from the server list download. Nothing in
	/// this class sets it back to false.
	/// </summary>
	public bool m_bIsGetServerInfo = false;

    /// <summary>
    /// Starting value only. AddPay overwrites it with each Pay entry's Version, and VersionCheck
    /// compares the server's version with whatever AddPay left here.
    /// </summary>
    float version = 1.1f;//修改版本 
    /// <summary>
    /// Data version taken from the Pay entries' Base key. Awake copies it to PlayerPrefs under
    /// "database" only when that key is not stored yet, which gives VersionBase a baseline on first
    /// run.
    /// </summary>
    float database;
	
	/*****测试配置*****/
	public string versionCheckURL;
	public string baseURL;
	public string updateURL;
	/// <summary>
	/// Set by GetHttphuodong from the downloaded HD.txt text. Any nonzero integer gives true and 0
	/// gives false.
	/// </summary>
	public bool IsHuodong = false;
    /// <summary>
    /// Integer read as is from CDK.txt by GetHttCDK. It stays 0 until that download parses.
    /// </summary>
    public int IsCDK = 0;
	public bool IsAgainConnect;

	 
    /// <summary>
    /// Pay channel JSON. When the inspector leaves it empty, Awake loads it from Resources at
    /// txt/PayInterface, and after parsing Awake sets this field back to null.
    /// </summary>
    public TextAsset txt_PayInterface;
	/// <summary>
	/// Base path for the HD, CDK, Announcement and Tips downloads. AddPay sets it from the forumUrl
	/// of the last Pay entry.
	/// </summary>
	public string forumUrl = string.Empty;
    /// <summary>
    /// Pay entries keyed by channel number. Awake reads channel_data[0] for the server list URL, so
    /// the Pay array must contain an entry whose channel is 0 or Awake throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, PayInterfaceData> channel_data = new Dictionary<int, PayInterfaceData>();
    /// <summary>
    /// Keyed by each Pay entry's code. AddPay adds one key per entry.
    /// </summary>
    public Dictionary<int, Dictionary<int, PayInterfaceData>> paydata_list = new Dictionary<int, Dictionary<int, PayInterfaceData>>();


    public TextAsset txt_Platform;
    /// <summary>
    /// Filled by AddPlatform with at most one PlatformData.
    /// </summary>
    public List<PlatformData> payinterfaceList = new List<PlatformData>();

    public bool DuMuQiao;
    public bool AllHuaGuoShan;
    public TextAsset txt_Card;
    public TextAsset txt_CardAbility;
    public TextAsset txt_CrdLeaderShip;
    public TextAsset txt_CardJobCoef;
    public TextAsset txt_CardRareCoef;
    public TextAsset txt_CardExp;
    public TextAsset txt_Equip;
    public TextAsset txt_Head;
    public TextAsset txt_Item;
    public TextAsset txt_Task;
    public TextAsset txt_FB;
    public TextAsset txt_Monster;
    public TextAsset txt_Skill;
    public TextAsset txt_Status;
    public TextAsset txt_Dream;
    public TextAsset txt_Shop;
    public TextAsset txt_VIP;
    public TextAsset txt_ShengXing;
    public TextAsset txt_Event;
    public TextAsset txt_AllCard;
    public TextAsset txt_MsgBoxInfo;
    public TextAsset txt_LianHua;
    public TextAsset txt_ExChange;
    public TextAsset txt_SkillAwakeUp;
    public TextAsset txt_ZhenXing;
    public TextAsset txt_Mail;
    public TextAsset txt_Gender;
    public TextAsset txt_zhenexp;
    public TextAsset txt_BuyGold;
    public TextAsset txt_Giftbag;
    public TextAsset txt_FilterString;
    public TextAsset txt_StarReward;
    public TextAsset txt_randomcase;
    public TextAsset txt_adventure;
    public bool bIsShowBattleLb;
    public bool bCtrShowZhuyeBattle;

    /// <summary>
    /// The private tables here (AllCardList, item, AchievementList, FriendsList, FBList, SkillList)
    /// are reached only through their Get methods. The public ones can also be read or changed
    /// directly by other code.
    /// </summary>
    private Dictionary<int, AllCardData> AllCardList = new Dictionary<int, AllCardData>();
    public Dictionary<int, ItemData> ItemList = new Dictionary<int, ItemData>();
    private Dictionary<int, item> item = new Dictionary<int, item>();
    public Dictionary<int, CardData> CardList = new Dictionary<int, CardData>();
    public Dictionary<int, HeadData> HeadList = new Dictionary<int, HeadData>();
    public Dictionary<int, CardData> SexList = new Dictionary<int, CardData>();
    public Dictionary<int, CrdLeaderShipData> CardLeaderShipList = new Dictionary<int, CrdLeaderShipData>();
    public Dictionary<int, CardAbilityData> CardAbilityList = new Dictionary<int, CardAbilityData>();
    public Dictionary<int, CardJobCoefData> CardJobCoefList = new Dictionary<int, CardJobCoefData>();
    /// <summary>
    /// AddCardRareCoef replaces this object as a whole instead of editing it. A reference taken
    /// earlier from GetCardRareCoef therefore keeps the old coefficients after a reload.
    /// </summary>
    public CardRareCoefData m_CardRareCoefData = new CardRareCoefData();
    public Dictionary<int, CardExpData> CardExpList = new Dictionary<int, CardExpData>();
    public Dictionary<int, EquipData> EquipList = new Dictionary<int, EquipData>();
    private Dictionary<int, AchievementData> AchievementList = new Dictionary<int, AchievementData>();
    /// <summary>
    /// Holds the same AchievementData objects as AchievementList, so a change made to an entry
    /// through one dictionary also shows through the other.
    /// </summary>
    public Dictionary<int, AchievementData> AchievementListNoAccess = new Dictionary<int, AchievementData>();
    private Dictionary<int, FriendsData> FriendsList = new Dictionary<int, FriendsData>();
    public Dictionary<int, MailData> MailList = new Dictionary<int, MailData>();
    public Dictionary<int, GenderData> GenderList = new Dictionary<int, GenderData>();
    public List<ZhenexpData> ZhenexpList = new List<ZhenexpData>();
    public List<DreamData> dreamList = new List<DreamData>();
    /// <summary>
    /// GoodsList is keyed by shop ID. DBuyslist, on the next line, is keyed by each row's value
    /// field, and when two rows share a value the later row replaces the earlier one.
    /// </summary>
    public Dictionary<int, ShopData> GoodsList = new Dictionary<int, ShopData>();
    public Dictionary<int, ShopData> DBuyslist = new Dictionary<int, ShopData>();
    public List<ShengXingData> ShengXing = new List<ShengXingData>();
    public Dictionary<int, LianHuaData> LianHuaDict = new Dictionary<int, LianHuaData>();
    public Dictionary<int, ChuMoData> ChuMoList = new Dictionary<int, ChuMoData>();
    public Dictionary<int, ChuMoDuiHuanData> ChuMoDuiHuanList = new Dictionary<int, ChuMoDuiHuanData>();
    private Dictionary<int, FBData> FBList = new Dictionary<int, FBData>();
    public Dictionary<int, MonsterData> MonsterList = new Dictionary<int, MonsterData>();
    private Dictionary<int, SkillData> SkillList = new Dictionary<int, SkillData>();
    public Dictionary<int, StatusData> StatusList = new Dictionary<int, StatusData>();
    public List<VipData> vipDataList = new List<VipData>();
    /// <summary>
    /// One list per VIP level. Each AddVip call adds one content object to every list.
    /// </summary>
    public List<VipOContent> vip0ContentList = new List<VipOContent>();
    public List<Vip1Content> vip1ContentList = new List<Vip1Content>();
    public List<Vip2Content> vip2ContentList = new List<Vip2Content>();
    public List<Vip3Content> vip3ContentList = new List<Vip3Content>();
    public List<Vip4Content> vip4ContentList = new List<Vip4Content>();
    public List<Vip5Content> vip5ContentList = new List<Vip5Content>();
    public List<Vip6Content> vip6ContentList = new List<Vip6Content>();
    public List<Vip7Content> vip7ContentList = new List<Vip7Content>();
    public Dictionary<int, SkillAwakeUp> SkillAwakeUpList = new Dictionary<int, SkillAwakeUp>();
    /// <summary>
    /// Keyed by the message ID cast to the MsgBoxInfo enum. When the file repeats an ID, the first
    /// entry is kept.
    /// </summary>
    public Dictionary<MsgBoxInfo, MsgBoxInfoData> MsgBoxInfoList = new Dictionary<MsgBoxInfo, MsgBoxInfoData>();
    public Dictionary<int, ZhenXingData> ZhenXingDatas = new Dictionary<int, ZhenXingData>();
    /// <summary>
    /// These four tables use long keys because their IDs are read with long.Parse. An int argument
    /// passed to GetStarReward or GetRandomcase widens to long implicitly.
    /// </summary>
    public Dictionary<long, GiftbagDate> GiftbagDates = new Dictionary<long, GiftbagDate>();
    public Dictionary<long, StarRewardData> StarRewardDates = new Dictionary<long, StarRewardData>();
    public Dictionary<long, randomcaseData> RandomcaseDates = new Dictionary<long, randomcaseData>();
    public Dictionary<long, adventureData> adventureDatas = new Dictionary<long, adventureData>();
    /// <summary>
    /// Server list rebuilt by AddAddress each time the list download completes.
    /// </summary>
    public List<ServerInfo> AddressList = new List<ServerInfo>();
    public List<AddFundData> AddFundList = new List<AddFundData>();
	
	
    /// <summary>
    /// The order of steps matters. AddPay must run first because it supplies versionCheckURL,
    /// baseURL, forumUrl, version and database. The PlayerPrefs seed, the version check and the
    /// five downloads at the end all depend on those values. Each coroutine runs only until its
    /// first yield, so Awake returns before any download has data.
    /// </summary>
    private void Awake()
    {

        mIns = this;
		
		#region  //PayInterface
		// The path is relative to a Resources folder. If no asset is found, the cast gives null
		// and the .text access below throws.
		if (txt_PayInterface == null)
        {
            txt_PayInterface = Resources.Load("txt/PayInterface") as TextAsset;
        }

        // JsonReader parses the whole text. Deserialize returns an untyped object graph, which is
        // cast here to the root JSON object.
        JsonFx.Json.JsonReader reader_PayInterface = new JsonFx.Json.JsonReader(this.txt_PayInterface.text);
        Dictionary<string, System.Object> Dict_PayInterface = reader_PayInterface.Deserialize() as Dictionary<string, System.Object>;
        // The Pay member must deserialize as an array of objects. If it has another shape, the
        // cast gives null and AddPay returns without filling anything, and the channel_data[0]
        // read at the end of Awake then throws.
        Dictionary<string, System.Object>[] Arry_PayInterface = Dict_PayInterface["Pay"] as Dictionary<string, System.Object>[];
        AddPay(ref Arry_PayInterface);
        // Awake runs once, so the reference is dropped once the text has been parsed.
        txt_PayInterface = null;
		#endregion
		
	   
		
		// Writes the stored data version only on first run. Later launches keep the value
		// VersionBase last saved, so a newer bundled Base value does not replace it.
		if (!PlayerPrefs.HasKey("database")) {
			PlayerPrefs.SetFloat("database",database);
		}
		
		
		// The chain VersionCheck, then VersionBase, then UpdateBase is the only path in this class
		// that loads the data tables.
		StartCoroutine(VersionCheck(versionCheckURL));
		
	   


        #region //Platform
        // Same fallback as for PayInterface: when the inspector field is empty, the asset comes
        // from Resources at txt/Platform.
        if (txt_Platform == null)
        {
            txt_Platform = Resources.Load("txt/Platform") as TextAsset;
        }
       
        JsonFx.Json.JsonReader reader_Platform = new JsonFx.Json.JsonReader(this.txt_Platform.text);
        Dictionary<string, System.Object> Dict_Platform = reader_Platform.Deserialize() as Dictionary<string, System.Object>;
        // Platform keeps its rows under content. AddPlatform uses the array only when it has at
        // most one element.
        Dictionary<string, System.Object>[] Arry_Platform = Dict_Platform["content"] as Dictionary<string, System.Object>[];
        AddPlatform(ref Arry_Platform);
        txt_Platform = null;
        #endregion

        // The server list comes from the listUrl of the channel 0 entry. The other four requests
        // add fixed relative paths to forumUrl, so forumUrl must end with a path separator for
        // those URLs to be well formed.
        StartCoroutine(GetHttpExecute(channel_data[0].listUrl));
        StartCoroutine(GetHttphuodong(forumUrl + "Data/HD.txt"));
        StartCoroutine(GetHttCDK(forumUrl + "Data/CDK.txt"));
		StartCoroutine(GetAnnouncement(forumUrl +"Announcement/1.txt"));
		StartCoroutine(TipsGet(forumUrl + "Tips/Tips.txt"));
		
    }

   
	
   
	
	
	/// <summary>
	/// Raw response text shared by VersionCheck, TipsGet and GetHttpExecute. Each one overwrites
	/// it, so it holds the body of whichever request finished last.
	/// </summary>
	public  string txt_Address;
	/// <summary>
	/// Downloads a JSON array and reads Version and Update from its first element. Example: with
	/// version 1.1 and a server Version of 1.2, updateURL is saved and the update message box is
	/// shown. VersionBase, and so UpdateBase, never runs, and no table loads. A server Version of
	/// 1.1 or lower goes on to VersionBase with baseURL. An empty array makes the [0] index throw
	/// and ends the coroutine there.
	/// </summary>
	IEnumerator VersionCheck(string url)
	{
		WWW www = new WWW(url);
    	
    	// Yielding a WWW resumes the coroutine once the download has finished, whether it
    	// succeeded or not.
    	yield return www;
    	txt_Address = www.text;
    	JsonFx.Json.JsonReader BaseJson = new JsonFx.Json.JsonReader(this.txt_Address);
    	Dictionary<string, System.Object>[] VersionJson = BaseJson.Deserialize() as Dictionary<string, System.Object>[];
		float serverVersion = float.Parse( VersionJson[0]["Version"].ToString());
				// Strict greater-than: a server version equal to the local one counts as current.
				if(serverVersion > version){
					updateURL = VersionJson[0]["Update"].ToString();
				print("版本过低!" + updateURL);
				// The last argument names OpenUpdateURL on this object as a string, so renaming
				// that method must be matched here.
				MessageBoxCtr.mIns.ShowMessageBox(MessageBoxEnum.Type_ConNet,"版本过低,请下载并安装最新版本!",gameObject,"OpenUpdateURL");
				  
				}else{
					StartCoroutine(VersionBase(baseURL));
				}
	}
	
	/// <summary>
	/// Expects the body at baseURL to be a single number. Example: stored 3 and server 4 saves 4
	/// and sets Manager.WebServer.IsUpdate. Server 3 or lower only prints a message. UpdateBase
	/// runs in both cases, so the flag is the only result of the comparison here.
	/// </summary>
	IEnumerator VersionBase(string url)
	{
		WWW www = new WWW(url);
    	
    	yield return www;
    	// The whole body must parse as a float, for example 4 or 4.5. Any other text throws, and
    	// then UpdateBase is not reached.
    	float serverdatabase = float.Parse( www.text);
		
				// Compares with the stored value, which is the bundled Base on first run and the
				// last server value saved after that.
				if(serverdatabase > PlayerPrefs.GetFloat("database")){
					PlayerPrefs.SetFloat("database",serverdatabase);
					Manager.WebServer.IsUpdate = true;
				}else{
				print("data版本符合!");
				}
		UpdateBase();
	}
	
	
	
	
	//请求数据
	void UpdateBase(){
		
		// Queues one LoadResourcesJson request per table, all with the same true argument. Each
		// callback deserializes the reader, takes the array under the table's root key and passes
		// it to its Add method. Nothing here waits for the callbacks or fixes their order, so
		// tables can fill in any order. A missing root key throws KeyNotFoundException inside that
		// callback. A value of the wrong shape makes the cast give null, and most Add methods then
		// return early.
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("Card.txt", true, data =>
        {
		
			
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			Dictionary<string, object>[] Arry = Dict["Card"] as Dictionary<string, object>[];
			
			
			
            AddCard(ref Arry);
			
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("CardJobCoef.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			Dictionary<string, object>[] Arry = Dict["CardJobCoef"] as Dictionary<string, object>[];
            AddCardJobCoef(ref Arry);
			
        });
		
		
		
		 Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("CardRareCoef.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			// CardRareCoef.txt keeps a bare array of numbers under xiyouxishu, so it is cast to
			// object[] instead of to an array of dictionaries.
			object[] Arry = Dict["xiyouxishu"] as object[];
            AddCardRareCoef(ref Arry);
			
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("head.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			Dictionary<string, object>[] Arry = Dict["head"] as Dictionary<string, object>[];
            AddHead(ref Arry);
			
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("CardAbility.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			Dictionary<string, object>[] Arry = Dict["CardAbility"] as Dictionary<string, object>[];
            AddCardAbility(ref Arry);
			
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("CrdLeaderShip.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			Dictionary<string, object>[] Arry = Dict["CrdLeaderShip"] as Dictionary<string, object>[];
            AddCrdLeaderShip(ref Arry);
			
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("cardexp.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			Dictionary<string, object>[] Arry = Dict["cardexp"] as Dictionary<string, object>[];
            AddCardExp(ref Arry);
			
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("allcard.txt", true, data =>
        {
            Dictionary<string, System.Object> _dict = data.Deserialize() as Dictionary<string, System.Object>;
			// allcard.txt keeps its rows under the key item, like item.txt, but these rows go to
			// AddAllCard and AllCardList.
			Dictionary<string, System.Object>[] _array = _dict["item"] as Dictionary<string, System.Object>[];
            AddAllCard(ref _array);
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("item.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			Dictionary<string, System.Object>[] Arry = Dict["item"] as Dictionary<string, System.Object>[];
            AddItem(ref Arry);
			
        });
		
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("equip.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			Dictionary<string, System.Object>[] Arry = Dict["Equip"] as Dictionary<string, System.Object>[];
            AddEquip(ref Arry);
			
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("task.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
			// task.txt rows fill both achievement dictionaries.
			Dictionary<string, object>[] Arry = Dict["task"] as Dictionary<string, object>[];
			
            AddAchievement(ref Arry);
			
        });

        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("mail.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["mail"] as Dictionary<string, System.Object>[];
            AddMailData(ref Arry);
        });

        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("gender.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["gender"] as Dictionary<string, System.Object>[];
            AddGenderData(ref Arry);
        });
        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("GiftBag.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["GiftBag"] as Dictionary<string, System.Object>[];
            AddGiftbagData(ref Arry);
        });

        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("zhenexp.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["zhenexp"] as Dictionary<string, System.Object>[];
            AddzhenexpData(ref Arry);
        });

        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("Dream.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["Dreams"] as Dictionary<string, System.Object>[];
            AddDreamData(ref Arry);
        });

        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("fb.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            // fb.txt keeps its rows under Counterpart.
            Dictionary<string, System.Object>[] Arry = Dict["Counterpart"] as Dictionary<string, System.Object>[];
            AddFB(ref Arry);
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("monster.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["monster"] as Dictionary<string, System.Object>[];
            AddMonster(ref Arry);
        });
		
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("skill.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["Skill"] as Dictionary<string, System.Object>[];
            AddSkill(ref Arry);
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("status.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["status"] as Dictionary<string, System.Object>[];
            AddStatus(ref Arry);
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("shop.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["shop"] as Dictionary<string, System.Object>[];
            AddShop(ref Arry);
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("shengxing.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["shengxing"] as Dictionary<string, System.Object>[];
            AddShengXing(ref Arry);
        });
		
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("event.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            // The event member is a single object, not an array. AddChuMo reads the worldboss
            // array inside it.
            Dictionary<string, object> Arry = Dict["event"] as Dictionary<string, object>;
            AddChuMo(ref Arry);
		});
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("VIP.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["VIP"] as Dictionary<string, System.Object>[];
            AddVip(ref Arry);
        });
		
		 Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("MsgBoxInfo.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["MsgBoxInfo"] as Dictionary<string, System.Object>[];
            AddMsgBoxInfo(ref Arry);
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("lianhua.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["lianhua"] as Dictionary<string, System.Object>[];
            AddLianHua(ref Arry);
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("exchange.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["exchange"] as Dictionary<string, System.Object>[];
            AddExchange(ref Arry);
        });


        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("awake.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            // awake.txt keeps its rows under Awaken. They are keyed by skill level.
            Dictionary<string, System.Object>[] Arry = Dict["Awaken"] as Dictionary<string, System.Object>[];
            AddSkillAwakeUpInfo(ref Arry);
        });

        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("zhenxing.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["zhenxing"] as Dictionary<string, System.Object>[];
            AddZhenXing(ref Arry);
        });


        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("FilterString.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["FilterString"] as Dictionary<string, System.Object>[];
            AddFilterStr(ref Arry);
		});

        //充值界面
        Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("BuyGold.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["BuyGold"] as Dictionary<string, System.Object>[];
            // BuyGold rows fill AddFundList, two reward slots per row.
            AddFund(ref Arry);
		});
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("StarReward.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["StarReward"] as Dictionary<string, System.Object>[];
            AddStarReward(ref Arry);
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("randomcase.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["randomcase"] as Dictionary<string, System.Object>[];
            Addrandomcase(ref Arry);
        });
		
		Manager.WebServer.LoadResourcesJson<JsonFx.Json.JsonReader>("adventure.txt", true, data =>
        {
            Dictionary<string, System.Object> Dict = data.Deserialize() as Dictionary<string, System.Object>;
            Dictionary<string, System.Object>[] Arry = Dict["adventure"] as Dictionary<string, System.Object>[];
            Addadventure(ref Arry);
        });
		
	}
	
	//领取提示
	public List<string> Tips = new List<string>();
	/// <summary>
	/// Replaces Tips with the DS string of each downloaded element, in array order. Tips is cleared
	/// only after the response arrives, so the previous tips stay until then. If the body does not
	/// deserialize to an object array, the foreach over null throws after the clear, and Tips is
	/// left empty.
	/// </summary>
	IEnumerator TipsGet(string url)
	{
		WWW www = new WWW(url); 
    	
    	yield return www;
    	txt_Address = www.text;
    	
    	JsonFx.Json.JsonReader BaseJson = new JsonFx.Json.JsonReader(this.txt_Address);
    
    	if(BaseJson == null)
    		yield break;
    	
    	Tips.Clear();
    	
    	Dictionary<string, System.Object>[] array = BaseJson.Deserialize() as Dictionary<string, System.Object>[];
    	
    	// Every element must have a DS key, or KeyNotFoundException ends the loop with only the
    	// earlier tips added.
    	foreach(Dictionary<string, System.Object> temp in array){
    		string ss = temp["DS"].ToString();
			Tips.Add(ss);
    	}
		
    	
	}
	
	public string[] ChatTips = new string[3];
	
    /// <summary>
    /// Opens updateURL, which VersionCheck sets once it has seen a newer server version, and then
    /// quits the application.
    /// </summary>
    public void OpenUpdateURL()
    {
        Application.OpenURL(updateURL);
        Application.Quit();
    }
	
	/// <summary>
	/// Downloads the server list from the listUrl of channel 0 and passes the parsed array to
	/// AddAddress, which also sets m_bIsGetServerInfo.
	/// </summary>
	IEnumerator GetHttpExecute(string url)
	{
		WWW www = new WWW(url);
    	
    	yield return www;
    	txt_Address = www.text;
    	JsonFx.Json.JsonReader BaseJson = new JsonFx.Json.JsonReader(this.txt_Address);
    	Dictionary<string, System.Object>[] ServerInfoJson = BaseJson.Deserialize() as Dictionary<string, System.Object>[];
		AddAddress(ref ServerInfoJson);
	}
	
	
	/// <summary>
	/// Example: a body of "1" or "2" sets IsHuodong to true, and "0" sets it to false. A
	/// non-numeric body throws in int.Parse, and IsHuodong keeps its previous value.
	/// </summary>
	IEnumerator GetHttphuodong(string url)
	{
		WWW www = new WWW(url);
    	
    	yield return www;
		
		IsHuodong = System.Convert.ToBoolean(int.Parse(www.text.ToString()));
	}
    /// <summary>
    /// Same pattern as GetHttphuodong, but the parsed integer is stored as is in IsCDK.
    /// </summary>
    IEnumerator GetHttCDK(string url)
    {
        WWW www = new WWW(url);

        yield return www;

        IsCDK = int.Parse(www.text.ToString());
    }
	public List<Announce> announce = new List<Announce>();
	/// <summary>
	/// Parses the announcement array and rebuilds announce through AddAnnouncement. A body that is
	/// not an object array reaches AddAnnouncement as null, which leaves announce unchanged.
	/// </summary>
	IEnumerator GetAnnouncement(string url)
	{
		WWW www = new WWW(url);
    	
    	yield return www;
    	JsonFx.Json.JsonReader BaseJson = new JsonFx.Json.JsonReader(www.text);
    	Dictionary<string, System.Object>[] AnnouncementJson = BaseJson.Deserialize() as Dictionary<string, System.Object>[];
		AddAnnouncement (AnnouncementJson);
	}
	
	/// <summary>
	/// Every element needs ID, Title and Description. After all of them are added, the list is
	/// sorted by ascending ID, so announcements appear in ID order whatever order the file uses.
	/// </summary>
	private void AddAnnouncement( Dictionary<string, System.Object>[] data)
    {
        if (data == null)
        {
            return;
        }

        this.announce.Clear();

		for(int i = 0; i < data.Length; i ++)
		{
			Dictionary<string, System.Object> dictTemp = data[i];

			Announce npa = new Announce();
			// ID must be integer text. A failure here stops the loop after the clear, leaving only
			// the entries added so far, unsorted.
			npa.ID = int.Parse(dictTemp["ID"].ToString());
			npa.Title = dictTemp["Title"].ToString();
			
			npa.Descript = dictTemp["Description"].ToString();
			
		
			
			announce.Add(npa);
		}
		
		announce.Sort(SortbyID);

      
    }
	
	/// <summary>
	/// Comparison for List.Sort. Null items come first, then items sort by ascending ID. Example:
	/// IDs 3, 1, 2 become 1, 2, 3. Equal IDs return 0, and List.Sort is not a stable sort, so items
	/// with the same ID may swap places.
	/// </summary>
	private int SortbyID(Announce pba1, Announce pba2)
    {
        if (pba1 == null)
        {
            if (pba2 == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (pba2 == null)
            {
                return 1;
            }
        }

        if (pba1.ID > pba2.ID)
        {
            return 1;
        }
        else if (pba1.ID < pba2.ID)
        {
            return -1;

        }
        return 0;
    }


	
	
	
	
	/// <summary>
    /// 获取服务器列表信息
    /// </summary>
    /// <param name="data"></param>
    private void AddAddress(ref Dictionary<string, System.Object>[] Address)
    {
        // A null array leaves both AddressList and m_bIsGetServerInfo as they were.
        if (Address == null)
        {
            return;
        }

        this.AddressList.Clear();

		// ip, port, status, name and svrId are required in every entry, and port, status and svrId
		// must be integer text. tip, isNew and Color are optional and are set only when their keys
		// exist.
		for(int i = 0; i < Address.Length; i ++)
		{
			Dictionary<string, System.Object> dictTemp = Address[i];

			ServerInfo npa = new ServerInfo();
			npa.setIp(dictTemp["ip"].ToString());
			npa.setPort(int.Parse(dictTemp["port"].ToString()));
			
			npa.setStatus(int.Parse(dictTemp["status"].ToString()));
			
			npa.setName(dictTemp["name"].ToString());
			
			 npa.setSvrId(int.Parse(dictTemp["svrId"].ToString()));
			
			if(dictTemp.ContainsKey( "tip"))
				npa.setTip(dictTemp["tip"].ToString());
			
			if(dictTemp.ContainsKey( "isNew"))
				npa.setisNew(int.Parse(dictTemp["isNew"].ToString()));
			
			if(dictTemp.ContainsKey( "Color"))
				npa.setColor(dictTemp["Color"].ToString());
			
			AddressList.Add(npa);
		}
		
		// Set only after the loop finishes, so a reader that sees true finds the complete list. An
		// exception partway through leaves the flag unchanged and the list partly filled.
		m_bIsGetServerInfo = true;
      
    }

    /// <summary>
    /// Appends each String value to builder as "(word)|". Example: entries a and b give "(a)|(b)|".
    /// builder is not cleared here, so a second call adds to the end of the text from the first
    /// call.
    /// </summary>
    private void AddFilterStr(ref Dictionary<string, System.Object>[] _filterString)
    {
        if (_filterString == null)
        {

            return;
        }

        for (int i = 0; i < _filterString.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = _filterString[i];                      
            FilterString npa = new FilterString();
            npa.StrFilter = dictTemp["String"].ToString();
            builder.Append("(" + npa.StrFilter + ")|");          
        }
        
    }

    //添加真型
    private void AddZhenXing(ref Dictionary<string, System.Object>[] ZhenXing)
    {
        if (ZhenXing == null)
        {
            return;
        }
        this.ZhenXingDatas.Clear();

        for (int i = 0; i < ZhenXing.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = ZhenXing[i];

            // The Name value is stored in both strName and strZXName.
            ZhenXingData npa = new ZhenXingData();
            npa.nID = int.Parse(dictTemp["Id"].ToString());
            npa.strName = dictTemp["Name"].ToString();
            npa.strZXName = dictTemp["Name"].ToString();
            npa.strIcoName = dictTemp["icon"].ToString();
            npa.strDes = dictTemp["describe"].ToString();
            npa.strBackground = dictTemp["background"].ToString();


            // Exactly three unlock items, UnlockItem_1 to UnlockItem_3, fill indexes 0 to 2.
            for (int k = 0; k < 3; k++)
            {
                npa.nUnlockItem[k] = int.Parse(dictTemp["UnlockItem_" + (k + 1).ToString()].ToString());
            }

            // pailie must deserialize as an int array. Each value goes to the same index of
            // nPailie, so the JSON array can be no longer than nPailie.
            int[] PaiLei = dictTemp["pailie"] as int[];
            for (int p = 0; p < PaiLei.Length; p++)
            {
                npa.nPailie[p] = int.Parse(PaiLei[p].ToString());
            }

            // Keyed by Id. A repeated Id throws and ends the load with only the rows read before
            // it.
            ZhenXingDatas.Add(npa.nID, npa);
        } 		
    }

    /// <summary>
    /// Each row holds two reward slots. Keys ending in 1 fill index 0 and keys ending in 2 fill
    /// index 1 of the matching arrays nType, nValue, strContent, strIcon and strTuJi.
    /// </summary>
    private void AddFund(ref Dictionary<string, System.Object>[] data)
    {
        if (data == null)
        {
            return;
        }

        this.AddFundList.Clear();

        for (int i = 0; i < data.Length; i++)
        {
            AddFundData npa = new AddFundData();

            npa.nID = int.Parse(data[i]["Id"].ToString());
            npa.nRMB = int.Parse(data[i]["rmb"].ToString());
            npa.nType[0] = int.Parse(data[i]["type1"].ToString());
            npa.nValue[0] = int.Parse(data[i]["value1"].ToString());
            npa.strContent[0] = data[i]["content1"].ToString();
            npa.strIcon[0] = data[i]["icon1"].ToString();
            npa.strTuJi[0] = data[i]["tuji1"].ToString();

            npa.nType[1] = int.Parse(data[i]["type2"].ToString());
            npa.nValue[1] = int.Parse(data[i]["value2"].ToString());
            npa.strContent[1] = data[i]["content2"].ToString();
            npa.strIcon[1] = data[i]["icon2"].ToString();
            npa.strTuJi[1] = data[i]["tuji2"].ToString();

            AddFundList.Add(npa);
        }

    }
	


   private void AddHead(ref Dictionary<string, System.Object>[] Head)
    {
        if (Head == null)
        {
            return;
        }

        this.HeadList.Clear();

        for (int i = 0; i < Head.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = Head[i];

            HeadData npa = new HeadData();
        
            // Keyed by Id. A repeated Id throws ArgumentException at the Add below.
            npa.h_id = int.Parse(dictTemp["Id"].ToString());
            npa.h_image = dictTemp["image"].ToString();

            HeadList.Add(npa.h_id, npa);
        } 
        
    }
	
	private void AddCard(ref Dictionary<string, System.Object>[] Card)
    {
        if (Card == null)
        {
            return;
        }

        this.CardList.Clear();
		
        for (int i = 0; i < Card.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = Card[i];

            CardData npa = new CardData();
           
            // Every key read here is required. A missing key throws KeyNotFoundException and
            // non-numeric text throws in Parse, which stops the load with CardList holding only
            // the earlier cards.
            npa.nID = int.Parse(dictTemp["Id"].ToString());
            npa.strName = dictTemp["Name"].ToString();
            // Star, target, Grademax, Profession and fenlei are narrowed to short, so values
            // outside -32768 to 32767 throw OverflowException.
            npa.nStar = short.Parse(dictTemp["Star"].ToString());
            npa.ntarget = short.Parse(dictTemp["target"].ToString());
            npa.nLvMax = short.Parse(dictTemp["Grademax"].ToString());
            npa.nExp = int.Parse(dictTemp["Exp"].ToString());
            npa.nLife = int.Parse(dictTemp["Life"].ToString());
            npa.nPrice = int.Parse(dictTemp["Price"].ToString());
            npa.nPhyAtk = int.Parse(dictTemp["Physicsattack"].ToString());
            npa.nMagAtk = int.Parse(dictTemp["Magicattack"].ToString());
            npa.nDef = int.Parse(dictTemp["Def"].ToString());
            npa.nMdef = int.Parse(dictTemp["Mdef"].ToString());
            npa.fHit = float.Parse(dictTemp["Hitrate"].ToString());
            npa.nCrit = int.Parse(dictTemp["Critical"].ToString());
            npa.nCritDmg = int.Parse(dictTemp["CriticalDamage"].ToString());
            npa.nDodge = int.Parse(dictTemp["dodge"].ToString());
            npa.nPro = short.Parse(dictTemp["Profession"].ToString());
            npa.nLeader = int.Parse(dictTemp["Leadership"].ToString());
            npa.nType = short.Parse(dictTemp["fenlei"].ToString());
            npa.nLevUpStarNeedLev = int.Parse(dictTemp["LevUpStarNeedLev"].ToString());
            npa.nLevUpStarNeedMoney = int.Parse(dictTemp["LevUpStarNeedMoney"].ToString());
            npa.nLZpoint = int.Parse(dictTemp["LZpoint"].ToString());
            npa.nDHpoint = int.Parse(dictTemp["DHpoint"].ToString());
            npa.nLZmoney = int.Parse(dictTemp["LZmoney"].ToString());
            npa.nDHmoney = int.Parse(dictTemp["DHmoney"].ToString());
            npa.nMaxPZ = int.Parse(dictTemp["MaxPZ"].ToString());//升性
            // SkillList is emptied first and then Skill1 to Skill5 are added in order, so
            // SkillList[k] holds Skill(k+1).
            npa.SkillList.Clear();
            for (int k = 0; k < 5; k++)
            {
                string tem = "Skill" + (k + 1).ToString();

                int nSkillTemp = int.Parse(dictTemp[tem].ToString());

                npa.SkillList.Add(nSkillTemp);

            }
			npa.strImg = dictTemp["image"].ToString();
			npa.strIcon = dictTemp["icon"].ToString();
            npa.strIconTuJi = dictTemp["icontuji"].ToString();
            // ActiveSkill1 to ActiveSkill3 and lianji1 to lianji3 fill indexes 0 to 2 of
            // TalentSkill and LianjiRate in the same order.
            npa.TalentSkill[0] = int.Parse(dictTemp["ActiveSkill1"].ToString());
            npa.TalentSkill[1] = int.Parse(dictTemp["ActiveSkill2"].ToString());
            npa.TalentSkill[2] = int.Parse(dictTemp["ActiveSkill3"].ToString());
            npa.LianjiRate[0] = float.Parse(dictTemp["lianji1"].ToString());
            npa.LianjiRate[1] = float.Parse(dictTemp["lianji2"].ToString());
            npa.LianjiRate[2] = float.Parse(dictTemp["lianji3"].ToString());

            npa.nNormalSkill = int.Parse(dictTemp["normalattack"].ToString());
            npa.nXiYouDu = int.Parse(dictTemp["xiyoudu"].ToString());
            npa.nSpeed = int.Parse(dictTemp["speed"].ToString());
            npa.m_nAtkType = int.Parse(dictTemp["atktype"].ToString());
            npa.m_strDescribe = dictTemp["describe"].ToString();
            npa.strSource = dictTemp["source"].ToString();

            npa.nWakeUpIDs.Clear();
            npa.nCardName = dictTemp["cardname"].ToString();
            // wakeup1 to wakeup4 become nWakeUpIDs[0] to nWakeUpIDs[3].
            for (int k = 0; k < 4; k++)
            {
                string tem = "wakeup" + (k + 1).ToString();

                int nCardTemp = int.Parse(dictTemp[tem].ToString());

                npa.nWakeUpIDs.Add(nCardTemp);
                
            }

            // CardIDs keeps the IDs in file order, which the dictionary does not promise, while
            // CardList gives lookup by ID.
            this.CardIDs.Add(npa.nID);
            CardList.Add(npa.nID, npa);
          
        }             
    }
	
	

    //读取武将职业系数表
    private void AddCardJobCoef( ref Dictionary<string, System.Object>[] CardJobCoef)
    {
        // Each profession row has a ProfCoef array of level bands. Every band becomes a
        // JobCoefData with step, lvmin, lvmax and four coefficients, and is appended in file order
        // to m_lJobCoefData.
        if (CardJobCoef == null)
            return;

        CardJobCoefList.Clear();

        for (int i = 0; i < CardJobCoef.Length; i++)
        {
            //card job coef
            Dictionary<string, System.Object> dictTemp = CardJobCoef[i];

            CardJobCoefData kp = new CardJobCoefData();


            kp.m_nProfession = int.Parse(dictTemp["profession"].ToString());

            // Reads ProfCoef from the same row that dictTemp refers to. It must be an array of
            // objects, or the loop below fails on null.
            Dictionary<string, System.Object>[] aryTemp = CardJobCoef[i]["ProfCoef"] as Dictionary<string, System.Object>[];

            for (int j = 0; j < aryTemp.Length; j++)
            {
                JobCoefData gp = new JobCoefData();

                gp.m_fStep = float.Parse(aryTemp[j]["step"].ToString());
                gp.m_fLvmin = float.Parse(aryTemp[j]["lvmin"].ToString());
                gp.m_flvMax = float.Parse(aryTemp[j]["lvmax"].ToString());
                gp.m_fHpxihu = float.Parse(aryTemp[j]["hpxishu"].ToString());
                gp.m_fPaxishu = float.Parse(aryTemp[j]["Paxishu"].ToString());
                gp.m_fMaxxishu = float.Parse(aryTemp[j]["Maxishu"].ToString());
                gp.m_fPdxishu = float.Parse(aryTemp[j]["Pdxishu"].ToString());
                gp.m_fMdxishu = float.Parse(aryTemp[j]["Mdxishu"].ToString());

                kp.m_lJobCoefData.Add(gp);
            }

            // Keyed by profession. A second row for the same profession throws.
            CardJobCoefList.Add(kp.m_nProfession, kp);

        }
    }

    //添加武将稀有度系数表
    private void AddCardRareCoef(ref object[] xiyouxishu)
    {

        if (xiyouxishu == null)
        {
            return;
        }

        this.m_CardRareCoefData = new CardRareCoefData();

        object[] aryTemp = xiyouxishu;

        CardRareCoefData npa = new CardRareCoefData();

        // Element j becomes m_fArrRareCoef[j], so the JSON array can be no longer than that array.
        // The field was already reset to a new default object above, so a parse failure leaves
        // defaults in place, not the previous coefficients.
        for (int j = 0; j < aryTemp.Length; j++)
        {
            npa.m_fArrRareCoef[j] = float.Parse(aryTemp[j].ToString());
        }
        this.m_CardRareCoefData = npa;
    }

    //添加武将属性表
    private void AddCardAbility(ref Dictionary<string, System.Object>[] CardAbility)
    {
        if (CardAbility == null)
        {
            return;
        }

        CardAbilityList.Clear();
		
        for (int i = 0; i < CardAbility.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = CardAbility[i];

            CardAbilityData npa = new CardAbilityData();

            npa.m_sLv = short.Parse(dictTemp["lv"].ToString());

            // star holds one hp, atk and def set per entry, appended in order, so m_lStarData[s]
            // is element s of that array.
            Dictionary<string, System.Object>[] aryTemp = dictTemp["star"] as Dictionary<string, System.Object>[];
            for (int j = 0; j < aryTemp.Length; j++)
            {
                CardAbilityStarData kp = new CardAbilityStarData();

                kp.m_nHp = int.Parse(aryTemp[j]["hp"].ToString());
                kp.m_nAtk = int.Parse(aryTemp[j]["atk"].ToString());
                kp.m_nDef = int.Parse(aryTemp[j]["def"].ToString());

                npa.m_lStarData.Add(kp);

            }


            // The short level widens to the int key. GetCardAbility narrows its argument to short
            // before the lookup.
            CardAbilityList.Add(npa.m_sLv, npa);
        }

    }

    private void AddCrdLeaderShip(ref Dictionary<string, System.Object>[] CrdLeaderShip)
    {
        if (CrdLeaderShip == null)
        {
            return;
        }

        CardLeaderShipList.Clear();

        for (int i = 0; i < CrdLeaderShip.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = CrdLeaderShip[i];

            CrdLeaderShipData npa = new CrdLeaderShipData();

            npa.nLv = short.Parse(dictTemp["lv"].ToString());
            

            // Each value is narrowed with short.Parse, so one outside -32768 to 32767 throws
            // OverflowException. The array is copied by position into the CrdLeaderShip array.
            int[] aryTemp = dictTemp["CrdLeaderShip"] as int[];
            for (int j = 0; j < aryTemp.Length; j++)
            {
                npa.CrdLeaderShip[j] = short.Parse(aryTemp[j].ToString());
            }


            CardLeaderShipList.Add(npa.nLv, npa);
        }
    }

    //添加武将经验表
    private void AddCardExp( ref Dictionary<string, System.Object>[] cardexp)
    {
        if (cardexp == null)
        {
            return;
        }

        CardExpList.Clear();

        for (int i = 0; i < cardexp.Length; i++)
        {

            Dictionary<string, System.Object> dictTemp = cardexp[i];

            CardExpData npa = new CardExpData();

            npa.m_nLv = int.Parse(dictTemp["lv"].ToString());

            // cardexp must deserialize as an int array. Its values fill m_nArrExp by position.
            int[] aryTemp = dictTemp["cardexp"] as int[];
            for (int j = 0; j < aryTemp.Length; j++)
            {
                npa.m_nArrExp[j] = int.Parse(aryTemp[j].ToString());
            }

            CardExpList.Add(npa.m_nLv, npa);
        }
    }
	
	 private void AddAllCard(ref Dictionary<string, object>[] allCard)
    {

        if (allCard == null)
        {
            return;
        }

        this.AllCardList.Clear();

        for (int i = 0; i < allCard.Length; i++)
        {
            Dictionary<string, object> dictTemp = allCard[i];

            AllCardData npa = new AllCardData();
            // Keyed by Id. A repeated Id throws at the Add below.
            npa.nId = int.Parse(dictTemp["Id"].ToString());

            npa.strName = dictTemp["Name"].ToString();

            npa.nType = int.Parse(dictTemp["type"].ToString());

            AllCardList.Add(npa.nId, npa);
        }
    }
	
	private void AddItem(ref Dictionary<string, object>[] Item)
    {

        if (Item == null)
        {
            return;
        }

        this.ItemList.Clear();
		// ItemsIDs is cleared together with ItemList, so after a reload both reflect only the new
		// file.
		this.ItemsIDs.Clear();
		
        for (int i = 0; i < Item.Length; i++)
        {
            Dictionary<string, object> dictTemp = Item[i];

            ItemData npa = new ItemData();
            npa.nID = int.Parse(dictTemp["Id"].ToString());

            npa.strName = dictTemp["Name"].ToString();
            npa.strIntro = dictTemp["Itemasdescribed"].ToString();
            npa.nType = short.Parse(dictTemp["Type"].ToString());
            npa.nCost = int.Parse(dictTemp["Cost"].ToString());
            // Cansold uses bool.Parse, which accepts "True" or "False" in any letter case. ifuse
            // below is an integer, and any nonzero value, such as 1, gives true.
            npa.bSell = bool.Parse(dictTemp["Cansold"].ToString());
            npa.nNum = int.Parse(dictTemp["Stacknum"].ToString());
            npa.strIcon = dictTemp["Icon"].ToString();
            npa.lv = int.Parse(dictTemp["lv"].ToString());
            
            npa.bUse = System.Convert.ToBoolean(int.Parse(dictTemp["ifuse"].ToString()));
            
            // ItemsIDs keeps each ID once, in the order it was first seen.
            if(!ItemsIDs.Contains(npa.nID))
                this.ItemsIDs.Add(npa.nID);
			
			// TryGetValue only tests whether the ID is present. The first row with an ID is kept,
			// and later rows with the same ID are skipped instead of throwing.
			var dataTemp = new ItemData();
			if(!ItemList.TryGetValue(npa.nID,out dataTemp))
            	ItemList.Add(npa.nID, npa);
        }     
       
    }
	
	private void AddShengXing(ref Dictionary<string, System.Object>[] shengxing)
    {

        if (shengxing == null)
        {
            return;
        }

        this.ShengXing.Clear();
		
        for (int i = 0; i < shengxing.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = shengxing[i];

            ShengXingData npa = new ShengXingData();

            npa.nType = short.Parse(dictTemp["type"].ToString());

            npa.nLevel = int.Parse(dictTemp["lv"].ToString());
            npa.yuanbao = int.Parse(dictTemp["yuanbao"].ToString());

            // rate values past the length of GaiLv are dropped. For example, if GaiLv had four
            // slots, a six-value rate would keep its first four values.
            int[] aryTemp = dictTemp["rate"] as int[];
            for (int j = 0; j < aryTemp.Length; j++)
            {
                int nValue = int.Parse(aryTemp[j].ToString());

                if (j < npa.GaiLv.Length)
                {
                    npa.GaiLv[j] = nValue;
                }
            }

            // Kept as a list, not a dictionary, because rows are found by their type and level
            // pair; GetShengXingData searches it.
            ShengXing.Add( npa);
        } 		
    }


    public bool GetZhenXing(int nID, out ZhenXingData Data)
    {

        return ZhenXingDatas.TryGetValue(nID, out Data);

    }

    /// <summary>
    /// Linear search for the first row whose ID and level both match. Returns null when no row
    /// matches.
    /// </summary>
    public ZhenexpData GetZhenexp(int nID, int nLv)
    {
        for (int i = 0; i < ZhenexpList.Count; i++)
        {
            if (ZhenexpList[i].nID == nID && ZhenexpList[i].nLv == nLv)
            {
                return ZhenexpList[i];
            }
        }

        return null;
    }


    private void AddLianHua(ref Dictionary<string, System.Object>[] lianhua)
    {

        if (lianhua == null)
        {
            return;
        }

        this.LianHuaDict.Clear();

        for (int i = 0; i < lianhua.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = lianhua[i];

            LianHuaData npa = new LianHuaData();

            npa.nLevel = int.Parse(dictTemp["lv"].ToString());

            npa.nRate = int.Parse(dictTemp["rate"].ToString());
            
            // Keyed by level. A repeated lv throws ArgumentException.
            LianHuaDict.Add(npa.nLevel, npa);
            
        }

    }
	
	
	//添加成就
	private void AddAchievement(ref Dictionary<string, System.Object>[] Achievement){
		if(Achievement == null)
			return;
		
		this.AchievementList.Clear();
        this.AchievementListNoAccess.Clear();
		
		for(int i = 0; i < Achievement.Length; ++i){
			Dictionary<string, System.Object> objTemp = Achievement[i];
			
			AchievementData data = new AchievementData();
			data.nID = int.Parse(objTemp["TaskID"].ToString());
			data.strName = objTemp["TaskName"].ToString();
			data.strDemand = objTemp["TaskNeed"].ToString();
			data.strProgress = objTemp["TaskPlan"].ToString();
			 // A CanRepeat of 1 or more makes the task repeatable. A value of 0 or below does not.
			 int i_repeat = int.Parse(objTemp["CanRepeat"].ToString());
			 if(i_repeat <= 0)
				data.bRepeat = false;
			 else
				data.bRepeat = true;
			
			data.nType = short.Parse(objTemp["Type"].ToString());
			data.nProgressNum = int.Parse(objTemp["PlanMumber"].ToString());
			data.nRewardType = int.Parse(objTemp["RewardType"].ToString());
			data.nRewardGoodId = int.Parse(objTemp["RewardGoods"].ToString());
			data.nPrepose = int.Parse(objTemp["PreTask"].ToString());
			data.nPostposition = int.Parse(objTemp["NextTask"].ToString());
			data.strTaskName = objTemp["Name"].ToString();
            data.strIcon = objTemp["image"].ToString();
            data.m_strAtlas = objTemp["tuji"].ToString();
			
			data.nClickOrNO = short.Parse(objTemp["clickorno"].ToString());
			
			data.nCheck = short.Parse(objTemp["check"].ToString());
            data.nRewardNum = int.Parse(objTemp["RewardNum"].ToString());

            // describe is optional. When the key is absent, the field keeps its default.
            if (objTemp.ContainsKey("describe"))
            {
                data.describe = objTemp["describe"].ToString();
            }


			// The same object goes into both dictionaries. A repeated TaskID throws at this first
			// Add, before the second dictionary is touched.
			AchievementList.Add(data.nID, data);


            AchievementListNoAccess.Add(data.nID, data);

            
			
		}
		
	}
	
	
	private void AddChuMo(ref Dictionary<string, object> chumo)
    {
		if(chumo == null)
			return;
		
		ChuMoList.Clear();
		// Each worldboss row has two groups of start hour, start minute and duration, an open
		// flag, a revive cost and time, and a list of rewards by rank.
		Dictionary<string, System.Object>[] Arraychumo = chumo["worldboss"] as Dictionary<string, System.Object>[];
		for (int i = 0; i < Arraychumo.Length; i ++)
        {
			ChuMoData data = new ChuMoData();
            data.nID = int.Parse(Arraychumo[i]["EventID"].ToString());
            data.nLv = int.Parse(Arraychumo[i]["lvneed"].ToString());
            data.strName = Arraychumo[i]["name"].ToString();
			
			data.StartTimeHour1 = int.Parse(Arraychumo[i]["StartTimeHour1"].ToString());
			data.StartTimeMinute1 = int.Parse(Arraychumo[i]["StartTimeMinute1"].ToString());
			data.ContinuedTime1 = int.Parse(Arraychumo[i]["ContinuedTime1"].ToString());
			
			data.StartTimeHour2 = int.Parse(Arraychumo[i]["StartTimeHour2"].ToString());
			data.StartTimeMinute2 = int.Parse(Arraychumo[i]["StartTimeMinute2"].ToString());
			data.ContinuedTime2 = int.Parse(Arraychumo[i]["ContinuedTime2"].ToString());
			
			data.Isopen = int.Parse(Arraychumo[i]["isopen"].ToString());
			
			data.ReviveGold = int.Parse(Arraychumo[i]["ReviveGold"].ToString());
			
			// The key includes the text "(Second)" exactly as it appears in the file.
			data.ReviveTime = int.Parse(Arraychumo[i]["ReviveTime(Second)"].ToString());
			
			// ifused and guai must deserialize as int arrays. Their values fill the fixed arrays
			// on ChuMoData by position.
			int[] ifusedtemp = Arraychumo[i]["ifused"] as int[];
			for(int j = 0; j < ifusedtemp.Length; j ++)
			{
				data.ifused[j] = int.Parse(ifusedtemp[j].ToString());
			}
			int[] Guaitemp = Arraychumo[i]["guai"] as int[];
			for(int j = 0; j < Guaitemp.Length; j ++)
			{
				data.Guai[j] = int.Parse(Guaitemp[j].ToString());
			}
			// Each Reward row gives a rank range from rankmin to rankmax with an item and a
			// quantity, appended in file order.
			Dictionary<string, System.Object>[] Rewardtemp = Arraychumo[i]["Reward"] as Dictionary<string, System.Object>[];
			for(int j = 0 ; j < Rewardtemp.Length; j ++)
			{
				ChuMoRewardData cmrd = new ChuMoRewardData();
				cmrd.rankmin = int.Parse(Rewardtemp[j]["rankmin"].ToString());
				cmrd.rankmax = int.Parse(Rewardtemp[j]["rankmax"].ToString());
				cmrd.ItemId = int.Parse(Rewardtemp[j]["ItemID"].ToString());
				cmrd.ItemQuantity = int.Parse(Rewardtemp[j]["quantity"].ToString());
				data.Reward.Add(cmrd);
			}
			
			this.ChuMoList.Add(data.nID, data);
        }
	}

	private void AddExchange(ref Dictionary<string, object>[] chumoduihuan)
    {

        if (chumoduihuan == null)
        {
            return;
        }

        this.ChuMoDuiHuanList.Clear();

        for (int i = 0; i < chumoduihuan.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = chumoduihuan[i];

            ChuMoDuiHuanData npa = new ChuMoDuiHuanData();

            npa.nId = int.Parse(dictTemp["ID"].ToString());

            npa.nTargetId = int.Parse(dictTemp["targetId"].ToString());

            npa.DemandItemId = int.Parse(dictTemp["DemandItemId"].ToString());

            npa.Quantity = int.Parse(dictTemp["Quantity"].ToString());
            
            npa.nType = int.Parse(dictTemp["type"].ToString());        
            
            // Rows are keyed by DemandItemId, not by ID. When two rows need the same item, the
            // first row is kept and later rows are dropped.
            ChuMoDuiHuanData Test = new ChuMoDuiHuanData();
            if (!ChuMoDuiHuanList.TryGetValue(npa.DemandItemId, out Test))
                ChuMoDuiHuanList.Add(npa.DemandItemId, npa);
        }

    }
	
	
	
	//添加邮箱
	private void AddMailData(ref Dictionary<string, System.Object>[] Mail){
		if(Mail == null)
			return;
		
		MailList.Clear();
		
		for(int i = 0; i < Mail.Length; ++i){
			Dictionary<string, System.Object> objTemp = Mail[i];
			MailData data = new MailData();
			data.m_nID = int.Parse(objTemp["ID"].ToString());
			data.m_strSender = objTemp["sender"].ToString();
			data.m_strTopic = objTemp["topic"].ToString();
			data.m_strContent = objTemp["content"].ToString();
			data.m_strDescribe = objTemp["describe"].ToString();
			
			// Keyed by ID. A repeated ID throws.
			MailList.Add(data.m_nID, data);
		}
	}
	
	private void  AddzhenexpData(ref Dictionary<string, System.Object>[] zhenexp)
    {
        if (zhenexp == null)
        {
            return;
        }
		
		ZhenexpList.Clear();
		
        for (int i = 0; i < zhenexp.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = zhenexp[i];
			
            ZhenexpData npa = new ZhenexpData();
			



            npa.nID  = int.Parse(dictTemp["Id"].ToString());

            npa.nLv  = int.Parse(dictTemp["Lv"].ToString());

            npa.nFrontstatus  = int.Parse(dictTemp["frontstatus"].ToString());

            npa.nMidstatus  = int.Parse(dictTemp["midstatus"].ToString());

            npa.nBackstatus  = int.Parse(dictTemp["backstatus"].ToString());

            npa.nExp   = int.Parse(dictTemp["exp"].ToString());

            npa.nItemID  = int.Parse(dictTemp["ItemID"].ToString());
			
			// weaken must be an array of objects. Each entry gets a typeid equal to its position,
			// so the first is 0.
			Dictionary<string, System.Object>[] Special = dictTemp["weaken"] as Dictionary<string, System.Object>[];
			
			for(int p = 0; p < Special.Length; p ++)
			{
				Weakens weaken  = new Weakens();
				weaken.typeid = p;
				weaken.nweakenId = int.Parse(Special[p]["weakenId"].ToString());
				weaken.nweakenstatus = int.Parse(Special[p]["weakenstatus"].ToString());
				npa.ListweakenZX.Add(weaken);
			}
			

            npa.nMoney  = int.Parse(dictTemp["money"].ToString());

            npa.yuanbao  = int.Parse(dictTemp["yuanbao"].ToString());             

            // Rows are matched by Id and Lv together in GetZhenexp, so an Id may repeat across
            // levels without a clash.
            ZhenexpList.Add(npa);
        }
    }
	
	
	private void AddGenderData(ref Dictionary<string, System.Object>[] gender)
    {
        if (gender == null)
        {
            return;
        }

        this.GenderList.Clear();

        for (int i = 0; i < gender.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = gender[i];

            GenderData npa = new GenderData();
         
            // Keyed by Id. A repeated Id throws at the Add below.
            npa.nID = int.Parse(dictTemp["Id"].ToString());
            npa.strImg = dictTemp["image"].ToString();
            GenderList.Add(npa.nID, npa);

        }
        
    }
    //GiftBag
    private void AddGiftbagData(ref Dictionary<string, System.Object>[] Giftbag)
    {

        if (Giftbag == null)
        {
            return;
        }

        this.GiftbagDates.Clear();

        for (int i = 0; i < Giftbag.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = Giftbag[i];

            GiftbagDate npa = new GiftbagDate();

            npa.m_GiftBagID  = long.Parse(dictTemp["GiftBagID"].ToString());
            npa.m_Name = dictTemp["Name"].ToString();
            Dictionary<string, System.Object>[] Special = dictTemp["Article"] as Dictionary<string, System.Object>[];
			// Exactly five Article entries are read for each gift bag. An array with fewer throws
			// IndexOutOfRangeException, and entries past the fifth are ignored.
			for(int p = 0; p < 5; p ++)
			{
				GiftBagArticle Arlticle  = new GiftBagArticle();
				
				Arlticle.m_ArtType = int.Parse(Special[p]["Type"].ToString());
				Arlticle.m_ArtID = long.Parse(Special[p]["ID"].ToString());
				Arlticle.m_ArtQuantity = int.Parse(Special[p]["Quantity"].ToString());
                Arlticle.m_ArtName = Special[p]["Name"].ToString();
				npa.ArticleList.Add(Arlticle);
			}

            GiftbagDates.Add(npa.m_GiftBagID, npa);
        }

    }


	
	private void AddDreamData(ref Dictionary<string, System.Object>[] Dream)
    {
        if (Dream == null)
        {
            return;
        }

        dreamList.Clear();

		// The six costs come only from the first element and are copied into every DreamData.
		// Other elements of Dream are ignored, and an empty array throws.
		int nCostjineng = int.Parse(Dream[0]["CostJiNeng"].ToString());
		int nCostyuanbao = int.Parse(Dream[0]["CostYuanBao"].ToString());
		int nCostkapai = int.Parse(Dream[0]["CostKaPai"].ToString());
		int nCostqianbi = int.Parse(Dream[0]["CostQianBi"].ToString());
		int nCostjingqi = int.Parse(Dream[0]["CostJingQi"].ToString());
		int nCostjingyan = int.Parse(Dream[0]["CostJingYan"].ToString());
		
		
		Dictionary<string, System.Object>[] DreamItem = Dream[0]["DreamItem"] as Dictionary<string, System.Object>[];
        for (int i = 0; i < DreamItem.Length; i++)
        {
			DreamData npa = new DreamData();
			
			
			npa.costJiNeng = nCostjineng;
			npa.costYuanBao = nCostyuanbao;
			npa.costKaPai = nCostkapai;
			npa.costQianBi = nCostqianbi;
			npa.costJingQi = nCostjingqi;
			npa.costJingYan = nCostjingyan;
			// Each DreamItem element gives its own index, task name, task count and point value.
			npa.index = int.Parse(DreamItem[i]["Index"].ToString());
			npa.taskName = DreamItem[i]["TaskName"].ToString();
			npa.taskTimes = int.Parse(DreamItem[i]["TaskTimes"].ToString());
			npa.dreamPoint = int.Parse(DreamItem[i]["DreamPoint"].ToString());
			
			dreamList.Add(npa);
		}

    }
	
	
	
    private void AddFB(ref Dictionary<string, System.Object>[] FB)
    {

        if (FB == null)
        {
            return;
        }

        this.FBList.Clear();

        for (int i = 0; i < FB.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = FB[i];

            FBData npa = new FBData();

            // Keyed by fubID. The FB-level name, both icons and fbtype are required.
            npa.nFBID = int.Parse(dictTemp["fubID"].ToString());

            npa.strName = dictTemp["fbName"].ToString();
            npa.strIcon1Name = dictTemp["ICON1"].ToString();
            npa.strIcon2Name = dictTemp["ICON2"].ToString();

            npa.nType = int.Parse(dictTemp["fbtype"].ToString());

            // Restrict is required on every FB, but its fubID list of prerequisite FBs is
            // optional. GetNotCompleteFB reads that list from ResFBID, where a 0 entry is skipped.
            Dictionary<string, System.Object> FBRestrict = dictTemp["Restrict"] as Dictionary<string, System.Object>;

            int[] FB2Array = FBRestrict.ContainsKey("fubID") ? FBRestrict["fubID"] as int[] : null;

            if (FB2Array != null)
            {
                for (int j = 0; j < FB2Array.Length; j++)
                {
                    int nSkillTemp = int.Parse(FB2Array[j].ToString());
                    npa.ResFBID.Add(nSkillTemp);
                }
            }


            // Stages are appended in file order. The getters below address a stage by this
            // position, not by its ID.
            Dictionary<string, System.Object>[] FBGuanKa = dictTemp["GuanQia"] as Dictionary<string, System.Object>[];

            for (int j = 0; j < FBGuanKa.Length; j++)
            {
                GuanKa Kapian = new GuanKa();
                Kapian.nGKID = int.Parse(FBGuanKa[j]["ID"].ToString());
                Kapian.strName = FBGuanKa[j]["Name"].ToString();
                Kapian.nJingqi = int.Parse(FBGuanKa[j]["jingqi"].ToString());
                Kapian.nType = int.Parse(FBGuanKa[j]["type"].ToString());
                Kapian.strIntro = FBGuanKa[j]["desccribe"].ToString();
                Kapian.ZhenXingID = int.Parse(FBGuanKa[j]["zhenxingID"].ToString());
                Kapian.GuanQiaType = int.Parse(FBGuanKa[j]["guanqiatype"].ToString());
                Kapian.m_nLeftTimes = int.Parse(FBGuanKa[j]["guanqiatimes"].ToString());
                Kapian.jieduan = int.Parse(FBGuanKa[j]["weizhi"].ToString());
                Kapian.strGateIco = FBGuanKa[j]["GQicon"].ToString();
                Kapian.ResetGold = int.Parse(FBGuanKa[j]["ResetGold"].ToString());
                Kapian.m_nSDLeftTimes = int.Parse(FBGuanKa[j]["saodang"].ToString());
                Kapian.nNeedItem = int.Parse(FBGuanKa[j]["NeedItem"].ToString());
                Kapian.nNeedNum = int.Parse(FBGuanKa[j]["NeedNum"].ToString());
                // speak, character and image are optional string lists. A missing key leaves the
                // matching list as constructed.
                object[] speakArr = FBGuanKa[j].ContainsKey("speak") ? FBGuanKa[j]["speak"] as object[] : null;
                if (speakArr != null)
                {
                    for (int q = 0; q < speakArr.Length; q++)
                    {
                        string strTemp = speakArr[q].ToString();
                        Kapian.strSpeak.Add(strTemp);
                    }
                }

                object[] characterArr = FBGuanKa[j].ContainsKey("character") ? FBGuanKa[j]["character"] as object[] : null;
                if (characterArr != null)
                {
                    for (int q = 0; q < characterArr.Length; q++)
                    {
                        string strTemp = characterArr[q].ToString();

                        Kapian.strCharacter.Add(strTemp);

                    }
                }

                object[] ImageArr = FBGuanKa[j].ContainsKey("image") ? FBGuanKa[j]["image"] as object[] : null;
                if (ImageArr != null)
                {
                    for (int q = 0; q < ImageArr.Length; q++)
                    {
                        string strTemp = ImageArr[q].ToString();
                        Kapian.strHeadIco.Add(strTemp);
                    }
                } 

                // Only the first nine guai values are kept. For example, a twelve-value array
                // fills Moster[0] to Moster[8].
                int[] MonsterArr = FBGuanKa[j]["guai"] as int[];
                for (int q = 0; q < MonsterArr.Length; q++)
                {
                    if (q >= 0 && q < 9)
                    {
                        Kapian.Moster[q] = int.Parse(MonsterArr[q].ToString());
                    }
                }


                // The stage's Restrict needs Level and an Item int array. GuanKaID is optional.
                Dictionary<string, System.Object> Restrict = FBGuanKa[j]["Restrict"] as Dictionary<string, System.Object>;

                Kapian.Restrict.nLV = int.Parse(Restrict["Level"].ToString());

                int[] Item = Restrict["Item"] as int[];
                for (int q = 0; q < Item.Length; q++)
                {
                    int nSkillTemp = int.Parse(Item[q].ToString());
                    Kapian.Restrict.ItemID.Add(nSkillTemp);
                }

                int[] Gk = Restrict["GuanKaID"] as int[];
                if (Gk != null)
                {
                    for (int q = 0; q < Gk.Length; q++)
                    {
                        int nSkillTemp = int.Parse(Gk[q].ToString());
                        Kapian.Restrict.GKID.Add(nSkillTemp);

                    }
                }



                // Reward needs Exp, Money and the Item, Card and Equip arrays. Card rows are
                // objects, and only their CardID is taken.
                Dictionary<string, System.Object> Reward = FBGuanKa[j]["Reward"] as Dictionary<string, System.Object>;
                Kapian.Reward.nExp = int.Parse(Reward["Exp"].ToString());
                Kapian.Reward.nMoney = int.Parse(Reward["Money"].ToString());


                int[] ItemRwd = Reward["Item"] as int[];
                for (int q = 0; q < ItemRwd.Length; q++)
                {
                    int nSkillTemp = int.Parse(ItemRwd[q].ToString());
                    Kapian.Reward.ItemList.Add(nSkillTemp);

                }

                Dictionary<string, System.Object>[] CardRwd = Reward["Card"] as Dictionary<string, System.Object>[];

                for (int q = 0; q < CardRwd.Length; q++)
                {
                    int nSkillTemp = int.Parse(CardRwd[q]["CardID"].ToString());
                    Kapian.Reward.CardList.Add(nSkillTemp);
                }


                int[] EquipRwd = Reward["Equip"] as int[];
                for (int q = 0; q < EquipRwd.Length; q++)
                {
                    int nSkillTemp = int.Parse(EquipRwd[q].ToString());
                    Kapian.Reward.EquipList.Add(nSkillTemp);
                }
                // diaoluo2 and diaoluo3 fill DropId[1] and DropId[2] when present. DropId[0] is
                // not set here.
                if (FBGuanKa[j].ContainsKey("diaoluo2"))
                {
                    Kapian.DropId[1] = int.Parse(FBGuanKa[j]["diaoluo2"].ToString());
                }

                if (FBGuanKa[j].ContainsKey("diaoluo3"))
                {
                    Kapian.DropId[2] = int.Parse(FBGuanKa[j]["diaoluo3"].ToString());
                }
                npa.GKList.Add(Kapian);
            }


            // Keyed by fubID. A repeated ID throws ArgumentException.
            FBList.Add(npa.nFBID, npa);
        }

    }

    private void AddShop(ref Dictionary<string, System.Object>[] Shop)
    {
        if (Shop == null)
        {
            return;
        }

        // The four collections are cleared together so they stay in step with each other.
        this.GoodsList.Clear();
        this.GoodsIDList.Clear();
        this.GoodsValue.Clear();
        this.DBuyslist.Clear();

        for (int i = 0; i < Shop.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = Shop[i];

            ShopData npa = new ShopData();

            npa.GoodsID = int.Parse(dictTemp["Id"].ToString());
            npa.GoodsName = dictTemp["Name"].ToString();
            npa.BuyType = int.Parse(dictTemp["buytype"].ToString());
            npa.Money = int.Parse(dictTemp["money"].ToString());
            npa.Icon = dictTemp["Icon"].ToString();
            npa.Type = int.Parse(dictTemp["type"].ToString());
            npa.Value = int.Parse(dictTemp["value"].ToString());
            npa.Des = dictTemp["describe"].ToString();
            npa.m_strAtlas = dictTemp["tuji"].ToString();

            // The yuanbao int array is copied through an ArrayList into a new int[] that becomes
            // Ingot.
            int[] aryTemp = dictTemp["yuanbao"] as int[];
            ArrayList ingotList = new ArrayList();
            for (int j = 0; j < aryTemp.Length; j++)
            {
                int nValue = int.Parse(aryTemp[j].ToString());
                ingotList.Add(nValue);
            }
            npa.Ingot = ingotList.ToArray(typeof(int)) as int[];

            GoodsList.Add(npa.GoodsID, npa);

            // Remove followed by Add means that in DBuyslist the last row with a given value wins,
            // while GoodsList.Add above throws on a repeated Id.
            if (DBuyslist.ContainsKey(npa.Value))
            {
                DBuyslist.Remove(npa.Value);
            }
            DBuyslist.Add(npa.Value, npa);

            // GoodsIDList and GoodsValue grow together, so index i in both lists refers to the
            // same shop row.
            GoodsIDList.Add(npa.GoodsID);
            GoodsValue.Add(npa.Value);
        }
    }


    public bool GetStatus(int nId, out StatusData data)
    {
        return StatusList.TryGetValue(nId, out data);
    }

    /// <summary>
    /// Returns the status level, or -1 when the ID is not in StatusList.
    /// </summary>
    public int GetStatusLv(int nId)
    {
        StatusData data = null;
        if (StatusList.TryGetValue(nId, out data))
        {
            return data.nLV;
        }

        return -1;
    }

    /// <summary>
    /// Returns the stt text stored in strHit, or an empty string for an unknown ID.
    /// </summary>
    public string GetStatusEffect(int nID)
    {
        StatusData Data = null;

        if (StatusList.TryGetValue(nID, out Data))
        {
            return Data.strHit;
        }

        return string.Empty;
    }



    /// <summary>
    /// nGuanID is a position in the FB's stage list. The FBData created first is discarded:
    /// TryGetValue sets fb to null on a miss, and the null test catches that. Example: with three
    /// stages, nGuanID 2 gives the last stage and 3 gives null.
    /// </summary>
    public void GetGuanKa(int nFBID, int nGuanID, out GuanKa data)
    {
        FBData fb = new FBData();
        FBList.TryGetValue(nFBID, out fb);
        if (fb != null)
        {
            if (nGuanID > fb.GKList.Count - 1)
            {
                data = null;

            }
            else
            {
                data = (GuanKa)fb.GKList[nGuanID];
            }
        }
        else
        {
            data = null;

        }
    }

    /// <summary>
    /// Returns the stage's own Moster array, not a copy, so writing into nMonster changes the
    /// stored stage. Negative IDs, an unknown FB or a position past the end give null and false.
    /// </summary>
    public bool GetGuanKaMonster(int nFBid, int nGKid, out int[] nMonster)
    {
        if (nFBid < 0 || nGKid < 0)
        {
            nMonster = null;
            return false;
        }


        FBData fb = new FBData();
        FBList.TryGetValue(nFBid, out fb);
        if (fb != null && nGKid < fb.GKList.Count)
        {
            GuanKa Temp = (GuanKa)fb.GKList[nGKid];
            nMonster = Temp.Moster;
            return true;
        }
        else
        {
            nMonster = null;
            return false;
        }
    }
	
	public bool GetItemDataID(int nID,out ItemData Data)
	{
		return ItemList.TryGetValue(nID,out Data);
	}

    /// <summary>
    /// Name of the stage at position nGKid, or an empty string when the FB or position is missing.
    /// </summary>
    public string GetGuankaName(int nFBid, int nGKid)
    {
        if (nFBid < 0 || nGKid < 0)
        {
            return string.Empty;
        }


        FBData fb = new FBData();
        FBList.TryGetValue(nFBid, out fb);
        if (fb != null && nGKid < fb.GKList.Count)
        {
            GuanKa Temp = (GuanKa)fb.GKList[nGKid];
            return Temp.strName;
        }
        else
        {
            return string.Empty;
        }
    }
	
	/// <summary>
	/// Reset cost of the stage at position nGKid, or -1 when the FB or position is missing.
	/// </summary>
	public int GetGuankaRelasetGold(int nFBid, int nGKid)
    {
        if (nFBid < 0 || nGKid < 0)
        {
            return -1;
        }


        FBData fb = new FBData();
        FBList.TryGetValue(nFBid, out fb);
        if (fb != null && nGKid < fb.GKList.Count)
        {
            GuanKa Temp = (GuanKa)fb.GKList[nGKid];
            return Temp.ResetGold;
        }
        else
        {
            return -1;
        }
    }

	public int GetHuoDongGuankaRelasetGold()
	{
		
		return 0;
	}
	
	
    /// <summary>
    /// Hands out the stored RewardData object itself, so changes made by the caller are seen by
    /// later callers too.
    /// </summary>
    public bool GetGuankaReward(int nFBid, int nGKid, out RewardData data)
    {
        if (nFBid < 0 || nGKid < 0)
        {
            data = null;
            return false;
        }


        FBData fb = new FBData();
        FBList.TryGetValue(nFBid, out fb);
        if (fb != null && nGKid < fb.GKList.Count)
        {
            GuanKa Temp = (GuanKa)fb.GKList[nGKid];
            data = Temp.Reward;
            return true;
        }
        else
        {
            data = null;
            return false;
        }
    }

    /// <summary>
    /// Returns the stage's nJingqi value, or -1 when the FB or position is not found.
    /// </summary>
    public int GetGuankaStrength(int nFBid, int nGkid)
    {
        if (nFBid < 0 || nGkid < 0)
        {
            return -1;
        }

        FBData fb = new FBData();
        FBList.TryGetValue(nFBid, out fb);

        if (fb != null && nGkid < fb.GKList.Count)
        {
            GuanKa gk = (GuanKa)fb.GKList[nGkid];
            return gk.nJingqi;
        }

        return -1;
    }




    private void AddEquip(ref Dictionary<string, System.Object>[] Equip)
    {
        EquipList.Clear();

        for (int i = 0; i < Equip.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = Equip[i];

            EquipData npa = new EquipData();

            npa.nID = int.Parse(dictTemp["EquipID"].ToString());

            npa.strName = dictTemp["EquipName"].ToString();

            npa.nQuality = short.Parse(dictTemp["Quality"].ToString());

            npa.nType = short.Parse(dictTemp["EquipType"].ToString());

            npa.nArmsNeed = int.Parse(dictTemp["ArmsNeed"].ToString());

            npa.nLvNeed = int.Parse(dictTemp["LevelNeed"].ToString());

            npa.nPrice = int.Parse(dictTemp["Price"].ToString());

            npa.nHP = int.Parse(dictTemp["HP"].ToString());

            npa.nPhyAtk = int.Parse(dictTemp["PhysicsAttack"].ToString());

            npa.nMagAtk = int.Parse(dictTemp["MagicAttack"].ToString());

            npa.nSkillID = int.Parse(dictTemp["SkillID"].ToString());

            npa.nPhyDef = int.Parse(dictTemp["PhysicsDefence"].ToString());

            npa.nMagDef = int.Parse(dictTemp["MagicDefence"].ToString());

            npa.fExact = int.Parse(dictTemp["Exact"].ToString());

            npa.nCritical = int.Parse(dictTemp["Critical"].ToString());

            npa.nCriticalAtk = int.Parse(dictTemp["CriticalDamage"].ToString());

            npa.strImg = dictTemp["image"].ToString();

           

            npa.describe = dictTemp["describe"].ToString();

            npa.m_natktype = int.Parse(dictTemp["atktype"].ToString());

            npa.speed = int.Parse(dictTemp["speed"].ToString());

            npa.dodge = int.Parse(dictTemp["dodge"].ToString());

            // hitpercent is stored twice: here as a whole number scaled by 100, for example 0.15
            // becomes 15, and further down in AddEquip as the raw float. This line needs the key to be
            // present, so the later ContainsKey check never matters for it.
            npa.hitpercent = (int)(float.Parse(dictTemp["hitpercent"].ToString()) * 100);

            // The percent keys and equiplevel are optional floats. When a key is absent, the field
            // keeps its default.
            if (dictTemp.ContainsKey( "Papercent"))
                npa.nPapercent = float.Parse(dictTemp["Papercent"].ToString());

            if (dictTemp.ContainsKey("Mapercent"))
                npa.nMapercent = float.Parse(dictTemp["Mapercent"].ToString());

            if (dictTemp.ContainsKey( "Pdpercent"))
                npa.nPdpercent = float.Parse(dictTemp["Pdpercent"].ToString());

            if (dictTemp.ContainsKey( "Mdpercent"))
                npa.nMdpercent = float.Parse(dictTemp["Mdpercent"].ToString());

            if (dictTemp.ContainsKey( "hitpercent"))
                npa.nhitpercent = float.Parse(dictTemp["hitpercent"].ToString());

            if (dictTemp.ContainsKey( "dodgepercent"))
                npa.ndodgepercent = float.Parse(dictTemp["dodgepercent"].ToString());

            // atktype is read twice: as an int into m_natktype above and as a float into natktype
            // here.
            if (dictTemp.ContainsKey( "atktype"))
                npa.natktype = float.Parse(dictTemp["atktype"].ToString());

            if (dictTemp.ContainsKey("equiplevel"))
                npa.nequiplevel = float.Parse(dictTemp["equiplevel"].ToString());

            // Keyed by EquipID. A repeated ID throws ArgumentException.
            EquipList.Add(npa 	.nID, npa);

            
        }

    }
	
	/// <summary>
	/// Linear scan over the SortedList's keys, each unboxed to int. A key of any other type throws
	/// InvalidCastException.
	/// </summary>
	private 	bool IsInList(int nID,SortedList DataList)
	{
		foreach (DictionaryEntry s in DataList)  
		{
			if(nID == (int)s.Key)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Appends to NotComplete every FB that is not in Complete and whose prerequisites are all
	/// finished. A prerequisite counts as finished when its ID is in Complete and its value is null
	/// or has bComplete set. Example: FB 5 with ResFBID {2, 0} is added when Complete holds 2 with
	/// bComplete true but not 5. It is left out when 2 is missing or incomplete. NotComplete is not
	/// cleared first, and FBs come in the dictionary's enumeration order.
	/// </summary>
	public void GetNotCompleteFB(SortedList Complete, ref List<int> NotComplete)
	{
			
		//FBList
		foreach (var item in FBList)  
		{
			FBData Temp = item.Value;
			
			if(Complete.ContainsKey(item.Key))
				continue;
			
			bool IsNotComplete = true;
			
			for(int j = 0; j < Temp.ResFBID.Count; j++)
			{
				
				int nSkillTemp = Temp.ResFBID[j];
				
				if(nSkillTemp == 0)
					continue;
				
				if(!Complete.ContainsKey(nSkillTemp))
				{
					IsNotComplete = false;
					break;
				}
				else
				{
					// Values in Complete must be FBInfoFormSever objects. Any other type throws at
					// this cast.
					FBInfoFormSever fb = (FBInfoFormSever)Complete[nSkillTemp];
					if(fb != null)
					{
						if(!fb.bComplete)
						{
							IsNotComplete = false;
							break;
						}
					}
				}
				
				
				
			}
			
			if(IsNotComplete)
			{
				NotComplete.Add(Temp.nFBID);
			}
		}

	}

    public bool GetCard(int nID, out CardData Data)
    {
        return CardList.TryGetValue(nID, out Data);
    }
	
	public bool GetHead(int hid, out HeadData Data)
    {
        return HeadList.TryGetValue(hid, out Data);
    }
	
	public bool GetEquip(int nID, out EquipData Data)
    {
        return EquipList.TryGetValue(nID, out Data);
    }

    public bool GetItem(int nID, out ItemData Data)
    {
        return ItemList.TryGetValue(nID, out Data);
    }
	
	 /// <summary>
	 /// Looks in the private item dictionary, which is separate from ItemList and is not filled by
	 /// any Add method in this class.
	 /// </summary>
	 public bool GetBagItem(int nID, out item Data)
    {
        return this.item.TryGetValue(nID, out Data);
    }
	

	public bool GetAchievement(int nID, out AchievementData Data){
		return AchievementList.TryGetValue(nID, out Data);
	}
	
	public bool GetFriends(int nID, out FriendsData Data){
		return FriendsList.TryGetValue(nID, out Data);
	}

    public bool GetGoods(int nID, out ShopData Data)
    {
        return GoodsList.TryGetValue(nID, out Data);
    }


    public bool GetGender(int nID, out GenderData Data)
    {
        return GenderList.TryGetValue(nID, out Data);
    }
    public bool GetGiftBag(int nID, out GiftbagDate Data)
    {
        return GiftbagDates.TryGetValue(nID, out Data);
    }
    public bool GetStarReward(int nID, out StarRewardData Data)
    {
        return StarRewardDates.TryGetValue(nID, out Data);
    }
    /// <summary>
    /// The level is narrowed to short and widened back to the int key, so values outside the short
    /// range wrap: 65537 becomes 1.
    /// </summary>
    public bool GetCardAbility(int nlv, out CardAbilityData Data)
    {
        return  CardAbilityList.TryGetValue((short)nlv, out Data);
    }

    /// <summary>
    /// Uses the same short narrowing as GetCardAbility.
    /// </summary>
    public bool GetCrdLeaderShipData(int nLv, out CrdLeaderShipData Data)
    {
        return CardLeaderShipList.TryGetValue((short)nLv, out Data);
    }

    public bool GetCardJobCoef( int nProfession, out CardJobCoefData Data)
    {
        return CardJobCoefList.TryGetValue(nProfession, out Data);
    }

    /// <summary>
    /// Returns the live object. AddCardRareCoef replaces it instead of editing it.
    /// </summary>
    public CardRareCoefData GetCardRareCoef()
    {
        return this.m_CardRareCoefData;
    }

    public bool GetCardExp(int nLv, out CardExpData Data)
    {
        return CardExpList.TryGetValue(nLv, out Data);
    }
	
	 public bool GetAllCard(int nID, out AllCardData Data)
    {
        return AllCardList.TryGetValue(nID, out Data);
    }

    /// <summary>
    /// Hands out the internal dictionary itself, so a caller can change the FB table directly.
    /// </summary>
    public void GetFBList(out Dictionary<int,FBData> list)
    {
        list = FBList;
    }

    public bool GetFB(int nID, out FBData Data)
    {
        return FBList.TryGetValue(nID, out Data);
    }

    public int GetFBCount()
    {
        return FBList.Count;
    }
	
	/// <summary>
	/// Returns the first row in file order that matches both type and level. When none matches,
	/// Data is null and the result is false.
	/// </summary>
	public bool GetShengXingData(short Type,int nlv, out ShengXingData Data)
	{
		foreach(ShengXingData temp in ShengXing)
		{
			if(temp.nType == Type && temp.nLevel == nlv)
			{
				Data = temp;
				return true;			
			}
		}
		
		Data = null;
		return false;
	}
	
	public bool GetLianHuaData(int nlv,out LianHuaData Data)
	{
		return LianHuaDict.TryGetValue(nlv,out Data);
	}
	
	/// <summary>
	/// nID -1 asks for any event: the first entry in the dictionary's enumeration order is
	/// returned, or null and false when there are no events. Any other ID is a plain key lookup.
	/// </summary>
	public bool GetChuMoEvents(int nID,out ChuMoData Data)
	{
		if(nID == -1)
		{
			foreach(KeyValuePair<int, ChuMoData> item in this.ChuMoList )
			{
				Data = item.Value;
				return true;
			}
			Data = null;
			return false;
		}
		
		return ChuMoList.TryGetValue(nID,out Data);
	}
	
	/// <summary>
	/// Scans the values for a matching nID. AddChuMo keys each event by its nID, so this finds the
	/// same entry a key lookup would. Data stays null when nothing matches.
	/// </summary>
	public void GetIDChuMoEvents(int nID,out ChuMoData Data)
	{
		Data = null;
		foreach(KeyValuePair<int, ChuMoData> item in this.ChuMoList )
		{
			if(item.Value.nID == nID)
			{
				Data = item.Value;
				break;
			}
		}
	}
	
	public bool GetRandomcase(int nID,out randomcaseData Data)
	{
		return RandomcaseDates.TryGetValue(nID,out Data);
	}
	
	/// <summary>
	/// Takes a long ID to match the adventureDatas key type.
	/// </summary>
	public bool Getadventure(long nID,out adventureData Data)
	{
		return adventureDatas.TryGetValue(nID,out Data);
	}

    //SkillAwakeUp
   
    private void AddSkillAwakeUpInfo(ref Dictionary<string, System.Object>[] _skillAwakeUp)
    {
        if(_skillAwakeUp == null)
            return;
        
        this.SkillAwakeUpList.Clear();
        
        // The column names are held in locals. The file's Sum column goes into Num.
        string strSkillLV = "SkillLv";
        string strSkillName = "SkillName";
        string strCardStarLv = "CardStarLv";
        string strSum = "Sum";
        string strMoney = "Money";
        
        for(int i = 0;i < _skillAwakeUp.Length;i++)
        {
            Dictionary<string, System.Object> dict = _skillAwakeUp[i];
            SkillAwakeUp npa;
            npa = new SkillAwakeUp();
            
            npa.SkillLv = int.Parse(dict[strSkillLV].ToString());
            npa.SKillName = dict[strSkillName].ToString();
            npa.CardStarLv = int.Parse(dict[strCardStarLv].ToString());
            npa.Num = int.Parse(dict[strSum].ToString());
            npa.Money = int.Parse(dict[strMoney].ToString());
            
            // Keyed by SkillLv, so each skill level appears once. A repeated level throws.
            SkillAwakeUpList.Add(npa.SkillLv,npa);
        }
    }
	
	private void AddMonster(ref Dictionary<string, System.Object>[] Monster)
    {
        if (Monster == null)
        {
            return;
        }

        MonsterList.Clear();

        for (int i = 0; i < Monster.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = Monster[i];

            MonsterData npa = new MonsterData();
		
			npa.nID = int.Parse(dictTemp["Id"].ToString());
			npa.strName = dictTemp["Name"].ToString();
			npa.nPhysicsattack = int.Parse(dictTemp["Physicsattack"].ToString());
			npa.nMagicattack = int.Parse(dictTemp["Magicattack"].ToString());
			npa.nDef = int.Parse(dictTemp["Def"].ToString());
			npa.nMdef = int.Parse(dictTemp["Mdef"].ToString());
			npa.nHitrate = int.Parse(dictTemp["Hitrate"].ToString());
			// Skill1 to Skill4 fill indexes 0 to 3 of SkillList.
			npa.SkillList[0] = int.Parse(dictTemp["Skill1"].ToString());
			npa.SkillList[1] = int.Parse(dictTemp["Skill2"].ToString());
			npa.SkillList[2] = int.Parse(dictTemp["Skill3"].ToString());
			npa.SkillList[3] = int.Parse(dictTemp["Skill4"].ToString());
			
			npa.strImg = dictTemp["image"].ToString();
			npa.nType = int.Parse(dictTemp["type"].ToString());
			npa.nPro = int.Parse(dictTemp["job"].ToString());
			

			
			npa.strTuji = dictTemp["imagetuji"].ToString();
			
			npa.nCardName = dictTemp["cardname"].ToString();
			
			// fenlei goes to nMType, while type above goes to nType.
			npa.nMType = int.Parse(dictTemp["fenlei"].ToString());

			MonsterList.Add(npa.nID, npa);
        }

    }
	
	private void  AddSkill(ref Dictionary<string, System.Object>[] Skill)
    {
        if (Skill == null)
        {
            return;
        }

        SkillList.Clear();

        for (int i = 0; i < Skill.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = Skill[i];

            SkillData npa = new SkillData();

            npa.nID = int.Parse(dictTemp["Id"].ToString());

            npa.StrName = dictTemp["Name"].ToString();
            npa.strDsc = dictTemp["describe"].ToString();

            npa.nLV = int.Parse(dictTemp["Grade"].ToString());
			npa.nMaximumgrade = int.Parse(dictTemp["Maximumgrade"].ToString());

            npa.nActType = int.Parse(dictTemp["activetype"].ToString());

            npa.nType = int.Parse(dictTemp["skilltype"].ToString());

            npa.nStar = int.Parse(dictTemp["star"].ToString());

            npa.nTarget = int.Parse(dictTemp["target"].ToString());

            npa.nStatusID1 = int.Parse(dictTemp["statustypeID1"].ToString());

            npa.nStatusID2 =  int.Parse(dictTemp["statustypeID2"].ToString()
                );

            npa.nSkillBag1 = int.Parse(dictTemp["skillbag1"].ToString());

            npa.nSkillBag2 = int.Parse(dictTemp["skillbag2"].ToString());

            npa.nAttackCount = int.Parse(dictTemp["AttackCount"].ToString());

            npa.nSelectRank = int.Parse(dictTemp["SelectRank"].ToString());

            // DrainsPercent is read as a float and DrainsNum as an int.
            npa.fDrains = float.Parse(dictTemp["DrainsPercent"].ToString());

            npa.nDrains = int.Parse(dictTemp["DrainsNum"].ToString());
            int nTemp = 0;

            npa.bRLive = (nTemp == 0 ? false : true);

            npa.fAttackPercentage = float.Parse(dictTemp["AttackPercentage"].ToString());

            npa.strRls = dictTemp["rls"].ToString();

            npa.strTrc = dictTemp["trc"].ToString();

            npa.strHit = dictTemp["hit"].ToString();

            npa.strImgBig = dictTemp["icon"].ToString();

            // ifclose and fenshen are integers, and any nonzero value means true.
            nTemp = int.Parse(dictTemp["ifclose"].ToString());
            npa.bClose = (nTemp == 0 ? false : true);

            nTemp = int.Parse(dictTemp["fenshen"].ToString());
            npa.bFenShen = (nTemp == 0 ? false : true);

            npa.nWakeUpID = int.Parse(dictTemp["wakeup"].ToString());

            npa.m_strAtlas = dictTemp["tuji"].ToString();

            // Keyed by Id. A repeated Id throws ArgumentException.
            SkillList.Add(npa.nID,npa);
        } 		
    }
	
	 private void AddStatus(ref Dictionary<string, System.Object>[] Status)
    {
        if (Status == null)
        {
            return;
        }

        StatusList.Clear();

        for (int i = 0; i < Status.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = Status[i];
            // A null row is skipped instead of ending the load.
            if(dictTemp == null)
                continue;

            StatusData npa = new StatusData();

			npa.nID = int.Parse(dictTemp["Id"].ToString());
			
			npa.strName = dictTemp["Name"].ToString();
			
			npa.nstatustypeID = int.Parse(dictTemp["statustypeID"].ToString());
			
			npa.nLV = int.Parse(dictTemp["Grade"].ToString());
			
			npa.nMaxLV = int.Parse(dictTemp["Maximumgrade"].ToString());
			
			npa.strHit = dictTemp["stt"].ToString();
			
			npa.nContinueRound = int.Parse(dictTemp["continueround"].ToString());
			
			npa.nTarget = int.Parse(dictTemp["target"].ToString());

			// Four attribute slots: attribute_1, AbType_1 and value_1 fill index 0, and so on up
			// to index 3.
			for(int j = 0; j < 4; j ++)
			{
				npa.nArrtibute[j] = int.Parse(dictTemp["attribute_" + (j+1).ToString()].ToString());
				npa.nType[j] = int.Parse(dictTemp["AbType_" + (j+1).ToString()].ToString());
				npa.fValue[j] = float.Parse(dictTemp["value_" + (j+1).ToString()].ToString());
			}
			
			
			

            // Keyed by Id. A repeated Id throws.
            StatusList.Add(npa.nID, npa);
        }

    }

	private void AddVip(ref Dictionary<string, System.Object>[] vipValue)
	{
		if(vipValue == null)
		{
			return;
		}
		
		// Only the first element of vipValue is read. vipDataList is cleared and gets one VipData
		// with the eight YuanBao values, and each per-level content list gets one new object per
		// call.
		vipDataList.Clear();
		VipData vipdata = new VipData();
		
		vipdata.Vip0_YuanBao = int.Parse(vipValue[0]["Vip0_YuanBao"].ToString());
		vipdata.Vip1_YuanBao = int.Parse(vipValue[0]["Vip1_YuanBao"].ToString());
		vipdata.Vip2_YuanBao = int.Parse(vipValue[0]["Vip2_YuanBao"].ToString());
		vipdata.Vip3_YuanBao = int.Parse(vipValue[0]["Vip3_YuanBao"].ToString());
		vipdata.Vip4_YuanBao = int.Parse(vipValue[0]["Vip4_YuanBao"].ToString());
		vipdata.Vip5_YuanBao = int.Parse(vipValue[0]["Vip5_YuanBao"].ToString());
		vipdata.Vip6_YuanBao = int.Parse(vipValue[0]["Vip6_YuanBao"].ToString());
		vipdata.Vip7_YuanBao = int.Parse(vipValue[0]["Vip7_YuanBao"].ToString());
		vipDataList.Add(vipdata);
		
		// The key for level 0 is written with the letter O, VipO_Content, unlike the digit used in
		// the Vip0_YuanBao keys.
		Dictionary<string,System.Object>[] aryVip0Content = vipValue[0]["VipO_Content"] as Dictionary<string,System.Object>[];
		VipOContent vip0Content = new VipOContent();
		// Content entries are matched by position: entry 0 gives jingqi, 1 gives cishu1, 2 gives
		// cishu2 and 3 gives qiangduo. Later entries are ignored.
		for (int i = 0; i < aryVip0Content.Length; i ++)
		{
			switch (i)
			{
				case 0:
					vip0Content.JingQi = aryVip0Content[i]["jingqi"].ToString();
					break;
				case 1:
					vip0Content.CiShu1 = aryVip0Content[i]["cishu1"].ToString();
					break;
				case 2:
					vip0Content.CiShu2 = aryVip0Content[i]["cishu2"].ToString();
					break;
				case 3:
					vip0Content.QiangDuo = aryVip0Content[i]["qiangduo"].ToString();
					break;
				default:
					break;
			}
		}
		vip0ContentList.Add(vip0Content);
		
		Dictionary<string,System.Object>[] aryVip1Content = vipValue[0]["Vip1_Content"] as Dictionary<string,System.Object>[];
		Vip1Content vip1Content = new Vip1Content();
		// Levels 1 and 2 read only positions 0 to 2, so a fourth entry for those levels is
		// ignored.
		for (int i = 0; i < aryVip1Content.Length; i ++)
		{
			switch (i)
			{
				case 0:
					vip1Content.JingQi = aryVip1Content[i]["jingqi"].ToString();
					break;
				case 1:
					vip1Content.CiShu1 = aryVip1Content[i]["cishu1"].ToString();
					break;
				case 2:
					vip1Content.CiShu2 = aryVip1Content[i]["cishu2"].ToString();
					break;
				default:
					break;
			}
		}
		vip1ContentList.Add(vip1Content);
		
		Dictionary<string,System.Object>[] aryVip2Content = vipValue[0]["Vip2_Content"] as Dictionary<string,System.Object>[];
		Vip2Content vip2Content = new Vip2Content();
		for (int i = 0; i < aryVip2Content.Length; i ++)
		{
			switch (i)
			{
				case 0:
					vip2Content.JingQi = aryVip2Content[i]["jingqi"].ToString();
					break;
				case 1:
					vip2Content.CiShu1 = aryVip2Content[i]["cishu1"].ToString();
					break;
				case 2:
					vip2Content.CiShu2 = aryVip2Content[i]["cishu2"].ToString();
					break;
				default:
					break;
			}
		}
		vip2ContentList.Add(vip2Content);
		
		Dictionary<string,System.Object>[] aryVip3Content = vipValue[0]["Vip3_Content"] as Dictionary<string,System.Object>[];
		Vip3Content vip3Content = new Vip3Content();
		for (int i = 0; i < aryVip3Content.Length; i ++)
		{
			switch (i)
			{
				case 0:
					vip3Content.JingQi = aryVip3Content[i]["jingqi"].ToString();
					break;
				case 1:
					vip3Content.CiShu1 = aryVip3Content[i]["cishu1"].ToString();
					break;
				case 2:
					vip3Content.CiShu2 = aryVip3Content[i]["cishu2"].ToString();
					break;
				case 3:
					vip3Content.QiangDuo = aryVip3Content[i]["qiangduo"].ToString();
					break;
				default:
					break;
			}
		}
		vip3ContentList.Add(vip3Content);
		
		Dictionary<string,System.Object>[] aryVip4Content = vipValue[0]["Vip4_Content"] as Dictionary<string,System.Object>[];
		Vip4Content vip4Content = new Vip4Content();
		for (int i = 0; i < aryVip4Content.Length; i ++)
		{
			switch (i)
			{
				case 0:
					vip4Content.JingQi = aryVip4Content[i]["jingqi"].ToString();
					break;
				case 1:
					vip4Content.CiShu1 = aryVip4Content[i]["cishu1"].ToString();
					break;
				case 2:
					vip4Content.CiShu2 = aryVip4Content[i]["cishu2"].ToString();
					break;
				case 3:
					vip4Content.QiangDuo = aryVip4Content[i]["qiangduo"].ToString();
					break;
				default:
					break;
			}
		}
		vip4ContentList.Add(vip4Content);
		
		Dictionary<string,System.Object>[] aryVip5Content = vipValue[0]["Vip5_Content"] as Dictionary<string,System.Object>[];
		Vip5Content vip5Content = new Vip5Content();
		for (int i = 0; i < aryVip5Content.Length; i ++)
		{
			switch (i)
			{
				case 0:
					vip5Content.JingQi = aryVip5Content[i]["jingqi"].ToString();
					break;
				case 1:
					vip5Content.CiShu1 = aryVip5Content[i]["cishu1"].ToString();
					break;
				case 2:
					vip5Content.CiShu2 = aryVip5Content[i]["cishu2"].ToString();
					break;
				case 3:
					vip5Content.QiangDuo = aryVip5Content[i]["qiangduo"].ToString();
					break;
				default:
					break;
			}
		}
		vip5ContentList.Add(vip5Content);
		
		Dictionary<string,System.Object>[] aryVip6Content = vipValue[0]["Vip6_Content"] as Dictionary<string,System.Object>[];
		Vip6Content vip6Content = new Vip6Content();
		for (int i = 0; i < aryVip6Content.Length; i ++)
		{
			switch (i)
			{
				case 0:
					vip6Content.JingQi = aryVip6Content[i]["jingqi"].ToString();
					break;
				case 1:
					vip6Content.CiShu1 = aryVip6Content[i]["cishu1"].ToString();
					break;
				case 2:
					vip6Content.CiShu2 = aryVip6Content[i]["cishu2"].ToString();
					break;
				case 3:
					vip6Content.QiangDuo = aryVip6Content[i]["qiangduo"].ToString();
					break;
				default:
					break;
			}
		}
		vip6ContentList.Add(vip6Content);
		
		Dictionary<string,System.Object>[] aryVip7Content = vipValue[0]["Vip7_Content"] as Dictionary<string,System.Object>[];
		Vip7Content vip7Content = new Vip7Content();
		for (int i = 0; i < aryVip7Content.Length; i ++)
		{
			switch (i)
			{
				case 0:
					vip7Content.JingQi = aryVip7Content[i]["jingqi"].ToString();
					break;
				case 1:
					vip7Content.CiShu1 = aryVip7Content[i]["cishu1"].ToString();
					break;
				case 2:
					vip7Content.CiShu2 = aryVip7Content[i]["cishu2"].ToString();
					break;
				case 3:
					vip7Content.QiangDuo = aryVip7Content[i]["qiangduo"].ToString();
					break;
				default:
					break;
			}
		}
		vip7ContentList.Add(vip7Content);
	    
	}
	
	
	
	
	private void AddMsgBoxInfo(ref Dictionary<string, System.Object>[] _msgBoxInfoValue)
	{
	    if(_msgBoxInfoValue == null)
	        return;
	    this.MsgBoxInfoList.Clear();
	    string strID = "ID";
	    string strContent = "Content";
	    for(int i = 0;i < _msgBoxInfoValue.Length;i ++)
	    {
	        Dictionary<string,System.Object> dict = _msgBoxInfoValue[i];
	         MsgBoxInfoData MBData = new MsgBoxInfoData(int.Parse(dict[strID].ToString()),dict[strContent].ToString());
	         // The ID is cast to the MsgBoxInfo enum without a range check. The first entry for
	         // each value is kept.
	         if(!MsgBoxInfoList.ContainsKey((MsgBoxInfo)MBData.ID))
	        {
	            MsgBoxInfoList.Add((MsgBoxInfo)MBData.ID,MBData);
	        }
	    }
	}


	public  bool GetSkillByID(int nID, out SkillData data)
	{
		
		return SkillList.TryGetValue(nID,out data);
	}

	/// <summary>
	/// Returns nothing: data is null when the ID is missing, so callers must test it before use.
	/// </summary>
	public  void GetMonsterByID(int nID, out MonsterData data)
	{
		
		MonsterList.TryGetValue(nID,out data);
	}
	
	/// <summary>
	/// Same as GetMonsterByID: data is null for an unknown shop ID.
	/// </summary>
	public void GetGoodsByID(int nID, out ShopData data)
	{
		GoodsList.TryGetValue(nID,out data);
	}
	
	
	/// <summary>
	/// Looks up by the shop value field, which is the DBuyslist key, not by shop ID.
	/// </summary>
	public bool GetMyBuyGoodsByID(int nID, out ShopData data)
	{
		return DBuyslist.TryGetValue(nID,out data);
	}

    /// <summary>
    /// Filled by AddCard with one ID per card, in file order.
    /// </summary>
    public System.Collections.ArrayList CardIDs = new System.Collections.ArrayList();
	public System.Collections.ArrayList ItemsIDs = new System.Collections.ArrayList();
    /// <summary>
    /// Filled by AddShop. GoodsIDList and GoodsValue are parallel lists, one entry per shop row.
    /// </summary>
    public System.Collections.ArrayList GoodsIDList = new System.Collections.ArrayList();
    public System.Collections.ArrayList GoodsValue = new System.Collections.ArrayList();

       /// <summary>
       /// Collects the filter pattern built by AddFilterStr.
       /// </summary>
       public System.Text.StringBuilder builder = new  System.Text.StringBuilder();
      
    private void AddPay(ref Dictionary<string, System.Object>[] PayInterface)
    {
        if (PayInterface == null)
        {
            return;
        }
		// Both tables are cleared, and then each entry adds one channel key and one code key. A
		// repeated channel or code throws ArgumentException.
		channel_data.Clear();
		paydata_list.Clear();
        for (int i = 0; i < PayInterface.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = PayInterface[i];
            PayInterfaceData npa = new PayInterfaceData();

            npa.code = int.Parse(dictTemp["code"].ToString());
			npa.channel = int.Parse(dictTemp["channel"].ToString());
			npa.name = dictTemp["name"].ToString();  
			npa.strUrl = dictTemp["strURL"].ToString();
			// database, baseURL, forumUrl, version and versionCheckURL are single fields on
			// LoadData, not per-entry fields, so with several entries the last entry's values
			// stay.
			this.database = float.Parse(dictTemp["Base"].ToString());
			npa.versionCheckURL = dictTemp["versionCheckURL"].ToString();
			this.baseURL = dictTemp["baseUrl"].ToString();
            //默认请求资源
            Manager.WebServer.SetAddressAssetsUrl(this.baseURL.Replace(".txt",string.Empty));
			npa.forumUrl = dictTemp["forumUrl"].ToString();
			this.forumUrl = npa.forumUrl;
			npa.listUrl = dictTemp["listUrl"].ToString();
			npa.className = dictTemp["className"].ToString();
			npa.actionName = dictTemp["actionName"].ToString();
			npa.pfUser = dictTemp["pfUser"].ToString();
			this.version = float.Parse(dictTemp["Version"].ToString());
			this.versionCheckURL =  npa.versionCheckURL;
			// A JSON true prints as "True" and sets the flag. A JSON string "true" prints in
			// lowercase and leaves the flag false. Every flag below uses the same test.
			if(dictTemp["isLogin"].ToString() == "True"){
				npa.isLogin = true;
			}
			else{
				npa.isLogin = false;
			}
			
	
			if(dictTemp["isNeedReturn"].ToString() == "True"){
				npa.isNeedReturn = true;
			}
			else{
				npa.isNeedReturn = false;
			}
			
			if(dictTemp["isUpdate"].ToString() == "True"){
				npa.isUpdate = true;
			}
			else{
				npa.isUpdate = false;
			}
			
			if(dictTemp["isShowUpdateDialog"].ToString() == "True"){
				npa.isShowUpdateDialog = true;
			}
			else{
				npa.isShowUpdateDialog = false;
			}
			
			if(dictTemp["isPfHide"].ToString() == "True"){
				npa.isPfHide = true;
			}
			else{
				npa.isPfHide = false;
			}
			
			
			if(dictTemp["isLogout"].ToString() == "True"){
				npa.isLogout = true;
			}
			else{
				npa.isLogout = false;
			}
            if (dictTemp["isSaveActivity"].ToString() == "True")
            {
                npa.isSaveActivity = true;
            }
            else
            {
                npa.isSaveActivity = false;
            }
			if(dictTemp["isOwn"].ToString() == "True"){
				npa.isOwn = true;
			}
			else{
				npa.isOwn = false;
			}
			
			
			channel_data.Add(npa.channel,npa);

            paydata_list.Add(npa.code, channel_data);

        }

    }


    private void AddPlatform(ref Dictionary<string, System.Object>[] Platform)
    {
        // A content array with more than one element is ignored entirely, which leaves
        // payinterfaceList as it was. An empty array clears the list. The loop below therefore
        // runs at most once and reads element 0.
        if (Platform == null || Platform.Length > 1)
        {
            return;
        }

        this.payinterfaceList.Clear();

        for (int i = 0; i < Platform.Length; i++)
        {
            Dictionary<string, System.Object> dictTemp = Platform[0];
          
            PlatformData npa = new PlatformData();
            npa.pay_code = int.Parse(dictTemp["pay_code"].ToString());
            // Logs pay_code to the Unity console each time the platform data loads.
            Debug.Log(npa.pay_code);
            npa.isDebug = int.Parse(dictTemp["isDebug"].ToString());
            npa.channel = int.Parse(dictTemp["channel"].ToString());

            payinterfaceList.Add(npa);
        }

    }

    private void AddStarReward(ref Dictionary<string, System.Object>[] StarReward)
	{
		if(StarReward == null)
		{
			return;
		}
		StarRewardDates.Clear();
		
		for (int i = 0; i < StarReward.Length; i ++)
        {
            Dictionary<string, System.Object> dictTemp = StarReward[i];
			
			StarRewardData npa = new StarRewardData();
			
			npa.nFbID = long.Parse(dictTemp["FbID"].ToString());
			npa.nTotalStar = int.Parse(dictTemp["TotalStar"].ToString());
			npa.nRewardNum = int.Parse(dictTemp["RewardNum"].ToString());
			
			Dictionary<string, System.Object>[] Arlticle = dictTemp["Article"] as Dictionary<string, System.Object>[];
			
			// Exactly five Article entries per row, as in AddGiftbagData. A shorter array throws.
			for(int p = 0; p < 5; p ++)
			{
				StarArticle warticle = new StarArticle();
				
				warticle.nRewardID = int.Parse(Arlticle[p]["RewardID"].ToString());
				warticle.nType = int.Parse(Arlticle[p]["Type"].ToString());
				warticle.nID = int.Parse(Arlticle[p]["ID"].ToString());
				warticle.nQuantity = int.Parse(Arlticle[p]["Quantity"].ToString());
				
				warticle.nNeedNum = int.Parse(Arlticle[p]["NeedNum"].ToString());
				warticle.nIcon = Arlticle[p]["Icon"].ToString();
				warticle.ntuji = Arlticle[p]["tuji"].ToString();
				warticle.nexplain = Arlticle[p]["explain"].ToString();
				warticle.ndescribe = Arlticle[p]["describe"].ToString();
				
				npa.nStarArticleList.Add(warticle);
			}

            // Keyed by the long FbID. A repeated FbID throws.
            StarRewardDates.Add(npa.nFbID, npa);
        }
	}


	
	private void Addrandomcase(ref Dictionary<string, System.Object>[] randomcase)
	{
		if(randomcase == null)
		{
			return;
		}
		RandomcaseDates.Clear();
		
		for (int i = 0; i < randomcase.Length; i ++)
        {
            Dictionary<string, System.Object> dictTemp = randomcase[i];
			
			randomcaseData npa = new randomcaseData();
			
			// ID and ID_base are longs, and ID_bis is an int.
			npa.nID = long.Parse(dictTemp["ID"].ToString());
			npa.nType = int.Parse(dictTemp["Type"].ToString());
			npa.nID_base = long.Parse(dictTemp["ID_base"].ToString());
			npa.nID_bis = int.Parse(dictTemp["ID_bis"].ToString());
			npa.nRewardIcon = dictTemp["RewardIcon"].ToString();
			
			npa.nimage = dictTemp["image"].ToString();
			npa.ndescribe = dictTemp["describe"].ToString();
			npa.ntuji = dictTemp["tuji"].ToString();
			npa.nRewardDescribe = dictTemp["RewardDescribe"].ToString();
			
			// Keyed by the long ID. A repeated ID throws ArgumentException.
			RandomcaseDates.Add(npa.nID, npa);
			
		}
	}
	
	private void Addadventure(ref Dictionary<string, System.Object>[] adventure)
	{
		if(adventure == null)
		{
			return;
		}
		adventureDatas.Clear();
		
		for (int i = 0; i < adventure.Length; i ++)
        {
            Dictionary<string, System.Object> dictTemp = adventure[i];
			
			adventureData npa = new adventureData();
			
			npa.nID = long.Parse(dictTemp["ID"].ToString());
			npa.nName = dictTemp["Name"].ToString();
			npa.nDescribe = dictTemp["Describe"].ToString();
			
			npa.nMaxStep = int.Parse(dictTemp["MaxStep"].ToString());
			npa.nBossCase = int.Parse(dictTemp["BossCase"].ToString());
			npa.nBossImage = dictTemp["BossImage"].ToString();
			
			// NextID has the same long type as the adventureDatas keys, so it can be passed to
			// Getadventure as is.
			npa.nNextID = long.Parse(dictTemp["NextID"].ToString());
			npa.nSaler = int.Parse(dictTemp["Saler"].ToString());
			npa.nSalerInStep = int.Parse(dictTemp["SalerInStep"].ToString());
			npa.nditu = dictTemp["ditu"].ToString().ToString();
			adventureDatas.Add(npa.nID, npa);
			
		}
	}
	
	
	
  
	
	
	/// <summary>
	/// -1 means unset. OnLevelWasLoaded puts it back to -1 on every scene load except beibao and
	/// Ronglian.
	/// </summary>
	public int IStateStartChipGrade = -1;

    /// <summary>
    /// Called by Unity after a scene loads. In beibao or Ronglian the current value is kept. In any
    /// other scene, a value other than -1 is reset to -1, and -1 stays as it is.
    /// </summary>
    void OnLevelWasLoaded()
    {
        if (Application.loadedLevelName == "beibao" || Application.loadedLevelName=="Ronglian")
            return;

        if(IStateStartChipGrade != -1 )
            IStateStartChipGrade = -1;
        else
            return;
    }
	
}
