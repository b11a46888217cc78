/*
 * Drives the client against a test server through Play to check room creation, entry from the
 * list, quick enter, leaving, and the seat-to-slot mapping. It also reaches a few private checks
 * by reflection. Host opens a separate Raw connection that makes its own room, so other players
 * already sit in rooms before the Play client logs in. The Play client acts through Do commands
 * and is observed through Screen, Part, Said and ServerLog. The server's timing knobs
 * (FreshRoomWait, RobotDelay, ResultDelay) are set before the client reaches the lobby, because
 * they shape when a hand starts and ends.
 */
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// Rooms and seats.
public class RoomTests {
	/// <summary>
	/// The room title is the nickname plus a fixed suffix, which is what Row later matches by its
	/// end. The password is empty and the game is 3. The caller owns the returned Raw and disposes
	/// of it with using.
	/// </summary>
	static Raw Host(Play play, string id, string nickname, long stake) {
		var raw = new Raw(play, id, nickname);
		raw.Send(new CREATE_ROOM_REQ { game_id = 3, title = nickname + "의 방", password = "", base_money = stake });
		return raw;
	}

	// The room list row whose title ends with the text.
	static string Row(Play play, string title) {
		// Only active children count, so rows the list has hidden are skipped. First throws when
		// no row matches, which fails the test. The scroll view's name is prefixed so that Do
		// clicks that exact row.
		return "Scroll_ViewRoomList/" + GameObject.Find("Scroll_ViewRoomList").transform.Cast<Transform>()
			.First(r => r.gameObject.activeSelf && r.FindChild("Label_Title").GetComponent<UILabel>().text.EndsWith(title)).name;
	}

	[Fact]
	public void Making_a_room_seats_me_and_the_robot_and_the_auto_start_deals() {
		using var play = Play.WithServer();
		// A short fresh-room wait lets the auto start deal soon after entry, well inside the Until
		// limit further down.
		play.server.FreshRoomWait = 0.3;
		play.ToLobby("kim01", nickname: "김철수");
		play.Do("click Btn_MakeRoom On_ButtonClick_Lobby");
		// The make-room popup opens with the first card-count box checked, and confirming it
		// unchanged gives rule 0 and stake 100.
		Assert.Contains("Check_BoxCardNum0  [x]", play.Screen);
		play.Do("click Btn_Comfirm");
		Assert.True(play.UntilScene("Stand_Game"));
		Assert.Contains("Room 0 made on channel 0: game 3, rule 0, stake 100", play.ServerLog);
		Assert.Contains("[sound] Enter", play.Said);

		// Slot 0 is always the local player. The author sprite marks the room maker, so it shows
		// here and not on the robot's slot.
		var me = play.Part("User_Slot0");
		Assert.Contains("Label_NickName  \"김철수\"", me);
		Assert.Contains("Label_Chip  \"100억냥\"", me);
		Assert.Contains("Sprite_Avatar  sprite=avatar_m", me);
		Assert.Contains("Sprite_Author", me);
		var robot = play.Part("User_Slot1");
		Assert.Contains("Label_NickName  \"로봇1\"", robot);
		Assert.DoesNotContain("Sprite_Author", robot);
		Assert.Contains("Label_RoomInfoChip  \"100냥\"", play.Screen);
		Assert.Contains("Label_RoomInfoRule  \"2장\"", play.Screen);

		// Waits first for the server to deal, then for the robot's second card to show face down,
		// while this client's own first card shows a face.
		Assert.True(play.Until(() => play.ServerLog.Contains("hand dealt"), 60));
		Assert.True(play.Until(() => play.Part("User_Slot1").Contains("Card1  sprite=card_back"), 10));
		Assert.Contains("Card0  sprite=card_", play.Part("User_Slot0"));
	}

	[Fact]
	public void A_die_room_on_channel_2_asks_for_an_entry_within_the_store_box() {
		using var play = Play.WithServer();
		play.ToLobby("kim01", channel: 2);
		// Stores 3 in the store box first, and the die-room popup later shows that 3 as its
		// maximum entry.
		play.Do("click Btn_StoreBox On_ButtonClick_Lobby");
		play.Do("click Btn_Store");
		play.Do("type Combo_BoxNum 3");
		play.Do("click Btn_Req");
		play.Do("click Store_BoxMenu/Btn_X");

		play.Do("click Btn_MakeRoom On_ButtonClick_Lobby");
		Assert.True(play.Until(() => play.Shows("Make_RoomDie")));
		Assert.Contains("Label_ChipMax  \"3\"", play.Part("Make_RoomDie(Clone)"));
		// An entry of 5 exceeds the maximum of 3, so confirming is refused with the entry warning;
		// 2 is accepted and logged as die entry 2.
		play.Do("type Input_Chip 5");
		play.Do("click Btn_Comfirm");
		Assert.Equal("방입장금액을 정확하게 입력 해 주십시오.", play.Message);

		play.Do("type Input_Chip 2");
		play.Do("click Make_RoomDie(Clone)/Btn_Comfirm");
		Assert.True(play.UntilScene("Stand_Game"));
		Assert.Contains("made on channel 2: game 3, rule 0, stake 100, die entry 2", play.ServerLog);
	}

	[Fact]
	public void Quick_enter_joins_an_open_room_of_the_stake_else_makes_one_and_leaving_returns_to_the_lobby() {
		using var play = Play.WithServer();
		// A stake-100 room already exists before login, so quick enter's first button joins it
		// instead of making a new room.
		using var lee = Host(play, "lee01", "이순신", 100);
		play.ToLobby("kim01");
		play.Do("click Btn_RoomInSpeed On_ButtonClick_Lobby");
		Assert.Contains("Label  \"100냥방 입장\"", play.Part("Btn_Enter0"));
		play.Do("click Btn_Enter0");
		Assert.True(play.UntilScene("Stand_Game"));
		// The host holds seat 0 and its robot seat 1, so this client takes seat 2, and the host
		// shows at slot (0 − 2 + 5) mod 5 = 3.
		Assert.Contains("Label_NickName  \"이순신\"", play.Part("User_Slot3"));

		var said = play.Do("click Btn_X On_ButtonClick_Game");
		Assert.True(play.UntilScene("Stand_Lobby"));
		Assert.Contains("[sound] Exit", said + play.Said);
		// Waits until the host's connection is told that seat 2 was removed, which shows the
		// server has handled the leave.
		Assert.True(play.Until(() => lee.Got<DELETE_USER_INFO>(pid.PID_DELETE_USER_INFO).Any(d => d.position == 2)));

		play.Do("click Btn_RoomInSpeed On_ButtonClick_Lobby");
		// No 500 room is open, so a new one is made with its own robot at slot 1. Slot 3 stays
		// empty because only two seats are taken.
		play.Do("click Btn_Enter1");
		Assert.True(play.UntilScene("Stand_Game"));
		Assert.Contains("Label_RoomInfoChip  \"500냥\"", play.Screen);
		Assert.Contains("로봇2", play.Part("User_Slot1"));
		Assert.Equal("", play.Part("User_Slot3"));
	}

	[Fact]
	public void Entering_from_the_list_shows_the_room_info_seats_others_at_their_slots_and_follows_them() {
		using var play = Play.WithServer();
		using var lee = Host(play, "lee01", "이순신", 100);
		using var park = Host(play, "park01", "박문수", 500);
		play.ToLobby("kim01");

		// The 500 room is not the smallest stake, so the first click only shows its info, with
		// Close and no Enter. A second click on the same row gives the quick-start message.
		play.Do("click " + Row(play, "박문수의 방"));
		Assert.Contains("Btn_Close", play.Part("Room_Info"));
		Assert.DoesNotContain("Btn_Enter", play.Part("Room_Info"));
		play.Do("click " + Row(play, "박문수의 방"));
		Assert.Equal("게임방을 선택할수 없습니다\n바로시작 버튼을 눌러주세요", play.Message);

		play.Do("click " + Row(play, "이순신의 방"));
		var info = play.Part("Room_Info");
		Assert.Contains("Label_Nickname1  \"USER2\"", info);
		Assert.Contains("Label_Chip0  \"100억냥\"", info);
		play.Do("click Room_Info/Btn_Enter");
		Assert.True(play.UntilScene("Stand_Game"));
		// Seats 0 (author) and 1 (robot); I am at seat 2, so they are slots 3 and 4.
		Assert.Contains("Label_NickName  \"kim01\"", play.Part("User_Slot0"));
		Assert.Contains("Sprite_Author", play.Part("User_Slot3"));
		Assert.Contains("로봇1", play.Part("User_Slot4"));
		Assert.True(play.Until(() => lee.Got<USER_INFO_RES>(pid.PID_USER_INFO_RES).Any(u => u.account == "kim01" && u.position == 2)));

		// The second host leaves its own room and joins room 0. It takes seat 3, which shows at
		// slot (3 − 2) = 1 for this client at seat 2.
		park.Send(new LEAVE_ROOM_REQ());
		park.Send(new ENTER_ROOM_REQ { number = 0, password = "" });
		Assert.True(play.Until(() => play.Part("User_Slot1").Contains("박문수")));
		// Once the first host leaves, slot 3 empties and the author sprite moves to slot 0, so
		// this client becomes the room's author.
		lee.Send(new LEAVE_ROOM_REQ());
		Assert.True(play.Until(() => play.Part("User_Slot3") == ""));
		Assert.Contains("Sprite_Author", play.Part("User_Slot0"));
	}

	[Fact]
	public void Leaving_during_a_hand_is_a_reservation_marked_on_the_seat_and_done_after_the_result() {
		using var play = Play.WithServer();
		// No fresh wait and short robot and result delays, so the hand starts at once and ends
		// soon enough for a reserved exit to fire within the limits.
		play.server.FreshRoomWait = 0;
		play.server.RobotDelay = 0.05;
		play.server.ResultDelay = 0.2;
		play.ToLobby("kim01");
		play.Do("click Btn_MakeRoom On_ButtonClick_Lobby");
		play.Do("click Btn_Comfirm");
		Assert.True(play.UntilScene("Stand_Game"));
		Assert.True(play.Until(() => play.ServerLog.Contains("hand dealt")));

		// During a hand the exit button only toggles a reservation: the first press marks
		// Sprite_Exit, the second clears it, and the third sets it again. The client goes to the
		// lobby only after the hand is won.
		play.Do("click Btn_X On_ButtonClick_Game");
		Assert.True(play.Until(() => play.Part("User_Slot0").Contains("Sprite_Exit")));
		play.Do("click Btn_X On_ButtonClick_Game");
		Assert.True(play.Until(() => !play.Part("User_Slot0").Contains("Sprite_Exit")));
		play.Do("click Btn_X On_ButtonClick_Game");
		Assert.True(play.Until(() => play.Part("User_Slot0").Contains("Sprite_Exit")));
		Assert.True(play.Until(() => Application.loadedLevelName == "Stand_Lobby", 60));
		Assert.Contains("hand won by", play.ServerLog);
	}

	// Slot = (seat − my seat) mod 5, so I am always at slot 0.
	[Theory]
	[InlineData(0, "0,1,2,3,4")]
	[InlineData(1, "4,0,1,2,3")]
	[InlineData(2, "3,4,0,1,2")]
	[InlineData(3, "2,3,4,0,1")]
	[InlineData(4, "1,2,3,4,0")]
	public void Seats_map_to_slots_relative_to_mine(byte myPos, string slots) {
		var game = new Mng_Game { my_pos = myPos };
		// Relative_Pos is private, so it is invoked by reflection on a bare Mng_Game with only
		// my_pos set. For example, with my_pos 2, seat 0 gives (0 − 2 + 5) mod 5 = 3, as in the
		// third row.
		var rel = typeof(Mng_Game).GetMethod("Relative_Pos", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(slots, string.Join(",", Enumerable.Range(0, 5).Select(seat => rel.Invoke(game, new object[] { seat }))));
	}

	// A list row can be entered only at the game's smallest stake (row 0 1000, row 1 500, row 2 100) or in a die room.
	[Theory]
	[InlineData("100냥", "섯다", "0", true)]
	[InlineData("500냥", "섯다", "0", false)]
	[InlineData("1000칩", "바둑이", "0", true)]
	[InlineData("1000칩", "포커", "0", false)]
	[InlineData("500냥", "섯다", "1", true)]
	[InlineData("1만냥", "섯다", "1", false)]
	public void Only_the_smallest_stake_or_a_die_room_can_be_entered_from_the_list(string money, string game, string die, bool ok) {
		using var play = new Play();
		// Fills base_chip[row, 0] of a fresh ROLLING_RES with 1000, 500 and 100. The row then
		// carries the three labels the check reads by name: a 섯다 row passes at 100냥 and fails at
		// 500냥, unless its die label is 1.
		Mng_TCP.instance.save_ROLLING_RES = new ROLLING_RES();
		for (int row = 0; row < 3; row++) Mng_TCP.instance.save_ROLLING_RES.base_chip[row, 0] = new long[] { 1000, 500, 100 }[row];
		var t = new GameObject("Row").transform;
		t.FindChild("Label_BaseMoney").GetComponent<UILabel>().text = money;
		t.FindChild("Label_Game").GetComponent<UILabel>().text = game;
		t.FindChild("Label_IsDieRoom").GetComponent<UILabel>().text = die;
		var check = typeof(Mng_Event).GetMethod("Is_SmallestBaseChip", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(ok, check.Invoke(Mng_Event.instance, new object[] { t }));
	}

	// CREATE_ROOM_REQ from the Make_Room toggles, in each game's client.
	[Theory]
	[InlineData("Stand", "check Check_BoxCardNum1;check Check_BoxBaseChip2", "game 3, rule 1, stake 1000")]
	[InlineData("Baduk", "check Check_BoxBaseChip1", "game 0, rule 1, stake 5000")]
	[InlineData("Poker", "check Check_BoxBaseChip2", "game 1, rule 1, stake 10000")]
	[InlineData("Poker", "check Check_BoxBaseChip1", "game 1, rule 0, stake 5000")]
	[InlineData("Poker", "check Check_BoxGame1;check Check_BoxBaseChip0", "game 0, rule 1, stake 1000")]
	public void The_make_room_request_follows_the_popups_toggles(string game, string commands, string made) {
		// The game setting is passed to Play so that each game's client is used, and the toggles
		// then shape CREATE_ROOM_REQ as the server logs it. The last row shows a Poker client
		// making a game-0 room through Check_BoxGame1.
		using var play = Play.WithServer("Mng_UI.game_idEnum=" + game);
		play.ToLobby("kim01", game);
		play.Do("click Btn_MakeRoom On_ButtonClick_Lobby");
		foreach (var c in commands.Split(';')) play.Do(c);
		play.Do("click Btn_Comfirm");
		Assert.True(play.Until(() => play.ServerLog.Contains("Room 0 made")));
		Assert.Contains("Room 0 made on channel 0: " + made, play.ServerLog);
	}
}
