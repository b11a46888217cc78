using UnityEngine;
using Xunit;

// At the table with others: chat and macros, invite, the kick-out
// vote, user info, a hand joined in progress. The others are raw clients (Play.cs's Raw).
public class SocialTests {
	// My new room (author, seat 0) with its robot at seat 1; no hand starts.
	static Play Table(string game = "Stand") {
		var play = Play.WithServer("Mng_UI.game_idEnum=" + game);
		play.server.FreshRoomWait = 1000;
		play.ToRoom("kim01", game, "김철수");
		return play;
	}

	// Another player who sits down in room 0 and shows at my slot of that seat.
	static Raw Joins(Play play, string id, string nickname, int slot, byte sex = 1) {
		var raw = new Raw(play, id, nickname);
		play.server.AccountOf(id).Sex = sex;
		raw.Send(new ENTER_ROOM_REQ { number = 0, game_id = 3, password = "" });
		Assert.True(play.Until(() => play.Part("User_Slot" + slot).Contains(nickname)));
		return raw;
	}

	[Fact]
	public void Chat_lines_and_macro_phrases_reach_every_seat() {
		using var play = Table();
		using var lee = Joins(play, "lee01", "이순신", 2);
		play.Do("type Input_Chat 반갑습니다");
		play.Do("click Btn_Chat On_ButtonClick_Game");
		Assert.True(play.Until(() => play.Part("Label_Chat").Contains("김철수:반갑습니다")));
		Assert.True(play.Until(() => lee.Got<CHAT_RES>(pid.PID_CHAT_RES).Any(c => c.type == 0 && c.account == "김철수" && c.message == "반갑습니다")));

		play.Do("click Btn_Macro On_ButtonClick_Game");
		var said = play.Do("click Btn_Macro6");
		Assert.False(play.Shows("Macro"));
		Assert.True(play.Until(() => play.Part("Macro_Text(Clone)").Contains("김철수:아깝다~")));
		Assert.Contains("[sound] Macro6", said + play.Said);
		Assert.True(play.Until(() => lee.Got<CHAT_RES>(pid.PID_CHAT_RES).Any(c => c.type == 1 && c.message == "아깝다~")));

		lee.Send(new CHAT_REQ { type = 1, account = "lee01", message = "무이 10판!" });
		Assert.True(play.Until(() => play.Screen.Contains("이순신:무이 10판!")));
		Assert.True(play.Until(() => play.Said.Contains("[sound] Macro7")));
	}

	[Fact]
	public void Inviting_a_lobby_player_from_the_list_seats_them_when_they_agree() {
		using var play = Table();
		using var lee = new Raw(play, "lee01", "이순신");
		play.Run(0.5f);
		play.Do("click Btn_Invite On_ButtonClick_Game");
		Assert.Contains("Label_Account  \"lee01\"", play.Part("Scroll_ViewInviteList"));
		play.Do("click Scroll_ViewInviteList/Item0");
		play.Do("click Invite_List/Btn_Invite");
		Assert.False(play.Shows("Invite_List"));
		Assert.True(play.Until(() => lee.Got<USER_AGREE_INVITE_REQ>(pid.PID_USER_AGREE_INVITE_REQ).Any(i => i.account == "kim01" && i.nickname == "김철수")));
		lee.Send(new USER_AGREE_INVITE_RES { agree = 1, account = "kim01" });
		Assert.True(play.Until(() => play.Part("User_Slot2").Contains("이순신")));
	}

	[Fact]
	public void An_invitation_shows_the_inviter_and_room_and_only_agree_enters() {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		using var lee = new Raw(play, "lee01", "이순신");
		lee.Send(new CREATE_ROOM_REQ { game_id = 3, title = "한판", password = "", base_money = 500 });
		play.Run(0.5f);
		lee.Send(new USER_INVITE_REQ { account = "kim01" });
		Assert.True(play.Until(() => play.Shows("Invite_Agree")));
		var popup = play.Part("Invite_Agree(Clone)");
		foreach (var shown in new[] { "Label_ID  \"lee01\"", "Label_NickName  \"이순신\"", "Label_RoomTitle  \"한판\"", "Label_BaseChip  \"500냥\"", "Label_Chip  \"100억냥\"" })
			Assert.Contains(shown, popup);
		play.Do("click Btn_DisAgree");
		Assert.False(play.Shows("Invite_Agree"));
		play.Run(1);
		Assert.EndsWith("_Lobby", Application.loadedLevelName);

		lee.Send(new USER_INVITE_REQ { account = "kim01" });
		Assert.True(play.Until(() => play.Shows("Invite_Agree")));
		play.Do("click Btn_Agree");
		Assert.True(play.UntilScene("Stand_Game"));
		Assert.True(play.Until(() => play.Part("User_Slot3").Contains("이순신")));
	}

	// Only users in the lobby (room 255) are listed: not those at a table, mine included, nor robots.
	[Fact]
	public void The_invite_list_holds_only_players_in_the_lobby() {
		using var play = Table();
		using var lee = new Raw(play, "lee01", "이순신");
		using var choi = new Raw(play, "choi01", "최영");
		using var park = new Raw(play, "park01", "박문수");
		park.Send(new CREATE_ROOM_REQ { game_id = 3, title = "", password = "", base_money = 100 });
		play.Run(0.5f);
		play.Do("click Btn_Invite On_ButtonClick_Game");
		var list = play.Part("Scroll_ViewInviteList");
		Assert.Equal(new[] { "lee01", "choi01" }, list.Split('\n').Where(l => l.Contains("Label_Account")).Select(l => l.Split('"')[1]));
		Assert.Contains("Label_Pos  \"대기실\"", list);
	}

	[Fact]
	public void The_authors_user_menu_puts_a_kick_out_to_the_vote_and_a_majority_removes_the_player() {
		using var play = Table();
		using var lee = Joins(play, "lee01", "이순신", 2);
		using var park = Joins(play, "park01", "박문수", 3);
		play.Do("click User_Slot3/Sprite_AvatarBG On_ButtonClick_Game");
		Assert.Contains("Label  \"박문수\"", play.Part("User_Menu박문수"));
		play.Do("click User_Menu박문수/Btn_KickOut");
		Assert.False(play.Shows("User_Menu박문수"));
		Assert.True(play.Until(() => lee.Got<VOTE_KICKOUT_REQ>(pid.PID_VOTE_KICKOUT_REQ).Any(v => v.nickname == "박문수" && v.position == 3)));
		Assert.Empty(park.Got<VOTE_KICKOUT_REQ>(pid.PID_VOTE_KICKOUT_REQ));
		lee.Send(new VOTE_KICKOUT_RES { agree = 1 });
		Assert.True(play.Until(() => park.Got<LEAVE_ROOM_RES>(pid.PID_LEAVE_ROOM_RES).Any(l => l.result == 0)));
		Assert.True(play.Until(() => play.Part("User_Slot3") == ""));
	}

	// The others' side of a vote: the popup names the player, and my agree makes the majority.
	[Fact]
	public void A_vote_popup_asks_the_others_and_their_agree_counts() {
		using var play = Play.WithServer();
		using var lee = new Raw(play, "lee01", "이순신");
		lee.Send(new CREATE_ROOM_REQ { game_id = 3, title = "", password = "", base_money = 100 });
		play.ToLobby("kim01");
		play.Do("click Btn_RoomInSpeed On_ButtonClick_Lobby");
		play.Do("click Btn_Enter0");
		Assert.True(play.UntilScene("Stand_Game"));
		using var park = Joins(play, "park01", "박문수", 1);
		lee.Send(new KICKOUT_USER_REQ { nickname = "박문수", reason = " " });
		Assert.True(play.Until(() => play.Shows("Kick_Out")));
		Assert.Contains("Label_NickName  \"박문수님의\"", play.Part("Kick_Out(Clone)"));
		play.Do("click Btn_Agree");
		Assert.False(play.Shows("Kick_Out"));
		Assert.True(play.Until(() => park.Got<LEAVE_ROOM_RES>(pid.PID_LEAVE_ROOM_RES).Any(l => l.result == 0)));
		Assert.True(play.Until(() => play.Part("User_Slot1") == ""));
	}

	// User info at the table: a tap on an avatar asks for that user's info (the author's menu has it too).
	[Fact]
	public void An_avatar_tap_shows_that_users_info() {
		using var play = Table();
		play.Do("click User_Slot1/Sprite_AvatarBG On_ButtonClick_Game");
		Assert.True(play.Until(() => play.Shows("User_Info")));
		var info = play.Part("User_Info");
		foreach (var shown in new[] { "Label_Nickname  \"로봇1\"", "Label_Grade  \"초보\"", "Label_TotalPlay  \"0승 0패\"", "Label_Chip  \"100억냥\"" })
			Assert.Contains(shown, info);
		play.Do("click User_Info/Btn_X");

		using var lee = Joins(play, "lee01", "이순신", 2);
		play.Do("click User_Slot2/Sprite_AvatarBG On_ButtonClick_Game");
		play.Do("click User_Menu이순신/Btn_Info");
		Assert.True(play.Until(() => play.Part("User_Info").Contains("Label_ID  \"lee01\"")));
	}

	// Entering while a hand runs lays out its cards, boss and pot from GAME_SITUATION; the
	// joiner then follows the hand (here the robot's discard of the three-card rule) and stops polling for a start.
	[Fact]
	public void Entering_during_a_hand_lays_out_the_table_and_follows_the_hand() {
		using var play = Play.WithServer();
		play.server.RobotDelay = 0.05;
		using var lee = new Raw(play, "lee01", "이순신");
		lee.Send(new CREATE_ROOM_REQ { game_id = 3, play_rule = 1, title = "", password = "", base_money = 100 });
		lee.Send(new START_GAME_REQ { type = 1 });
		play.ToLobby("kim01");
		Assert.Contains("hand dealt", play.ServerLog);
		play.Do("click Btn_RoomInSpeed On_ButtonClick_Lobby");
		play.Do("click Btn_Enter0");
		Assert.True(play.UntilScene("Stand_Game"));
		Assert.True(play.Until(() => play.Part("User_Slot4").Contains("Card1  sprite=card_back")));
		var author = play.Part("User_Slot3");
		Assert.Contains("Card1  sprite=card_back", author);
		Assert.Contains("Sprite_Boss", author);
		Assert.DoesNotContain("Card0", play.Part("User_Slot0"));
		Assert.Contains("Label_TableChip  \"200\"", play.Screen);

		for (int k = 0; k < 30 && !play.Part("User_Slot4").Contains("Card2"); k++) {
			lee.Send(new BETTING_RES { type = 1 });
			play.Run(0.2f);
		}
		Assert.True(play.Until(() => !play.Part("User_Slot4").Contains("Card2")));
		Assert.DoesNotContain("kim01: StartGameReq", play.ServerLog);
	}

	// Several menus open at once (the stand-in has no pointer, so no mouse-up sweeps between taps):
	// one sweep closes all but the menu of the current click, the next sweep that one too.
	[Fact]
	public void A_sweep_closes_every_open_user_menu_but_the_one_just_opened() {
		using var play = Table();
		using var lee = Joins(play, "lee01", "이순신", 2);
		using var park = Joins(play, "park01", "박문수", 3);
		foreach (var slot in new[] { 1, 2, 3 }) play.Do("click User_Slot" + slot + "/Sprite_AvatarBG On_ButtonClick_Game");
		Assert.True(play.Shows("User_Menu로봇1") && play.Shows("User_Menu이순신"));
		Mng_Event.instance.Remove_AllUserMenu();
		play.Run(0.1f);
		Assert.Equal(new[] { "User_Menu박문수" }, Engine.Objects().Where(g => g.name.StartsWith("User_Menu") && g.activeInHierarchy).Select(g => g.name));
		Mng_Event.instance.Remove_AllUserMenu();
		play.Run(0.1f);
		Assert.False(play.Shows("User_Menu박문수"));
	}

	// The exact phrase picks the voice, the sender's seat its sex (male when no seat has that
	// nickname), and in BP games macro_type the voice set. Cases: sender|phrase|macro_type|voice.
	[Theory]
	[InlineData("Stand", "이순신|날새겠다.|0|Sound/F/Macro0;로봇1|한시간만 연장|0|Sound/M/Macro9;누구|아깝다~|0|Sound/M/Macro6;이순신|날새겠다|0|-")]
	[InlineData("Poker", "이순신|빨리 좀 하라구!!|1|Sound/BP/F/1/Macro10;로봇1|어서오세요~|0|Sound/BP/M/0/Macro0;김철수|먹튀금지|1|Sound/BP/M/1/Macro9")]
	public void A_macro_phrase_plays_its_voice_in_the_senders_sex(string game, string cases) {
		using var play = Table(game);
		using var lee = Joins(play, "lee01", "이순신", 2, sex: 2);
		foreach (var c in cases.Split(';').Select(c => c.Split('|'))) {
			Mng_Game.instance.Recv_CHAT_RES(new CHAT_RES { type = 1, account = c[0], message = c[1], macro_type = byte.Parse(c[2]) });
			play.Run(0.1f);
			var playing = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying && a.clip.name.StartsWith("Macro")).Select(a => a.clip);
			Assert.Equal(c[3] == "-" ? new UnityEngine.Object[0] : new[] { Mng_Model.instance.Get_Object(c[3], true) }, playing);
			play.Run(1);
		}
	}
}
