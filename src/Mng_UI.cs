/*
 * Keeps one persistent scene-flow and UI controller alive across scene loads and routes server
 * replies to the current screen. Awake reads the inspector game type and build type to pick the
 * game id, deal speeds, server endpoint and asset-bundle setting for the other managers.
 * On_NextScene records the target scene, pauses Mng_TCP and loads a prefixed scene path.
 * Load_LevelEnd then looks up the new scene's widgets by name, sends the scene's opening requests
 * and resumes Mng_TCP. The Recv_ methods branch on cur_sceneName, so each one only touches objects
 * that exist in the scene it is handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Mng_UI : MonoBehaviour {
	public Build_Type build_type;
	public int test_pos;
	public bool test_isServiceVersion;
	public bool test_skipMenu;
	public bool test_skipLogin;
	public bool test_skipTotalMain;
	public bool test_skipChannel;
	public bool test_skipLobby;
	public bool test_isNoTimer;

	public Game_Type game_idEnum;

    public bool is_pc;
	public enum Build_Type { Service, Service_DEV, Unity }
    /// <summary>
    /// Derived in Awake and Restore_GameIDOrigin from game_idEnum rather than set in the inspector;
    /// many branches below compare it with Game_Type values to choose Stand or BP assets.
    /// </summary>
    [System.NonSerialized]
    public byte game_id;
	
    private string next_sceneName;
    private string prev_sceneName;

    [System.NonSerialized]
	public string cur_sceneName = "Intro";
	public string test_account="test_user";
	public string test_password="TEST_PASSWORD";
    [System.NonSerialized]
    public Transform ui_root;
    [System.NonSerialized]
    public User_ListReUse user_listGrid;
    [System.NonSerialized]
    public Room_ListReUse room_listGrid;
    [System.NonSerialized]
	public Store_BoxListReUse store_listGrid;
	
    /// <summary>
    /// Environment.TickCount value in milliseconds of the last room list refresh, used by
    /// Room_ListRefresh to throttle; it starts at zero, so the first call after startup refreshes.
    /// </summary>
    private int room_listRefreshDelay;
	private int user_listRefreshDelay;

	/// <summary>
	/// Keyed by room number plus a game suffix such as "_Stand", the format built by
	/// Get_RoomListRoom and removed by Recv_DELETE_ROOM_LIST.
	/// </summary>
	public Dictionary<string, Transform> room_listDic = new Dictionary<string, Transform>();

	public float test_lifeTime = 0.5f;
	public float test_chipVX = 5;
	public float test_chipVY = 5;
	public float test_chipSpeedOffset = 100;
	public float test_chipRotateSpeed = 500;
	public float test_chipSpeedDownInit = 0.8f;
	public float test_chipWideOffset = 0.3f;
	
	public float test_divSpeed = 0.2f; //원래 0.2
	public float test_divCardSpeed = 13.0f; //원래 13.0
	public float test_divSpeedBP = 0.15f;
	public float test_divCardSpeedBP = 12.0f;
	
	public float test_cuttingUPSpeed = 30;
	public float test_changeSpeed = 30;
	public float test_changeDelay = 8;

	private UILabel label_chat;
	[System.NonSerialized]
	public UILabel label_jackpot;

	/// <summary>
	/// Saved by Recv_ENTER_ROOM_RES before the Game scene loads; On_NextScene reads its game_id to
	/// choose the Stand or BP game scene.
	/// </summary>
	public ENTER_ROOM_RES save_ENTER_ROOM_RES;
	public bool test_isUseAB=true;

	/// <summary>
	/// Applied as Application.targetFrameRate when the Lobby loads; game_frameRate is applied when
	/// the Game scene loads.
	/// </summary>
	public int ui_frameRate=35;
	public int game_frameRate=45;
	private GameObject ui_cameraGO;
	[System.NonSerialized]
	public int test_curChannel;

	/// <summary>
	/// Set in Awake; every other class reaches this controller through instance.
	/// </summary>
	public static Mng_UI instance_value;
	public static Mng_UI instance
    {
		get
        {
			return instance_value;
		}
        set
        {
			instance_value = value;
		}
	}
	
    /// <summary>
    /// Set by Show_Notice, so the Channel scene shows notices and starts the BGM only on its first
    /// load.
    /// </summary>
    [System.NonSerialized]
    public bool is_showNotice;
	
    void Awake()
    {
        // The object survives scene loads, so fields such as cur_sceneName and save_ENTER_ROOM_RES
        // carry over from one scene to the next.
        DontDestroyOnLoad(gameObject);
        #region build type,game id
        instance_value = this;
        // Each game type sets game_id and, except Matgo, its own deal speeds; if game_idEnum
        // matches none of the four, game_id stays 0.
        if (game_idEnum == Game_Type.Baduk)
        {
            game_id = (byte)Game_Type.Baduk;
            test_divSpeed = 0.15f; //원래 0.2
            test_divCardSpeed = 12.0f; //원래 13.0
        }
        else if (game_idEnum == Game_Type.Poker)
        {
            game_id = (byte)Game_Type.Poker;
            test_divSpeed = 0.15f; //원래 0.2
            test_divCardSpeed = 12.0f; //원래 13.0
        }
        else if (game_idEnum == Game_Type.Matgo)
        {
            game_id = (byte)Game_Type.Matgo;
        }
        else if (game_idEnum == Game_Type.Stand)
        {
            game_id = (byte)Game_Type.Stand;
            test_divSpeed = 0.2f; //원래 0.2
            test_divCardSpeed = 11.0f; //원래 13.0
        }

        // The Unity build points the main and both per-game PC endpoints at the office server and
        // the dev asset URL, and it keeps the inspector's test_ flags.
        if (build_type == Build_Type.Unity)
        {
            Mng_TCP.instance.server_ip = Mng_TCP.instance.test_officeIP;
            Mng_TCP.instance.server_port = Mng_TCP.instance.test_officePort;

            Mng_TCP.instance.pc_serviceIPStand = Mng_TCP.instance.test_officeIP;
            Mng_TCP.instance.pc_servicePortStand = Mng_TCP.instance.test_officePort;
            Mng_TCP.instance.pc_serviceIPBP = Mng_TCP.instance.test_officeIP;
            Mng_TCP.instance.pc_servicePortBP = Mng_TCP.instance.test_officePort;
        
            Mng_AssetBundles.instance.down_url = Mng_AssetBundles.instance.test_serviceDev;
        }
        else if (build_type == Build_Type.Service || build_type==Build_Type.Service_DEV)
        {
            // Random.Range with ints excludes the upper bound, so service clients spread over
            // ports test_servicePort + 0 through + 6.
            int port_addNum = UnityEngine.Random.Range(0, 7);
            if (build_type == Build_Type.Service_DEV)
            {
                port_addNum = 0;
                Mng_AssetBundles.instance.down_url = Mng_AssetBundles.instance.test_serviceDev;
            }
            Mng_TCP.instance.server_ip = Mng_TCP.instance.test_serviceIP;
            Mng_TCP.instance.server_port = Mng_TCP.instance.test_servicePort + port_addNum;

            // Service builds force every skip flag off so the full Menu, Login, TotalMain, Channel
            // and Lobby flow runs.
            test_isServiceVersion = true;
            test_skipMenu = false;
            test_skipLogin = false;
            test_skipTotalMain = false;
            test_skipChannel = false;
            test_skipLobby = false;
            test_isNoTimer = false;
            if (build_type == Build_Type.Service)
            {
                test_isUseAB = true;
            }
        }

        {
            // One shared flag keeps sounds, models and level loading all using asset bundles or
            // all using local resources.
            Mng_Sound.instance.is_useAB = Mng_Model.instance.is_useAB = Mng_LoadLevel.instance.is_useAB = test_isUseAB;
        }

        Mng_Android.instance.Call_Android("Android_GetGoogleAccount", "aaaaa");
    }
        #endregion


    void Start()
    {
        ui_root = GameObject.Find("UI Root").transform;
    }

    /// <summary>
    /// Runs after a scene load, branching on the name On_NextScene stored; every branch looks up
    /// objects by name, so it fails if a scene lacks the expected widget.
    /// </summary>
    void Load_LevelEnd()
    {
        // The UI root and its camera belong to the new scene, so both must be found again after
        // each load.
        ui_root = GameObject.Find("UI Root").transform;
        ui_cameraGO = ui_root.FindChild("Camera").gameObject;

        GameObject go = GameObject.Find("Loading_Window");
        if (go != null)
            Destroy(go);

        if (cur_sceneName == "Login")
        {
            // Reaching Login always drops any open connection before an automatic or manual login
            // starts.
            Mng_TCP.instance.Disconnect();
            
            if (test_skipLogin)
            {
                Mng_TCP.instance.login_account = test_account;
                Mng_TCP.instance.login_password = test_password;
                StartCoroutine(Mng_TCP.instance.Login(Mng_TCP.instance.server_ip, Mng_TCP.instance.server_port, test_account, test_password, -1));
            }

            // is_saveAccount is compared as the string "True", so any other text leaves the login
            // fields empty.
            if (Mng_Option.instance.is_saveAccount == "True")
            {
                GameObject.Find("Check_BoxAutoLogin").GetComponent<UIToggle>().value=true;
                GameObject.Find("Input_ID").GetComponent<UIInput>().value = Mng_Option.instance.save_account;
                GameObject.Find("Input_Password").GetComponent<UIInput>().value = Mng_Option.instance.save_pass;
            }
            if (instance.game_id == (int)Game_Type.Poker)
            {
                Mng_Util.instance.HideZ(GameObject.Find("Sprite_BackgroundBaduk").transform);
            }
        }
        else if (cur_sceneName == "Channel")
        {
			Mng_Event.instance.channel_btnLock=false;
			
			// Reuses the user info and rolling messages that Mng_TCP saved earlier instead of
			// asking the server again.
			Recv_USER_INFO_RES(Mng_TCP.instance.save_USER_INFO_RES);
			Recv_ROLLING_RES(Mng_TCP.instance.save_ROLLING_RES);

            if (is_showNotice == false)
            {
                instance.Show_Notice(0);
                
                if (is_pc == false)
                {
                    if (instance.game_id == (int)Game_Type.Stand)
                    {
                    Mng_Sound.instance.Play_BGM("Sound/BGM");
                    }
                    else
                    {
                        Mng_Sound.instance.Play_BGM("Sound/BP/BGM");
                    }
                }
            }

            // With test_skipChannel the client logs in again straight to channel 0; otherwise it
            // asks for channel info in the format that matches the game.
            if (test_skipChannel)
            {
                StartCoroutine(Mng_TCP.instance.Login("203.0.113.10", 34374, Mng_TCP.instance.login_account, Mng_TCP.instance.login_password, 0));
            }
            else if (instance.game_id == (int)Game_Type.Stand)
            {
                Mng_TCP.instance.Send(new CHANNEL_INFO_REQ());
            }
            else
            {
                Mng_TCP.instance.Send(new CHANNEL_INFO_REQ_BP());
            }

            Mng_Util.instance.Show(GameObject.Find("Btn_RealCharge").transform);
            Mng_Util.instance.Hide(GameObject.Find("Btn_Lucky").transform);

            Mng_Util.instance.Show(GameObject.Find("Btn_Charge").transform);
            Mng_Util.instance.Hide(GameObject.Find("Btn_MultiID").transform);
        }
        else if (cur_sceneName == "Lobby")
        {
            Application.targetFrameRate = instance.ui_frameRate;

            if (GameObject.Find("Pop_Result") != null) Destroy(GameObject.Find("Pop_Result").gameObject);
            user_listGrid = ui_root.FindChild("Scroll_ViewUserList").GetComponent<User_ListReUse>();
            label_chat = GameObject.Find("Label_Chat").GetComponent<UILabel>();
            label_jackpot = GameObject.Find("Label_Jackpot").GetComponent<UILabel>();
            // The lobby rolling text comes from the saved ROLLING_RES, the same reply that fed the
            // Channel scene.
            GameObject.Find("Scroll_ViewRollingMSG").GetComponent<Rolling_MSG>().Create(Mng_TCP.instance.save_ROLLING_RES.lobby);

			StartCoroutine(Mng_Util.instance.Chip_Co(Mng_TCP.instance.save_JACKPOT_CHIP.chip, label_jackpot));

            MEMO_REQ proto = new MEMO_REQ(); proto.action = MEMO_REQ.Check_New;
            Mng_TCP.instance.Send(proto);

			// The test shortcut creates a fixed Stand room, so its ENTER_ROOM_RES reply drives the
			// move into the Game scene.
			if (test_skipLobby)
            {
                CREATE_ROOM_REQ req = new CREATE_ROOM_REQ();
                req.title = "aaaaa"; req.base_money = 100; req.play_rule = ROOM_INFO_RES.Play_Rule0; req.game_id=(byte)Game_Type.Stand;
                Mng_TCP.instance.Send(req);
            }
        }
        else if (cur_sceneName == "Game")
        {
            Application.targetFrameRate = instance.game_frameRate;

            Mng_Game.instance.Enter_Room();
        }
        else if (cur_sceneName == "Menu")
        {
            Mng_Option.instance.Create();
            if (game_id == (int)Game_Type.Poker)
            {
                Mng_Util.instance.HideZ(GameObject.Find("Sprite_BackgroundBaduk").transform);
            }
            GameObject.Find("Label_Version").GetComponent<UILabel>().text = "Ver. " + Application.version;
            
            if (test_skipMenu)
            {
                StartCoroutine(On_NextScene("Login"));
            }
        }
        else if (cur_sceneName == "TotalMain")
        {
            go = GameObject.Find("Google_Agree");
            if (go != null) Destroy(go);

			instance.Restore_GameIDOrigin();
			// Resets login_channel, which Recv_USER_LOGIN_RES reads when deciding between
			// TotalMain and Lobby.
			Mng_TCP.instance.login_channel=10000;
        }
		GameObject.Find("UI Root").GetComponent<UIRoot>().minimumHeight=Screen.height;
        // Lifts the Pause(-1) set in On_NextScene, after this scene's widgets have been looked up.
        Mng_TCP.instance.Resume();
    }

    public void Room_ListRefresh(bool imme)
    {
		// Small lists skip the throttle; this check runs before the scene check, so it has no
		// effect outside the Lobby.
		if (Mng_TCP.instance.room_lists.Count < 10)
			imme = true;

		if(cur_sceneName != "Lobby" || room_listGrid==null)
			return;
		
        // Example: last refresh at tick 10000 with 20 rooms, so a call at 11500 is skipped (1500
        // is not over 2000) and a call at 12100 refreshes; int subtraction still gives the right
        // gap when TickCount wraps.
        if (Environment.TickCount - room_listRefreshDelay > 2000 || imme)
        {
			room_listRefreshDelay = Environment.TickCount;
            room_listGrid.m_ListView.Refresh();
        }
    }
	
    public void Store_BoxListRefresh()
    {
        if (store_listGrid == null)
            return;

            store_listGrid.m_ListView.Refresh();
    }

	public void User_ListRefresh(bool imme)
    {
		if (Mng_TCP.instance.user_lists.Count < 10)
			imme = true;

		if(cur_sceneName != "Lobby" || user_listGrid==null)
		return;
		
        // Same throttle as Room_ListRefresh, with a shorter 1500 ms window for the user list.
        if (Environment.TickCount - user_listRefreshDelay > 1500 || imme)
        {
			user_listRefreshDelay = Environment.TickCount;
            user_listGrid.m_ListView.Refresh();
        }
    }

    public IEnumerator On_NextScene(string nextScene)
    {
       
        // Paused here and resumed at the end of Load_LevelEnd, which bounds the period of the
        // scene change.
        Mng_TCP.instance.Pause(-1);

        next_sceneName = nextScene;
        prev_sceneName = cur_sceneName;
        // cur_sceneName changes before the load is requested, so replies arriving during the load
        // are already routed by the target scene's name.
        cur_sceneName = next_sceneName;

        if (next_sceneName != "TotalMain")
        {
            // Any name that contains "Game" takes its prefix from the room entered, not from this
            // client's own game_id.
            if (next_sceneName.Contains("Game"))
            {
                // Example: a Poker client entering a Stand room loads "Scene/Stand_Game", while
                // its Lobby loads "Scene/BP_Lobby".
                if (save_ENTER_ROOM_RES.game_id == (int)Game_Type.Stand)
                Mng_LoadLevel.instance.Load_Level(this, "Scene/Stand_" + next_sceneName, 0);
                else
                    Mng_LoadLevel.instance.Load_Level(this, "Scene/BP_" + next_sceneName, 0);
            }
            else
            {
                if (game_id == (int)Game_Type.Stand)
                    Mng_LoadLevel.instance.Load_Level(this, "Scene/Stand_" + next_sceneName, 0);
                else
                    Mng_LoadLevel.instance.Load_Level(this, "Scene/BP_" + next_sceneName, 0);
            }
        }
        else
        {
            // TotalMain is the one scene shared by every game type, so it has no Stand_ or BP_
            // prefix.
            Mng_LoadLevel.instance.Load_Level(this, "Scene/" + next_sceneName, 0);
        }

        yield return new WaitForSeconds(0.1f);
    }

    public void Black_Screen()
    {
        UnityEngine.Object.FindObjectOfType<Fade_InOut>().Black_Screen();
    }

    public void Fade_In(string id, MonoBehaviour monoBehavier)
    {
        UnityEngine.Object.FindObjectOfType<Fade_InOut>().Fade_In(id, monoBehavier);
    }

    public void Set_ActiveCamera(bool active)
    {
        if (ui_cameraGO == null) return;
        ui_cameraGO.SetActive(active);
    }
	
	/// <summary>
	/// A result of 0 means success; the next step depends on the scene that sent the login, and a
	/// failure removes the loading window and disconnects.
	/// </summary>
	public void Recv_USER_LOGIN_RES(USER_LOGIN_RES proto)
	{
		if(proto.result == 0)
		{
			if(cur_sceneName=="Login")
			{
			// Saves or clears the stored account according to the auto-login checkbox before the
			// scene changes.
			Mng_Option.instance.Save_Account(GameObject.Find("Check_BoxAutoLogin").GetComponent<UIToggle>().value,Mng_TCP.instance.login_account,Mng_TCP.instance.login_password);
			// A user who has not agreed gets the Google_Agree window, whose confirm button passes
			// its own transform to Mng_Event.
			if(proto.is_googleAgree==1)
			{
				if(instance.test_skipTotalMain)
				{
					ROLLING_REQ req = new ROLLING_REQ();
					req.game_id = instance.game_id;
					Mng_TCP.instance.Send(req);
				}
				else StartCoroutine(On_NextScene("TotalMain"));
			}
			else
			{
				GameObject go = GameObject.Find("Loading_Window");
				if (go != null)
					Destroy(go);
				
				Transform inst=Mng_Model.instance.Get_Model("UI/Google_Agree", ui_root);
				inst.name="Google_Agree";
				inst.FindChild("Label_GoogleAccount").GetComponent<UILabel>().text = Mng_Android.instance.account_google;
				
				EventDelegate eventDele=new EventDelegate(Mng_Event.instance, "On_ButtonClick_GoogleAgree");
				eventDele.parameters[0] = Mng_Event.instance.MakeParameter(inst.FindChild("Btn_Comfirm"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_Comfirm").GetComponent<UIButton>().onClick, eventDele);
			}
		}
		else if(cur_sceneName=="Intro")
		{
			// On PC the Intro login is followed by a rolling message request, while mobile goes
			// straight to Channel.
			if (!is_pc)
            {
                StartCoroutine(On_NextScene("Channel"));
            }
            else
            {
                ROLLING_REQ req = new ROLLING_REQ();
                req.game_id = instance.game_id;
                Mng_TCP.instance.Send(req);
            }
		}
		else if (Mng_TCP.instance.login_channel == -1)
		{
			StartCoroutine(instance.On_NextScene("TotalMain"));
        }
        else
        {
			StartCoroutine(On_NextScene("Lobby"));
        }
        }
        else
        {
            GameObject go = GameObject.Find("Loading_Window");
            if (go != null)
                Destroy(go);

			Mng_TCP.instance.Disconnect();
        }
	}
	
	public void Recv_CHANNEL_INFO_RES(CHANNEL_INFO_RES proto)
	{
		// Fills three channel buttons, Btn_CH0 to Btn_CH2, and stops at the first one missing, so
		// proto arrays need at least three entries.
		for(int i=0; i<3; i++)
		{
			if (GameObject.Find("Btn_CH" + i) == null)
            {
                return;
            }
			
			Transform inst = GameObject.Find("Btn_CH"+i).transform;
			inst.FindChild("Label_Name").GetComponent<UILabel>().text = proto.ch_name[i];
			inst.FindChild("Label_Num").GetComponent<UILabel>().text = proto.cur[i] + " / " + proto.max[i];
            inst.FindChild("Label_Limit").GetComponent<UILabel>().text = "제한없음";
        }	
	}

	public void Recv_USER_INFO_RES(USER_INFO_RES proto)
	{
        if (proto == null)
            return;

		// A reply the client asked for opens a fresh User_Info popup, destroying any open one
		// first so only one exists.
		if(proto.is_clientReq==1)
		{
			if(GameObject.Find("User_Info") != null )
				Destroy(GameObject.Find("User_Info"));
			
			Transform inst=Mng_Model.instance.Get_Model("UI/User_Info", ui_root);
			inst.name="User_Info";
			inst.FindChild("Label_ID").GetComponent<UILabel>().text = proto.account;
			inst.FindChild("Label_Nickname").GetComponent<UILabel>().text = proto.nickname;
			// The grade is taken from total games played, wins plus losses.
			inst.FindChild("Label_Grade").GetComponent<UILabel>().text = Mng_Util.instance.Get_Grade(proto.win_cnt + proto.lose_cnt);
			inst.FindChild("Label_TotalPlay").GetComponent<UILabel>().text =proto.win_cnt + "승 " + proto.lose_cnt + "패";
			inst.FindChild("Label_Chip").GetComponent<UILabel>().text =Mng_Util.instance.Chip(proto.chip);
			Mng_Util.instance.Show_Avatar(inst.FindChild("Sprite_Avatar").GetComponent<UISprite>(),proto.sex);
			
			EventDelegate eventDele=new EventDelegate(Mng_Event.instance, "On_ButtonClick_UserInfo");
			eventDele.parameters[0] = Mng_Event.instance.MakeParameter(inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, eventDele);
			// Btn_Close is optional in the popup, while Btn_X is required, and both use the same
			// handler.
			if(inst.FindChild("Btn_Close") != null)
			{
				eventDele=new EventDelegate(Mng_Event.instance, "On_ButtonClick_UserInfo");
				eventDele.parameters[0] = Mng_Event.instance.MakeParameter(inst.FindChild("Btn_Close"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_Close").GetComponent<UIButton>().onClick, eventDele);
			}
		}
		else
			if (cur_sceneName == "Channel")
		{
			GameObject.Find("Label_ID").GetComponent<UILabel>().text = proto.account;
			GameObject.Find("Label_Nickname").GetComponent<UILabel>().text = proto.nickname;
			GameObject.Find("Label_Grade").GetComponent<UILabel>().text = Mng_Util.instance.Get_Grade(proto.win_cnt + proto.lose_cnt);
			GameObject.Find("Label_TotalPlay").GetComponent<UILabel>().text = proto.win_cnt + "승 " + proto.lose_cnt + "패";
			GameObject.Find("Label_Chip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(proto.chip);
			Mng_Util.instance.Show_Avatar(GameObject.Find("Sprite_Avatar").GetComponent<UISprite>(),proto.sex);
		}
		else if (cur_sceneName == "Game")
		{
			Mng_Game.instance.Recv_USER_INFO_RES(proto);
		}
	}
	
	public IEnumerator Recv_USER_LIST_RES(USER_LIST_RES proto)
	{
		yield break;
	}

	/// <summary>
	/// Resets game_id from the inspector enum after a game switch, as Awake set it (Stand is 3).
	/// </summary>
	public void Restore_GameIDOrigin()
	{
		game_id=(byte)Game_Type.Stand; 
		if (game_idEnum == Game_Type.Baduk)
		{
			game_id=(byte)Game_Type.Baduk; 
		}
		else if (game_idEnum == Game_Type.Poker)
		{
			game_id=(byte)Game_Type.Poker; 
		}
		else if (game_idEnum == Game_Type.Matgo)
		{
			game_id=(byte)Game_Type.Matgo; 
		}

	}

	public void Show_Notice(int i)
	{
		GameObject go = GameObject.Find("Loading_Window");
		if (go != null)
			Destroy(go);
		
		is_showNotice=true;

		// A notice is shown only when it is active and the user has played at least
		// notice_pansu[i] games.
		if(Mng_TCP.instance.save_ROLLING_RES.notice_active[i]==1
		    && Mng_TCP.instance.save_ROLLING_RES.notice_pansu[i]
			<=Mng_TCP.instance.save_USER_INFO_RES.win_cnt+Mng_TCP.instance.save_USER_INFO_RES.lose_cnt)
		{
			Transform inst=Mng_Model.instance.Get_Model("UI/Notice_Window", ui_root);
			inst.GetComponentInChildren<UILabel>().text = Mng_TCP.instance.save_ROLLING_RES.notice[i];
			UIButton btn = inst.GetComponentInChildren<UIButton>();
			if(btn!=null)
			{
				EventDelegate eventDele=new EventDelegate(Mng_Event.instance, "On_ButtonClick_Notice");
				eventDele.parameters[0] = Mng_Event.instance.MakeParameter(btn.transform, typeof(Transform));
				EventDelegate.Add(btn.onClick, eventDele);
			}
			// The window is named after its notice index.
			inst.name=i.ToString();

            if (game_id == (int)Game_Type.Poker)
            {
                Mng_Util.instance.HideZ(inst.FindChild("Sprite_BackgroundBaduk"));
            }
		}
		else
		{
			// Tries the next index up to 2 and stops at the first notice shown. Example: from 0,
			// with notice 0 inactive and notice 1 needing 50 games at 30 played, only notice 2 can
			// appear.
			i+=1;
			if(i<=2)
                Show_Notice(i);
		}
	}

    /// <summary>
    /// Plain message box that closes itself after timeout seconds and has no confirm button forced
    /// on.
    /// </summary>
    public void Show_Msgbox(string msg, float timeout)
    {
        StartCoroutine(Show_MsgboxCo(msg, timeout, 0, 0));
    }

    public void Show_Msgbox(string msg, float timeout, byte showComfirm, byte isNeedForceOut)
    {
        StartCoroutine(Show_MsgboxCo(msg, timeout, showComfirm, isNeedForceOut));
    }
	
    IEnumerator Show_MsgboxCo(string msg, float timeout, byte showComfirm, byte isNeedForceOut)
    {
        GameObject go = GameObject.Find("Loading_Window");
        if (go != null)
            Destroy(go);

        Transform inst = null;
        EventDelegate eventDele = new EventDelegate(Mng_Event.instance, "On_ButtonClick_MsgboxGame");
        // The Game scene uses its own message box prefab; the showComfirm option applies only to
        // the other scenes' window.
        if (cur_sceneName == "Game")
        {
            inst = Mng_Model.instance.Get_Model("UI/Msgbox_Game", ui_root);
        }
        else
        {
            inst = Mng_Model.instance.Get_Model("UI/Msgbox_Window", ui_root);

            if (showComfirm == 1)
            {
                // A box with a confirm button stays for 10000 seconds, so in practice it closes
                // through the button.
                timeout = 10000;
                Mng_Util.instance.Show(inst.FindChild("Btn_Comfirm"));
            }
        }
        eventDele.parameters[0] = Mng_Event.instance.MakeParameter(inst.FindChild("Btn_Comfirm").transform, typeof(Transform));
        EventDelegate.Add(inst.FindChild("Btn_Comfirm").GetComponent<UIButton>().onClick, eventDele);

        inst.GetComponentInChildren<UILabel>().text = msg;
		
		yield return new WaitForSeconds(timeout);

        // The box may already be gone through its button; a destroyed Unity object compares equal
        // to null, so it is not destroyed twice.
        if (inst != null)
        {
            Destroy(inst.gameObject);
        }
    }
	
	public void Recv_ENTER_ROOM_RES(ENTER_ROOM_RES proto)
	{
		// Stored before the scene change because On_NextScene reads its game_id to pick the Game
		// scene.
		save_ENTER_ROOM_RES=proto;
		
		if (proto.result == 0)
		{
			instance.StartCoroutine(instance.On_NextScene("Game"));
			Mng_Sound.instance.Stop_BGM();
		}
		else
		{
			// On failure the room creation window opens again.
			Mng_Event.instance.Create_MakeRoom(0);
		}
	}
	
	public void Recv_LEAVE_ROOM_RES(LEAVE_ROOM_RES proto)
	{
		// Leaving a room always returns to the Lobby and restores the lobby BGM that
		// Recv_ENTER_ROOM_RES stopped.
		instance.StartCoroutine(instance.On_NextScene("Lobby"));
		Mng_Sound.instance.Play("Sound/Exit");
		Mng_Sound.instance.Resume_BGM();
		this.StopCoroutine("Recv_GAME_RESULTCo");
		if (ui_root.FindChild("Pop_Result") != null) Destroy(ui_root.FindChild("Pop_Result").gameObject);
		
		Mng_Sound.instance.Stop("Sound/Re_Music");
		
	}

	public IEnumerator Recv_ROOM_LIST(ROOM_LIST proto)
    {
        yield break;
    }

	public Transform Get_RoomListRoom(byte gameID, string number)
	{
		// Builds the room_listDic key. Example: Stand room "12" gives "12_Stand"; a Matgo id adds
		// no suffix and looks up the bare number.
		if (gameID == (int)Game_Type.Baduk)
		{
			number = number + "_Baduk";
		}
		else if (gameID == (int)Game_Type.Stand)
		{
			number = number + "_Stand";
		}
        else if (gameID == (int)Game_Type.Poker)
        {
            number = number + "_Poker";
        }

		if (room_listDic.ContainsKey(number))
			return room_listDic[number];
		else
			return null;
	}
	
	public void Recv_DELETE_ROOM_LIST(DELETE_ROOM_LIST proto)
	{
		// Room objects exist only in the Lobby, so deletes that arrive elsewhere are ignored.
		if (cur_sceneName != "Lobby") return;
		
		Transform room_obj = Get_RoomListRoom(proto.game_id, proto.number.ToString());
    
		if (room_obj != null)
		{
			Destroy(room_obj.gameObject);
			// Removes the same suffixed key that Get_RoomListRoom looked up, so the map never
			// keeps a destroyed Transform.
			if (proto.game_id == (int)Game_Type.Baduk)
			{
				room_listDic.Remove(proto.number + "_Baduk");
			}
			else if (proto.game_id == (int)Game_Type.Stand)
			{
				room_listDic.Remove(proto.number + "_Stand");
			}
            else if (proto.game_id == (int)Game_Type.Poker)
            {
                room_listDic.Remove(proto.number + "_Poker");
            }
        }
	}

	public IEnumerator Recv_DELETE_USER_LIST(DELETE_USER_LIST proto)
    {
        yield break;
    }
	
	public void Recv_FREE_CHARGE_RES(FREE_CHARGE_RES proto)
	{
		// The codes 255, 254 and 253 each show their own refusal message; any other result is
		// shown as a completed charge.
		if (proto.type == FREE_CHARGE_REQ.Charge)
		{
			if (proto.result == 255)
			{
				Show_Msgbox("20회지급후는 1시간에 1회씩 충전가능합니다",2.0f);
			}
			else if (proto.result == 254)
			{
				Show_Msgbox("라라칩이 없을 때만 충전 할 수 있습니다",2.0f);
			}
			else if (proto.result == 253)
			{
				Show_Msgbox("100만"+Mng_Util.instance.Chip_Unit()+" 미만일 때만 충전 할 수 있습니다",2.0f);
			}
			else
			{
				Show_Msgbox("무료충전이 완료되었습니다!",2.0f);
		}
	}
	}

    public IEnumerator Recv_STOREBOX_LIST_RES(STOREBOX_LIST_RES proto)
    {
        yield break;
            }
        
	public void Recv_STOREBOX_RES(STOREBOX_RES proto)
	{
		GameObject parent = GameObject.Find("Store_BoxMenu");
		// With the store menu open the chip count fills its label; otherwise, in the Lobby on
		// Channel_3, the count is passed to the room creation window.
		if (proto.type == STOREBOX_REQ.QUERY_RARACHIP_NUM)
		{
            if (parent != null)
            {
                parent.transform.FindChild("Label_CurRaraChip").GetComponent<UILabel>().text = proto.lantevan_chip.ToString();
			}
			else if (cur_sceneName == "Lobby" && Mng_TCP.instance.login_channel == Mng_TCP.Channel_3)
			{
				Mng_Event.instance.Create_MakeRoom((int)proto.lantevan_chip);
			}
		}
		else if (proto.type == STOREBOX_REQ.SET_RARACHIP)
		{
			if (proto.result == 0)
			{
                    Show_Msgbox("금고 보관 신청이 완료되었습니다.", 2.0f);
				// After a successful deposit the count is queried again, so the store label
				// refreshes through the QUERY branch above.
				STOREBOX_REQ req = new STOREBOX_REQ();
				req.type = STOREBOX_REQ.QUERY_RARACHIP_NUM;
				Mng_TCP.instance.Send(req);
			}
			else if (proto.result == 255)
            {
                    Show_Msgbox("금고 보관을 신청할 " + Mng_Util.instance.Chip_Unit() + "이 부족합니다.", 2.0f);
			}
			else if (proto.result == 254 || proto.result == 253)
			{
				Show_Msgbox("금고 보관신청은 주 5회(1일 1회)까지만 가능합니다", 2.0f);
			}
		}
		else if (proto.type == STOREBOX_REQ.CHARGE_CHIP)
		{
			if (proto.result == 0)
			{
                // A successful charge is acknowledged and re-queried only while the store menu is
                // open.
                if (parent != null)
                {
                        Show_Msgbox("충전 되었습니다", 2.0f);
                    STOREBOX_REQ req = new STOREBOX_REQ();
                    req.type = STOREBOX_REQ.QUERY_RARACHIP_NUM;
                    Mng_TCP.instance.Send(req);

                }
			}
			else if (proto.result == 255)
			{
                    Show_Msgbox("충전에 사용 할 라라칩이 부족합니다.", 2.0f);
                }
			}
    }

    #region Social

    public void Recv_NOTICE_RES(NOTICE_RES proto)
    {
        // Messages with this text get a one-second box without confirm or force-out handling; all
        // others pass the server's flags through.
        if (proto.message.Contains("추방투표가 예약 되었습니다"))
        {
            Show_Msgbox(proto.message, 1.0f, 0, 0);
        }
        else
        {
            Show_Msgbox(proto.message, 2.0f, proto.is_needComfirmBtn, proto.is_needForceOut);
        }
        // The disconnect happens right after the box is opened, so the message stays visible after
        // the connection closes.
        if (proto.is_needForceOut == 1)
        {
            Mng_TCP.instance.Disconnect();
        }
    }

	public void Recv_MEMO_RES(MEMO_RES proto)
	{
		// Only received memos open a window; other memo actions are ignored here.
		if (proto.action != MEMO_RES.Recv)
            return;

        Transform inst = Mng_Model.instance.Get_Model("UI/Memo_Recv", ui_root);
        inst.name = "Memo_Recv";

        inst.FindChild("Label_SendAccount").GetComponent<UILabel>().text = proto.send_account;

        inst.FindChild("Text_BoxMemo").GetComponent<UIInput>().value = proto.message;

        // The three buttons share one handler, and each passes its own transform so the handler
        // can tell which was pressed.
        UIButton btn = inst.FindChild("Btn_Comfirm").GetComponent<UIButton>();
        EventDelegate eventDele = new EventDelegate(Mng_Event.instance, "On_ButtonClick_MemoRecv");
        eventDele.parameters[0] = Mng_Event.instance.MakeParameter(btn.transform, typeof(Transform));
        EventDelegate.Add(btn.onClick, eventDele);

        btn = inst.FindChild("Btn_Response").GetComponent<UIButton>();
        eventDele = new EventDelegate(Mng_Event.instance, "On_ButtonClick_MemoRecv");
        eventDele.parameters[0] = Mng_Event.instance.MakeParameter(btn.transform, typeof(Transform));
        EventDelegate.Add(btn.onClick, eventDele);

        btn = inst.FindChild("Btn_X").GetComponent<UIButton>();
        eventDele = new EventDelegate(Mng_Event.instance, "On_ButtonClick_MemoRecv");
        eventDele.parameters[0] = Mng_Event.instance.MakeParameter(btn.transform, typeof(Transform));
        EventDelegate.Add(btn.onClick, eventDele);
		}

    #endregion

	#region Rolling
	public void Recv_ROLLING_RES(ROLLING_RES proto)
	{
        // proto is only checked for null; the shown text is taken from the ROLLING_RES saved in
        // Mng_TCP.
        if (proto == null)
            return;

        if (GameObject.Find("Scroll_ViewRollingMSG") != null)
		GameObject.Find("Scroll_ViewRollingMSG").GetComponent<Rolling_MSG>().Create(Mng_TCP.instance.save_ROLLING_RES.channel);
    }

    public void Recv_CHAT_RES(CHAT_RES proto)
	{
		// label_chat is assigned only in the Lobby branch of Load_LevelEnd, so a chat reply needs
		// the Lobby to have loaded first.
		label_chat.text = proto.account+":"+proto.message;   
	}
	#endregion
}
