/*
 * Checks the Lobby scene against a test server: room and user lists, chat and /notice, the store
 * box, free and paid charge, user info, saved options, memos and web links. The logged-in client
 * is driven through Play. Other players are Raw clients that send packets built with PacketWriter
 * and record what they receive. Rows and Label read text from the scene objects instead of the
 * screen dump. Refusals are set up by changing server accounts directly through server.AccountOf.
 */
using GameServer;
using UnityEngine;
using Xunit;

// The Lobby: lists, chat and admin notices, store box, charge, user info, options, memos, links.
// The second party is a raw client of the server stand-in.
public class LobbyTests {
	// The texts of one label in the shown rows of a list, top to bottom.
	static string[] Rows(string list, string label) {
		// Only active children named Item… count. Sorting by negated localPosition.y puts the row
		// with the highest y first, and each row's label is looked up by name under it.
		var t = GameObject.Find(list).transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i))
			.Where(r => r.gameObject.activeSelf && r.name.StartsWith("Item"))
			.OrderBy(r => -r.localPosition.y).Select(r => r.FindChild(label).GetComponent<UILabel>().text).ToArray();
	}

	/// <summary>
	/// Reads one label's text by name or path through Host.Find.
	/// </summary>
	static string Label(string path) {
		return Host.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void Lobby_lists_rooms_and_users_with_the_jackpot_rolling_messages_and_a_memo_check() {
		using var play = Play.WithServer();
		play.ToLobby("kim01", nickname: "김");
		using var lee = new Raw(play, "lee02");
		// lee02 makes a room with a stake of 1000. The list title and the jackpot, shown with
		// thousands separators, are waited for together because both come from the server.
		lee.MakeRoom("모여라", 1000, 1);
		Assert.True(play.Until(() => Rows("Scroll_ViewRoomList", "Label_Title").Contains("1.모여라") && Label("Label_Jackpot") == "100,000,000"));
		foreach (var shown in new[] { "Label_Game  \"섯다\"", "Label_Rule  \"3장\"", "Label_UserNum  \"2/5\"", "Label_Status  \"가능\"",
			"Label_BaseMoney  \"1000냥\"", "Label0  \"섯다 대기실입니다.\"" })
			Assert.Contains(shown, play.Screen);
		// Both users are listed: kim01, who is in no room, shows 255 as room number, and lee02,
		// who made the room, shows 0.
		Assert.Equal(new[] { "김", "lee02" }, Rows("Scroll_ViewUserList", "Label_Nickname"));
		Assert.Equal(new[] { "255", "0" }, Rows("Scroll_ViewUserList", "Label_RoomNumber"));
		// Entering the Lobby also makes the client ask for memos, which the server logs as
		// MemoReq.
		Assert.Contains("kim01: MemoReq", play.ServerLog);
	}

	[Fact]
	public void Lobby_chat_and_an_admin_notice_reach_every_client() {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		using var lee = new Raw(play, "lee02");
		play.Do("type Input_Chat 안녕하세요");
		play.Do("click Btn_Chat On_ButtonClick_Lobby");
		// The sender's own chat comes back to it too: the label joins ID and text with a colon,
		// and the input is emptied.
		Assert.True(play.Until(() => lee.Has(Pid.ChatRes, "안녕하세요")));
		Assert.Equal("kim01:안녕하세요", Label("Label_Chat"));
		Assert.Contains("Input_Chat  input=\"\"", play.Screen);

		// A raw chat packet holds two single bytes, then the sender's ID and the text, given to
		// Str with widths 30 and 200.
		lee.Send(new PacketWriter(Pid.ChatReq).U8(0).U8(0).Str("lee02", 30).Str("반가워요", 200));
		Assert.True(play.Until(() => Label("Label_Chat") == "lee02:반가워요"));

		play.Do("type Input_Chat /notice hello");
		play.Do("click Btn_Chat On_ButtonClick_Lobby");
		// /notice is not sent as chat: every client gets it as a notice and the sender sees it as
		// a popup, while no chat line carries the command.
		Assert.True(play.Until(() => play.Message == "hello" && lee.Has(Pid.NoticeRes, "hello")));
		Assert.False(lee.Has(Pid.ChatRes, "/notice"));
	}

	[Fact]
	public void Store_box_shows_its_balance_stores_charges_lists_and_enters_channel_2() {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		play.Do("click Btn_StoreBox On_ButtonClick_Lobby");
		Assert.Equal("0", Label("Label_CurRaraChip"));
		play.Do("click Store_BoxMenu/Btn_Store");
		play.Do("type Combo_BoxNum 3");
		// Three boxes give 30억9000만 stored and 69억1000만 left, which add up to 100억; the charge
		// below shows 10억 a box.
		Assert.Equal("30억9000만냥", Label("Label_StoredChip"));
		Assert.Equal("69억1000만냥", Label("Label_RestChip"));
		play.Do("click Btn_Req");
		// After storing 3, the box count is 3; charging 2 back leaves 3 − 2 = 1.
		Assert.True(play.Until(() => play.Message == "금고 보관 신청이 완료되었습니다." && Label("Label_CurRaraChip") == "3"));

		play.Do("click Store_BoxMenu/Btn_Charge");
		play.Do("type Combo_BoxNum 2");
		Assert.Equal("20억냥", Label("Label_ChargeChip"));
		play.Do("click Btn_Req");
		Assert.True(play.Until(() => play.Message == "충전 되었습니다" && Label("Label_CurRaraChip") == "1"));

		play.Do("click Store_BoxMenu/Btn_List");
		// The history lists the newest entry first: the charge of 2 above the store of 3.
		Assert.True(play.Until(() => Rows("Scroll_ViewStoreList", "Label_Status").SequenceEqual(new[] { "충전", "보관" })));
		Assert.Equal(new[] { "2냥", "3냥" }, Rows("Scroll_ViewStoreList", "Label_Chip"));
		play.Do("click Store_BoxList(Clone)/Btn_X");

		// Entering from the store box logs the client in again, this time on channel 2.
		play.Do("click Store_BoxMenu/Btn_Enter");
		Assert.True(play.Until(() => play.ServerLog.Contains("'kim01' logged in to channel 2")));
		Assert.True(play.UntilScene("Stand_Lobby"));
		Assert.Equal(2, Mng_TCP.instance.login_channel);
	}

	// Each refusal the store box shows, by its popup, the count asked and the server's state.
	[Fact]
	public void Store_box_refusals_show_their_messages() {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		// One stored box and a store entry dated now set up the once-a-day store refusal and a
		// charge asking more than is stored.
		play.server.AccountOf("kim01").StoreBox = 1;
		play.server.AccountOf("kim01").StoreHistory.Add(new StoreEntry { At = DateTime.Now, Status = "보관" });
		play.Do("click Btn_StoreBox On_ButtonClick_Lobby");
		// The cases are no count chosen, 200 boxes beyond the balance, a second store on the same
		// day, and charging 5 boxes with 1 stored. The charge message is matched only by its
		// start.
		foreach (var (popup, count, message) in new[] {
			("Btn_Store", "", "칩 갯수를 선택해주세요"),
			("Btn_Store", "200", "금고 보관을 신청할 냥이 부족합니다."),
			("Btn_Store", "1", "금고 보관신청은 주 5회(1일 1회)까지만 가능합니다"),
			("Btn_Charge", "5", "충전에 사용 할 ") }) {
			play.Do("click Store_BoxMenu/" + popup);
			play.Do("type Combo_BoxNum " + count);
			play.Run(2.5f);
			play.Do("click Btn_Req");
			Assert.True(play.Until(() => play.Message.Contains(message)), popup + " " + count);
			play.Run(2.5f);
			// Only the no-count case closes the store popup here before the next case opens one.
			if (count == "") play.Do("click Store_BoxStore/Btn_X");
		}
		// No refusal changed the stored count, which stays 1.
		Assert.Contains("Label_CurRaraChip  \"1\"", play.Screen);
	}

	[Fact]
	public void Free_charge_tops_up_from_the_channel_and_the_paid_page_opens() {
		using var play = Play.WithServer();
		play.LogIn("kim01", "secret99", "김");
		// With chips at 0 the free charge goes through; it tops up to 100만 and the remaining
		// charge count reads 19.
		play.server.Command("chips kim01 0");
		play.Do("click Btn_Stand On_ButtonClick_TotalMain");
		play.UntilScene("Stand_Channel");
		play.Do("click Btn_Charge On_ButtonClick_Channel");
		play.Do("click Charge_Page(Clone)/Btn_Charge");
		Assert.True(play.Until(() => play.Message == "무료충전이 완료되었습니다!"));
		Assert.Contains("Label_Chip  \"100만냥\"", play.Screen);
		Assert.Equal(19, Mng_TCP.instance.save_USER_INFO_RES.charge_rest);
		play.Run(3);
		play.Do("click Btn_Charge On_ButtonClick_Channel");
		play.Do("click Charge_Page(Clone)/Btn_Charge");
		// After the top-up the balance is exactly 100만, which is not below 100만, so a second
		// charge is refused.
		Assert.True(play.Until(() => play.Message == "100만냥 미만일 때만 충전 할 수 있습니다"));
		// The paid button opens the payment page with the account ID in its query.
		Assert.Contains("/smart_sutda/pay_select_free.asp?s_id=kim01&", play.Do("click Btn_RealCharge On_ButtonClick_Channel"));
	}

	[Theory]
	[InlineData(5_000_000, 0, 20, "100만냥 미만일 때만 충전 할 수 있습니다")]
	[InlineData(0, 2, 20, "칩이 없을 때만 충전 할 수 있습니다")]
	[InlineData(0, 0, 0, "20회지급후는 1시간에 1회씩 충전가능합니다")]
	public void Free_charge_refusals_show_their_messages(long chips, long stored, int left, string message) {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		var a = play.server.AccountOf("kim01");
		(a.Chips, a.StoreBox, a.FreeChargesLeft) = (chips, stored, left);
		play.Do("click Btn_FreeCharge On_ButtonClick_Lobby");
		play.Do("click Charge_Page(Clone)/Btn_Charge");
		// Only the end of the message is matched, and the charge page must be gone after the
		// refusal.
		Assert.True(play.Until(() => play.Message.EndsWith(message)));
		Assert.False(play.Shows("Charge_Page"));
	}

	// Store box, charge and event are for the mobile build of the game chosen.
	[Theory]
	[InlineData("Stand", "Poker", false, "섯다 게임에서만 사용가능한 메뉴입니다!!\n※ 메인페이지 공지를 참고하세요!")]
	[InlineData("Poker", "Stand", false, "포커 게임에서만 사용가능한 메뉴입니다!!\n※ 메인페이지 공지를 참고하세요!")]
	[InlineData("Baduk", "Stand", false, "바둑이 게임에서만 사용가능한 메뉴입니다!!\n※ 메인페이지 공지를 참고하세요!")]
	[InlineData("Stand", "Stand", true, "모바일 게임에서만 사용가능한 메뉴입니다!!\n※ 메인페이지 공지를 참고하세요!")]
	public void Game_menus_are_refused_on_pc_and_in_another_game(string build, string game, bool pc, string message) {
		// The build's game comes from the setting and the game played from ToLobby; is_pc is
		// switched only after the log-in.
		using var play = Play.WithServer("Mng_UI.game_idEnum=" + build);
		play.ToLobby("kim01", game);
		Mng_UI.instance.is_pc = pc;
		// Each menu only shows the message: no popup opens and no StoreBoxReq reaches the server.
		// 2.5 seconds pass between clicks.
		foreach (var button in new[] { "Btn_StoreBox", "Btn_FreeCharge", "Btn_Event" }) {
			play.Do("click " + button + " On_ButtonClick_Lobby");
			Assert.Equal(message, play.Message);
			play.Run(2.5f);
		}
		Assert.False(play.Shows("Store_BoxMenu") || play.Shows("Charge_Page") || play.Shows("Web_ViewEvent"));
		Assert.DoesNotContain("StoreBoxReq", play.ServerLog);
	}

	[Fact]
	public void A_user_row_opens_that_users_info() {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		using var lee = new Raw(play, "lee02");
		Assert.True(play.Until(() => Rows("Scroll_ViewUserList", "Label_Nickname").Contains("lee02")));
		// Item1 is clicked once lee02 is listed, and the info is searched only after the User_Info
		// part of the dump.
		play.Do("click Scroll_ViewUserList/Item1");
		Assert.True(play.Until(() => play.Shows("User_Info")));
		foreach (var shown in new[] { "Label_ID  \"lee02\"", "Label_Grade  \"초보\"", "Label_TotalPlay  \"0승 0패\"", "Label_Chip  \"100억냥\"", "sprite=avatar_m" })
			Assert.Contains(shown, play.Screen.Substring(play.Screen.IndexOf("User_Info")));
		play.Do("click User_Info/Btn_X");
		Assert.False(play.Shows("User_Info"));
	}

	[Fact]
	public void Options_are_saved_and_sound_off_plays_the_next_button_at_volume_0() {
		using var play = Play.WithServer();
		play.LogIn("kim01", "secret99", "김");
		play.Do("click Btn_Stand On_ButtonClick_TotalMain");
		play.UntilScene("Stand_Channel");
		play.Do("click Btn_Option On_ButtonClick_Channel");
		Assert.Contains("Check_BoxSound0  [x]", play.Screen);
		// Sound is switched off and an auto-open box ticked; confirming writes option.dat, whose
		// first, second and sixth lines are then read.
		play.Do("check Check_BoxSound1");
		play.Do("check Check_BoxAutoOpen1");
		play.Do("click Option_Window(Clone)/Btn_Comfirm");
		var saved = File.ReadAllLines(Path.Combine(play.data, "option.dat"));
		Assert.Equal(new[] { "100", "0", "False" }, new[] { saved[0], saved[1], saved[5] });
		// Do returns the host's output, where the button sound is reported at volume 0.
		Assert.Contains("[sound] BTN volume 0.00", play.Do("click Btn_Help On_ButtonClick_Channel"));

		// Sound off lasts through the next start and the Channel's music.
		play.host.Start();
		// After the restart LogIn is given only the ID. The saved sound setting still mutes
		// buttons, and both option boxes stay ticked.
		play.LogIn("kim01");
		play.Do("click Btn_Stand On_ButtonClick_TotalMain");
		play.UntilScene("Stand_Channel");
		Assert.Contains("[sound] BTN volume 0.00", play.Do("click Btn_Help On_ButtonClick_Channel"));
		play.Do("click Btn_Option On_ButtonClick_Channel");
		Assert.Contains("Check_BoxSound1  [x]", play.Screen);
		Assert.Contains("Check_BoxAutoOpen1  [x]", play.Screen);
		// A limit link opens its web page with the account ID and closes the option window.
		Assert.Contains("smart_sutda_option/op_limit.asp?s_id=kim01", play.Do("click Option_Window(Clone)/Btn_Limit0"));
		Assert.False(play.Shows("Option_Window"));
	}

	[Fact]
	public void A_memo_is_received_and_answered() {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		using var lee = new Raw(play, "lee02");
		// A memo packet from lee02 to kim01 holds two single bytes, then the recipient and the
		// text, given to Str with widths 30 and 200.
		lee.Send(new PacketWriter(Pid.MemoReq).U8(1).U8(0).Str("kim01", 30).Str("한 판 할래요?", 200));
		Assert.True(play.Until(() => play.Shows("Memo_Recv")));
		Assert.Contains("Label_SendAccount  \"lee02\"", play.Screen);
		Assert.Contains("Text_BoxMemo  input=\"한 판 할래요?\"", play.Screen);
		// Answering fills the recipient with the sender. After sending, lee02 receives a memo
		// carrying kim01 and the reply, and both memo windows are gone.
		play.Do("click Memo_Recv/Btn_Response");
		Assert.Contains("Input_RecvAccount  input=\"lee02\"", play.Screen);
		play.Do("type Memo_Send/Text_BoxMemo 좋아요");
		play.Do("click Memo_Send/Btn_Comfirm");
		Assert.True(play.Until(() => lee.Has(Pid.MemoRes, "kim01") && lee.Has(Pid.MemoRes, "좋아요")));
		Assert.False(play.Shows("Memo_Send") || play.Shows("Memo_Recv"));
	}

	[Fact]
	public void Help_links_open_and_the_event_page_opens_in_a_web_view_that_X_closes() {
		using var play = Play.WithServer();
		play.UntilScene("Stand_Menu");
		play.Do("click Btn_Login On_ButtonClick_Menu");
		play.UntilScene("Stand_Login");
		// On the Login scene each help button opens its page; only the page part of each address
		// is checked.
		foreach (var (button, page) in new[] { ("Btn_Notice", "smart_sutda_notice/notice.asp"), ("Btn_Change", "smart_sutda_change/change.asp"), ("Btn_QA", "smart_sutda_ask/ask.asp") })
			Assert.Contains(page, play.Do("click " + button + " On_ButtonClick_Login"));
		play.Do("click Btn_X On_ButtonClick_Login");
		play.ToLobby("kim01");
		// The event page gets the account ID and is shown in the scene as a web view; X removes it
		// from the dump.
		Assert.Contains("/event_smart_sutda/event_main.asp?s_id=kim01", play.Do("click Btn_Event On_ButtonClick_Lobby"));
		Assert.Contains("/event_smart_sutda/event_main.asp", play.Screen);
		play.Do("click Web_ViewEvent/Btn_X");
		Assert.DoesNotContain("web view", play.Screen);
		Assert.False(play.Shows("Web_ViewEvent"));
	}

	// New rooms go before the first room of a stake not higher; a known room is updated where it is.
	[Fact]
	public void Room_list_is_in_descending_stake_order_and_updates_rooms_in_place() {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		// Four owners make rooms with stakes 100, 1000, 500 and 1000, one at a time, each waited
		// for in the server log so the rooms arrive in this order.
		var owners = new[] { 100, 1000, 500, 1000 }.Select((stake, i) => {
			var r = new Raw(play, "own" + i);
			r.MakeRoom("방" + i, stake);
			play.Until(() => play.ServerLog.Contains("Room " + i + " made"));
			return r;
		}).ToList();
		Assert.True(play.Until(() => Rows("Scroll_ViewRoomList", "Label_Title").Length == 4));
		// Each new room goes before the first room whose stake is not higher. 1.방0 (100) comes
		// first. 2.방1 (1000) goes before it. 3.방2 (500) goes before 1.방0. 4.방3 (1000) goes before
		// 2.방1. The order is 4, 2, 3, 1.
		Assert.Equal(new[] { "4.방3", "2.방1", "3.방2", "1.방0" }, Rows("Scroll_ViewRoomList", "Label_Title"));
		Assert.Equal(new[] { "1000냥", "1000냥", "500냥", "100냥" }, Rows("Scroll_ViewRoomList", "Label_BaseMoney"));

		using var guest = new Raw(play, "guest");
		// The guest joins the 500 room, the third row; its count rises to 3/5 while the order
		// stays the same.
		guest.Send(new PacketWriter(Pid.EnterRoomReq).U8(2).U8(3).I64(500).Str("", 5));
		Assert.True(play.Until(() => Rows("Scroll_ViewRoomList", "Label_UserNum")[2] == "3/5"));
		Assert.Equal(new[] { "4.방3", "2.방1", "3.방2", "1.방0" }, Rows("Scroll_ViewRoomList", "Label_Title"));
		Assert.Equal("가능", Rows("Scroll_ViewRoomList", "Label_Status")[2]);
		// Full, the same row no longer says it can be joined.
		var more = new[] { "guest2", "guest3" }.Select(id => new Raw(play, id)).ToList();
		more.ForEach(g => g.Send(new PacketWriter(Pid.EnterRoomReq).U8(2).U8(3).I64(500).Str("", 5)));
		Assert.True(play.Until(() => Rows("Scroll_ViewRoomList", "Label_UserNum")[2] == "5/5"));
		// At 5/5 the status label is emptied instead of showing 가능.
		Assert.Equal("", Rows("Scroll_ViewRoomList", "Label_Status")[2]);
		owners.Concat(more).ToList().ForEach(o => o.Dispose());
	}

	// Robots (numbers from 2000) are kept apart from the shown user list, and deleted from their own.
	[Fact]
	public void Robots_are_listed_apart_from_users_and_deleted_from_their_own_list() {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		var lee = new Raw(play, "lee02");
		lee.MakeRoom("방", 100);
		// Making a room brings one robot, numbered 2000 or more, into the robot list. The shown
		// user list keeps only the two real users, with lee02 in room 0.
		Assert.True(play.Until(() => Mng_TCP.instance.user_listsRobot.Count == 1 && Rows("Scroll_ViewUserList", "Label_RoomNumber").Contains("0")));
		Assert.True(((USER_LIST_RES)Mng_TCP.instance.user_listsRobot[0]).number >= 2000);
		Assert.Equal(new[] { "kim01", "lee02" }, Rows("Scroll_ViewUserList", "Label_Nickname"));

		// When lee02 leaves, the room goes away and the robot leaves its list, while both users
		// remain in user_lists.
		lee.Send(new PacketWriter(Pid.LeaveRoomReq));
		Assert.True(play.Until(() => Mng_TCP.instance.user_listsRobot.Count == 0 && Rows("Scroll_ViewRoomList", "Label_Title").Length == 0));
		Assert.Equal(2, Mng_TCP.instance.user_lists.Count);
		lee.Dispose();
		// Closing lee02's connection removes it from the shown list.
		Assert.True(play.Until(() => Rows("Scroll_ViewUserList", "Label_Nickname").SequenceEqual(new[] { "kim01" })));
	}
}
