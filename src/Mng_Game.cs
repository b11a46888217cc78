/*
 * Runs the client side of a card table for the three game kinds selected by game_id (gid.Stand,
 * gid.Baduk, gid.Poker). Server messages arrive through the Recv_ methods, which animate dealing,
 * turns, card changes, betting, reveals and results; the player's replies go out through Mng_TCP.
 * Many handlers call Mng_TCP.instance.Resume only after their animation finishes, so the network
 * layer holds the next message until then, and Wait_Sec shortens every delay while a resume is
 * being replayed. Seats live in user_slotNode, indexed by position relative to my_pos, so slot 0
 * is the local player and every server position must pass through Relative_Pos first. Enter_Room
 * has to run before the other handlers because it looks up the buttons and labels and creates the
 * slots they use. status goes from WAIT to PLAY at the first deal, to RESULT during the result
 * screen, and back to WAIT afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Mng_Game : MonoBehaviour
{
	/// <summary>
	/// Values of status. Start requests are sent only in WAIT, the first deal sets PLAY,
	/// Recv_GAME_RESULTCo sets RESULT and later returns to WAIT, and Recv_ABANDON_CARD_RESULT
	/// ignores messages outside PLAY.
	/// </summary>
	public const byte WAIT = 0;
	public const byte PLAY = 1;
	public const byte RESULT = 2;

	[NonSerialized]
	public int status = WAIT;

	/// <summary>
	/// Banner sprites for the Baduk cutting stages. Enter_Room looks them up only when game_id is
	/// gid.Baduk, so in the other games they stay null.
	/// </summary>
	[NonSerialized]
	private UISprite 		cutting_ani = null;
	[NonSerialized]
	private UISprite 		cutting_ani2 = null;

	/// <summary>
	/// Pot label, written by Chip_TableCo, and current call amount label, written by Chip_Call. The
	/// number format depends on game_id.
	/// </summary>
	[NonSerialized]
	private UILabel 		table_chip = null;
	[NonSerialized]
	private UILabel 		call_chip = null;

	/// <summary>
	/// Action buttons found by name in Enter_Room. btn_quter, btn_raise, btn_change and btn_pass
	/// may be missing from the scene and are null-checked at every use; the rest are used without
	/// checks.
	/// </summary>
	[NonSerialized]
	private UIButton		btn_check = null;
	[NonSerialized]
	private UIButton		btn_half = null;
	[NonSerialized]
	private UIButton		btn_quter = null;
	[NonSerialized]
	private UIButton		btn_raise = null;
	[NonSerialized]
	private UIButton		btn_bing = null;
	[NonSerialized]
	private UIButton		btn_dadang = null;
	[NonSerialized]
	private UIButton		btn_call = null;
	[NonSerialized]
	private UIButton		btn_die = null;

	[NonSerialized]
	private UIButton		btn_change = null;
	[NonSerialized]
	private UIButton		btn_pass = null;

	/// <summary>
	/// Rolling chat log. Recv_CHAT_RES drops its first line before appending a new one.
	/// </summary>
	private UILabel			label_chat = null;

	/// <summary>
	/// Parent object whose children Sprite0 to Sprite16 are switched by Jokbo_Info in the Stand
	/// game.
	/// </summary>
	private Transform		jokbo_info = null;

	/// <summary>
	/// One entry per seat, indexed by relative position (slot 0 is the local player). The array is
	/// allocated here, but each entry is created and cleared in Enter_Room.
	/// </summary>
	public User_SlotNode[] user_slotNode = new User_SlotNode[gid.Max_UserCnt];

	/// <summary>
	/// Latest room info, stored at the end of Recv_ROOM_INFO_RES. Its play_rule and auth_account
	/// are read during dealing, betting, the timer and I_AmAuthor.
	/// </summary>
	public ROOM_INFO_RES save_ROOM_INFO_RES = null;
	[NonSerialized]
	public int turn_timeOutCnt = 0; // ターンタイムオーバーカウント（2になったら退場）

	/// <summary>
	/// Set by Recv_USER_INFO_RES when the logged-in account's info arrives. Relative_Pos subtracts
	/// it, so it must be set before any seat mapping is trusted.
	/// </summary>
	[NonSerialized]
	public byte my_pos = 0; // 自分のポジション

	/// <summary>
	/// Text summary of the last hand, rebuilt from empty by Recv_GAME_RESULTCo: win and loss lines,
	/// a separator, signed chip changes, and a closing separator.
	/// </summary>
	[NonSerialized]
	public string result_log = null;

	/// <summary>
	/// In Poker, the card dealt when cur_divCnt equals this value goes to the card_zzoigi display
	/// and is not shown at once (see Recv_DIV_CARD).
	/// </summary>
	public const byte Poker_HiddenCardNum = 6;

	/// <summary>
	/// Kept from the first deal. is_regame and base_chip steer later betting and chip animation,
	/// and div holds the local player's first cards, which Recv_ABANDON_CARD_RESULT reuses and
	/// edits. Recv_GAME_SITUATION replaces it with a copy that holds only is_regame and base_chip.
	/// </summary>
	public DIV_FIRST_CARD save_DIV_FIRST_CARD = null;

	/// <summary>
	/// Set by Recv_GAME_SITUATION. The next Stand first deal plays the school sound once and clears
	/// the flag.
	/// </summary>
	bool reserve_schoolSnd = false;

	/// <summary>
	/// Number of cards dealt so far in this hand. Recv_DIV_CARD uses it as the slot index for the
	/// next card and then increments it.
	/// </summary>
	private int cur_divCnt = 0;
	/// <summary>
	/// True from the first deal until the first turn message is handled. It adds the opening delays
	/// and limits check and die on the first betting turn.
	/// </summary>
	private bool is_firstTurn = false;
	/// <summary>
	/// Count of the local player's raising actions in the current betting round, reset on each
	/// deal. Once it is non-zero, the forced Stand round-two bet becomes a call.
	/// </summary>
	private int bet_raiseCnt = 0;
	private int bet_call = 0;
	/// <summary>
	/// Counts every chip animation. Chip_User adds chip_raiseCnt / 4 to each pile size, so piles
	/// grow as betting goes on. It is reset only at a fresh, non-regame deal.
	/// </summary>
	private int chip_raiseCnt = 0;

	public UILabel					label_jackpot = null;

	[NonSerialized]
    public int game_id = 0;

    private UILabel label_jackpotWin = null;

    Transform inst_selCardOpen = null;

	/// <summary>
	/// Backing field of instance. It can also be assigned directly through the setter.
	/// </summary>
	public static Mng_Game instance_value;

	private UISprite spr_jokboPoker = null;
	/// <summary>
	/// True while the Poker hand panel is shown in place of chat. The Poker branch of Jokbo_Info
	/// does nothing while it is false.
	/// </summary>
	private bool is_jokboChatUI = false;

	public bool is_enterRoom = false;

	private Transform btn_start = null;

	/// <summary>
	/// Flips on each macro message, so every second macro text is drawn yellow.
	/// </summary>
	private bool macro_colorYellow = false;

	/// <summary>
	/// Once true, Update_SendGameStartReq stops changing the start button's visibility. Enter_Room
	/// resets it.
	/// </summary>
	[NonSerialized]
	public bool send_startClick = false;

	/// <summary>
	/// Cleared once the local player raises with Btn_Raise, which keeps btn_raise from being
	/// enabled again until the next first deal resets it.
	/// </summary>
	private bool is_possibleRaise = true;
	/// <summary>
	/// Position whose betting turn is active, set by Recv_BETTING_REQ. Betting compares it with
	/// my_pos to choose between sending an action and reserving one. It starts at 255, so clicks
	/// before any turn message only reserve.
	/// </summary>
	private byte cur_betting = 255;
	/// <summary>
	/// Heights of the six chip stacks in the pot display, one per row of table_chipCenter.
	/// Chip_Table maintains them and Chip_TableBuildCo draws them.
	/// </summary>
	private long[] cur_TC = new long[6];

	/// <summary>
	/// Lazy singleton accessor. It first searches the scene for an existing Mng_Game, and only if
	/// none is found creates a new GameObject named Mng_Game carrying the component.
	/// </summary>
	public static Mng_Game instance {
		get {
			if (!instance_value) {
				instance_value = FindObjectOfType (typeof(Mng_Game)) as Mng_Game;
				if (!instance_value) {
					GameObject go = new GameObject ();
					go.name = "Mng_Game";
					instance_value = go.AddComponent (typeof(Mng_Game)) as Mng_Game;
				}
			}
			return instance_value;
		}
		set {
			instance_value = value;
		}
	}

	/// <summary>
	/// Fills the seat for a player who joined or was refreshed. Position 255 is ignored.
	/// </summary>
	public void Recv_USER_INFO_RES(USER_INFO_RES proto) {

		if (proto.position == 255) {
			return;
		}

		// This must run before Relative_Pos below, because the local player's own info sets the
		// origin used for the mapping.
		if (proto.account == Mng_TCP.instance.login_account) {
			my_pos = proto.position;
		}

		int rpos = Relative_Pos (proto.position);

		user_slotNode [rpos].user_info = proto;
		user_slotNode [rpos].user_slot.gameObject.SetActive (true);
		user_slotNode [rpos].user_slot.FindChild ("Label_NickName").GetComponent<UILabel> ().text = proto.nickname;
		user_slotNode [rpos].user_slot.FindChild ("Label_Chip").GetComponent<UILabel> ().text = Mng_Util.instance.Chip (proto.chip);

		// Resets every existing card of the slot so a reused seat shows no cards from the previous
		// occupant.
		for (int i = 0; i < User_SlotNode.Max_CardNum; i++) {
			if (user_slotNode [rpos].card [i] != null) {
				user_slotNode [rpos].card [i].Init ();
			}
		}

		Mng_Util.instance.Show_Avatar (user_slotNode [rpos].user_slot.FindChild ("Sprite_Avatar").GetComponent<UISprite> (), proto.sex);
	}

	/// <summary>
	/// Messages received before Enter_Room are dropped. The range check keeps an out-of-range
	/// position from indexing the slots.
	/// </summary>
	public void Recv_DELETE_USER_INFO(DELETE_USER_INFO proto) {

		if (!is_enterRoom) {
			return;
		}

		int rpos = Relative_Pos (proto.position);

		if (rpos >= 0 && rpos < gid.Max_UserCnt) {
			user_slotNode [rpos].Init ();
		}
	}

	// 復帰中は待ち時間を短縮
	public float Wait_Sec(float sec) {
		// While a resume is replayed (resumed_recvProto is not -1), every delay shrinks to 1%. For
		// example, 1.5 s becomes 0.015 s, which lets the client catch up quickly.
		if (Mng_TCP.instance.resumed_recvProto != -1) {
			return sec * 0.01f;
		}
		return sec;
	}

	/// <summary>
	/// Turns an absolute seat into a slot index counted from the local player, wrapping below zero.
	/// With my_pos 2, seat 2 maps to 0, seat 3 to 1, and seat 0 to gid.Max_UserCnt - 2.
	/// </summary>
	int Relative_Pos(int pos) {
		int rpos = pos - my_pos;
		if (rpos < 0) {
			rpos = gid.Max_UserCnt + rpos;
		}
		return rpos;
	}

	/// <summary>
	/// Switches the Poker lower panel between the hand-info view and the chat view. Objects are
	/// hidden or shown with HideZ or ShowZ.
	/// </summary>
	public void Change_PokerChatUI(bool isJokbo) {

		is_jokboChatUI = isJokbo;

		if (isJokbo) {
			Mng_Util.instance.HideZ (GameObject.Find ("Sprite_ChatBackg").transform);
			Mng_Util.instance.HideZ (GameObject.Find ("Btn_Chat").transform);
			Mng_Util.instance.HideZ (GameObject.Find ("Input_Chat").transform);
			Mng_Util.instance.HideZ (GameObject.Find ("Label_Chat").transform);
			Mng_Util.instance.HideZ (GameObject.Find ("Btn_ChatToggle1").transform);

			Mng_Util.instance.ShowZ (GameObject.Find ("Btn_ChatToggle0").transform);
			Mng_Util.instance.ShowZ (GameObject.Find ("Sprite_JokboBackg").transform);

			// On switching to the hand view, the Poker hand marker is refreshed from the text
			// already shown on the local player's slot.
			if (user_slotNode [0] != null && user_slotNode [0].jokbo_text.text != null) {
				Jokbo_Info (user_slotNode [0].jokbo_text.text);
			}
		} else {
			Mng_Util.instance.HideZ (GameObject.Find ("Btn_ChatToggle0").transform);
			Mng_Util.instance.HideZ (GameObject.Find ("Sprite_JokboBackg").transform);
			Mng_Util.instance.HideZ (GameObject.Find ("Sprite_JokboPoker").transform);

			Mng_Util.instance.ShowZ (GameObject.Find ("Btn_ChatToggle1").transform);
			Mng_Util.instance.ShowZ (GameObject.Find ("Sprite_ChatBackg").transform);
			Mng_Util.instance.ShowZ (GameObject.Find ("Btn_Chat").transform);
			Mng_Util.instance.ShowZ (GameObject.Find ("Input_Chat").transform);
			Mng_Util.instance.ShowZ (GameObject.Find ("Label_Chat").transform);

			// The chat view is given fixed widths each time it is shown.
			GameObject.Find ("Sprite_ChatBackg").GetComponent<UISprite> ().width = 208;
			GameObject.Find ("Label_Chat").GetComponent<UILabel> ().width = 192;
			GameObject.Find ("Input_Chat").GetComponent<UISprite> ().width = 170;
		}
	}

	/// <summary>
	/// Prepares the table scene for a room. It caches buttons, labels and sprites, builds the seat
	/// slots, applies the visuals for the game kind, plays the entry sound and wires the sound and
	/// chat toggles. Later handlers assume these fields are set.
	/// </summary>
	public void Enter_Room() {

		is_enterRoom = true;

		game_id = Mng_UI.instance.save_ENTER_ROOM_RES.game_id;

		// The invite button is shown only for users who pass Mng_TCP's betting-limit check.
		if (Mng_TCP.instance.Is_ValidBettingLimitUser ()) {
			Mng_Util.instance.Show (Mng_UI.instance.ui_root.Find ("Btn_Invite").transform);
		} else {
			Mng_Util.instance.Hide (Mng_UI.instance.ui_root.Find ("Btn_Invite").transform);
		}

		// Button references must be in place before Bet_BtnDisable below, which dereferences
		// btn_check, btn_half, btn_bing, btn_dadang, btn_call and btn_die without checks.
		btn_start = GameObject.Find ("Btn_Start").transform;
		send_startClick = false;

		btn_check = GameObject.Find ("Btn_Check").GetComponent<UIButton> ();
		btn_half = GameObject.Find ("Btn_Half").GetComponent<UIButton> ();
		if (GameObject.Find ("Btn_Quter") != null) {
			btn_quter = GameObject.Find ("Btn_Quter").GetComponent<UIButton> ();
		}
		if (GameObject.Find ("Btn_Raise") != null) {
			btn_raise = GameObject.Find ("Btn_Raise").GetComponent<UIButton> ();
		}
		btn_bing = GameObject.Find ("Btn_PPing").GetComponent<UIButton> ();
		btn_dadang = GameObject.Find ("Btn_DDadang").GetComponent<UIButton> ();
		btn_call = GameObject.Find ("Btn_Call").GetComponent<UIButton> ();
		btn_die = GameObject.Find ("Btn_Die").GetComponent<UIButton> ();

		if (GameObject.Find ("Btn_Change") != null) {
			btn_change = GameObject.Find ("Btn_Change").GetComponent<UIButton> ();
		}
		if (GameObject.Find ("Btn_Pass") != null) {
			btn_pass = GameObject.Find ("Btn_Pass").GetComponent<UIButton> ();
		}

		// Each game kind hides the other kind's background and title. Baduk also caches the
		// cutting banners, and Poker switches to the hand panel and moves three buttons.
		if (game_id == gid.Baduk) {
			cutting_ani = GameObject.Find ("Sprite_Cutting").GetComponent<UISprite> ();
			cutting_ani2 = GameObject.Find ("Sprite_Cutting2").GetComponent<UISprite> ();

			Mng_Util.instance.HideZ (GameObject.Find ("Sprite_BackgroundPoker").transform);
			Mng_Util.instance.HideZ (GameObject.Find ("Sprite_GameTitlePoker").transform);
		} else if (game_id == gid.Poker) {
			Mng_Util.instance.HideZ (GameObject.Find ("Sprite_BackgroundBaduk").transform);
			Mng_Util.instance.HideZ (GameObject.Find ("Sprite_GameTitleBaduk").transform);

			Change_PokerChatUI (true);

			// Moves the buttons to fixed local coordinates converted to world space. btn_quter is
			// used here without a null check, so a Poker scene needs Btn_Quter.
			btn_dadang.transform.position = Mng_Util.instance.Get_LPos2Pos (btn_dadang.transform, new Vector3 (-227f, -117.6f, 0f));
			btn_half.transform.position = Mng_Util.instance.Get_LPos2Pos (btn_half.transform, new Vector3 (339f, -112f, 0f));
			btn_quter.transform.position = Mng_Util.instance.Get_LPos2Pos (btn_quter.transform, new Vector3 (229f, -196f, 0f));
		}

		table_chip = GameObject.Find ("Label_TableChip").GetComponent<UILabel> ();
		call_chip = GameObject.Find ("Label_CallChip").GetComponent<UILabel> ();

		// Slots are created fresh on every room entry, so state from a previous room does not
		// carry over.
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			user_slotNode [i] = new User_SlotNode ();
			user_slotNode [i].Create (i);
			user_slotNode [i].Clear ();
		}

		// Starts with every action button disabled and all bet reservations cleared.
		Bet_BtnDisable (true);

		label_jackpot = GameObject.Find ("Label_Jackpot").GetComponent<UILabel> ();
		// Starts the jackpot label animation from the jackpot value Mng_TCP has saved.
		StartCoroutine (Mng_Util.instance.Chip_Co (Mng_TCP.instance.save_JACKPOT_CHIP.chip, label_jackpot));

		label_chat = GameObject.Find ("Label_Chat").GetComponent<UILabel> ();

		if (GameObject.Find ("Sprite_JokboPoker") != null) {
			spr_jokboPoker = GameObject.Find ("Sprite_JokboPoker").GetComponent<UISprite> ();
			Mng_Util.instance.HideZ (spr_jokboPoker.transform);
		}

		jokbo_info = GameObject.Find ("Jokbo_Info").transform;
		// An empty string hides every hand marker in the Stand game. In Poker it hides the marker
		// if the hand panel is active and does nothing otherwise.
		Jokbo_Info ("");

		if (game_id == gid.Poker) {
			Mng_Sound.instance.Play ("Sound/BP/Enter_Poker");
		} else {
			Play_SoundGameID ("Enter");
		}

		// Caches up to six rows of ten pot chip sprites that exist in the scene, sets z to 0 and
		// hides them. Missing names stay null, and every user of table_chipCenter checks for null.
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 10; j++) {
				GameObject go = GameObject.Find ("Sprite_TableChip" + i + "_" + j);
				if (go != null) {
					table_chipCenter [i, j] = go.GetComponent<UISprite> ();
					table_chipCenter [i, j].transform.localPosition = new Vector3 (table_chipCenter [i, j].transform.localPosition.x, table_chipCenter [i, j].transform.localPosition.y, 0f);
					table_chipCenter [i, j].gameObject.SetActive (false);
				}
			}
		}

		// Caches the nine jackpot sprites, hidden with z set to 0. Unlike the chip sprites, all
		// nine must exist.
		for (int i = 0; i < 9; i++) {
			jackpot_win [i] = GameObject.Find ("Sprite_JackpotWin" + i).GetComponent<UISprite> ();
			jackpot_win [i].gameObject.SetActive (false);
			jackpot_win [i].transform.localPosition = new Vector3 (jackpot_win [i].transform.localPosition.x, jackpot_win [i].transform.localPosition.y, 0f);
		}

		// Outside the Stand game, this wires the sound and chat toggle buttons to Mng_Event's
		// On_ButtonClick_Game handler, each with its own Transform as the parameter.
		if (game_id != gid.Stand) {
			label_jackpotWin = GameObject.Find ("Label_JackpotWin").GetComponent<UILabel> ();

			EventDelegate eventDele = new EventDelegate (Mng_Event.instance, "On_ButtonClick_Game");

			eventDele.parameters [0] = Mng_Event.instance.MakeParameter (GameObject.Find ("Btn_SoundOn").transform, typeof(Transform));
			EventDelegate.Add (GameObject.Find ("Btn_SoundOn").GetComponent<UIButton> ().onClick, eventDele);

			eventDele.parameters [0] = Mng_Event.instance.MakeParameter (GameObject.Find ("Btn_SoundOff").transform, typeof(Transform));
			EventDelegate.Add (GameObject.Find ("Btn_SoundOff").GetComponent<UIButton> ().onClick, eventDele);

			// Hides whichever sound button does not match the saved effect setting and saves the
			// effect level again as 0 or 100.
			if (Mng_Option.instance.eff == "0") {
				Mng_Util.instance.Hide (GameObject.Find ("Btn_SoundOn").transform);
				Mng_Option.instance.Save_Setting (Mng_Option.instance.bgm, "0", "True");
			} else {
				Mng_Util.instance.Hide (GameObject.Find ("Btn_SoundOff").transform);
				Mng_Option.instance.Save_Setting (Mng_Option.instance.bgm, "100", "True");
			}

			eventDele.parameters [0] = Mng_Event.instance.MakeParameter (GameObject.Find ("Btn_ChatToggle0").transform, typeof(Transform));
			EventDelegate.Add (GameObject.Find ("Btn_ChatToggle0").GetComponent<UIButton> ().onClick, eventDele);

			eventDele.parameters [0] = Mng_Event.instance.MakeParameter (GameObject.Find ("Btn_ChatToggle1").transform, typeof(Transform));
			EventDelegate.Add (GameObject.Find ("Btn_ChatToggle1").GetComponent<UIButton> ().onClick, eventDele);
		}
	}

	void Test()
	{
		if (Input.GetKeyUp (KeyCode.F1)) {
		}
		if (Input.GetKeyUp (KeyCode.F2)) {
		}
	}

	/// <summary>
	/// Each frame, sends the periodic start request and keeps the start button's visibility up to
	/// date.
	/// </summary>
	void Update() {

		Update_SendGameStartReq ();

		Test ();

	}

	/// <summary>
	/// Countdown in seconds to the next START_GAME_REQ. It restarts at 1.0 after each send.
	/// </summary>
	float 	send_gameStartReqDelay = 1.0f;

	/// <summary>
	/// While waiting in a room, asks the server once per second to start a game automatically, and
	/// manages the start button for the room author.
	/// </summary>
	void Update_SendGameStartReq() {

		if (status != WAIT) {
			return;
		}

		if (!is_enterRoom) { // 入室中のみ
			return;
		}

		// Time.deltaTime is not scaled by Wait_Sec, so the interval stays one second even while
		// resuming.
		send_gameStartReqDelay -= Time.deltaTime;

		if (send_gameStartReqDelay <= 0) {
			send_gameStartReqDelay = 1.0f;

			START_GAME_REQ inst = new START_GAME_REQ ();
			
			inst.type = START_GAME_REQ.AUTO;
			Mng_TCP.instance.Send (inst);
		}

		// 作成直後のみ
		if (Mng_UI.instance.save_ENTER_ROOM_RES.game_cnt == 1u) {
			// The start button is shown only while game_cnt is still 1, because
			// Recv_DIV_FIRST_CARD increments it on every deal. It is shown only to the author,
			// until send_startClick is set, and only when more than one user is present.
			if (I_AmAuthor()) {
				if (!send_startClick) {
					if (Mng_TCP.instance.user_infos.Count > 1) {
						Mng_Util.instance.ShowZ(btn_start);
					} else {
						Mng_Util.instance.HideZ(btn_start);
					}
				}
			}
		}
	}

	/// <summary>
	/// Pot chip sprites indexed [row, layer]. Rows correspond to cur_TC entries and layers to stack
	/// height.
	/// </summary>
	private UISprite[,] 	table_chipCenter = new UISprite[6, 10];
	/// <summary>
	/// Jackpot animation sprites. In the Stand game indices 0 to 8 play in sequence; in the other
	/// games 0 and 1 alternate.
	/// </summary>
	private UISprite[] 		jackpot_win = new UISprite[9];

	/// <summary>
	/// Starts a hand. It resets per-hand state, animates the opening ping of each player, deals the
	/// opening cards one at a time, shows the hand strength, and then starts the Baduk cutting view
	/// or the Poker card pick.
	/// </summary>
	public IEnumerator Recv_DIV_FIRST_CARD(DIV_FIRST_CARD proto) {

        // Counting deals here ends the start-button window in Update_SendGameStartReq once the
        // first hand begins.
        Mng_UI.instance.save_ENTER_ROOM_RES.game_cnt++;

		save_DIV_FIRST_CARD = proto;

		// Stand sounds: the school sound reserved by Recv_GAME_SITUATION, then a random music clip
		// on a fresh first deal, or the looping regame music, which Recv_GAME_RESULTCo stops.
		if (game_id == gid.Stand) {
			if (reserve_schoolSnd) {
				reserve_schoolSnd = false;
				Mng_Sound.instance.Play ("Sound/F/Go_School");
			}
			
			if (proto.is_regame == 0) {
				if (proto.first_divSnd == 1) {
					Play_SoundRand ("Sound/Music", 2);
					
					yield return new WaitForSeconds (Wait_Sec(1.0f));
				}
			} else {
				Mng_Sound.instance.Play_Loop ("Sound/Re_Music");
			}
		}

		Play_SoundGameID ("Card_Mix");

		yield return new WaitForSeconds (Wait_Sec(1.5f));

		// status becomes PLAY only after the shuffle sound and delay, so start requests keep going
		// out until then.
		status = PLAY;

		Chip_Call (0);

        // 参加者
        for (byte i = 0; i < gid.Max_UserCnt; i++)
        {
            // Clears the live, play and reservation flags for all ten bet types on every seat
            // before they are rebuilt from proto.chip below.
            user_slotNode[i].is_live = false;
            user_slotNode[i].is_play = false;
            for (int bi = 0; bi < 10; bi++) {
                user_slotNode[i].is_betReserved[bi] = false;
            }
        }

		// A regame keeps chip_raiseCnt, so chip piles stay as large as in the hand that led to it.
		if (proto.is_regame == 0) {
			chip_raiseCnt = 0;
		}

		cur_divCnt = 0;
		bet_raiseCnt = 0;
		bet_call = 0;
		Init_BetReserv ();
		is_firstTurn = true;
		is_possibleRaise = true;

		// Seats are walked by absolute position because proto arrays are indexed that way. Each
		// seat's slot is cleared and its boss mark hidden before being set again.
		for (byte i = 0; i < gid.Max_UserCnt; i++) {
			if (Mng_TCP.instance.user_infos.ContainsKey (i)) {

				int rpos = Relative_Pos (i);

				user_slotNode [rpos].Clear();
				
				user_slotNode[rpos].boss.gameObject.SetActive(false);

				if (i == proto.first_pos) {

					if (game_id != gid.Poker) {
						// ポーカー以外
						user_slotNode[rpos].boss.gameObject.SetActive(true);
					}
				}
				
				// A non-negative proto.chip entry marks a seat that plays this hand. Those seats
				// become live and, outside a regame, animate a PPING of base_chip. Other seats
				// show the wait mark.
				if (proto.chip [i] >= 0) {

					user_slotNode[rpos].wait.gameObject.SetActive(false);
					user_slotNode[rpos].is_live = true;
					
					user_slotNode [rpos].is_play = true;
					
					if (proto.is_regame == 0) {
						StartCoroutine (Chip_User (rpos, -1, proto.base_chip, BETTING_RES.PPING));
					}
					
				} else {
					
					user_slotNode[rpos].wait.gameObject.SetActive(true);
				}
			}
		}

		// The first pot update resets the chip stacks and adds one chip per live player. For
		// example, 3 live players give cur_TC[0] = 3.
		if (proto.is_regame == 0) {
			Chip_Table (true, proto.table_chip, Get_LiveUserCnt ());
		}

		// Opening card count: 2 in the Stand game and 4 in the others. The dealing loops below and
		// Recv_DIV_CARD both use this value.
		if (game_id == gid.Stand) {
            cur_divCnt = 2;
        }
        else
        {
            cur_divCnt = 4;
        }
		// Exactly one Resume happens per call. In normal play the network layer is released here
		// while the dealing animation runs on; during a resume it is released only at the end.
		if (Mng_TCP.instance.resumed_recvProto == -1) {
			Mng_TCP.instance.Resume ();
		}

		// The Stand game deals all of one player's cards before moving on, starting at first_pos
		// and wrapping around the seats.
		if ( game_id == gid.Stand) {

			byte divPos = proto.first_pos;
			
			for (byte i = 0; i < gid.Max_UserCnt; i++) {
				
				if (Mng_TCP.instance.user_infos.ContainsKey (divPos)) {

					int rpos = Relative_Pos (divPos);

					if (proto.chip [divPos] >= 0) {

						// Only the local player's cards carry real values. Other players get
						// G.NOT_USE_CELL, so their cards are drawn face down.
						for (int j = 0; j < cur_divCnt; j++) {
							
							byte divNum = G.NOT_USE_CELL;
							
							if (divPos == my_pos) {
								divNum = proto.div [j];
							}
							
							user_slotNode [rpos].card [j].Div (divNum, save_ROOM_INFO_RES.play_rule, true);
							
							// Under Play_Rule0, the local player's second card goes to the
							// card_zzoigi display rather than being shown at once. For the same
							// reason, Show_DivJokbo is skipped below for this case.
							if (j == 1 && save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule0 && divPos == my_pos) {
								user_slotNode [0].card_zzoigi.Show_ZzoigiCard (proto.div [1], "");
								user_slotNode [0].card [1].card_zzoigi.Show_ZzoigiDivCard (proto.div [1], proto.rank_text);
								Play_SoundGameID ("Hidden_Card");
							}

                            // The pause per card comes from Mng_UI's test_divSpeed, scaled by
                            // Wait_Sec.
                            yield return new WaitForSeconds(Wait_Sec(Mng_UI.instance.test_divSpeed));

							// The voice plays when the first card is the month-3 or month-8 card
							// with an even index, the same test Get_JokboStand uses for its top
							// pairs.
							if (game_id == gid.Stand && divPos == my_pos && j == 0) {
								// 3光か8光であれば
								if (Is_ValidCard (divNum, 3, true) || Is_ValidCard (divNum, 8, true)) {
									Play_SoundRandSex ("Assa", Relative_Pos (my_pos), 3);
								}
							}
							
						}
					}
				}

				divPos++;
				if (divPos >= gid.Max_UserCnt) {
					divPos = 0;
				}
			}
		} else {
			// The other games deal round-robin: card j goes to every playing seat before card j+1.
			// Baduk starts one seat after first_pos, Poker at first_pos.
			for (int j = 0; j < cur_divCnt; j++) {

				byte divPos = proto.first_pos;
				if (game_id == gid.Baduk) {
					divPos++;
					if (divPos >= gid.Max_UserCnt) {
						divPos = 0;
					}
				}
				
				for (byte i = 0; i < gid.Max_UserCnt; i++) {

					if (Mng_TCP.instance.user_infos.ContainsKey (divPos)) {

						int rpos = Relative_Pos (divPos);
						
						if (proto.chip [divPos] >= 0) {

							byte divNum = G.NOT_USE_CELL;
							
							if (divPos == my_pos) {
								divNum = proto.div [j];
							}
							
							user_slotNode [rpos].card [j].Div (divNum, save_ROOM_INFO_RES.play_rule, true);

                            yield return new WaitForSeconds(Wait_Sec(Mng_UI.instance.test_divSpeedBP));
						}
					}
					
					divPos++;
					if (divPos >= gid.Max_UserCnt) {
						divPos = 0;
					}
				}
			}
		}

		// Reset so that the first strong Stand hand of this deal plays the voice in Show_DivJokbo.
		prev_rank = -1;

		if (proto.chip[my_pos] >= 0) {

			// Shown only if the local player is playing. It is skipped for Poker, which picks
			// cards first, and for the Stand Play_Rule0 two-card case, whose second card is still
			// hidden.
			if ( !(cur_divCnt == 2 && save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule0 && game_id == gid.Stand) ) {
				if (game_id != gid.Poker) {
					Show_DivJokbo (false, proto.rank_text);
				}
			}

		}

		// カードカッティング
		if (game_id == gid.Baduk) {
			
			// Baduk marks the local player's cards listed in proto.cutting after one second.
			StartCoroutine (Show_CuttingTrump (proto.cutting, 1.0f));
			
		} else if (game_id == gid.Poker) {
			
			// Poker opens the card-pick window with the four dealt cards as buttons wired to
			// On_ButtonClick_SelCardBP, then starts a Sel_Card timer whose timeout picks for the
			// player.
			Transform inst = Mng_Model.instance.Get_Model("UI/Sel_Card", Mng_UI.instance.ui_root);
			inst.name = "Sel_Card";
			
			EventDelegate eventDele = new EventDelegate(Mng_Event.instance, "On_ButtonClick_SelCardBP");
			
			int rpos = Relative_Pos (my_pos);
			
			UIButton btn = null;
			for (int i = 0; i < 4; i++) {
				btn = inst.FindChild ("Btn_Card" + i).GetComponent<UIButton> ();
				
				eventDele.parameters [0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_Card" + i), typeof(Transform));
				EventDelegate.Add (btn.onClick, eventDele);
				
				// The normal, hover, pressed and displayed sprite names are all set to the same
				// card face, so the button look does not change when pressed.
				inst.FindChild ("Btn_Card" + i).GetComponent<UISprite> ().spriteName = 
					btn.pressedSprite = 
						btn.hoverSprite = 
							btn.normalSprite = Card.Get_CardSprName (user_slotNode [rpos].card [i].div_card, true);
			}
			
			user_slotNode [rpos].Turn (true);
			
			Turn_TimeNode node = new Turn_TimeNode ();
			node.pos = my_pos;
			node.time_type = Turn_TimeNode.Sel_Card;
			node.turn_timeSpr = user_slotNode [rpos].turn_time;
			node.turn = user_slotNode [rpos].turn;
			StartCoroutine ("Turn_TimeGageCo", node);
		}


		// The deferred Resume for the resume case. See the early Resume above.
		if (Mng_TCP.instance.resumed_recvProto > -1) {
			Mng_TCP.instance.Resume ();
		}

	} // DIV_FIRST_CARD


	/// <summary>
	/// Updates the call label with comma formatting in the Stand game and with Chip_ChunMan in the
	/// others.
	/// </summary>
	void Chip_Call(long chip) {
		if (game_id == gid.Stand) {
			call_chip.text = Mng_Util.instance.Chip_Comma (chip);
		} else {
			call_chip.text = Mng_Util.instance.Chip_ChunMan (chip, true);
		}
	}


	#region Cutting

	/// <summary>
	/// After delay seconds, clears the cutting mark on the local player's four cards, then marks
	/// each card whose div_card appears in cutting. G.NOT_USE_CELL entries are skipped.
	/// </summary>
	IEnumerator Show_CuttingTrump(byte[] cutting, float delay) {

		yield return new WaitForSeconds(Wait_Sec(delay));

		// 初期化
		for (int i = 0; i < 4; i++) {
			user_slotNode[0].card[i].Cutting(G.NOT_USE_CELL, false);
		}

		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				if (cutting[i] == user_slotNode[0].card[j].div_card && cutting[i] != G.NOT_USE_CELL) {
					user_slotNode[0].card[j].Cutting (cutting[i], false);
				}
			}
		}
	}

	/// <summary>
	/// Shows the morning, afternoon or evening banner for the cutting step, scales it from zero,
	/// fades it out, and hides it after four seconds.
	/// </summary>
	IEnumerator Show_CuttingAni(int step) {

		Mng_Util.instance.Show(cutting_ani.transform);

		if (step == 1) {
			cutting_ani.spriteName = "Baduki_morning";
		} else if (step == 2) {
			cutting_ani.spriteName = "Baduki_afternoon";
		} else if (step == 3) {
			cutting_ani.spriteName = "Baduki_evening";
		}

		cutting_ani.alpha = 1.0f;
		cutting_ani.transform.localScale = Vector3.zero;

		float delay = 0f;

		// Each 0.02 s step adds 0.1 to the scale, so the banner reaches full size after about ten
		// steps.
		while (true) {
			delay += 0.02f;
			if (delay > 0.18f) {
				delay -= 0.18f;
			}
			cutting_ani.transform.localScale = new Vector3 (cutting_ani.transform.localScale.x + 0.1f, cutting_ani.transform.localScale.y + 0.1f, cutting_ani.transform.localScale.z + 0.1f);
			yield return new WaitForSeconds(Wait_Sec(0.02f));
			if (cutting_ani.transform.localScale.x >= 1f) {
				break;
			}
		}

		// The fade runs on its own while this coroutine waits. Sprite_Alpha with -0.05 every 0.1 s
		// takes about 2 s, well inside the 4 s hold.
		StartCoroutine (Sprite_Alpha(cutting_ani, -0.05f));
		
		yield return new WaitForSeconds(Wait_Sec(4f));

		Mng_Util.instance.Hide(cutting_ani.transform);
	}

	/// <summary>
	/// The local player's last card-change result, used again by Show_DivJokbo when it rearranges
	/// Baduk cards, and the last reveal message, whose winner_pos drives the Stand jackpot voice.
	/// </summary>
	CHANGE_TRUMP_RESULT save_MyCHANGE_TRUMP_RESULT = null;
	VIEW_CLOSE_CARD	save_VIEW_CLOSE_CARD = null;

	/// <summary>
	/// Starts a Baduk card-change turn. It clears all turn marks and timers, plays the stage banner
	/// on the first turn of a stage, starts the Cutting timer for the acting seat, and shows the
	/// change and pass buttons if that seat is the local player's.
	/// </summary>
	public IEnumerator Recv_CHANGE_TRUMP_REQ(CHANGE_TRUMP_REQ proto) {

		for (byte i = 0; i < gid.Max_UserCnt; i++) {
			user_slotNode [i].Turn (false);
		}

		// Stopping by name ends every timer started with the string form of StartCoroutine, which
		// is how all turn timers here are started.
		StopCoroutine ("Turn_TimeGageCo");

		// The first turn of a hand waits four seconds so the dealing and cutting animations can
		// finish.
		if (is_firstTurn) { // 最初のみ
			yield return new WaitForSeconds(Wait_Sec(4f));
		}

		if (proto.is_first == 1) {
			StartCoroutine (Show_CuttingAni(proto.cutting_step));
			if (proto.cutting_step == 1) {
				Mng_Sound.instance.Play ("Sound/BP/Morning");
			} else if (proto.cutting_step == 2) {
				Mng_Sound.instance.Play ("Sound/BP/Afternoon");
			} else if (proto.cutting_step == 3) {
				Mng_Sound.instance.Play ("Sound/BP/Evening");
			}
		}

		is_firstTurn = false;

		int rpos = Relative_Pos (proto.position);

		user_slotNode[rpos].Turn (true);
		user_slotNode [rpos].betting.gameObject.SetActive (false);

		Turn_TimeNode node = new Turn_TimeNode();
		node.pos = proto.position;
		node.time_type = Turn_TimeNode.Cutting;
		node.turn_timeSpr = user_slotNode [rpos].turn_time;
		node.turn = user_slotNode[rpos].turn;
		StartCoroutine ("Turn_TimeGageCo", node);

		// Only the acting player gets enabled change and pass buttons. Cutting_BtnSwitch then
		// swaps the betting buttons out of view.
		if (proto.position == my_pos) {

			if (btn_change != null) {
				Btn_Enable (btn_change, true);
			}
			if (btn_pass != null) {
				Btn_Enable (btn_pass, true);
			}

			Cutting_BtnSwitch (true);
		}

		Mng_TCP.instance.Resume ();
	}

	/// <summary>
	/// Asks players with a 0 in join_user whether to join the regame. Each gets a Regame_Join
	/// timer, and the local player also gets a dialog with the join cost and confirm and cancel
	/// buttons.
	/// </summary>
	public IEnumerator Recv_REGAME_JOIN_REQ(REGAME_JOIN_REQ proto) {

		for (int i = 0; i < gid.Max_UserCnt; i++) {
			user_slotNode [i].Turn (false);
		}

		StopCoroutine ("Turn_TimeGageCo");
		
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			if (proto.join_user[i] == 0) {
				
				int rpos = Relative_Pos (i);
				
				user_slotNode[rpos].Turn (true);
				user_slotNode[rpos].betting.gameObject.SetActive(false);
				
				Turn_TimeNode node = new Turn_TimeNode();
				node.pos = (byte)i;
				node.time_type = Turn_TimeNode.Regame_Join;
				node.turn_timeSpr = user_slotNode [rpos].turn_time;
				node.turn = user_slotNode[rpos].turn;
				StartCoroutine ("Turn_TimeGageCo", node);

				// A timeout of this timer sends REGAME_JOIN_RES with is_join 0 for the local
				// player (see Turn_TimeGageCo).
				if (my_pos == i) {
					
					Transform inst = Mng_Model.instance.Get_Model("UI/Regame_Join", Mng_UI.instance.ui_root);
					inst.name = "Regame_Join";

					inst.FindChild ("Label_Chip").GetComponent<UILabel> ().text = Mng_Util.instance.Chip (proto.join_chip [i]);
					
					EventDelegate eventDele = new EventDelegate(Mng_Event.instance, "On_ButtonClick_RegameJoin");
					UIButton btn = null;
					
					btn = inst.FindChild ("Btn_Comfirm").GetComponent<UIButton>() ;
					eventDele.parameters[0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_Comfirm"), typeof(Transform));
					EventDelegate.Add(btn.onClick, eventDele);
					
					btn = inst.FindChild ("Btn_Cancel").GetComponent<UIButton>() ;
					eventDele.parameters[0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_Cancel"), typeof(Transform));
					EventDelegate.Add(btn.onClick, eventDele);
				}
			}
		}
		
		Mng_TCP.instance.Resume ();

		yield break;
	}

	/// <summary>
	/// Shows the change and pass buttons and hides every betting button when isStart is true; does
	/// the reverse otherwise. Optional buttons are null-checked.
	/// </summary>
	void Cutting_BtnSwitch(bool isStart) {
		
		if (isStart) {

			if (btn_change != null) {
				Mng_Util.instance.Show (btn_change.transform);
			}
			if (btn_pass != null) {
				Mng_Util.instance.Show (btn_pass.transform);
			}

			Mng_Util.instance.Hide (btn_check.transform);
			Mng_Util.instance.Hide (btn_half.transform);
			if (btn_quter != null) {
				Mng_Util.instance.Hide (btn_quter.transform);
			}
			if (btn_raise != null) {
				Mng_Util.instance.Hide (btn_raise.transform);
			}
			Mng_Util.instance.Hide (btn_bing.transform);
			Mng_Util.instance.Hide (btn_dadang.transform);
			Mng_Util.instance.Hide (btn_call.transform);
			Mng_Util.instance.Hide (btn_die.transform);


		} else {

			if (btn_change != null) {
				Mng_Util.instance.Hide (btn_change.transform);
			}
			if (btn_pass != null) {
				Mng_Util.instance.Hide (btn_pass.transform);
			}
			
			Mng_Util.instance.Show (btn_check.transform);
			Mng_Util.instance.Show (btn_half.transform);
			if (btn_quter != null) {
				Mng_Util.instance.Show (btn_quter.transform);
			}
			if (btn_raise != null) {
				Mng_Util.instance.Show (btn_raise.transform);
			}
			Mng_Util.instance.Show (btn_bing.transform);
			Mng_Util.instance.Show (btn_dadang.transform);
			Mng_Util.instance.Show (btn_call.transform);
			Mng_Util.instance.Show (btn_die.transform);

		}
	}

	/// <summary>
	/// Applies one player's card change. It plays the sound for the number changed, animates each
	/// replaced card, updates the local player's hand display, and shows the change badge for the
	/// stage.
	/// </summary>
	public IEnumerator Recv_CHANGE_TRUMP_RESULT(CHANGE_TRUMP_RESULT proto) {

		if (proto.position == my_pos) {
			
			Cutting_BtnSwitch (false);
			
		}

		int rpos = Relative_Pos (proto.position);

		user_slotNode [rpos].Turn (false);

		// A replace_trump entry other than G.NOT_USE_CELL marks a replaced card. With two such
		// entries, Card_Change2 and its voice play; with none, the pass voice plays.
		int changeNum = 0; // 変更カードの枚数
		for (int i = 0; i < 4; i++) {
			if (proto.replace_trump [i] != G.NOT_USE_CELL) {
				changeNum += 1;
			}
		}

		if (changeNum > 0) {
			Mng_Sound.instance.Play ("Sound/BP/Card_Change" + changeNum);
			Mng_Sound.instance.Play ("Sound/BP/Card_Change" + changeNum + "_Voice");
		} else {
			Mng_Sound.instance.Play ("Sound/BP/Pass_Voice");
		}

		// カード変更
		for (int i = 0; i < 4; i++) {
			if (proto.replace_trump [i] != G.NOT_USE_CELL) {
				
				// Only the local slot gets the new card value. Other players' replaced cards are
				// redrawn face down.
				if (rpos == 0) {
					user_slotNode [rpos].card [i].Change (proto.replace_trump [i]);
				} else {
					user_slotNode [rpos].card [i].Change (G.NOT_USE_CELL);
				}

				yield return new WaitForSeconds(Wait_Sec(Mng_UI.instance.test_changeDelay));
			}
		}
		
		// Before the last stage, the local player's marked cutting cards are shown again after the
		// change.
		if (proto.position == my_pos && proto.cutting_step < 3) {
			StartCoroutine(Arrange_ChangeCard (proto, 0.35f, true, changeNum));
		}
		
		if (proto.position == my_pos) {
			
			save_MyCHANGE_TRUMP_RESULT = proto;
			
			bool zzoigi = false;
			
			// At stage 3 or later with changes, the highest-index replaced card goes to the
			// card_zzoigi display instead of being shown. The loop scans from index 3 down and
			// stops at the first change found.
			if (proto.cutting_step >= 3 && changeNum > 0) {
				
				if (game_id != gid.Baduk) {
					Play_SoundGameID ("Hidden_Card");
				}
				
				for (int i = 3; i >= 0; i--) {
					if (proto.replace_trump [i] != G.NOT_USE_CELL) {
						
						user_slotNode [0].card_zzoigi.Show_ZzoigiCard (proto.replace_trump [i], proto.rank_text);
						user_slotNode [0].card [i].card_zzoigi.Show_ZzoigiDivCard (proto.replace_trump [i], proto.rank_text);
						
						zzoigi = true;
						break;
						
					}
				}
				
			}

			if (!zzoigi) {
                Show_Jokbo(proto.position, proto.rank_text);
			}
		}

		// The server's cutting_step starts at 1, while change_info is indexed from 0.
		Show_CuttingInfo (rpos, proto.cutting_step - 1, changeNum);

		Mng_TCP.instance.Resume ();
	}

	/// <summary>
	/// Applies a regame join decision. A joining player's chip label is updated and the join amount
	/// animated, and the local player's dialog is closed.
	/// </summary>
	public IEnumerator Recv_REGAME_JOIN_RESULT(REGAME_JOIN_RESULT proto) {

		int rpos = Relative_Pos (proto.position);
		
		user_slotNode [rpos].Turn (false);

		// Chip_User gets type 255, which is not PPING, so the pile size follows the amount against
		// base_chip. The all-in mark and voice appear once, when chips reach zero or below.
		if (proto.is_join == 1 && proto.betting_chip > 0) {
			
			user_slotNode [rpos].chip.text = Mng_Util.instance.Chip (proto.user_chip);
			
			if (proto.user_chip <= 0 && !user_slotNode [rpos].allin.gameObject.activeSelf) {
				user_slotNode [rpos].allin.gameObject.SetActive (true);
				if (user_slotNode [rpos].user_info.sex == gid.Male) {
					Mng_Sound.instance.Play ("Sound/BP/M/Allin");
				} else {
					Mng_Sound.instance.Play ("Sound/BP/F/Allin");
				}
                Play_SoundGameID("Expire");
            }
            StartCoroutine(Chip_User(rpos, proto.table_chip, proto.betting_chip, 255));
		}
		
		if (proto.position == my_pos) {
			GameObject go = GameObject.Find("Regame_Join");
			if(go != null ) {
				Destroy(go);
			}
		}
		
		yield break;
	}

	/// <summary>
	/// Sets the change badge for a stage. The local slot (pos 0) uses the large blue set and other
	/// slots the small grey set. changeNum 1 to 4 selects a count or box sprite, and any other
	/// value shows the pass sprite.
	/// </summary>
	void Show_CuttingInfo(int pos, int step, int changeNum) {

		user_slotNode [pos].change_info [step].gameObject.SetActive (true);
		
		if (pos == 0) {
			if (changeNum == 1) {
				user_slotNode [pos].change_info [step].spriteName = "change_blue_1_b";
			} else if (changeNum == 2) {
				user_slotNode [pos].change_info [step].spriteName = "change_blue_2_b";
			} else if (changeNum == 3) {
				user_slotNode [pos].change_info [step].spriteName = "change_blue_3_b";
			} else if (changeNum == 4) {
				user_slotNode [pos].change_info [step].spriteName = "change_blue_box_b";
			} else { // pass
				user_slotNode [pos].change_info [step].spriteName = "change_blue_pass_b";
			}
		} else {
			if (changeNum == 1) {
				user_slotNode [pos].change_info [step].spriteName = "change_grey_1_s";
			} else if (changeNum == 2) {
				user_slotNode [pos].change_info [step].spriteName = "change_grey_2_s";
			} else if (changeNum == 3) {
				user_slotNode [pos].change_info [step].spriteName = "change_grey_3_s";
			} else if (changeNum == 4) {
				user_slotNode [pos].change_info [step].spriteName = "change_grey_box_s";
			} else { // pass
				user_slotNode [pos].change_info [step].spriteName = "change_grey_pass_s";
			}
		}
	}
    #endregion


    #region 役表記

    byte I2M(byte index) {  	// index -> month
		// 0,1 -> 1
		// 2,3 -> 2
		// 4,5 -> 3
		// 6,7 -> 4
		// 8,9 -> 5
		// 10,11 -> 6
		// 12,13 -> 7
		// 14,15 -> 8
		// 16,17 -> 9
		// 18,19 -> 10
		// 20,21 -> 11
		return (byte)(index / 2 + 1);
	}

	/// <summary>
	/// True when the card's month (I2M) equals needMonth. If needKwang is set, the card index must
	/// also be even. For example, index 4 is month 3 and even, so it passes (3, true); index 5 is
	/// also month 3 but odd, so it passes only (3, false).
	/// </summary>
	bool Is_ValidCard(byte checkCard, byte needMonth, bool needKwang) {

		int month = I2M (checkCard);

		if (month == needMonth) {
			if (needKwang) {
				if (checkCard % 2 == 0) {
					return true;
				}
			} else {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Picks the best two-card combination from up to three cards. It returns that combination's
	/// sprite code and sets rank and the isCardUse flags of the two cards used. Only chosen flags
	/// are set to true, so callers pass a fresh array.
	/// </summary>
	public string Get_JokboStand(byte card0, byte card1, byte card2, ref int rank, ref bool[] isCardUse) {

		int[] rankArr = new int[3];
		string[] jokboArr = new string[3];

		string rankStr = "";

		// 2枚配賦
		if (card2 == G.NOT_USE_CELL) {
			// Only two cards: both are used and the pair is scored directly.
			isCardUse[0] = true;
			isCardUse[1] = true;
			isCardUse[2] = false;
			return Get_JokboStand (card0, card1, ref rank, ref rankStr);
		}

		// Scores the three possible pairs: (0,1), (0,2) and (1,2).
		jokboArr[0] = Get_JokboStand (card0, card1, ref rankArr[0], ref rankStr);
		jokboArr[1] = Get_JokboStand (card0, card2, ref rankArr[1], ref rankStr);
		jokboArr[2] = Get_JokboStand (card1, card2, ref rankArr[2], ref rankStr);

		// The starting rank is below any pair score, so the first pair is always taken.
		rank = -10000;

		string jokboStr = "";
		
		int jokboSel = 0;


		bool isSel = false;
		// Selection rules: a "94mung" pair is taken as soon as it is seen and then never replaced.
		// A "94" pair is taken only while the held rank is under 60. While "94" is held, another
		// pair replaces it only with rank 60 or more; otherwise any higher rank replaces the held
		// pair.
		for (int i = 0; i < 3; i++) {

			isSel = false;

			if (jokboStr != "94mung") {
				if (jokboArr [i] == "94mung") {
					isSel = true;
				} else if(jokboArr[i] == "94") {
					if(rank < 60) {
						isSel = true;
					}
				} else {

					if (rankArr [i] > rank) {
						if (jokboStr == "94") {
							if (rankArr [i] >= 60) {
								isSel = true;
							}	
						} else {
							isSel = true;
						}
					}
				}
			}

			if (isSel) {
				rank = rankArr[i];
				jokboStr = jokboArr[i];
				jokboSel = i;
			}
		}

		// A "37" or "47" pair overrides that choice whenever present: the first such pair in pair
		// order wins. rank keeps the value chosen above.
		for (int i = 0; i < 3; i++) {
			if (jokboArr [i] == "37"
			    || jokboArr [i] == "47") {
				jokboSel = i;
				jokboStr = jokboArr [i];
				break;
			}
		}

		if (jokboSel == 0) {
			isCardUse [0] = true;
			isCardUse [1] = true;
		} else if (jokboSel == 1) {
			isCardUse [0] = true;
			isCardUse [2] = true;
		} else if (jokboSel == 2) {
			isCardUse [1] = true;
			isCardUse [2] = true;
		}

		return jokboStr;
	}

	// 役の名前判定とspriteName戻り
	string Get_JokboStand(byte card0, byte card1, ref int retRank, ref string rankStr) {
		// Scores two cards in both orders, because most named combinations test card_0 and card_1
		// for specific months. It keeps the better order and returns its short sprite code, with
		// the rank in retRank and the chosen name in rankStr.
		string[] str = new string[2];
		int[] rank = new int[2];
		int[] rankTensu = new int[2];
		rankTensu [0] = 0;
		rankTensu [1] = 0;
		// Checks run from strongest to weakest, so the first match decides. For example, indices 4
		// and 8 are months 3 and 5 and match nothing earlier; the sum 8 gives the plain count case
		// with rank 8, and the code "8kkeut" is returned.
		for (int j = 0; j < 2; j++) {
			
			byte card_0 = card0;
			byte card_1 = card1;
			
			if (j == 1) {
				card_0 = card1;
				card_1 = card0; 
			}
			
			// Top pairs need two even-index cards. Indices 4 and 14 (months 3 and 8, both even)
			// give rank 81, the highest.
			if (Is_ValidCard (card_0, 3, true) && Is_ValidCard (card_1, 8, true)) {
				str [j] = "38광땡";
				rank [j] = 81;
				
			} else if (Is_ValidCard (card_0, 1, true) && Is_ValidCard (card_1, 3, true)) {
				str [j] = "13광땡";
				rank [j] = 80;
				
			} else if (Is_ValidCard (card_0, 1, true) && Is_ValidCard (card_1, 8, true)) {
				str [j] = "18광땡";
				rank [j] = 80;
				
			} else if (I2M (card_0) == I2M (card_1)) { // 땡
				if (I2M (card_0) == 1) {
					str [j] = "일땡";
					rank [j] = 60 + I2M (card_0);
				} else if (I2M (card_0) == 10) {
					str [j] = "장땡";
					rank [j] = 60 + I2M (card_0);
				} else {
					str [j] = I2M (card_0) + "땡";
					rank [j] = 60 + I2M (card_0);
				}
			} else if (Is_ValidCard (card_0, 1, false) && Is_ValidCard (card_1, 2, false)) {
				str [j] = "알리";
				rank [j] = 46;
			} else if (Is_ValidCard (card_0, 1, false) && Is_ValidCard (card_1, 4, false)) {
				str [j] = "독사";
				rank [j] = 45;
			} else if (Is_ValidCard (card_0, 1, false) && Is_ValidCard (card_1, 9, false)) {
				str [j] = "구삥";
				rank [j] = 44;
				
			} else if (Is_ValidCard (card_0, 1, false) && Is_ValidCard (card_1, 10, false)) {
				str [j] = "장삥";
				rank [j] = 43;
				
			} else if (Is_ValidCard (card_0, 4, false) && Is_ValidCard (card_1, 10, false)) {
				str [j] = "장사";
				rank [j] = 42;
				
			} else if (Is_ValidCard (card_0, 4, false) && Is_ValidCard (card_1, 6, false)) {
				str [j] = "세륙";
				rank [j] = 41;
				
			} else if ((I2M (card_0) + I2M (card_1)) % 10 == 9) {
				str [j] = "갑오";
				rank [j] = 40;
				
			} else if (Is_ValidCard (card_0, 4, true) && Is_ValidCard (card_1, 9, true)) {
				str [j] = "멍텅구리구사";
				rank [j] = 3;
				rankTensu [j] = 3;
			} else if (Is_ValidCard (card_0, 4, false) && Is_ValidCard (card_1, 9, false)) {
				str [j] = "구사";
				rank [j] = 3;
				rankTensu [j] = 3;
			} else if (Is_ValidCard (card_0, 4, true) && Is_ValidCard (card_1, 7, true)) {
				str [j] = "47암행어사";
				rank [j] = 1;
				rankTensu [j] = 2;
				
			} else if ((I2M (card_0) + I2M (card_1)) % 10 == 0) { // 끗
				
				if (Is_ValidCard (card_0, 3, true) && Is_ValidCard (card_1, 7, true)) {
					str [j] = "37땡잡이";
					rank [j] = 0;
					rankTensu [j] = 1;
				} else {
					str [j] = "망통";
					rank [j] = 0;
				}
				
			} else {
				// Otherwise the rank is the last digit of the month sum. For example, months 2 and
				// 5 give 7.
				str [j] = (I2M (card_0) + I2M (card_1)) % 10 + "끗";
				rank [j] = (I2M (card_0) + I2M (card_1)) % 10;
			}
		}

		string rankStr2 = str [1];
		retRank = rank [1];
		int sel = 1;
		// If either order found a special pair, the order with the larger rankTensu wins.
		// Otherwise the higher rank wins. Ties keep order 0.
		if (rankTensu [0] > 0 || rankTensu [1] > 0) {
			if (rankTensu [0] >= rankTensu [1]) {
				sel = 0;
			}
		} else {
			if (rank [0] >= rank [1]) {
				sel = 0;
			}
		}
		// Maps the chosen name to the sprite code that the Stand markers, Jokbo_Info and
		// Play_SoundJokbo compare against.
		rankStr = rankStr2 = str [sel];
		if (rankStr2 == "38광땡") {
			retRank = rank [sel];
			return "38";
		} else if (rankStr2 == "13광땡") {
			retRank = rank [sel];
			return "13";
		} else if (rankStr2 == "18광땡") {
			retRank = rank [sel];
			return "18";
		} else if (rankStr2 == "일땡") {
			retRank = rank [sel];
			return "1";
		} else if (rankStr2 == "장땡") {
			retRank = rank [sel];
			return "10";
		} else if (rankStr2 == "2땡") {
			retRank = rank [sel];
			return "2";
		} else if (rankStr2 == "3땡") {
			retRank = rank [sel];
			return "3";
		} else if (rankStr2 == "4땡") {
			retRank = rank [sel];
			return "4";
		} else if (rankStr2 == "5땡") {
			retRank = rank [sel];
			return "5";
		} else if (rankStr2 == "6땡") {
			retRank = rank [sel];
			return "6";
		} else if (rankStr2 == "7땡") {
			retRank = rank [sel];
			return "7";
		} else if (rankStr2 == "8땡") {
			retRank = rank [sel];
			return "8";
		} else if (rankStr2 == "9땡") {
			retRank = rank [sel];
			return "9";
		} else if (rankStr2 == "알리") {
			retRank = rank [sel];
			return "12";
		} else if (rankStr2 == "독사") {
			retRank = rank [sel];
			return "14";
		} else if (rankStr2 == "구삥") {
			retRank = rank [sel];
			return "19";
		} else if (rankStr2 == "장삥") {
			retRank = rank [sel];
			return "110";
		} else if (rankStr2 == "장사") {
			retRank = rank [sel];
			return "410";
		} else if (rankStr2 == "세륙") {
			retRank = rank [sel];
			return "46";
		} else if (rankStr2 == "갑오") {
			retRank = rank [sel];
			return "9kkeut";
		} else if (rankStr2 == "37땡잡이") {
			retRank = rank [sel];
			return "37";
		} else if (rankStr2 == "망통") {
			retRank = rank [sel];
			return "0";
		} else if (rankStr2 == "1끗") {
			retRank = rank [sel];
			return "1kkeut";
		} else if (rankStr2 == "2끗") {
			retRank = rank [sel];
			return "2kkeut";
		} else if (rankStr2 == "3끗") {
			retRank = rank [sel];
			return "3kkeut";
		} else if (rankStr2 == "4끗") {
			retRank = rank [sel];
			return "4kkeut";
		} else if (rankStr2 == "5끗") {
			retRank = rank [sel];
			return "5kkeut";
		} else if (rankStr2 == "6끗") {
			retRank = rank [sel];
			return "6kkeut";
		} else if (rankStr2 == "7끗") {
			retRank = rank [sel];
			return "7kkeut";
		} else if (rankStr2 == "8끗") {
			retRank = rank [sel];
			return "8kkeut";
		} else if (rankStr2 == "멍텅구리구사") {
			retRank = rank [sel];
			return "94mung";
		} else if (rankStr2 == "구사") {
			retRank = rank [sel];
			return "94";
		} else if (rankStr2 == "47암행어사") {
			retRank = rank [sel];
			return "47";
		}
		// Any name not listed returns code "0" with the chosen rank.
		retRank = rank [sel];
		return "0";
	} // 役Get_JokboStand


	// ジョボ表記
	public void Jokbo_Info(string jokbo) {

		// Stand: hides all seventeen markers, then shows the one matching the code. An empty or
		// unknown code leaves them all hidden. Every same-month code from "1" to "10" shares
		// Sprite3, and every plain count shares Sprite11.
		if (game_id == gid.Stand) {

			for(int i = 0 ; i < 17 ; i++) {
				jokbo_info.FindChild("Sprite" + i).gameObject.SetActive(false);
			}
			
			if(jokbo != "") {

				if(jokbo == "38") {
					jokbo_info.FindChild("Sprite0").gameObject.SetActive(true);
				} else if(jokbo == "18") {
					jokbo_info.FindChild("Sprite1").gameObject.SetActive(true);
				} else if(jokbo == "13") {
					jokbo_info.FindChild("Sprite2").gameObject.SetActive(true);
				} else if(jokbo == "1" || jokbo == "2" || jokbo == "3" || jokbo == "4" || jokbo == "5" || jokbo == "6" || jokbo == "7" || jokbo == "8" || jokbo == "9" || jokbo == "10") {
					jokbo_info.FindChild("Sprite3").gameObject.SetActive(true);
				} else if(jokbo == "12") {
					jokbo_info.FindChild("Sprite4").gameObject.SetActive(true);
				} else if(jokbo == "14") {
					jokbo_info.FindChild("Sprite5").gameObject.SetActive(true);
				} else if(jokbo == "19") {
					jokbo_info.FindChild("Sprite6").gameObject.SetActive(true);
				} else if(jokbo == "110") {
					jokbo_info.FindChild("Sprite7").gameObject.SetActive(true);
				} else if(jokbo == "410") {
					jokbo_info.FindChild("Sprite8").gameObject.SetActive(true);
				} else if(jokbo == "46") {
					jokbo_info.FindChild("Sprite9").gameObject.SetActive(true);
				} else if(jokbo == "9kkeut") {
					jokbo_info.FindChild("Sprite10").gameObject.SetActive(true);
				} else if(jokbo == "1kkeut" || jokbo == "2kkeut" || jokbo == "3kkeut" || jokbo == "4kkeut" ||
				          jokbo == "5kkeut" || jokbo == "6kkeut" || jokbo == "7kkeut" || jokbo == "8kkeut") {
					jokbo_info.FindChild("Sprite11").gameObject.SetActive(true);
				} else if(jokbo == "0") {
					jokbo_info.FindChild("Sprite12").gameObject.SetActive(true);
				} else if(jokbo == "47") {
					jokbo_info.FindChild("Sprite13").gameObject.SetActive(true);
				} else if(jokbo == "37") {
					jokbo_info.FindChild("Sprite14").gameObject.SetActive(true);
				} else if(jokbo == "94mung") {
					jokbo_info.FindChild("Sprite15").gameObject.SetActive(true);
				} else if(jokbo == "94") {
					jokbo_info.FindChild("Sprite16").gameObject.SetActive(true);
				}
			}
		} else if (game_id == gid.Poker) {

			// The Poker marker is drawn only while the hand panel is shown.
			if (!is_jokboChatUI) {
				return;
			}

			float posX = -365f;
			float adjstX = 0f;

			// Contains() order matters: the plain straight and flush tests exclude the longer
			// names (back straight, straight flush, royal) that contain the same word.
			if (jokbo.Contains ("탑")) {
				adjstX = 0f;
				spr_jokboPoker.spriteName = "zb_top";
			} else if (jokbo.Contains ("원페어")) {
				adjstX = 1f;
				spr_jokboPoker.spriteName = "zb_onePair";
			} else if (jokbo.Contains ("투페어")) {
				adjstX = 2f;
				spr_jokboPoker.spriteName = "zb_twoPair";
			} else if (jokbo.Contains ("트리플")) {
				adjstX = 3f;
				spr_jokboPoker.spriteName = "zb_triple";
			} else if (jokbo.Contains ("스트레이트") && !jokbo.Contains("백스트레이트") && !jokbo.Contains("스트레이트플러쉬") && !jokbo.Contains("로얄스트레이트플러쉬")) {
				adjstX = 4f;
				spr_jokboPoker.spriteName = "zb_straight";
			} else if (jokbo.Contains ("백스트레이트")) {
				adjstX = 5f;
				spr_jokboPoker.spriteName = "zb_backStraight";
			} else if (jokbo.Contains ("마운틴")) {
				adjstX = 6f;
				spr_jokboPoker.spriteName = "zb_mountain";
			} else if (jokbo.Contains ("플러쉬") && !jokbo.Contains("스트레이트플러쉬")) {
				adjstX = 7f;
				spr_jokboPoker.spriteName = "zb_flush";
			} else if (jokbo.Contains ("풀하우스")) {
				adjstX = 8f;
				spr_jokboPoker.spriteName = "zb_fullHouse";
			} else if (jokbo.Contains ("포커")) {
				adjstX = 9f;
				spr_jokboPoker.spriteName = "zb_fourCard";
			} else if (jokbo.Contains ("스트레이트플러쉬") && !jokbo.Contains("로얄스트레이트플러쉬")) {
				adjstX = 10f;
				spr_jokboPoker.spriteName = "zb_straightFlush";
			} else if (jokbo.Contains ("로얄스트레이트플러쉬")) {
				adjstX = 11f;
				spr_jokboPoker.spriteName = "zb_RoyalStraightFlush";
			} else {
				Mng_Util.instance.HideZ (spr_jokboPoker.transform);
				return;
			}

			// The marker moves 17 units right per step. A full-house text gives adjstX 8, so x =
			// -365 + 8 * 17 = -229, with y and z unchanged.
			Mng_Util.instance.ShowZ (spr_jokboPoker.transform);
			spr_jokboPoker.transform.position = Mng_Util.instance.Get_LPos2Pos (spr_jokboPoker.transform, new Vector3 (posX + adjstX * 17f, spr_jokboPoker.transform.localPosition.y, spr_jokboPoker.transform.localPosition.z));
		}
	} // Jokbo_Info

	#endregion



	/// <summary>
	/// Drives one turn timer. The gauge fills or empties over 3.5 counted seconds while the turn
	/// mark blinks. On timeout the local player's pending action is taken automatically, and two
	/// betting timeouts leave the room.
	/// </summary>
	IEnumerator Turn_TimeGageCo(Turn_TimeNode node) {

		float amount = 0f;
		float time = 3.5f;
		float turnAni = 0f;

		// Gauge widths: 745 for the local seat and 665 for others outside the Stand game, 72 in
		// the Stand game.
		float fullWidth = 0f;
		if (Mng_Game.instance.game_id != gid.Stand) {
			if (node.pos == my_pos) {
				fullWidth = 745;
			} else {
				fullWidth = 665;
			}
		} else {
			fullWidth = 72;
		}

		while (true) {
			
			// A gauge whose sprite has been deactivated stops without taking any action.
			if (!node.turn_timeSpr.gameObject.activeSelf) {
				// 終わり。
				yield break;
			}

			// The count rises 0.05 per step however long Wait_Sec makes the wait, so a timer lasts
			// about 70 steps: about 3.5 s normally and much less while resuming.
			if (amount >= time) {

				if (game_id != gid.Stand) {
					node.turn_timeSpr.width = (int)fullWidth;
				} else {
					node.turn_timeSpr.width = 0;
				}

				// Only the local player's timer acts on timeout, and Mng_UI's test_isNoTimer
				// switch suppresses it.
				if (node.pos == my_pos) {

					if (!Mng_UI.instance.test_isNoTimer) {
					
						// A betting timeout sends DIE, disables the buttons, shows the timeout
						// mark in place of the die mark, and counts toward the two-timeout exit
						// below.
						if (node.time_type == Turn_TimeNode.Betting) { // ベッティング

                            BETTING_RES betting_res = new BETTING_RES();
							betting_res.type = BETTING_RES.DIE;


							Mng_TCP.instance.Send (betting_res);
							
							Bet_BtnDisable(true);
							
							user_slotNode[0].timeout.gameObject.SetActive (true);
							user_slotNode[0].die.gameObject.SetActive (false);

							turn_timeOutCnt++;
						} else if (node.time_type == Turn_TimeNode.Sel_Card) {
							
							// A card-pick timeout in the Stand game sends an abandon for each card
							// whose blend overlay is still active, meaning the cards
							// Recv_STAND_ABANDON_CARD_REQ left outside the best pair.
							Transform inst = GameObject.Find("Sel_Card").transform;

							if (game_id == gid.Stand) {
								for (byte i = 0; i < 3; i++) {
									if (inst.FindChild ("Btn_Card" + i).FindChild ("Sprite_Blend").gameObject.activeSelf) {
										
										ABANDON_CARD_RES proto = new ABANDON_CARD_RES();
										proto.type = ABANDON_CARD_RES.Abandon;
										proto.sel = i;
										Mng_TCP.instance.Send (proto);
										
									}
								}
							} else {
								
								// In the other games, the pick handler is called for active card
								// buttons while at least 3 remain by count. With 4 active buttons,
								// the first two are passed to On_ButtonClick_SelCardBP.
								int cnt = 0;
								for (int i = 0; i < inst.childCount; i++) {
									Transform child = inst.GetChild (i);
									if (child.name.Contains ("Card") && child.gameObject.activeSelf) {
										cnt += 1;
									}
								}
								for (int i = 0; i < inst.childCount; i++) {
									Transform child = inst.GetChild (i);
									if (child.name.Contains ("Card") && child.gameObject.activeSelf && cnt >= 3) {
										Mng_Event.instance.On_ButtonClick_SelCardBP (child, null, null);
										cnt -= 1;
									}
								}
							}
							
							Destroy (inst.gameObject);

						} else if (node.time_type == Turn_TimeNode.Cutting) {

							// A cutting timeout sends the currently marked cards as a change, or a
							// pass if none are marked.
							Cutting (null);

						} else if (node.time_type == Turn_TimeNode.Regame_Join) {

							REGAME_JOIN_RES proto = new REGAME_JOIN_RES();
							proto.is_join = 0;
							Mng_TCP.instance.Send (proto);
						}

                        // turn_timeOutCnt is increased only by betting timeouts, so the second one
                        // in this manager's lifetime sends LEAVE_ROOM_REQ.
                        if (turn_timeOutCnt >= 2) {
                            LEAVE_ROOM_REQ proto = new LEAVE_ROOM_REQ();
                            Mng_TCP.instance.Send(proto);
                        }
                    }
				}
				yield break;
			}

			// Example outside game 3: with amount 1.75 of 3.5, the width is fullWidth - fullWidth*0.5,
			// which is half full.
			if (game_id != gid.Stand) {
				node.turn_timeSpr.width = (int)fullWidth - (int)(fullWidth * ((time - amount) / time));
			} else {
				node.turn_timeSpr.width = (int)(fullWidth * ((time - amount) / time));
			}

			// In the Stand game the gauge empties instead of filling: at 1.75 of 3.5 the width is
			// 72 * 0.5 = 36.
			yield return new WaitForSeconds(Wait_Sec(0.05f));
			amount += 0.05f;

			// The turn mark toggles once per counted second, blinking on and off.
			turnAni += 0.05f;
			if (turnAni >= 1.0f) {
				turnAni -= 1f;
				node.turn.gameObject.SetActive(!node.turn.gameObject.activeSelf);
			}

		}


	}



	/// <summary>
	/// Starts a betting turn for proto.position. It updates the call and chip labels, restarts the
	/// timer, and either forces the Stand round-two bet or enables the allowed buttons for the
	/// local player and fires any reserved action.
	/// </summary>
	public IEnumerator Recv_BETTING_REQ(BETTING_REQ proto) {

		// Set first, so that a reserved action fired below through Betting is sent and not
		// reserved again.
		cur_betting = proto.position;

		int rpos = Relative_Pos (proto.position);

		Chip_Call (proto.call_chip);
		user_slotNode [rpos].chip.text = Mng_Util.instance.Chip (proto.chip);
		
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			user_slotNode [i].Turn (false);
		}
		
		StopCoroutine ("Turn_TimeGageCo");

		// On the first turn after betting_cnt 2, a short pause lets earlier animations finish.
		if (proto.betting_cnt > 2 && is_firstTurn) {
			yield return new WaitForSeconds(Wait_Sec(0.7f));
		}
		
		user_slotNode [rpos].Turn (true);
		user_slotNode [rpos].betting.gameObject.SetActive (false);

		Turn_TimeNode node = new Turn_TimeNode ();
		node.pos = proto.position;
		node.time_type = Turn_TimeNode.Betting;
		node.turn_timeSpr = user_slotNode [rpos].turn_time;
		node.turn = user_slotNode [rpos].turn;
		StartCoroutine ("Turn_TimeGageCo", node);
		
		// In a fresh Stand hand, round two is played automatically. The local player bets half if
		// a raise is allowed, else dadang, bing, check, or call in that order; if the player has
		// already raised, the bet is a call. No buttons are shown, and is_firstTurn stays
		// unchanged on this path.
		if (save_DIV_FIRST_CARD.is_regame == 0 && proto.betting_cnt == 2 && game_id == gid.Stand) {

			if (my_pos == proto.position) {
				if (bet_raiseCnt == 0) {

					if (proto.is_possibleRaise == 1) {
						Betting(btn_half.transform);
					} else if (proto.is_possibleDadang == 1) {
						Betting(btn_dadang.transform);
					} else if (proto.is_possibleBing == 1) {
						Betting(btn_bing.transform);
					} else if (proto.is_possibleCheck == 1) {
						Betting(btn_check.transform);
					} else {
						Betting(btn_call.transform);
					}
				} else {
					Betting(btn_call.transform);
				}
			}

			Mng_TCP.instance.Resume ();
			
			yield break;
		}

		if (my_pos == proto.position) {

			Play_SoundGameID("My_Turn");

			// In the Stand game only one of btn_check and btn_dadang stays visible, depending on
			// which action is allowed.
			if (proto.is_possibleDadang == 1) {
                if (game_id == gid.Stand) {
                    btn_check.gameObject.SetActive(false);
                }
                Btn_Enable (btn_dadang, true);
			} else if (proto.is_possibleCheck == 1) {
				
				if (game_id == gid.Stand) {
					btn_dadang.gameObject.SetActive(false);
					btn_check.gameObject.SetActive(true);
				}
				
				// On the first turn, outside Poker, check is enabled only when neither raise nor
				// bing is possible. After the first turn, or in Poker, an allowed check is always
				// enabled.
				if (!is_firstTurn || game_id == gid.Poker) {
					Btn_Enable (btn_check, true);
				} else {
					if (proto.is_possibleRaise == 0 && proto.is_possibleBing == 0) {
						Btn_Enable (btn_check, true);
					} else {
						Btn_Enable (btn_check, false);
					}
				}

			} else {
				// チェック不可
				if (game_id == gid.Stand) {
					btn_dadang.gameObject.SetActive(true);
					btn_check.gameObject.SetActive(false);
				}
			}
			
			// Call and bing share a spot: the allowed one is enabled and the other hidden. If
			// neither is allowed, call is shown but left as it was.
			if (proto.is_possibleCall == 1) {
				btn_bing.gameObject.SetActive(false);
				Btn_Enable (btn_call, true);
			} else if (proto.is_possibleBing == 1) {
				btn_call.gameObject.SetActive(false);
				Btn_Enable (btn_bing, true);
			} else {
				btn_call.gameObject.SetActive(true);
				btn_bing.gameObject.SetActive(false);
			}
			
			// Raise-type buttons follow proto.is_possibleRaise. btn_raise also needs the local
			// is_possibleRaise, which a Btn_Raise bet clears until the next first deal.
			if (proto.is_possibleRaise == 1) {
				
				Btn_Enable (btn_half, true);
				
				if (btn_quter != null) {
					Btn_Enable (btn_quter, true);
				}
				
				if (btn_raise != null) {
					if (is_possibleRaise) {
						Btn_Enable (btn_raise, true);
					}
				}
			}
			
			// Die is disabled on the first turn except under Play_Rule0 or in Poker.
			if (!is_firstTurn || save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule0 || game_id == gid.Poker) {
				Btn_Enable (btn_die, true);
			} else {
				Btn_Enable (btn_die, false);
			}

			// Reserved actions are fired here, each only if the server allows it now. Each call to
			// Betting sends at once, because cur_betting already equals my_pos.
			if (user_slotNode [0].is_betReserved [BETTING_RES.DIE]) {
				Betting (btn_die.transform);
			}
			if (user_slotNode [0].is_betReserved [BETTING_RES.HALF] && proto.is_possibleRaise == 1) {
				Betting (btn_half.transform);
			}
			if (user_slotNode [0].is_betReserved [BETTING_RES.QUARTER] && proto.is_possibleRaise == 1 && btn_quter != null) {
				Betting (btn_quter.transform);
			}
			if (user_slotNode [0].is_betReserved [BETTING_RES.RAISE] && proto.is_possibleRaise == 1 && btn_raise != null) {
				Betting (btn_raise.transform);
			}
			if (user_slotNode [0].is_betReserved [BETTING_RES.CALL] && proto.is_possibleCall == 1) {
				Betting (btn_call.transform);
			}
			if (user_slotNode [0].is_betReserved [BETTING_RES.DDADANG] && proto.is_possibleDadang == 1) {
				Betting (btn_dadang.transform);
			}
		}else if(user_slotNode [0].is_live && !user_slotNode [0].is_betReserved [BETTING_RES.DIE] && game_id == gid.Stand) {
			Btn_Enable (btn_die, true);
		}
		
		is_firstTurn = false;
		
		Mng_TCP.instance.Resume ();
	}

	/// <summary>
	/// Walks the relative slots downward from pos's slot. It returns true when it reaches slot 0 or
	/// below before meeting a live seat, and false at the first live seat in between. For example,
	/// from slot 3 with slot 2 live, it returns false.
	/// </summary>
	bool Is_NextMyTurn(int pos) {
		int rpos = Relative_Pos (pos);
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			rpos--;
			if (rpos <= 0) { // 自分のターンの後
				return true;
			}
			if (user_slotNode [rpos].is_live) {
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Always activates the button object, then sets it to the Normal or Disabled look and enables
	/// or disables the UIButton to match.
	/// </summary>
	void Btn_Enable(UIButton btn, bool isEnable) {
		if (isEnable) {
			btn.gameObject.SetActive(true);
			btn.gameObject.GetComponent<UIButton> ().SetState (UIButtonColor.State.Normal, false);
			btn.gameObject.GetComponent<UIButton> ().enabled = true;
		} else {
			btn.gameObject.SetActive(true);
			btn.gameObject.GetComponent<UIButton> ().SetState (UIButtonColor.State.Disabled, false);
			btn.gameObject.GetComponent<UIButton> ().enabled = false;
		}
	}

	/// <summary>
	/// Reveals every remaining hand one by one, weakest first and the winner last. Each reveal
	/// opens the cards, shows the hand, and plays its voice, with a pause between players.
	/// </summary>
	public IEnumerator Recv_VIEW_CLOSE_CARD(VIEW_CLOSE_CARD proto) {

		// cnt counts the hands still to open, so the pause after the last reveal is skipped.
		int cnt = 0;
		for (int j = 0; j < gid.Max_UserCnt; j++) {
			if (proto.card[j, 0] != G.NOT_USE_CELL) {
				cnt += 1;
			}
		}

		Bet_BtnDisable (false);

		int rank = 0;

		bool[] isCardUse = new bool[3];
		
		bool[] isUsePos = new bool[gid.Max_UserCnt];
		for (byte i = 0; i < gid.Max_UserCnt; i++) {
			isUsePos [i] = false;
		}

		// Each pass picks one seat not yet shown. A pass that finds none (selPos -1) ends the
		// loop.
		for (int j = 0; j < gid.Max_UserCnt; j++) {

			int curRank = 10000;
			int curRankHiNum = 10000;
			int curRankLowNum = 10000;
			int selPos = -1; // none

			// Baduk tie-breaks prefer higher numbers, so its tie values start at -10000. Poker
			// prefers lower numbers and starts at 10000.
			if (game_id == gid.Baduk) {
				curRankHiNum = -10000;
				curRankLowNum = -10000;
			}

			for (byte i = 0; i < gid.Max_UserCnt; i++) {

				if (proto.card [i, 0] != G.NOT_USE_CELL) {

					if (!isUsePos [i]) {

                        bool sel = false;

						if(game_id == gid.Stand) {
							// Stand hands are scored locally from the two open cards, using the
							// two-card path.
							string jokboStr = Get_JokboStand (proto.card [i, 0], proto.card [i, 1], G.NOT_USE_CELL, ref rank, ref isCardUse);
							
							// With winner_pos 100, both "94" hands get 10000 and are revealed
							// after the others.
							if (jokboStr == "94"
							    || jokboStr == "94mung") {
								if (proto.winner_pos == 100) {
									rank = 10000;
								}
							}
							
                            // The winner gets 10000 so it is revealed last. Because of <=, among
                            // equal ranks the later seat index is chosen.
                            if(proto.winner_pos == i) {
                                rank = 10000;
                            }

							if (rank <= curRank) {
								curRank = rank;
								selPos = i;
							}
						} else {
							if(proto.winner_pos == i) {
								rank = 10000;
							}

							// The other games order by the server's rank, lowest first. On equal
							// rank, Poker takes the lower rank_hiNum and then the lower or equal
							// rank_lowNum, while Baduk takes the higher rank_hiNum and then the
							// higher or equal rank_lowNum.
							if(proto.rank[i] < curRank) {
								sel = true;
							} else if(proto.rank[i] == curRank) {

								if(game_id == gid.Poker) { // ポーカー
									
									if(proto.rank_hiNum[i] < curRankHiNum) {
										sel = true;
									} else if(proto.rank_hiNum[i] == curRankHiNum && proto.rank_lowNum[i] <= curRankLowNum) {
										sel = true;
									}
									
								} else {

									if(proto.rank_hiNum[i] > curRankHiNum) {
										sel = true;
									} else if(proto.rank_hiNum[i] == curRankHiNum && proto.rank_lowNum[i] >= curRankLowNum) {
										sel = true;
									}
								}
							}

							if(sel) {
								curRank = proto.rank[i];
								curRankHiNum = proto.rank_hiNum[i];
								curRankLowNum = proto.rank_lowNum[i];
								selPos = i;
							}
						}
					}
				}
			}
			
			if (selPos == -1) {
				break;
			}
			
			isUsePos [selPos] = true;
			
			cnt -= 1;

			int rpos = Relative_Pos (selPos);

			user_slotNode [rpos].Turn (false);

			// Poker takes cards 0, 1 and 6 from the message as entries 0, 1 and 2. Cards 2 to 5
			// reopen the values already held in the slot.
			if (game_id == gid.Poker) {

				user_slotNode[rpos].card[0].Open_CloseCard(proto.card[selPos, 0], selPos, proto.is_rankCard);
				
				user_slotNode[rpos].card[1].Open_CloseCard(proto.card[selPos, 1], selPos, proto.is_rankCard);
				
				user_slotNode[rpos].card[2].Open_CloseCard(user_slotNode[rpos].card[2].div_card, selPos, proto.is_rankCard);
				user_slotNode[rpos].card[3].Open_CloseCard(user_slotNode[rpos].card[3].div_card, selPos, proto.is_rankCard);
				user_slotNode[rpos].card[4].Open_CloseCard(user_slotNode[rpos].card[4].div_card, selPos, proto.is_rankCard);
				user_slotNode[rpos].card[5].Open_CloseCard(user_slotNode[rpos].card[5].div_card, selPos, proto.is_rankCard);
				
				user_slotNode[rpos].card[6].Open_CloseCard(proto.card[selPos, 2], selPos, proto.is_rankCard);

			} else if(game_id == gid.Baduk) {
				for(int i = 0 ; i < 4 ; i++) {
					user_slotNode[rpos].card[i].Open_CloseCard(proto.card[selPos, i], selPos, proto.is_rankCard);
				}
			} else { // game_id == 3
				// The remaining case opens two cards and resets the third slot.
				for(int i = 0 ; i < 2 ; i++) {
					user_slotNode[rpos].card[i].Open_CloseCard(proto.card[selPos, i], selPos, proto.is_rankCard);
				}
				user_slotNode [rpos].card [2].Init ();
			}

			Mng_Sound.instance.Play("Sound/Open");

			Show_Jokbo (selPos, proto.rank_text[selPos]);
			
			// With a jackpot, the winner's voice is skipped here. In the Stand game
			// Show_JackpotWinAni plays it.
			if (proto.is_jackpot == 0) {
				StartCoroutine (Play_SoundJokbo (selPos, proto.winner_pos));
			} else {
				if(selPos != proto.winner_pos) {
					StartCoroutine (Play_SoundJokbo (selPos, proto.winner_pos));
				}
			}

			// Kept so that Show_JackpotWinAni can read winner_pos later.
			save_VIEW_CLOSE_CARD = proto;
			
			if (game_id == gid.Poker) {

				// After a short pause, Poker marks every card whose Sprite_IsUse overlay is not
				// enabled, calling Cutting with its own value.
				yield return new WaitForSeconds(Wait_Sec(0.6f));

				for (int i = 0; i < User_SlotNode.Max_CardNum; i++) {
					if (!user_slotNode [rpos].card [i].transform.FindChild ("Sprite_IsUse").GetComponent<UISprite> ().enabled) {
						
						user_slotNode[rpos].card[i].Cutting(user_slotNode[rpos].card[i].div_card, true);
					}
				}

				if (cnt > 0) {
					yield return new WaitForSeconds(Wait_Sec(0.4f));
				}
			} else {
				if (cnt > 0) {
					yield return new WaitForSeconds(Wait_Sec(1f));
				}
			}
		}

		// Released only after the last hand is open, so the result message waits for the full
		// reveal.
		Mng_TCP.instance.Resume ();
	}

	/// <summary>
	/// Plays the voice or sound for a revealed hand. Stand codes come from the slot's hand sprite
	/// and the other games from its hand text; Play_SoundSex and Play_SoundGameID choose the voice
	/// folder.
	/// </summary>
	IEnumerator Play_SoundJokbo(int pos, int winnerPos) {

		int rpos = Relative_Pos (pos);
		
		if (game_id == gid.Stand) {
			if (user_slotNode[rpos].jokbo.spriteName == "38") {
				Play_SoundSex ("38kwangddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "13") {
				Play_SoundSex ("13kwangddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "18") {
				Play_SoundSex ("18kwangddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "1") {
				Play_SoundSex ("1ddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "10") {
				Play_SoundSex ("jangddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "2") {
				Play_SoundSex ("2ddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "3") {
				Play_SoundSex ("3ddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "4") {
				Play_SoundSex ("4ddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "5") {
				Play_SoundSex ("5ddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "6") {
				Play_SoundSex ("6ddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "7") {
				Play_SoundSex ("7ddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "8") {
				Play_SoundSex ("8ddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "9") {
				Play_SoundSex ("9ddang", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "12") {
				Play_SoundSex ("ali", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "14") {
				Play_SoundSex ("doksa", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "19") {	
				Play_SoundSex ("9ping", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "110") {
				Play_SoundSex ("jangping", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "410") {
				Play_SoundSex ("jangsa", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "46") {
				Play_SoundSex ("sae6", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "9kkeut") {
				Play_SoundSex ("kabo", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "37") {
				// The "37" and "47" codes get their special voice only when that seat won.
				// Otherwise "37" uses the zero voice and "47" the one-count voice.
				if (winnerPos == pos) {
					Play_SoundSex ("ddangjabi", rpos);
				} else {
					Play_SoundSex ("mangtong", rpos);
				}
			} else if (user_slotNode[rpos].jokbo.spriteName == "0") {
				Play_SoundSex ("mangtong", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "1kkeut") {
				Play_SoundSex ("1kkeut", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "2kkeut") {			
				Play_SoundSex ("2kkeut", rpos);			
			} else if (user_slotNode[rpos].jokbo.spriteName == "3kkeut") {			
				Play_SoundSex ("3kkeut", rpos);			
			} else if (user_slotNode[rpos].jokbo.spriteName == "4kkeut") {			
				Play_SoundSex ("4kkeut", rpos);			
			} else if (user_slotNode[rpos].jokbo.spriteName == "5kkeut") {			
				Play_SoundSex ("5kkeut", rpos);			
			} else if (user_slotNode[rpos].jokbo.spriteName == "6kkeut") {			
				Play_SoundSex ("6kkeut", rpos);			
			} else if (user_slotNode[rpos].jokbo.spriteName == "7kkeut") {			
				Play_SoundSex ("7kkeut", rpos);			
			} else if (user_slotNode[rpos].jokbo.spriteName == "8kkeut") {
				Play_SoundSex ("8kkeut", rpos);
			} else if (user_slotNode[rpos].jokbo.spriteName == "94mung") {
				// The "94" codes get their own voice only when winner_pos is 100. Otherwise they
				// use the three-count voice.
				if (winnerPos == 100) {
					Play_SoundSex ("mung94", rpos);
				} else {
					Play_SoundSex ("3kkeut", rpos);
				}
			} else if (user_slotNode[rpos].jokbo.spriteName == "94") {
				if (winnerPos == 100) {
					Play_SoundSex ("94", rpos);
				} else {
					Play_SoundSex ("3kkeut", rpos);
				}
			} else if (user_slotNode[rpos].jokbo.spriteName == "47") {
				if (winnerPos == pos) {
					Play_SoundSex ("amhangasa", rpos);
				} else {
					Play_SoundSex ("1kkeut", rpos);
				}
			}
		} else if (game_id == gid.Baduk) {

			// Baduk plays up to two voices at once, one from the first keyword group and one base
			// voice. The longer base keyword is checked first, because it contains the shorter
			// one.
			if (user_slotNode [rpos].jokbo_text.text.Contains("골프")) {
				Play_SoundGameID ("golf");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("세컨드")) {
				Play_SoundGameID ("second");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("서드")) {
				Play_SoundGameID ("thud");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("메이드")) {
				Play_SoundGameID ("made");
			}
			
			if (user_slotNode [rpos].jokbo_text.text.Contains("투베이스")) {
				Play_SoundGameID ("twobase");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("베이스")) {
				Play_SoundGameID ("base");
			}
			
			// After half a second, the top-card voice is chosen from the first "X]" tag found in
			// the hand text, checked from "A]" through "K]".
			yield return new WaitForSeconds(Wait_Sec(0.5f));
			
			if (user_slotNode [rpos].jokbo_text.text.Contains("A]")) {
				Play_SoundGameID ("top");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("2]")) {
				Play_SoundGameID ("2top");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("3]")) {
				Play_SoundGameID ("3top");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("4]")) {
				Play_SoundGameID ("4top");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("5]")) {
				Play_SoundGameID ("5top");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("6]")) {
				Play_SoundGameID ("6top");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("7]")) {
				Play_SoundGameID ("7top");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("8]")) {
				Play_SoundGameID ("8top");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("9]")) {
				Play_SoundGameID ("9top");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("10]")) {
				Play_SoundGameID ("tentop");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("J]")) {
				Play_SoundGameID ("Jtop");
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("Q]")) {			
				Play_SoundGameID ("Qtop");			
			} else if(user_slotNode [rpos].jokbo_text.text.Contains("K]")) {			
				Play_SoundGameID ("Ktop");			
			}
		} else if (game_id == gid.Poker) {

			// Poker checks the back-straight keyword before the others. Flush excludes straight
			// flush, and royal is checked before straight flush, so longer names win over the
			// words they contain.
			if (user_slotNode [rpos].jokbo_text.text.Contains ("백스트레이트")) {
				Play_SoundGameID ("backstraight");
			} else {
				if (user_slotNode [rpos].jokbo_text.text.Contains ("플러쉬") && !user_slotNode [rpos].jokbo_text.text.Contains ("스트레이트플러쉬")) {
					Play_SoundGameID ("flush");
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("포커")) {
					Play_SoundGameID ("fourcard");
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("마운틴")) {
					Play_SoundGameID ("mountine");
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("탑")) {
					Play_SoundGameID ("nopair");
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("원페어")) {
					Play_SoundGameID ("onepair");
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("풀하우스")) {
					Play_SoundGameID ("fullhouse");
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("로얄스트레이트플러쉬")) {
					Play_SoundGameID ("royal");
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("스트레이트플러쉬")) {
					Play_SoundGameID ("stiple");		
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("트리플")) {
					Play_SoundGameID ("triple");
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("투페어")) {
					Play_SoundGameID ("twopair");
				} else if (user_slotNode [rpos].jokbo_text.text.Contains ("스트레이트")) {
					Play_SoundGameID ("straight");
				}
			}
		}
	}

	/// <summary>
	/// Rank of the last Stand hand announced by Show_DivJokbo. The voice plays again only when the
	/// rank changes. Recv_DIV_FIRST_CARD resets it to -1.
	/// </summary>
	int prev_rank = -1;

	/// <summary>
	/// Shows a seat's hand. In the Stand game it scores the slot's first three cards and returns
	/// the rank. In the other games it displays rankText and returns 0; a null rankText leaves the
	/// display unchanged.
	/// </summary>
	public int Show_Jokbo(int pos, string rankText) {

        int rpos = Relative_Pos(pos);

		if (game_id == gid.Stand) {

			int jokboRank = 0;
			
			bool[] isCardUse = new bool[3];
			
			user_slotNode[rpos].jokbo.gameObject.SetActive(true);

			// A third card of G.NOT_USE_CELL takes the two-card path, which marks cards 0 and 1 as
			// used.
			user_slotNode [rpos].jokbo.spriteName = Get_JokboStand (user_slotNode [rpos].card [0].div_card, user_slotNode [rpos].card [1].div_card, user_slotNode [rpos].card [2].div_card, ref jokboRank, ref isCardUse);
			
			if (pos == my_pos) {
				Jokbo_Info (user_slotNode [rpos].jokbo.spriteName);
			}
			
			// Cards outside the chosen pair are drawn as unused.
			for (int j = 0; j < 3; j++) {
				user_slotNode[rpos].card[j].Show_NotUse(!isCardUse[j]);
			}
			
			return jokboRank;
		} else {
            // String ver
            if (rankText != null) {
                user_slotNode[rpos].jokbo_text.text = rankText;

                // Text containing any of the six listed hand keywords is drawn yellow (253, 253,
                // 3); any other text is drawn white.
                if (rankText.Contains("메이드") ||
                    rankText.Contains("스트레이트") ||
                    rankText.Contains("마운틴") ||
                    rankText.Contains("플러쉬") ||
                    rankText.Contains("풀하우스") ||
                    rankText.Contains("포커")) {
                    user_slotNode[rpos].jokbo_text.color = new Color(253f / 255f, 253f / 255f, 3f / 255f, 1f);
				} else {
					user_slotNode [rpos].jokbo_text.color = new Color (255 / 255f, 255 / 255f, 255 / 255f, 1f);
				}

				if (game_id == gid.Poker && pos == my_pos) {
					Jokbo_Info (rankText);
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Shows the hand picked in the Stand card selection. Each of the local player's first three
	/// cards is drawn as unused unless its value equals useCardIndex[0] or useCardIndex[1].
	/// </summary>
	public void Show_JokboSelCard(string spriteName, byte[] useCardIndex) {

		int rpos = Relative_Pos (my_pos);

		user_slotNode [rpos].jokbo.spriteName = spriteName;

		Jokbo_Info (user_slotNode [rpos].jokbo.spriteName);

		for (int i = 0; i < 3; i++) {
			user_slotNode [rpos].card [i].Show_NotUse (false);

			if (user_slotNode [rpos].card [i].div_card != useCardIndex [0] && user_slotNode [rpos].card [i].div_card != useCardIndex [1]) {
				user_slotNode [rpos].card [i].Show_NotUse (true);
			}
		}
	}


	/// <summary>
	/// Rebuilds a hand in progress, for example after joining mid-game. It sets play state, the pot
	/// and call labels, and each participant's visible cards, boss mark and change badges.
	/// </summary>
	public void Recv_GAME_SITUATION(GAME_SITUATION proto) {

		save_DIV_FIRST_CARD = new DIV_FIRST_CARD ();
		save_DIV_FIRST_CARD.is_regame = proto.is_regame;
		save_DIV_FIRST_CARD.base_chip = proto.base_chip;

		cur_divCnt = proto.cur_divCnt;
		status = PLAY;

        // The pot is restarted with a random 300 to 499 chips as the stack amount. For example,
        // 420 adds 2 to cur_TC[1] and 4 to cur_TC[2].
        Chip_Table(true, proto.table_chip, UnityEngine.Random.Range(300, 500));

        Chip_Call (proto.call_chip);

		for (byte i = 0; i < gid.Max_UserCnt; i++) {
			// A seat takes part if its cur_betting entry is not G.NOT_USE_CELL.
			if (proto.cur_betting [i] != G.NOT_USE_CELL) {

				int rpos = Relative_Pos (i);

				// wait off
				user_slotNode [rpos].wait.gameObject.SetActive (false);

				if (proto.betting_first == i) {
					user_slotNode [rpos].boss.gameObject.SetActive (true);
				}

				for (int j = 0; j < cur_divCnt; j++) {
					
					if (game_id == gid.Poker) {
						// Poker shows cards 2 to 5 from card_div[i, 0..3] and leaves the other
						// dealt slots face down.
						if (j >= 2 && j < 6) {
							user_slotNode [rpos].card [j].Game_Situation (save_ROOM_INFO_RES.play_rule, proto.card_div [i, j - 2]);
						} else {
							user_slotNode [rpos].card [j].Game_Situation (save_ROOM_INFO_RES.play_rule, G.NOT_USE_CELL);
                        }
                    } else if (game_id == gid.Stand) {

                        // In the Stand game, card 0 is open only under Play_Rule1. All other cards
                        // are redrawn face down.
                        if (save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule1) {
                            if (j == 0) {
                                user_slotNode[rpos].card[j].Game_Situation(save_ROOM_INFO_RES.play_rule, proto.card_div[i, 0]);
                            } else {
                                user_slotNode[rpos].card[j].Game_Situation(save_ROOM_INFO_RES.play_rule, G.NOT_USE_CELL);
                            }
                        } else {
                            user_slotNode[rpos].card[j].Game_Situation(save_ROOM_INFO_RES.play_rule, G.NOT_USE_CELL);
                        }
					} else {
						user_slotNode [rpos].card [j].Game_Situation (save_ROOM_INFO_RES.play_rule, G.NOT_USE_CELL);
					}
				}

				// Baduk restores one change badge per finished stage from the matching
				// cutting_status array.
				if (game_id == gid.Baduk) {
					for (int j = 0; j < proto.cutting_step; j++) {

						if (j == 0) {
							Show_CuttingInfo (rpos, j, proto.cutting_status0 [i]);
						} else if (j == 1) {
							Show_CuttingInfo (rpos, j, proto.cutting_status1 [i]);
						} else if (j == 2) {
							Show_CuttingInfo (rpos, j, proto.cutting_status2 [i]);
						}
					}
				}
			}
		}

		// The next Stand first deal plays the school sound once.
		reserve_schoolSnd = true;
	}


	/// <summary>
	/// Plays a clip under Sound/ in the Stand game and under Sound/BP/ otherwise.
	/// </summary>
	public void Play_SoundGameID(string sound) {
		if (game_id == gid.Stand) {
			sound = "Sound/" + sound;
		} else {
			sound = "Sound/BP/" + sound;
		}
		Mng_Sound.instance.Play (sound);
	}


	/// <summary>
	/// Shows one player's betting action: labels, action sprite, all-in mark, chip animation and
	/// voice. After a short pause it switches the action sprite to its small variant.
	/// </summary>
	public IEnumerator Recv_BETTING_RESULT(BETTING_RESULT proto) {
		
		int rpos = Relative_Pos (proto.position);

		user_slotNode [rpos].Turn (false);
		
		user_slotNode [rpos].chip.text = Mng_Util.instance.Chip (proto.chip);
		Chip_Call (proto.call_chip);

		
		user_slotNode [rpos].betting.gameObject.SetActive (true);

		if(proto.type == BETTING_RES.HALF) {
			user_slotNode [rpos].betting.spriteName = "half";
		} else if(proto.type == BETTING_RES.QUARTER) {
			user_slotNode [rpos].betting.spriteName = "quarter";
		} else if(proto.type == BETTING_RES.RAISE) {
			user_slotNode [rpos].betting.spriteName = "raise";
		} else if(proto.type == BETTING_RES.CALL) {
			user_slotNode [rpos].betting.spriteName = "call";
		} else if(proto.type == BETTING_RES.DIE) {
			// A die also marks the slot as not live, which removes it from Get_LiveUserCnt and
			// from the reveal sounds.
			user_slotNode [rpos].Die();
			user_slotNode [rpos].is_live = false;
		} else if(proto.type == BETTING_RES.PPING) {
			user_slotNode [rpos].betting.spriteName = "bbing";
		} else if(proto.type == BETTING_RES.DDADANG) {
			user_slotNode [rpos].betting.spriteName = "ddadang";
		} else if(proto.type == BETTING_RES.CHECK) {
			user_slotNode [rpos].betting.spriteName = "check";
		}
		
		// Only slots with a sprite name get resized, so a die, which sets no name here, is left
		// alone.
		if (user_slotNode [rpos].betting.spriteName != "") {
			user_slotNode [rpos].betting.MakePixelPerfect ();
		}

		// The all-in mark and voice appear once, when the chip count reaches zero or below.
		if(proto.chip <= 0 && !user_slotNode [rpos].allin.gameObject.activeSelf) {
			user_slotNode [rpos].allin.gameObject.SetActive (true);
			if(user_slotNode [rpos].user_info.sex == gid.Male) {
				Mng_Sound.instance.Play ("Sound/BP/M/Allin");
			} else {
				Mng_Sound.instance.Play ("Sound/BP/F/Allin");
			}
            Play_SoundGameID("Expire");
        }

		// In the Stand round-two bet of a fresh hand, the animated amount is replaced by ten times
		// base_chip, so the pile size does not depend on the server value.
		if (save_DIV_FIRST_CARD.is_regame == 0 && proto.betting_roundCnt == 2) {
			if (game_id == gid.Stand && proto.type != BETTING_RES.CHECK && proto.type != BETTING_RES.DIE) {
				proto.betting_chip = save_DIV_FIRST_CARD.base_chip * 10;
			}
		}

		StartCoroutine (Chip_User (rpos, proto.table_chip, proto.betting_chip, proto.type));
		
		//sound
		if (game_id == gid.Stand) {

			// The Stand game uses sex-specific voices with a random variant, with separate sets
			// for regame hands. The other games use one clip per action.
			if (save_DIV_FIRST_CARD.is_regame == 0) {
				if (proto.type == BETTING_RES.HALF) {
					Play_SoundRandSex ("Bet_Half", rpos, 1);
				} else if (proto.type == BETTING_RES.CALL) {
					Play_SoundRandSex ("Bet_Call", rpos, 1);
				} else if (proto.type == BETTING_RES.DIE) {
					Play_SoundRandSex ("Bet_Die", rpos, 2);
				} else if (proto.type == BETTING_RES.PPING) {
					Play_SoundRandSex ("Bet_Ping", rpos, 1);
				} else if (proto.type == BETTING_RES.DDADANG) {
					Play_SoundRandSex ("Bet_Dadang", rpos, 1);
				} else if (proto.type == BETTING_RES.CHECK) {
					Play_SoundRandSex ("Bet_Check", rpos, 1);
				}
			} else {
				if (proto.type == BETTING_RES.HALF) {
					Play_SoundRandSex ("Bet_HalfRe", rpos, 1);
				} else if (proto.type == BETTING_RES.CALL) {
					Play_SoundRandSex ("Bet_CallRe", rpos, 3);
				} else if (proto.type == BETTING_RES.DIE) {
					Play_SoundRandSex ("Bet_DieRe", rpos, 3);
				} else if (proto.type == BETTING_RES.PPING) {
					Play_SoundRandSex ("Bet_PingRe", rpos, 1);
				} else if (proto.type == BETTING_RES.DDADANG) {
					Play_SoundRandSex ("Bet_DadangRe", rpos, 1);
				} else if (proto.type == BETTING_RES.CHECK) {
					Play_SoundRandSex ("Bet_CheckRe", rpos, 1);
				}
			}
		} else {
			if (proto.type == BETTING_RES.HALF) {
				Play_SoundGameID ("Bet_Half0");
			} else if (proto.type == BETTING_RES.CALL) {
				Play_SoundGameID ("Bet_Call0");
			} else if (proto.type == BETTING_RES.DIE) {
				Play_SoundGameID ("Bet_Die0");
			} else if (proto.type == BETTING_RES.PPING) {
				Play_SoundGameID ("Bet_Ping0");
			} else if (proto.type == BETTING_RES.DDADANG) {
				Play_SoundGameID ("Bet_Dadang0");
			} else if (proto.type == BETTING_RES.CHECK) {
				Play_SoundGameID ("Bet_Check0");
			} else if (proto.type == BETTING_RES.QUARTER) {
				Play_SoundGameID ("Bet_Quater0");
			} else if (proto.type == BETTING_RES.RAISE) {
				Play_SoundGameID ("Bet_Raise0");
			}
		}

		// The pause is shorter in the fast Stand round two.
		if (save_DIV_FIRST_CARD.is_regame == 0 && proto.betting_roundCnt == 2) {
			yield return new WaitForSeconds(Wait_Sec(0.2f));
		} else {
			yield return new WaitForSeconds(Wait_Sec(0.3f));
		}

		if (user_slotNode [rpos].betting.spriteName != "") {
			user_slotNode [rpos].betting.spriteName = user_slotNode [rpos].betting.spriteName + "_s";
			user_slotNode [rpos].betting.MakePixelPerfect ();
		}

		{
            // If the local player dies while a card is in the card_zzoigi display, the hidden card
            // is revealed and the hand shown.
            if (proto.position == my_pos && proto.type == BETTING_RES.DIE && user_slotNode[0].card_zzoigi.is_use)
            {
				Show_DivJokbo (true, "");
            }
		}

		Mng_TCP.instance.Resume ();
	}

	/// <summary>
	/// Marks the local player's cards and the main card_zzoigi display as pressed, and records the
	/// current mouse position as their starting point.
	/// </summary>
	public void Card_ZzoigiPress() {

		for (int i = 0; i < User_SlotNode.Max_CardNum; i++) {
			if (user_slotNode [0].card [i] != null) {
				user_slotNode [0].card [i].card_zzoigi.is_pressed = true;
				user_slotNode [0].card [i].card_zzoigi.prev_mousePosition = Input.mousePosition;
			}
		}
		user_slotNode [0].card_zzoigi.is_pressed = true;
		user_slotNode [0].card_zzoigi.prev_mousePosition = Input.mousePosition;
	}

	/// <summary>
	/// Spawns flying chip models from a seat's avatar and updates the pot. A zero amount does
	/// nothing.
	/// </summary>
	IEnumerator Chip_User(int rpos, long tableChip, long chip, byte type) {

		if (chip == 0) {
			yield break;
		}

		int chun = 0;
		int man = 0;
		int uk = 0;

		// The pile bonus is read before the counter increases: calls 0 to 3 add 0 and calls 4 to 7
		// add 1.
		int add = chip_raiseCnt / 4;
		chip_raiseCnt++;

		// A ping, or any amount up to base_chip, sends one small chip. Larger amounts send 1 + add
		// or 2 + add of each of the three chip kinds, since the upper bound of Random.Range is
		// exclusive for ints.
		if (type == BETTING_RES.PPING || chip <= save_DIV_FIRST_CARD.base_chip) {
			chun = 1;
			Play_SoundGameID ("Coin_Ping");
		} else {
			chun = UnityEngine.Random.Range (1 + add, 3 + add);
			man = UnityEngine.Random.Range (1 + add, 3 + add);
			uk = UnityEngine.Random.Range (1 + add, 3 + add);
			Play_SoundGameID ("Coin");
		}

		// The pot stacks grow by the number of chips sent. A tableChip of -1 leaves the pot label
		// alone.
		Chip_Table (false, tableChip, chun + man + uk);

		Vector3 spos = user_slotNode [rpos].user_slot.FindChild ("Sprite_Avatar").position;
		float ox = 0;
		float oy = 0;

		// Each pass spawns at most one chip of each kind, with no yield between passes, so all
		// chips start at the avatar in the same frame. Each User_Chip then moves on its own.
		while (true) {

			if (chun <= 0 && man <= 0 && uk <= 0) {
				yield break;
			}

			if (chun > 0) {
				
				Transform inst = Mng_Model.instance.Get_Model("UI/User_ChipChun", Mng_UI.instance.ui_root);
				
				inst.parent = Mng_UI.instance.ui_root;
				inst.localScale = Vector3.one;
				inst.localPosition = Vector3.zero;
				inst.position = new Vector3 (spos.x + ox, spos.y + oy, spos.z);

				User_Chip node = inst.GetComponent<User_Chip> ();
				node.Create (rpos, User_Chip.Chun);
			}

			if (man > 0) {

				Transform inst = Mng_Model.instance.Get_Model("UI/User_ChipMan", Mng_UI.instance.ui_root);
				
				inst.parent = Mng_UI.instance.ui_root;
				inst.localScale = Vector3.one;
				inst.localPosition = Vector3.zero;
				inst.position = new Vector3 (spos.x + ox, spos.y + oy, spos.z);

				User_Chip node = inst.GetComponent<User_Chip> ();
				node.Create (rpos, User_Chip.Man);
			}

			if (uk > 0) {
				
				Transform inst = Mng_Model.instance.Get_Model("UI/User_ChipUk", Mng_UI.instance.ui_root);
				
				inst.parent = Mng_UI.instance.ui_root;
				inst.localScale = Vector3.one;
				inst.localPosition = Vector3.zero;
				inst.position = new Vector3 (spos.x + ox, spos.y + oy, spos.z);

				User_Chip node = inst.GetComponent<User_Chip> ();
				node.Create (rpos, User_Chip.UK);
			}

			chun -= 1;
			man -= 1;
			uk -= 1;
		}
	}

	/// <summary>
	/// Updates the pot label. The other games write it directly. The Stand game rolls the digits:
	/// each decimal place is shown with random lower digits for three short steps before the next
	/// place settles.
	/// </summary>
	IEnumerator Chip_TableCo(long tableChip) {

		if (game_id != gid.Stand) {
			table_chip.text = Mng_Util.instance.Chip_ChunMan(tableChip, true);
			yield break;
		}

		// Finds the largest power of ten not above the pot, starting at 10^12. A pot under 10 is
		// written as it is.
		long unit = 1000000000000;
		
		long chip = tableChip;

		while (true) {

			if (chip >= unit) {
				break;
			}
			unit /= 10;

			if (unit < 10) {
				table_chip.text = Mng_Util.instance.Chip_Comma (tableChip);
				yield break;
			}
		}

		// Trace for 4500: the search stops at unit 1000, then shows 4000 plus a random amount
		// below 1000 three times, 4500 plus random amounts below 100 and then below 10, and
		// finally exactly 4500 once unit drops under 10.
		while (true) {

			long prevTableChip = 0;
			long curChip = 0;

			for (int i = 0; i < 3; i++) {
				curChip = tableChip - (tableChip % unit);

				// Random.Range with float bounds returns a value below unit, truncated to long
				// here.
				long add = (long)UnityEngine.Random.Range (0f, unit);

				table_chip.text = Mng_Util.instance.Chip_Comma (curChip + add);

				yield return new WaitForSeconds(Wait_Sec(0.05f));
			}

			unit /= 10;
			chip = tableChip - prevTableChip;

			if (unit < 10) {
				table_chip.text = Mng_Util.instance.Chip_Comma (tableChip);
				yield break;
			}
		}
	}

	/// <summary>
	/// Starts the pot label update and grows the chip stacks by addChip. tableChip -1 skips the
	/// label and addChip 0 skips the stacks. isFirst empties the stacks first and, outside the
	/// Stand game, resets the chip sprite names of the six rows.
	/// </summary>
	void Chip_Table(bool isFirst, long tableChip, int addChip) {

		// Restarting by name cancels a roll still running, so only the latest pot value is shown.
		if (tableChip != -1) {
			StopCoroutine ("Chip_TableCo");
			StartCoroutine ("Chip_TableCo", tableChip);
		}
		if (addChip == 0) {
			return;
		}
		
		if (isFirst) {
			for (int i = 0; i < 6; i++) {
				cur_TC [i] = 0;
				for (int j = 0; j < 10; j++) {
					if (table_chipCenter [i, j] != null) {
						table_chipCenter [i, j].gameObject.SetActive (false);
						
						if (game_id != gid.Stand) {
							if (i == 0) {
								table_chipCenter [i, j].spriteName = "Baduki_chip01_1";
							} else if (i == 1) {
								table_chipCenter [i, j].spriteName = "Baduki_chip01_100";
							} else if (i == 2) {
								table_chipCenter [i, j].spriteName = "Baduki_chip02_10";
							} else if (i == 3) {
								table_chipCenter [i, j].spriteName = "Baduki_chip02_1K";
							} else if (i == 4) {
								table_chipCenter [i, j].spriteName = "Baduki_chip03_10";
							} else if (i == 5) {
								table_chipCenter [i, j].spriteName = "Baduki_chip03_1K";
							}
						}
					}
				}
			}
		}

		// Outside the Stand game, later additions count double.
		if (game_id != gid.Stand && !isFirst) {
			addChip = (int)(addChip * 2f);
		}
		
		// addChip is split into decimal digits per stack row. For example, 46 adds 6 to row 0 and
		// 4 to row 1. Rows 2 to 4 get their digit only when addChip is over 100, 1000 and 10000,
		// and row 5 gets the quotient of 100000.
		cur_TC [0] += (addChip % 10);
		cur_TC [1] += ((addChip % 100) / 10);
		if (addChip > 100) {
			cur_TC [2] += ((addChip % 1000) / 100);
		}
		if (addChip > 1000) {
			cur_TC [3] += ((addChip % 10000) / 1000);
		}
		if (addChip > 10000) {
			cur_TC [4] += ((addChip % 100000) / 10000);
		}
		cur_TC [5] += (addChip / 100000);
		
		// A row over 10 gives up 11 chips and carries one to the next row, and its sprites are
		// hidden so the rebuild can redraw them. For example, 12 becomes 1 and the next row gains
		// 1.
		for (int i = 0; i < 5; i++) {
			if (cur_TC [i] > 10) {
				cur_TC [i] -= 11;
				cur_TC [i + 1]++;
				for (int j = 0; j < 10; j++) {
					if (table_chipCenter [i, j] != null) {
						table_chipCenter [i, j].gameObject.SetActive (false);
					}
				}
			}
		}

		// The top row has no carry and is cut back to 9.
		if (cur_TC [5] > 10) {
			cur_TC [5] = 9;
		}
		
		// 構築
		StopCoroutine ("Chip_TableBuildCo");
		// The rebuild restarts so the stacks reflect the new heights.
		StartCoroutine ("Chip_TableBuildCo");
	}

	/// <summary>
	/// Builds the stacks layer by layer. Layer i of row j shows when i is below cur_TC[j], with a
	/// 0.03 s pause per layer.
	/// </summary>
	IEnumerator Chip_TableBuildCo() {
		
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 6; j++) {
				if (i < cur_TC [j]) {
					if (table_chipCenter [j, i] != null) {
						table_chipCenter [j, i].gameObject.SetActive (true);
					}
				}
			}
			
			yield return new WaitForSeconds(Wait_Sec(0.03f));
		}
	}



	/// <summary>
	/// Plays a sex-specific voice with a random suffix from 0 to cnt - 1. For example, cnt 3 picks
	/// one of the names ending in 0, 1 or 2.
	/// </summary>
	void Play_SoundRandSex(string sname, int rpos, int cnt) {
		int rnd = UnityEngine.Random.Range (0, cnt);
		
		Play_SoundSex (sname + rnd, rpos);
	}

	/// <summary>
	/// Chooses the voice folder from the game kind and the seat's sex. For any other game_id, the
	/// name is played as given.
	/// </summary>
	void Play_SoundSex(string sname, int rpos) {

		if (game_id == gid.Stand) {

			if (user_slotNode [rpos].user_info.sex == gid.Male) {
				
				sname = "Sound/M/" + sname;
				
			} else {
				
				sname = "Sound/F/" + sname;
			}

		} else if (game_id == gid.Baduk) {
			// ボード

			if (user_slotNode [rpos].user_info.sex == gid.Male) {
				
				sname = "Sound/BP/M/" + sname;
				
			} else {
				
				sname = "Sound/BP/F/" + sname;
			}

		} else if (game_id == gid.Poker) {
			// ポーカー

			if (user_slotNode [rpos].user_info.sex == gid.Male) {
				
				sname = "Sound/Poker/M/" + sname;
				
			} else {
				
				sname = "Sound/Poker/F/" + sname;
			}
		}

		Mng_Sound.instance.Play (sname);
	}

	/// <summary>
	/// True when the local player's slot holds the room's author account.
	/// </summary>
	public bool I_AmAuthor() {
		if (user_slotNode [0].user_info.account == save_ROOM_INFO_RES.auth_account) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts the result sequence by name, so it runs as a coroutine.
	/// </summary>
	public void Recv_GAME_RESULT(GAME_RESULT proto) {
		StartCoroutine ("Recv_GAME_RESULTCo", proto);
	}

	/// <summary>
	/// ExeQueue化できないactionは直接実行処理します
	/// Resume位置で注意すること！
	/// </summary>
	/// <param name="proto">Proto.</param>
	public IEnumerator Recv_GAME_RESULTCo(GAME_RESULT proto) {

		// 関連のUI削除
		if (GameObject.Find ("Sel_Card") != null) {
			Destroy (GameObject.Find ("Sel_Card"));
		}
		if (inst_selCardOpen != null) {
			Destroy (inst_selCardOpen.gameObject);
		}
		Hide_CardZzoigi();
		Bet_BtnDisable (false);
		// Stops all turn timers and clears the turn marks before the result screen, so no timeout
		// fires during it.
		StopCoroutine ("Turn_TimeGageCo");
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			user_slotNode [i].Turn (false);
		}

		// RESULT stops Recv_ABANDON_CARD_RESULT from acting. Start requests stay off until WAIT is
		// set again at the end.
		status = RESULT;

		yield return new WaitForSeconds(Wait_Sec(1.0f));

		Transform inst = null;
		
		// Only the Stand game has a result popup. Other games skip every popup step, since inst
		// stays null.
		if (game_id == gid.Stand) {
			inst = Mng_Model.instance.Get_Model("UI/Result_Window", Mng_UI.instance.ui_root);
			inst.name = "Pop_Result";
		}

		bool win = false;
		for(int i = 0 ; i < gid.Max_UserCnt ; i++) {

			user_slotNode[i].betting.gameObject.SetActive(false);

			// Winner entries other than G.NOT_USE_CELL hold positions. On a fresh hand each
			// winner's slot plays its win animation, and the popup shows the win amount and the
			// winner's hand.
			if (proto.winner_pos[i] != G.NOT_USE_CELL) {

				int rpos = Relative_Pos (proto.winner_pos[i]);
				
				// 勝利者
				if (proto.is_regame == 0) {
					StartCoroutine (user_slotNode [rpos].Win ());

					if (inst != null) {
						inst.FindChild("Label_Chip").GetComponent<UILabel>().text = Mng_Util.instance.Chip (proto.win_chip[i]);
						int jokboRank = 0;
						bool[] isCardUse = new bool[3];
						inst.FindChild("Sprite_Jokbo").GetComponent<UISprite>().spriteName = Get_JokboStand (user_slotNode [rpos].card [0].div_card, user_slotNode [rpos].card [1].div_card, user_slotNode [rpos].card [2].div_card, ref jokboRank, ref isCardUse);
					}

					if (proto.winner_pos[i] == my_pos) {
						win = true;
					}
				}
			}

			// Any non-zero jokbo_chip is shown on that seat's slot.
			if (proto.jokbo_chip[i] != 0) {
				user_slotNode[Relative_Pos(i)].Jokbo_Chip(proto.jokbo_chip[i]);
			}
		}


		// On a fresh hand the draw sprite is hidden, and so is the hand sprite if at most one
		// player is left. The win or lose sound plays only without a jackpot. A regame shows the
		// draw instead.
		if (proto.is_regame == 0) {
			if(inst != null) {
				inst.FindChild ("Sprite_Draw").gameObject.SetActive(false);
				if(proto.live_userCnt <= 1) {
					inst.FindChild ("Sprite_Jokbo").gameObject.SetActive(false);
				}
			}
			
			if (proto.jackpot_winMoney == 0) {
				if (win) {
                    Play_SoundGameID("Win");
				} else {
                    Play_SoundGameID("Lose");
                }
			}
		} else {
			if(inst != null) {
				inst.FindChild ("Sprite_Jokbo").gameObject.SetActive(false);
			}
			if (proto.jackpot_winMoney == 0 && game_id == gid.Stand) {
				Mng_Sound.instance.Play ("Sound/Draw");
				Mng_Sound.instance.Play ("Sound/F/Re_Game");
			}
		}




		int retRank = 0;
		string retRankStr = "";
		result_log = "";
		// The first part of result_log: one line per player whose chips changed, won or lost. A
		// player who died or held no cards is shown with the die text.
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			if (proto.user_alterChip [i] != 0) {

				int rpos = Relative_Pos (i);
				// The Stand game scores the two open cards again. The other games copy the slot's
				// hand text for live players.
				retRankStr = "다이";

				if (user_slotNode [rpos].card [0].div_card != G.NOT_USE_CELL) {
					if (game_id == gid.Stand) {
						if (user_slotNode [rpos].is_live) {
							Get_JokboStand (user_slotNode [rpos].card [0].div_card, user_slotNode [rpos].card [1].div_card, ref retRank, ref retRankStr);
						}
					} else {
						if (user_slotNode [rpos].is_live) {
							retRankStr = user_slotNode [rpos].jokbo_text.text;
						}
					}
				}
				
				// チップ増減
				if (Get_LiveUserCnt () >= 2) {

					// With two or more live players the line includes the hand. Otherwise it
					// reports only the win, or the die for the losers.
					if (proto.user_alterChip [i] > 0) {
						result_log += "[승] " + user_slotNode [rpos].user_info.nickname + " : " + retRankStr + " 승리하셨습니다.\n";
					} else if (proto.user_alterChip [i] < 0) {
						result_log += "[패] " + user_slotNode [rpos].user_info.nickname + " : " + retRankStr + "\n";
					}

				} else {

					if (proto.user_alterChip [i] > 0) {
						result_log += "[승] " + user_slotNode [rpos].user_info.nickname + "님 승리\n";
					} else if (proto.user_alterChip [i] < 0) {					
						result_log += "[패] " + user_slotNode [rpos].user_info.nickname + " : 다이\n";
					}

				}


			}
		}

		result_log += "--------------------------------------------------------------\n";
		
		// The second part lists each change with its sign and the chip unit. Negative amounts are
		// negated for Chip_Comma and prefixed with '-'.
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			if (proto.user_alterChip [i] != 0) {

				int rpos = Relative_Pos (i);

				if (proto.user_alterChip [i] > 0) {
					result_log += user_slotNode [rpos].user_info.nickname + "님 : " + Mng_Util.instance.Chip_Comma (proto.user_alterChip [i]) + Mng_Util.instance.Chip_Unit () + "\n";
				} else if (proto.user_alterChip [i] < 0) {
					result_log += user_slotNode [rpos].user_info.nickname + "님 : -" + Mng_Util.instance.Chip_Comma (-proto.user_alterChip [i]) + Mng_Util.instance.Chip_Unit () + "\n";
				}
			}
		}


		result_log += "--------------------------------------------------------------\n";

		// The result stays on screen for five seconds, with the jackpot animation running
		// alongside when there is one.
		if (proto.jackpot_winMoney > 0) {
			StartCoroutine(Show_JackpotWinAni (proto.jackpot_winMoney, proto.jackpot_type, inst, proto.winner_pos[0]));
			yield return new WaitForSeconds(Wait_Sec(5f));
		} else {
			yield return new WaitForSeconds(Wait_Sec(5f));
		}

		// Playing slots are cleared and their hand sprite hidden. Seats with a user_chip other
		// than -1 show their new chip count.
		for(int i = 0 ; i < gid.Max_UserCnt ; i++) {
			if (user_slotNode [i].is_play) {
				user_slotNode [i].Clear();
				user_slotNode [i].jokbo.gameObject.SetActive(false);
				user_slotNode [i].is_play = false;
			}
			if (proto.user_chip [i] != -1) {
				user_slotNode [Relative_Pos (i)].chip.text = Mng_Util.instance.Chip (proto.user_chip [i]);
			}
		}

		// A fresh hand empties the pot display and resets the pot and call labels to 0. cur_TC
		// stays as it is until the next first deal rebuilds it with isFirst. A regame keeps the
		// pot.
		if (proto.is_regame == 0) {
			for (int i = 0; i < 6; i++) {
				for(int j = 0 ; j < 10 ; j++) {
                    if (table_chipCenter[i, j] != null) {
                        table_chipCenter[i, j].gameObject.SetActive(false);
                    }
				}
			}
			Chip_Table (false, 0, 0);
			
            Chip_Call(0);

			if (game_id == gid.Poker) {
				Mng_Util.instance.HideZ (spr_jokboPoker.transform);
			}
		}

		// Back to WAIT, so Update_SendGameStartReq resumes its start requests.
		status = WAIT;

		if (inst != null) {
			Destroy (inst.gameObject);
		}

		Mng_Sound.instance.Stop ("Sound/Re_Music");

		Mng_TCP.instance.Resume ();
	}


	/// <summary>
	/// Plays sname with a random suffix from 0 to cnt - 1 and no sex folder.
	/// </summary>
	void Play_SoundRand(string sname, int cnt) {
		int rnd = UnityEngine.Random.Range (0, cnt);

		Mng_Sound.instance.Play (sname + rnd);
	}

	/// <summary>
	/// Plays the jackpot win animation. In the Stand game it hides the result popup and steps
	/// through the nine sprites, styled by jackType. In the other games two sprites alternate while
	/// the amount is shown.
	/// </summary>
	IEnumerator Show_JackpotWinAni(long jackpotWinMoney, int jackType, Transform inst, int winPos) {

		if (game_id == gid.Stand) {
			
			Mng_Sound.instance.Play ("Sound/Jackpot");

			if (game_id == gid.Stand) {

				// Moving the popup far off-screen hides it during the animation without destroying
				// it. Recv_GAME_RESULTCo destroys it later.
				inst.localPosition = new Vector3 (10000, 0, 0);

				// jackType 1, 2 and 3 each set the background and text sprites with fixed
				// positions and sizes. Type 2 uses only four text pieces and moves the fifth
				// off-screen. Any other type keeps the previous sprites.
				if (jackType == 1) {
					jackpot_win [0].spriteName = "jp_38";
					jackpot_win [2].spriteName = "jp_38_tx_01";
					jackpot_win [3].spriteName = "jp_38_tx_02";
					jackpot_win [4].spriteName = "jp_38_tx_03";
					jackpot_win [5].spriteName = "jp_38_tx_04";
					jackpot_win [6].spriteName = "jp_38_tx_05";
					
					jackpot_win [2].transform.localPosition = new Vector3 (-115f, -31, 0);
					jackpot_win [3].transform.localPosition = new Vector3 (-76, -26, 0);
					jackpot_win [4].transform.localPosition = new Vector3 (-22, -31, 0);
					jackpot_win [5].transform.localPosition = new Vector3 (36, -31, 0);
					jackpot_win [6].transform.localPosition = new Vector3 (93, -31, 0);
					
					jackpot_win [2].SetDimensions (34, 50);
					jackpot_win [3].SetDimensions (44, 60);
					jackpot_win [4].SetDimensions (64, 70);
					jackpot_win [5].SetDimensions (56, 64);
					jackpot_win [6].SetDimensions (46, 54);
					
				} else if (jackType == 2) {
					jackpot_win [0].spriteName = "jp_37";
					jackpot_win [2].spriteName = "jp_37_tx_01";
					jackpot_win [3].spriteName = "jp_37_tx_02";
					jackpot_win [4].spriteName = "jp_37_tx_03";
					jackpot_win [5].spriteName = "jp_37_tx_04";
					jackpot_win [6].spriteName = "butt_blind";
					
					jackpot_win [2].transform.localPosition = new Vector3 (-98f, -31, 0);
					jackpot_win [3].transform.localPosition = new Vector3 (-41, -33, 0);
					jackpot_win [4].transform.localPosition = new Vector3 (14, -31, 0);
					jackpot_win [5].transform.localPosition = new Vector3 (73, -31, 0);
					jackpot_win [6].transform.localPosition = new Vector3 (10000, 0, 0);
					
					jackpot_win [2].SetDimensions (56, 64);
					jackpot_win [3].SetDimensions (58, 68);
					jackpot_win [4].SetDimensions (50, 50);
					jackpot_win [5].SetDimensions (46, 54);
					
				} else if (jackType == 3) {
					jackpot_win [0].spriteName = "jp_47";
					jackpot_win [2].spriteName = "jp_47_tx_01";
					jackpot_win [3].spriteName = "jp_47_tx_02";
					jackpot_win [4].spriteName = "jp_47_tx_03";
					jackpot_win [5].spriteName = "jp_47_tx_04";
					jackpot_win [6].spriteName = "jp_47_tx_05";
					
					jackpot_win [2].transform.localPosition = new Vector3 (-115f, -31, 0);
					jackpot_win [3].transform.localPosition = new Vector3 (-64, -32, 0);
					jackpot_win [4].transform.localPosition = new Vector3 (-11, -31, 0);
					jackpot_win [5].transform.localPosition = new Vector3 (43, -31, 0);
					jackpot_win [6].transform.localPosition = new Vector3 (93, -31, 0);
					
					jackpot_win [2].SetDimensions (57, 67);
					jackpot_win [3].SetDimensions (55, 64);
					jackpot_win [4].SetDimensions (49, 49);
					jackpot_win [5].SetDimensions (57, 49);
					jackpot_win [6].SetDimensions (43, 54);
					
				}
				
				// Sprites appear one every 0.2 s. Sprite 1 fades in, sprites 7 and 8 fade out, and
				// at sprite 2 the winner's hand voice starts.
				for (int i = 0; i < 9; i++) {
					jackpot_win [i].gameObject.SetActive (true);
					
					if (i == 1) {
						StartCoroutine (Sprite_Alpha (jackpot_win [i], 0.2f));
					} else if (i == 7 || i == 8) {
						StartCoroutine (Sprite_Alpha (jackpot_win [i], -0.2f));
					} else if (i == 8) {
						jackpot_win [7].gameObject.SetActive (false);
					} else if (i == 2) {
						StartCoroutine (Play_SoundJokbo (winPos, save_VIEW_CLOSE_CARD.winner_pos));
					}
					
					yield return new WaitForSeconds(Wait_Sec(0.2f));
				}

				yield return new WaitForSeconds(Wait_Sec(0.2f));
				
				// After the sequence, sprite 8 is hidden. The rest stay for three seconds and are
				// then hidden.
				jackpot_win [8].gameObject.SetActive (false);
				
				yield return new WaitForSeconds(Wait_Sec(3f));
				
				for (int i = 0; i < 9; i++) {
					jackpot_win [i].gameObject.SetActive (false);
				}
			}
		} else {
			
			Mng_Sound.instance.Play ("Sound/BP/Jackpot");
			
			Mng_Util.instance.Show (jackpot_win [0].transform);
			Mng_Util.instance.Show (jackpot_win [1].transform);
			label_jackpotWin.text = Mng_Util.instance.Chip_Comma (jackpotWinMoney);
			
			// Five cycles of half a second on each sprite take five seconds, matching the wait in
			// Recv_GAME_RESULTCo.
			for (int i = 0; i < 5; i++) {
				jackpot_win [0].gameObject.SetActive (true);
				jackpot_win [1].gameObject.SetActive (false);
				yield return new WaitForSeconds(Wait_Sec(0.5f));
				jackpot_win [1].gameObject.SetActive (true);
				jackpot_win [0].gameObject.SetActive (false);
				yield return new WaitForSeconds(Wait_Sec(0.5f));
			}
			
			jackpot_win [1].gameObject.SetActive (false);
			jackpot_win [0].gameObject.SetActive (false);
			
			label_jackpotWin.text = "";
		}
	}


	/// <summary>
	/// Shows chat. Plain chat scrolls the chat label. Macro messages float a Macro_Text and play
	/// the voice matching the exact message.
	/// </summary>
	public void Recv_CHAT_RES(CHAT_RES proto) {

		if (!is_enterRoom) { // 退場中
			return;
		}

		if (proto.type == CHAT_REQ.Chat) {
			// Drops everything up to the first newline and appends the new line, so the number of
			// lines stays the same. "a\nb\nc" becomes "b\nc\naccount:message". Without a newline,
			// IndexOf gives -1 and the whole text is kept.
			label_chat.text = label_chat.text.Substring(label_chat.text.IndexOf("\n") + 1);
			label_chat.text += "\n" + proto.account + ":" + proto.message;
		} else {

			Transform inst = Mng_Model.instance.Get_Model("UI/Macro_Text", Mng_UI.instance.ui_root);
			
			// Alternates colors: the first macro keeps the prefab color, the second is yellow, and
			// so on.
			if (macro_colorYellow) {
				inst.GetComponentInChildren<UILabel> ().color = new Color (253f / 255f, 253f / 255f, 3f / 255f);
			}
			macro_colorYellow = !macro_colorYellow;

			Macro_Text mt = inst.GetComponent<Macro_Text> ();
			mt.Create (proto.account + ":" + proto.message);
			
			// 性別チェック
			string sexHead = "M/";
			for (byte i = 0; i < gid.Max_UserCnt; i++) {
				if (Mng_TCP.instance.user_infos.ContainsKey (i)) {
					USER_INFO_RES user_info = null;
					Mng_TCP.instance.user_infos.TryGetValue (i, out user_info);
					if (user_info != null && user_info.nickname == proto.account) {
						if (user_info.sex == gid.Male) {
							sexHead = "M/";
						} else {
							sexHead = "F/";
						}
						break;
					}
				}
			}


			// The voice folder uses the sex of the seated player whose nickname equals
			// proto.account, with male as the default. Messages not in the list play no voice.
			if (instance.game_id == gid.Stand) {

				if (proto.message == "날새겠다.") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro0");
				} else if (proto.message == "시간없다.") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro1");
				} else if (proto.message == "봤나?! ㅋㅋ") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro2");
				} else if (proto.message == "아.. 신발끈~") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro3");
				} else if (proto.message == "똑바로 돌려봐라") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro4");
				} else if (proto.message == "패 좀 잘 섞어봐라") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro5");
				} else if (proto.message == "아깝다~") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro6");
				} else if (proto.message == "무이 10판!") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro7");
				} else if (proto.message == "무이 20판!") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro8");
				} else if (proto.message == "한시간만 연장") {
					Mng_Sound.instance.Play ("Sound/" + sexHead + "Macro9");
				}

			} else {

				// Outside the Stand game, macro_type 1 selects a second voice set, and any other
				// value the first.
				string type = "0/";
				if (proto.macro_type == 1) {
					type = "1/";
				}

				// ボード/ポーカー
				if (proto.message == "어서오세요~") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro0");
				} else if (proto.message == "잘하는데~") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro1");
				} else if (proto.message == "괜찮은데!") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro2");
				} else if (proto.message == "바로 이거야!!") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro3");
				} else if (proto.message == "되는게 없네..") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro4");
				} else if (proto.message == "속터져") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro5");
				} else if (proto.message == "졸려오는군..") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro6");
				} else if (proto.message == "지루하네") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro7");
				} else if (proto.message == "쭈욱 가볼까!") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro8");
				} else if (proto.message == "먹튀금지") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro9");
				} else if (proto.message == "빨리 좀 하라구!!") {
					Mng_Sound.instance.Play ("Sound/BP/" + sexHead + type + "Macro10");
				}
			}
		}
	}

	/// <summary>
	/// Disables every action button and gives it the Disabled look. Optional buttons are
	/// null-checked. Reservations are cleared only when initBetReserv is true.
	/// </summary>
	void Bet_BtnDisable(bool initBetReserv) {
		btn_check.enabled = false;
		btn_half.enabled = false;
		if (btn_quter != null) {
			btn_quter.enabled = false;
		}
		if (btn_raise != null) {
			btn_raise.enabled = false;
		}
		btn_bing.enabled = false;
		btn_dadang.enabled = false;
		btn_call.enabled = false;
		btn_die.enabled = false;
		
		if (btn_change != null) {
			btn_change.enabled = false;
		}
		if (btn_pass != null) {
			btn_pass.enabled = false;
		}
		
		btn_check.SetState (UIButtonColor.State.Disabled, false);
		btn_half.SetState (UIButtonColor.State.Disabled, false);
		if (btn_quter != null) {
			btn_quter.SetState (UIButtonColor.State.Disabled, false);
		}
		if (btn_raise != null) {
			btn_raise.SetState (UIButtonColor.State.Disabled, false);
		}
		btn_bing.SetState (UIButtonColor.State.Disabled, false);
		btn_dadang.SetState (UIButtonColor.State.Disabled, false);
		btn_call.SetState (UIButtonColor.State.Disabled, false);
		btn_die.SetState (UIButtonColor.State.Disabled, false);
		
		if (btn_change != null) {
			btn_change.SetState (UIButtonColor.State.Disabled, false);
		}
		if (btn_pass != null) {
			btn_pass.SetState (UIButtonColor.State.Disabled, false);
		}

		if (initBetReserv) {
			Init_BetReserv();
		}
	}

	/// <summary>
	/// Clears the local player's reservation flags for all ten bet types.
	/// </summary>
	void Init_BetReserv() {

		for (int i = 0; i < 10; i++) {
			user_slotNode [0].is_betReserved [i] = false;
		}
	}



	/// <summary>
	/// Runs the Stand jackpot sprite sequence without setup or sound, holding for two seconds
	/// before hiding all nine sprites.
	/// </summary>
	IEnumerator Test_Co() {

		for (int i = 0; i < 9; i++) {
			jackpot_win [i].gameObject.SetActive (true);

			if (i == 1) {
				StartCoroutine (Sprite_Alpha(jackpot_win [i], 0.2f));
			} else if (i == 7 || i == 8) {
				StartCoroutine (Sprite_Alpha(jackpot_win [i], -0.2f));
			} else if (i == 8) {
				jackpot_win [7].gameObject.SetActive(false);
			}

			yield return new WaitForSeconds(Wait_Sec(0.2f));
		}
		
		yield return new WaitForSeconds(Wait_Sec(0.2f));

		jackpot_win [8].gameObject.SetActive(false);

		yield return new WaitForSeconds(Wait_Sec(2f));

		for (int i = 0; i < 9; i++) {
			jackpot_win [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Fades a sprite in from 0 when os is positive, or out from 1 otherwise, adding os every 0.1
	/// s. It stops at the bound or as soon as the sprite's object is inactive.
	/// </summary>
	public IEnumerator Sprite_Alpha(UISprite spr, float os) {

		if (os > 0) {
			spr.alpha = 0f;

			while (true) {
				spr.alpha += os;
				if (spr.alpha >= 1 || !spr.gameObject.activeSelf) {
					yield break;
				}
				yield return new WaitForSeconds(Wait_Sec(0.1f));
			}
		} else {
			spr.alpha = 1.0f;
			while (true) {
				spr.alpha += os;
				if (spr.alpha <= 0 || !spr.gameObject.activeSelf) {
					yield break;
				}
				yield return new WaitForSeconds(Wait_Sec(0.1f));
			}
		}
	}


	#region BtnEvent

	/// <summary>
	/// Sends the local player's card change and ends the change turn. A null t (timer timeout) or
	/// Btn_Change sends the cards marked for cutting; any other button, such as Btn_Pass, sends
	/// four G.NOT_USE_CELL entries, a pass.
	/// </summary>
	public void Cutting(Transform t) {
		CHANGE_TRUMP_RES res = new CHANGE_TRUMP_RES ();
		res.change_trump [0] = G.NOT_USE_CELL;
		res.change_trump [1] = G.NOT_USE_CELL;
		res.change_trump [2] = G.NOT_USE_CELL;
		res.change_trump [3] = G.NOT_USE_CELL;

		if (t == null || t != null && t.name == "Btn_Change") {
		
			for (int i = 0; i < 4; i++) {
				if (user_slotNode [0].card [i].cutting_card != G.NOT_USE_CELL) {
					res.change_trump [i] = user_slotNode [0].card [i].cutting_card;
				}
			}
		}
		
		// The timer is stopped after sending, so a late timeout cannot send a second change.
		Mng_TCP.instance.Send (res);
		
		StopCoroutine ("Turn_TimeGageCo");
		
		Bet_BtnDisable (true);
		Cutting_BtnSwitch (false);
	}


	/// <summary>
	/// Handles a betting button. Outside the local player's turn the action is stored as a
	/// reservation for Recv_BETTING_REQ to fire. On the local player's turn it is sent at once.
	/// </summary>
	public void Betting(Transform t) {

        if (cur_betting != my_pos) {
            // 予約
            if (t.name == "Btn_Half") {
                user_slotNode[0].is_betReserved[BETTING_RES.HALF] = true;
            } else if (t.name == "Btn_Quter") {
                user_slotNode[0].is_betReserved[BETTING_RES.QUARTER] = true;
            } else if (t.name == "Btn_Raise") {
                user_slotNode[0].is_betReserved[BETTING_RES.RAISE] = true;
            } else if (t.name == "Btn_Check") {
                user_slotNode[0].is_betReserved[BETTING_RES.CHECK] = true;
            } else if (t.name == "Btn_Call") {
                user_slotNode[0].is_betReserved[BETTING_RES.CALL] = true;
            } else if (t.name == "Btn_DDadang") {
                user_slotNode[0].is_betReserved[BETTING_RES.DDADANG] = true;
            } else if (t.name == "Btn_Die") {
                user_slotNode[0].is_betReserved[BETTING_RES.DIE] = true;
            } else if (t.name == "Btn_PPing") {
                user_slotNode[0].is_betReserved[BETTING_RES.PPING] = true;
            }
            // After a reservation all buttons are disabled, so only one reservation is entered per
            // turn, but the stored flags are kept.
            Bet_BtnDisable(false);
        }else {
			BETTING_RES betting_res = new BETTING_RES();
			
			if(t.name == "Btn_Half") {
				betting_res.type = BETTING_RES.HALF;
				// Half, quarter, raise and dadang count as raises for the forced Stand round-two
				// bet in Recv_BETTING_REQ.
				bet_raiseCnt++;
			} else if(t.name == "Btn_Quter") {
				betting_res.type = BETTING_RES.QUARTER;
				bet_raiseCnt++;
			} else if(t.name == "Btn_Raise") {
				betting_res.type = BETTING_RES.RAISE;
				bet_raiseCnt++;
				// A Btn_Raise bet blocks btn_raise until the next first deal.
				is_possibleRaise = false;
			} else if(t.name == "Btn_Check") {
				betting_res.type = BETTING_RES.CHECK;
			} else if(t.name == "Btn_Call") {
				betting_res.type = BETTING_RES.CALL;
				bet_call = 1;
			} else if(t.name == "Btn_DDadang") {
				betting_res.type = BETTING_RES.DDADANG;
				bet_raiseCnt++;
			} else if(t.name == "Btn_Die") {
				betting_res.type = BETTING_RES.DIE;
            } else if(t.name == "Btn_PPing") {
                betting_res.type = BETTING_RES.PPING;
			}
			
			// The timer is stopped after sending and the buttons are disabled, and the
			// reservations are cleared.
			Mng_TCP.instance.Send (betting_res);
			
			StopCoroutine ("Turn_TimeGageCo");
			
			Bet_BtnDisable (true);
		}
	}

	#endregion



	/// <summary>
	/// Applies room info: it marks the author's seat, shows the base chip, and in the Stand game
	/// shows the card count of the rule and moves the local timeout mark. The info is saved only at
	/// the end.
	/// </summary>
	public void Recv_ROOM_INFO_RES(ROOM_INFO_RES proto) {

		if (!is_enterRoom) { // 退場中
			return;
		}

		for (byte i = 0; i < gid.Max_UserCnt; i++) {
			if (Mng_TCP.instance.user_infos.ContainsKey (i)) {
				
				int rpos = Relative_Pos(i);
				
				// The author mark moves to whichever seated user has auth_account.
				user_slotNode [rpos].author.gameObject.SetActive (false);
				
				if (user_slotNode [rpos].user_info.account == proto.auth_account) {
					user_slotNode [rpos].author.gameObject.SetActive (true);
				}
			}
		}

		GameObject.Find ("Label_RoomInfoChip").GetComponent<UILabel> ().text = Mng_Util.instance.Chip(proto.base_chip);

		if (game_id == gid.Stand) {
			// Play_Rule0 shows 2 with the card suffix and puts the local timeout mark at x 165.
			// Any other rule shows 3 and puts it at x 129.
			if (proto.play_rule == ROOM_INFO_RES.Play_Rule0) {
				GameObject.Find ("Label_RoomInfoRule").GetComponent<UILabel> ().text = 2 + "장";
				user_slotNode [0].timeout.transform.localPosition = new Vector3 (165, user_slotNode [0].timeout.transform.localPosition.y, user_slotNode [0].timeout.transform.localPosition.z);
			} else {
				GameObject.Find ("Label_RoomInfoRule").GetComponent<UILabel> ().text = 3 + "장";
				user_slotNode [0].timeout.transform.localPosition = new Vector3 (129, user_slotNode [0].timeout.transform.localPosition.y, user_slotNode [0].timeout.transform.localPosition.z);
			}
		}
		
		save_ROOM_INFO_RES = proto;
	}


	/// <summary>
	/// Shows the local player's hand. When isHiddenOpen is set it also closes the card_zzoigi
	/// display, and in Baduk it rearranges the changed cards. In the Stand game the voice plays for
	/// a rank of 60 or more that differs from the last one.
	/// </summary>
	public void Show_DivJokbo(bool isHiddenOpen, string rankText) {

		if (game_id == gid.Stand) {

			int jokboRank = Show_Jokbo (my_pos, null);
			
			// For example, two same-month cards of month 5 give rank 65. The voice plays once, and
			// not again until the rank changes.
			if (jokboRank >= 60 && prev_rank !=jokboRank) {
				Play_SoundRandSex ("Assa", Relative_Pos (my_pos), 3);
			}
			prev_rank = jokboRank;

		} else {
			Show_Jokbo(my_pos, rankText);
		}

		if (isHiddenOpen) {
            
            Hide_CardZzoigi();
			
			if (game_id == gid.Baduk) {
				StartCoroutine (Arrange_ChangeCard (save_MyCHANGE_TRUMP_RESULT, 0f, false, 1));
			}
		}
	}


	/// <summary>
	/// Only the isShowCuttingCard path has an effect: it shows the result's cutting_trump marks
	/// again on the local player's cards after one second.
	/// </summary>
	IEnumerator Arrange_ChangeCard(CHANGE_TRUMP_RESULT proto, float delay, bool isShowCuttingCard, int changeNum) {
		
		if (isShowCuttingCard) {
			StartCoroutine (Show_CuttingTrump (proto.cutting_trump, 1.0f));
            yield break;
        }
    }


    /// <summary>
    /// Closes the main card_zzoigi display with Hide(true), and every per-card display with
    /// Hide(false).
    /// </summary>
    private void Hide_CardZzoigi() {
		
		user_slotNode [0].card_zzoigi.Hide (true);

		for (int i = 0; i < User_SlotNode.Max_CardNum; i++) {
			if (user_slotNode[0].card[i] != null) {
                user_slotNode[0].card[i].card_zzoigi.Hide(false);
            }
		}
	}


	/// <summary>
	/// Deals one more card to each live seat, starting from the position in first_pos. The local
	/// player's card may go to the card_zzoigi display; the deal count is advanced and the round's
	/// betting counters reset.
	/// </summary>
	public IEnumerator Recv_DIV_CARD(DIV_CARD proto) {

		// During a resume, a card-pick window left from an earlier step is removed.
		if (Mng_TCP.instance.resumed_recvProto != -1) {
			if (GameObject.Find ("Sel_Card") != null) {
				Destroy (GameObject.Find ("Sel_Card"));
			}
		}
		
		byte divPos = proto.first_pos;

		byte bossPos = proto.first_pos;

		// Poker packs two seats into first_pos. The ones digit is where dealing starts and the
		// tens digit is the new boss. For example, 31 deals from seat 1 and marks seat 3.
		if (game_id == gid.Poker) {

			divPos = (byte)(proto.first_pos % 10);
			bossPos = (byte)(proto.first_pos / 10);

		}

		// Visits all seats once, wrapping at gid.Max_UserCnt. Seats whose is_live is not 1 are
		// skipped.
		for(int j = 0 ; j < gid.Max_UserCnt ; j++) {
			if (proto.is_live [divPos] == 1) {

				int rpos = Relative_Pos (divPos);

				if (divPos == my_pos) {

					// Under Stand Play_Rule1, the existing cards are rearranged before the new one
					// is added. The local player rearranges cards 0 and 1, other players only card
					// 1.
					if (save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule1 && game_id == gid.Stand) {
						user_slotNode [rpos].card [0].Stand_DivArrange ();
						user_slotNode [rpos].card [1].Stand_DivArrange ();
					}

					// The new card goes into slot cur_divCnt, which Recv_DIV_FIRST_CARD and
					// earlier deals have advanced.
					user_slotNode [rpos].card [cur_divCnt].Div (proto.div [divPos], save_ROOM_INFO_RES.play_rule, true);
                    if (game_id == gid.Stand)
                    {
                        yield return new WaitForSeconds(Wait_Sec(Mng_UI.instance.test_divSpeed));
                    }
                    else
                    {
                        yield return new WaitForSeconds(Wait_Sec(Mng_UI.instance.test_divSpeedBP));
                    }
					
					bool cardzzoigi = false;

					if (game_id == gid.Stand) {
						
						// The card goes to the card_zzoigi display in the Stand game when it is
						// the third card under Play_Rule1 or the second under Play_Rule0, and in
						// Poker when cur_divCnt equals Poker_HiddenCardNum.
						if (cur_divCnt == 2 && save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule1 || cur_divCnt == 1 && save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule0) {
							cardzzoigi = true;
						}

					} else if (game_id == gid.Poker) { // ポーカー

						if (cur_divCnt == Poker_HiddenCardNum) {
							cardzzoigi = true;
						}
					}

					if (cardzzoigi) {

						user_slotNode [0].card_zzoigi.Show_ZzoigiCard (proto.div [divPos], proto.rank_text[divPos]);
						user_slotNode [0].card [cur_divCnt].card_zzoigi.Show_ZzoigiDivCard (proto.div [divPos], proto.rank_text[divPos]);
						if (game_id != gid.Baduk) {
							Play_SoundGameID ("Hidden_Card");
						}
					} else {

						// A card shown at once updates the hand display immediately.
						Show_DivJokbo (false, proto.rank_text[divPos]);
					}

				} else {

					if (save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule1 && game_id == gid.Stand) {
						user_slotNode [rpos].card [1].Stand_DivArrange ();
					}

					user_slotNode [rpos].card [cur_divCnt].Div (proto.div [divPos], save_ROOM_INFO_RES.play_rule, true);
                    if (game_id == gid.Stand)
                    {
                        yield return new WaitForSeconds(Wait_Sec(Mng_UI.instance.test_divSpeed));
                    }
                    else
                    {
                        yield return new WaitForSeconds(Wait_Sec(Mng_UI.instance.test_divSpeedBP));
                    }

					// Poker shows every opponent's hand text after each card.
					if (game_id == gid.Poker) {
						
						Show_Jokbo (divPos, proto.rank_text[divPos]);
					}
				}
			}

			divPos++;
			if (divPos >= gid.Max_UserCnt) {
				divPos = 0;
			}
		}

		// cur_divCnt is advanced after the loop, so every seat in this round writes to the same
		// slot index.
		cur_divCnt++;
		bet_raiseCnt = 0;
		bet_call = 0;

		// Poker moves the boss mark to bossPos, then pauses briefly in the early rounds: up to 4
		// dealt cards under Play_Rule0, up to 5 under Play_Rule1.
		if (game_id == gid.Poker) {
			
			for (byte i = 0; i < gid.Max_UserCnt; i++) {
				
				int rpos = Relative_Pos (i);
				
				if (i == bossPos) {
					user_slotNode [rpos].boss.gameObject.SetActive (true);
				} else {
					user_slotNode [rpos].boss.gameObject.SetActive (false);
				}
			}
			
			if((save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule0 && cur_divCnt <= 4) || 
				(save_ROOM_INFO_RES.play_rule == ROOM_INFO_RES.Play_Rule1 && cur_divCnt <= 5)) {
				yield return new WaitForSeconds(Wait_Sec(0.25f));
			}
			
		}

		// The new round starts with buttons disabled and reservations cleared before the next turn
		// message.
		Bet_BtnDisable (true);

		Mng_TCP.instance.Resume ();

	}


	/// <summary>
	/// Starts the Stand card pick. The local live player gets a three-card window with the best
	/// pair preselected. Every live seat gets a Sel_Card timer, and the local timeout abandons the
	/// unpicked card.
	/// </summary>
	public void Recv_STAND_ABANDON_CARD_REQ(STAND_ABANDON_CARD_REQ proto) {

		Bet_BtnDisable (false);

		// The pick window is built only when the local player is live in this message.
		if (proto.is_live [my_pos] == 1) {

			Transform inst = Mng_Model.instance.Get_Model("UI/Sel_Card", Mng_UI.instance.ui_root);
			inst.name = "Sel_Card";

			EventDelegate eventDele = new EventDelegate(Mng_Event.instance, "On_ButtonClick_SelCard");
			
			int rpos = Relative_Pos (my_pos);

			UIButton btn = null;
			for (int i = 0; i < 3; i++) {
				btn = inst.FindChild ("Btn_Card" + i).GetComponent<UIButton> ();
				
				eventDele.parameters [0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_Card" + i), typeof(Transform));
				EventDelegate.Add (btn.onClick, eventDele);

				inst.FindChild ("Btn_Card" + i).GetComponent<UISprite> ().spriteName = 
					btn.pressedSprite = 
						btn.hoverSprite = 
							btn.normalSprite = Card.Get_CardSprName (user_slotNode [rpos].card [i].div_card, true);
			}
			
			int jokboRank = 0;
			
			bool[] isCardUse = new bool[3];
			
			// The window shows the sprite of the best pair from the three cards.
			inst.FindChild ("Sprite_Jokbo").GetComponent<UISprite> ().spriteName = Get_JokboStand (user_slotNode [rpos].card [0].div_card, user_slotNode [rpos].card [1].div_card, user_slotNode [rpos].card [2].div_card, ref jokboRank, ref isCardUse);

			// Cards in the best pair lose their blend overlay. A timeout in Turn_TimeGageCo
			// abandons each card whose overlay is still on.
			for (byte i = 0; i < 3; i++) {
				if (isCardUse[i]) {
					inst.FindChild ("Btn_Card" + i).FindChild ("Sprite_Blend").gameObject.SetActive (false);
				}
			}


			// A card still in the card_zzoigi display is revealed first, so the pick uses visible
			// cards.
			if (user_slotNode [0].card_zzoigi.is_use) {
				
				Show_DivJokbo (true, "");
			}
		}

		// Every timer is stopped and every turn mark cleared before one timer is started per live
		// seat. These timers run at the same time, but only the local player's timer acts on
		// timeout.
		StopCoroutine ("Turn_TimeGageCo");
		for(byte i = 0 ; i < gid.Max_UserCnt ; i++) {
			user_slotNode[Relative_Pos (i)].Turn(false);
			if(proto.is_live[i] == 1) {
				
				int rpos = Relative_Pos (i);
				
				user_slotNode[rpos].Turn (true);
				
				Turn_TimeNode node = new Turn_TimeNode ();
				node.pos = i;
				node.time_type = Turn_TimeNode.Sel_Card;
				node.turn_timeSpr = user_slotNode [rpos].turn_time;
				node.turn = user_slotNode [rpos].turn;
				StartCoroutine ("Turn_TimeGageCo", node);
			}
		}
		Mng_TCP.instance.Resume ();
	}

	/// <summary>
	/// Counts slots marked live. A die in Recv_BETTING_RESULT removes a seat from the count, and
	/// each first deal rebuilds it.
	/// </summary>
	int Get_LiveUserCnt() {
		int liveCnt = 0;
		for (byte i = 0; i < gid.Max_UserCnt; i++) {
			if (user_slotNode [i].is_live) {
				liveCnt++;
			}
		}
		return liveCnt;
	}


	/// <summary>
	/// Opens the kick-out vote popup for the named player. Agree, disagree and the optional close
	/// button call On_ButtonClick_KickOut with their own Transform.
	/// </summary>
	public void Recv_VOTE_KICKOUT_REQ(VOTE_KICKOUT_REQ proto) {

		Transform inst = Mng_Model.instance.Get_Model("UI/Kick_Out", Mng_UI.instance.ui_root);
		inst.FindChild ("Label_NickName").GetComponent<UILabel> ().text = proto.nickname + "님의";

		EventDelegate eventDele = new EventDelegate(Mng_Event.instance, "On_ButtonClick_KickOut");
		
		eventDele.parameters [0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_Agree"), typeof(Transform));
		EventDelegate.Add (inst.FindChild ("Btn_Agree").GetComponent<UIButton> ().onClick, eventDele);
		
		eventDele.parameters [0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_DisAgree"), typeof(Transform));
		EventDelegate.Add (inst.FindChild ("Btn_DisAgree").GetComponent<UIButton> ().onClick, eventDele);
		
		if (inst.FindChild ("Btn_X") != null) {
			eventDele.parameters [0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_X"), typeof(Transform));
			EventDelegate.Add (inst.FindChild ("Btn_X").GetComponent<UIButton> ().onClick, eventDele);
		}
	}


	/// <summary>
	/// Opens the invitation popup with the inviter's account, nickname, chips, avatar, room title
	/// and base chip. Agree, disagree and close call On_ButtonClick_InviteAgree with their own
	/// Transform.
	/// </summary>
	public void Recv_USER_AGREE_INVITE_REQ(USER_AGREE_INVITE_REQ proto) {
		Transform inst = Mng_Model.instance.Get_Model("UI/Invite_Agree", Mng_UI.instance.ui_root);
		inst.FindChild ("Label_ID").GetComponent<UILabel> ().text = proto.account;
		inst.FindChild ("Label_NickName").GetComponent<UILabel> ().text = proto.nickname;
		inst.FindChild ("Label_Chip").GetComponent<UILabel> ().text = Mng_Util.instance.Chip (proto.chip);
		inst.FindChild ("Label_RoomTitle").GetComponent<UILabel> ().text = proto.title;
		inst.FindChild ("Label_BaseChip").GetComponent<UILabel> ().text = Mng_Util.instance.Chip (proto.base_chip);

		Mng_Util.instance.Show_Avatar (inst.FindChild ("Sprite_Avatar").GetComponent<UISprite> (), proto.sex);
		
		EventDelegate eventDele = new EventDelegate(Mng_Event.instance, "On_ButtonClick_InviteAgree");
		
		eventDele.parameters [0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_Agree"), typeof(Transform));
		EventDelegate.Add (inst.FindChild ("Btn_Agree").GetComponent<UIButton> ().onClick, eventDele);
		
		eventDele.parameters [0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_DisAgree"), typeof(Transform));
		EventDelegate.Add (inst.FindChild ("Btn_DisAgree").GetComponent<UIButton> ().onClick, eventDele);
		
		eventDele.parameters [0] = Mng_Event.instance.MakeParameter (inst.FindChild ("Btn_X"), typeof(Transform));
		EventDelegate.Add (inst.FindChild ("Btn_X").GetComponent<UIButton> ().onClick, eventDele);
	}

	/// <summary>
	/// Applies a card pick or discard from one player. Ignored unless status is PLAY. Mng_TCP is
	/// paused while the cards are updated and resumed at the end.
	/// </summary>
	public void Recv_ABANDON_CARD_RESULT(ABANDON_CARD_RESULT proto) {

		if (status != PLAY) {
			return;
		}

		Mng_TCP.instance.Pause (-1f);

		int rpos = Relative_Pos (proto.position);

		if(game_id == gid.Stand) {
		
				if (proto.type == ABANDON_CARD_RES.Abandon) {
					
					instance.user_slotNode [rpos].Turn (false);
					
					// Stand discard: the two kept cards go back into slots 0 and 1 and slot 2 is
					// reset. Only the local player sees values: with sel 1, cards 0 and 2 are
					// kept. Other players' cards are drawn face down.
					byte[] rdiv = new byte[] {
						G.NOT_USE_CELL,
						G.NOT_USE_CELL
					};
					
					if (proto.position == my_pos) {
						
						int sel = 0;
						
						for (int j = 0; j < 3; j++) {
							
							if (proto.sel != j) {
								rdiv [sel++] = user_slotNode [rpos].card [j].div_card;
							}
						}
					}
					
					user_slotNode [rpos].card [0].Abandon_Card (rdiv [0], false);
					user_slotNode [rpos].card [1].Abandon_Card (rdiv [1], false);
					user_slotNode [rpos].card [2].Init ();
					
					
				} else {
					
					// Any other Stand type: the local first-deal card at index sel goes to slot 1
					// (open flag false) and the other to slot 0 (flag true). With sel 0, div[0]
					// goes to slot 1 and div[1] to slot 0. The local timer and pick window are
					// closed as well.
					if (proto.position == my_pos) {
						
						for (int j = 0; j < 2; j++) {
                            if (proto.sel == j) {
                                user_slotNode[rpos].card[1].Abandon_Card(save_DIV_FIRST_CARD.div[j], false);
                            } else {
                                user_slotNode[rpos].card[0].Abandon_Card(save_DIV_FIRST_CARD.div[j], true);
                            }
                        }
						
						instance.user_slotNode [0].Turn (false);
						
						StopCoroutine ("Turn_TimeGageCo");
						
						if (inst_selCardOpen != null) {
							Destroy (inst_selCardOpen.gameObject);
						}
						
					} else {
						// Other players show one card face down and one card with the value from
						// the message.
						user_slotNode [rpos].card [0].Abandon_Card (G.NOT_USE_CELL, false);
						user_slotNode [rpos].card [1].Abandon_Card (proto.card_index, false);
					}
				}
				
			} else {
				
				// For the other games, the deal sound plays first, the regame variant during a
				// regame.
				if(instance.save_DIV_FIRST_CARD.is_regame == 1) {
					Mng_Sound.instance.Play("Sound/Re_Div");
				} else {
					instance.Play_SoundGameID ("Div");
				}
				
				if (proto.type == ABANDON_CARD_RES.Abandon) {
					
					// Discard: the three kept cards shift into slots 0 to 2 in their original
					// order. The local player's discarded card is cleared from
					// save_DIV_FIRST_CARD.div. With sel 2, cards 0, 1 and 3 fill the slots.
					int cellSel = 0;
					
					for (int i = 0; i < 4; i++) { // div_cardも4枚
						
						if (proto.sel != i) {
							
							if (proto.position == my_pos) {
								user_slotNode [rpos].card [cellSel++].Div (save_DIV_FIRST_CARD.div [i], 0, false);
							} else {
								user_slotNode [rpos].card [cellSel++].Div (G.NOT_USE_CELL, 0, false);
							}
							
						} else {
							if (proto.position == my_pos) {
								save_DIV_FIRST_CARD.div [i] = G.NOT_USE_CELL;
							}
						}
					}
					
					user_slotNode [rpos].card [3].Init (); // is_rank Btn_move Sprite_BlendをOFF

					// Three cards remain, so the next deal goes into slot 3.
					if (proto.position == my_pos) {
						cur_divCnt = 3;
					}
					
				} else {
					
					// Any other type: the local player's remaining cards fill slots 0 and 1,
					// skipping cleared entries, and the card at sel goes to slot 2. With div [a,
					// b, cleared, d] and sel 0, b and d fill slots 0 and 1 and a goes to slot 2.
					int rdivSel = 0;
					
					if (proto.position == my_pos) {
						for (int i = 0; i < 4; i++) { // div_cardも4枚
							
							if (proto.sel != i) {
								if (save_DIV_FIRST_CARD.div [i] != G.NOT_USE_CELL) {
									user_slotNode [rpos].card [rdivSel++].Sel (save_DIV_FIRST_CARD.div [i], 0);
								}
							} else {
								user_slotNode [rpos].card [2].Sel (save_DIV_FIRST_CARD.div [i], 0);
							}
						}
						
						instance.user_slotNode [0].Turn (false);
						StopCoroutine ("Turn_TimeGageCo");
					} else {
						// Other players show two cards face down and the message's card_index in
						// slot 2.
						user_slotNode [rpos].card [0].Sel (G.NOT_USE_CELL, 0);
						user_slotNode [rpos].card [1].Sel (G.NOT_USE_CELL, 0);
						
						user_slotNode [rpos].card [2].Sel (proto.card_index, 0);
					}
				}
			}

		Mng_TCP.instance.Resume();
	}

	/// <summary>
	/// Shows or hides a seat's exit mark when that player reserves or cancels leaving. Messages
	/// received before room entry, and other results, are ignored.
	/// </summary>
	public void Recv_LEAVE_ROOM_RES(LEAVE_ROOM_RES proto) {

		if (!is_enterRoom) {
			return;
		}

		int rpos = Relative_Pos (proto.pos);

		if (proto.result == LEAVE_ROOM_RES.Exit_Reserved) {
			
			user_slotNode[rpos].exit.gameObject.SetActive(true);
			
		} else if (proto.result == LEAVE_ROOM_RES.Exit_UnReserved) {
			
			user_slotNode [rpos].exit.gameObject.SetActive (false);
		}
	}
}
