/*
 * Plays Stand hands end to end against the test server with stacked decks, and checks hand naming,
 * the betting buttons and the showdown order by calling Mng_Game directly. Table gives a
 * server-backed client sitting in its own new room with a robot. Decks stacked before entry are
 * used one per hand, in order. Count and MyTurn read the sound lines the client logs, so a turn is
 * detected by its My_Turn sound. Tests that feed packets to Mng_Game coroutines themselves pass
 * freshWait 60, so that no auto-started hand interferes.
 */
using UnityEngine;
using Xunit;

// The Stand hand. Card values: month = v / 2 + 1, even = bright;
// a stacked deck is dealt in seat order (me at seat 0, the robot at 1), third cards after.
public class StandHandTests {
	/// <summary>
	/// Split gives one more piece than there are matches, so two My_Turn lines give three pieces
	/// and a count of 2.
	/// </summary>
	static int Count(Play play, string text) => play.Said.Split(text).Length - 1;

	// A fresh Stand room of mine with its robot; the auto start deals at once unless freshWait.
	static Play Table(bool threeCards = false, double freshWait = 0, params byte[][] decks) {
		var play = Play.WithServer();
		play.server.RobotDelay = 0.1;
		play.server.ResultDelay = 0.2;
		play.server.FreshRoomWait = freshWait;
		// Decks are stacked before ToRoom, since with freshWait 0 the hand can be dealt as soon as
		// the room exists.
		foreach (var d in decks) play.server.StackDeck(d);
		// choose checks the three-card box in the make-room popup, while null keeps the two-card
		// default.
		play.ToRoom("kim01", choose: threeCards ? "Check_BoxCardNum1" : null);
		return play;
	}

	// Until my n-th own betting turn (the client plays the first round by itself).
	static void MyTurn(Play play, int n) {
		// n counts every My_Turn sound so far, not per hand, so callers pass 1, 2, 3 across
		// successive hands.
		Assert.True(play.Until(() => Count(play, "[sound] My_Turn") >= n, 60));
	}

	[Fact]
	public void The_authors_start_button_deals_the_first_hand_of_a_new_room() {
		using var play = Table(freshWait: 60);
		Assert.Contains("Btn_Start", play.Screen);
		play.Do("click Btn_Start On_ButtonClick_Game");
		Assert.DoesNotContain("Btn_Start", play.Screen);
		Assert.True(play.Until(() => play.ServerLog.Contains("hand dealt"), 30));
		Assert.True(play.Until(() => play.Part("User_Slot1").Contains("Card1  sprite=card_back"), 30));
	}

	[Fact]
	public void A_two_card_hand_bets_on_my_turn_shows_down_logs_the_result_and_a_reserved_die_fires_next_hand() {
		// This client gets 1 and 3 (months 1 and 2, named 12, rank 46), and the robot gets 18 and
		// 19 (a month-10 pair, rank 70), so the robot wins as the result log spells out.
		using var play = Table(decks: new byte[][] { new byte[] { 1, 3, 18, 19 } });
		MyTurn(play, 1);
		Assert.Contains("Btn_Half  [button]", play.Screen);
		Assert.Contains("Btn_PPing  [button]", play.Screen);
		Assert.Contains("Btn_Check  [button disabled]", play.Screen);
		Assert.DoesNotContain("Btn_Call", play.Screen);
		Assert.Contains("Label_TableChip  \"400\"", play.Screen);
		// Half is the only bet pressed, and the table goes from 400 to 800 before the result popup
		// appears.
		Assert.Contains("[sound] Bet_Half", play.Do("click Btn_Half On_ButtonClick_Game"));
		Assert.Contains("Sprite_Betting  sprite=half", play.Part("User_Slot0"));
		Assert.True(play.Until(() => play.Shows("Pop_Result"), 60));
		Assert.Contains("Label_TableChip  \"800\"", play.Screen);
		var robot = play.Part("User_Slot1");
		Assert.Contains("Card0  sprite=card_10_01", robot);
		Assert.Contains("Sprite_Jokbo  sprite=10", robot);
		Assert.Contains("Sprite_Win", robot);
		Assert.Contains("[sound] Lose", play.Said);

		play.Do("click Btn_Result On_ButtonClick_Game");
		Assert.Equal("[패] kim01 : 알리\n[승] 로봇1 : 장땡 승리하셨습니다.\n" + new string('-', 62) + "\nkim01님 : -400냥\n로봇1님 : 400냥\n" + new string('-', 62) + "\n",
			GameObject.Find("Result_Log").transform.FindChild("Label").GetComponent<UILabel>().text);

		// The robot won, so it bets first next hand: a die pressed in its second-round turn waits for mine.
		Assert.True(play.Until(() => play.Part("Btn_Die").Contains("[button]") && play.Part("User_Slot1").Contains("Sprite_TurnTime"), 60));
		// Die is pressed while the robot's turn timer runs, so it only disables the button. The
		// card-close mark appears when this client's own turn comes, without a timeout mark.
		play.Do("click Btn_Die On_ButtonClick_Game");
		Assert.Contains("Btn_Die  [button disabled]", play.Screen);
		Assert.True(play.Until(() => play.Part("User_Slot0").Contains("Sprite_CardClose"), 60));
		Assert.DoesNotContain("Sprite_Timeout", play.Part("User_Slot0"));
		// Three pieces means the robot has won two hands: the first one, and the one this reserved
		// die gives up.
		Assert.True(play.Until(() => play.ServerLog.Split("hand won by seat(s) 1").Length == 3, 60));
	}

	[Fact]
	public void Pressing_the_peek_card_shows_my_hand_and_auto_open_turns_it_by_itself() {
		// The second deck gives this client 16 and 17, a month-9 pair, in the next hand.
		using var play = Table(decks: new byte[][] { new byte[] { 1, 3, 18, 19 }, new byte[] { 16, 17, 0, 2 } });
		// The peek card appears while this client's second card is still face down, and its sprite
		// already shows the hidden card 3, which is month 2.
		Assert.True(play.Until(() => play.Part("User_Slot0").Contains("Card_Zzoigi"), 30));
		var me = play.Part("User_Slot0");
		Assert.Contains("Card1  sprite=card_back", me);
		Assert.Contains("Sprite_Card  sprite=card_2_02", play.Part("Card_Zzoigi"));
		// Pressing the peek card removes it and turns Card1 up, so the hand name 12 (months 1 and
		// 2) shows.
		play.Do("press Card_Zzoigi");
		me = play.Part("User_Slot0");
		Assert.DoesNotContain("Card_Zzoigi", me);
		Assert.Contains("Card1  sprite=card_2_02", me);
		Assert.Contains("Sprite_Jokbo  sprite=12", me);
		MyTurn(play, 1);
		// Dying ends the first hand so that the second deck gets dealt.
		play.Do("click Btn_Die On_ButtonClick_Game");

		Assert.True(play.Until(() => play.Part("User_Slot0").Contains("Sprite_Card  sprite=card_9_02"), 60));
		// With auto open checked, the second hand's hidden card turns by itself, and no peek card
		// is left.
		play.Do("click Btn_Option On_ButtonClick_Game");
		play.Do("check Check_BoxAutoOpen0");
		play.Do("click Option_InGame(Clone)/Btn_Comfirm");
		Assert.True(play.Until(() => play.Part("User_Slot0").Contains("Sprite_Jokbo  sprite=9"), 5));
		Assert.DoesNotContain("Card_Zzoigi", play.Part("User_Slot0"));
	}

	[Fact]
	public void The_three_card_rule_suggests_a_pair_and_a_second_tap_discards_on_both_sides() {
		// Cards go two each in seat order and then the third cards, so this client holds 1, 5 and
		// 3 (months 1, 3 and 2) and the robot holds 9, 11 and 13.
		using var play = Table(threeCards: true, decks: new byte[][] { new byte[] { 1, 5, 9, 11, 3, 13 } });
		Assert.True(play.Until(() => play.Shows("Sel_Card"), 60));
		var sel = play.Part("Sel_Card");
		Assert.Contains("Sprite_Jokbo  sprite=12", sel);
		// The suggestion keeps months 1 and 2 (named 12) and lights Btn_Card1, the month-3 card,
		// to discard.
		Assert.Equal("Btn_Card1", Lit(play));
		play.Do("click Sel_Card/Btn_Card0");
		// Lighting Btn_Card0 instead would keep months 3 and 2, shown as 5kkeut.
		Assert.Equal("Btn_Card0", Lit(play));
		Assert.Contains("Sprite_Jokbo  sprite=5kkeut", play.Part("Sel_Card"));
		play.Do("click Sel_Card/Btn_Card1");
		// The first tap only lights a card, and a tap on the lit card discards it and closes
		// Sel_Card with the abandon sound.
		var said = play.Do("click Sel_Card/Btn_Card1");
		Assert.Contains("[sound] Abandon", said);
		Assert.False(play.Shows("Sel_Card"));
		// The robot's third card also goes once AbandonCardRes is logged, leaving each side two
		// cards, the robot's second one face down.
		Assert.True(play.Until(() => play.ServerLog.Contains("AbandonCardRes") && !play.Part("User_Slot1").Contains("Card2"), 30));
		var me = play.Part("User_Slot0");
		Assert.Contains("Card0  sprite=card_1_02", me);
		Assert.Contains("Card1  sprite=card_2_02", me);
		Assert.DoesNotContain("Card2", me);
		Assert.Contains("Card1  sprite=card_back", play.Part("User_Slot1"));
	}

	// The Sel_Card button whose blend is lit (the card to discard).
	static string Lit(Play play) {
		// Only buttons whose Sprite_Blend child is active are joined, so an empty string means
		// none is lit.
		return string.Join(",", GameObject.Find("Sel_Card").transform.Cast<Transform>()
			.Where(b => b.name.StartsWith("Btn_Card") && b.FindChild("Sprite_Blend").gameObject.activeSelf).Select(b => b.name));
	}

	// The re-game deals 구사 (4 and 9) against 7끗: it opens last with its voice and calls another re-game.
	[Fact]
	public void A_draw_asks_to_join_the_re_game_which_is_dealt_again() {
		// The first deck gives both sides months 2 and 3 (5kkeut each), which is a draw. The
		// second deck is the re-game, and its 4-and-9 hand goes to this client.
		using var play = Table(decks: new byte[][] { new byte[] { 3, 5, 2, 4 }, new byte[] { 6, 17, 2, 9 } });
		MyTurn(play, 1);
		play.Do("click Btn_PPing On_ButtonClick_Game");
		Assert.True(play.Until(() => play.Shows("Regame_Join"), 60));
		Assert.Contains("[sound] Draw", play.Said);
		Assert.Contains("Label_Chip  \"0냥\"", play.Part("Regame_Join"));
		play.Do("click Regame_Join/Btn_Comfirm");
		Assert.False(play.Shows("Regame_Join"));
		Assert.True(play.Until(() => play.ServerLog.Contains("hand dealt again (re-game)"), 30));
		Assert.True(play.Until(() => play.Part("User_Slot0").Contains("Card0  sprite=card_4_01"), 30));
		Assert.Contains("[sound] Re_Music", play.Said);

		// Sounds logged before this point are cut off, so the pattern sees only the re-game's
		// showdown: 7kkeut, then the 94 voice, then another draw.
		int from = play.Said.Length;
		for (int turn = 2; turn <= 3; turn++) {	// a re-game's both rounds are mine to bet
			// MyTurn counts across hands, so turns 2 and 3 follow the first hand's single turn.
			MyTurn(play, turn);
			play.Do("click Btn_PPing On_ButtonClick_Game");
		}
		Assert.True(play.Until(() => play.Shows("Regame_Join"), 60));
		Assert.Matches(@"(?s)7kkeut.*\[sound\] 94 .*\[sound\] Draw", play.Said.Substring(from));
	}

	[Fact]
	public void A_showdown_won_with_38_pays_the_jackpot_with_its_animation_and_the_label_follows() {
		// This client gets 4 and 14, months 3 and 8 and both even, which is the bright 38 at rank
		// 81. That beats the robot's month-10 pair at rank 70.
		using var play = Table(decks: new byte[][] { new byte[] { 4, 14, 18, 19 } });
		MyTurn(play, 1);
		play.Do("click Btn_Half On_ButtonClick_Game");
		Assert.True(play.Until(() => play.Part("Sprite_JackpotWin2").Contains("sprite=jp_38_tx_01"), 60));
		Assert.Contains("Sprite_JackpotWin0  sprite=jp_38", play.Screen);
		Assert.Contains("[sound] Jackpot", play.Said);
		Assert.Contains("hand won by seat(s) 0, pot 800, jackpot 10000000", play.ServerLog);
		// Waits for the stored jackpot record before leaving, so the lobby's Label_Jackpot is
		// checked against a known value.
		Assert.True(play.Until(() => Mng_TCP.instance.save_JACKPOT_CHIP.chip == 90_000_100, 30));
		play.Do("click Btn_X On_ButtonClick_Game");
		Assert.True(play.Until(() => play.Part("Label_Jackpot").Contains("\"90,000,100\""), 60));
	}

	[Fact]
	public void A_turn_left_to_run_out_dies_and_the_second_time_out_leaves_the_room() {
		// With nothing pressed, the first expired turn marks Sprite_Timeout and dies, so the robot
		// wins. The next expired turn reserves the exit, and the client returns to the lobby
		// without logging an error.
		using var play = Table();
		MyTurn(play, 1);
		Assert.True(play.Until(() => play.Part("User_Slot0").Contains("Sprite_Timeout"), 10));
		Assert.True(play.Until(() => play.ServerLog.Contains("hand won by seat(s) 1")));
		MyTurn(play, 2);
		Assert.True(play.Until(() => play.Part("User_Slot0").Contains("Sprite_Exit"), 30));
		Assert.True(play.Until(() => Application.loadedLevelName == "Stand_Lobby", 60));
		Assert.Contains("[sound] Exit", play.Said);
		Assert.DoesNotContain("error:", play.Said);
	}

	[Fact]
	public void The_table_sound_buttons_swap_and_save_the_effect_volume() {
		using var play = Table(freshWait: 60);
		// Sound on turns effects off: line two of option.dat becomes 0 and the button sound plays
		// at volume 0. Sound off writes 100 back and swaps the buttons again.
		play.Do("click Btn_SoundOn On_ButtonClick_Game");
		Assert.Equal("0", File.ReadAllLines(Path.Combine(play.data, "option.dat"))[1]);
		Assert.DoesNotContain("Btn_SoundOn", play.Screen);
		Assert.Contains("[sound] BTN volume 0.00", play.Do("click Btn_Result On_ButtonClick_Game"));
		play.Do("click Btn_SoundOff On_ButtonClick_Game");
		Assert.Equal("100", File.ReadAllLines(Path.Combine(play.data, "option.dat"))[1]);
		Assert.Contains("Btn_SoundOn", play.Screen);
		Assert.DoesNotContain("Btn_SoundOff", play.Screen);
	}

	// Hand names and ranks, in both card orders; three cards give the best pair and the two used.
	[Theory]
	[InlineData("4,14", "38", 81)]
	[InlineData("0,4", "13", 80)]
	[InlineData("0,14", "18", 80)]
	[InlineData("18,19", "10", 70)]
	[InlineData("16,17", "9", 69)]
	[InlineData("0,1", "1", 61)]
	[InlineData("1,3", "12", 46)]
	[InlineData("1,7", "14", 45)]
	[InlineData("1,17", "19", 44)]
	[InlineData("1,19", "110", 43)]
	[InlineData("7,19", "410", 42)]
	[InlineData("7,11", "46", 41)]
	[InlineData("5,11", "9kkeut", 40)]
	[InlineData("3,5", "5kkeut", 5)]
	[InlineData("7,13", "1kkeut", 1)]
	[InlineData("5,13", "0", 0)]
	[InlineData("7,17", "94", 3)]
	[InlineData("6,16", "94mung", 3)]
	[InlineData("6,12", "47", 1)]
	[InlineData("4,12", "37", 0)]
	[InlineData("1,3,17", "12", 46, "110")]
	[InlineData("5,17,16", "9", 69, "011")]
	[InlineData("7,17,2", "94", 3, "110")]
	public void Stand_hands_rank_by_their_names(string cards, string sprite, int rank, string used = "110") {
		var game = new Mng_Game();
		// 255 pads in an absent third card, and two-card hands are also tried reversed so the
		// order never changes the name. For example, 7,17 (months 4 and 9) is 94 at rank 3, while
		// 6,16 has the same months with both cards even and is named 94mung. With three cards, use
		// marks the kept pair: in 5,17,16 the month-9 pair 17,16 gives 011.
		var c = cards.Split(',').Select(byte.Parse).Append((byte)255).ToArray();
		var orders = c[2] == 255 ? new[] { c, new[] { c[1], c[0], c[2] } } : new[] { c };
		foreach (var o in orders) {
			int r = -1;
			var use = new bool[3];
			Assert.Equal(sprite, game.Get_JokboStand(o[0], o[1], o[2], ref r, ref use));
			Assert.Equal(rank, r);
			Assert.Equal(used, string.Concat(use.Select(u => u ? '1' : '0')));
		}
	}

	// BETTING_REQ flags on my turn (not the first) → the betting buttons: on, off (shown disabled), - (hidden).
	[Fact]
	public void My_turns_buttons_follow_the_servers_flags() {
		using var play = Table(freshWait: 60);
		var game = Mng_Game.instance;
		game.save_DIV_FIRST_CARD = new DIV_FIRST_CARD();
		var rows = new (byte check, byte raise, byte bing, byte dadang, byte call, string buttons)[] {
			(0, 1, 0, 1, 1, "Check - DDadang on Call on PPing - Half on Die on"),
			(1, 1, 1, 0, 0, "Check on DDadang - Call - PPing on Half on Die on"),
			(0, 0, 0, 0, 1, "Check - DDadang off Call on PPing - Half off Die on"),
			(0, 1, 0, 0, 0, "Check - DDadang off Call off PPing - Half on Die on"),
		};
		foreach (var r in rows) {
			game.StartCoroutine(game.Recv_BETTING_REQ(new BETTING_REQ { position = game.my_pos, betting_cnt = 3,
				is_possibleCheck = r.check, is_possibleRaise = r.raise, is_possibleBing = r.bing, is_possibleDadang = r.dadang, is_possibleCall = r.call }));
			// A button missing from the screen reads as -, one marked disabled reads as off, and
			// any other reads as on.
			Assert.Equal(r.buttons, string.Join(" ", new[] { "Check", "DDadang", "Call", "PPing", "Half", "Die" }.Select(b => {
				var line = play.Part("Btn_" + b);
				return b + " " + (line == "" ? "-" : line.Contains("disabled") ? "off" : "on");
			})));
			// Die ends the turn before the next row's request is fed in.
			play.Do("click Btn_Die On_ButtonClick_Game");
		}
	}

	// The showdown opens the lower hand first and the winner last, and a 94 re-game (winner 100) opens the 94 last.
	[Theory]
	[InlineData("1,3", "18,19", 1, "ali jangddang")]
	[InlineData("18,19", "1,3", 0, "ali jangddang")]
	[InlineData("4,12", "16,17", 0, "9ddang ddangjabi")]
	[InlineData("7,17", "18,19", 100, "jangddang 94")]
	public void The_showdown_reveals_the_lowest_hand_first_and_the_winner_last(string mine, string robots, byte winner, string voices) {
		// freshWait 60 keeps a real hand from starting, so only this hand-made VIEW_CLOSE_CARD
		// drives the showdown, with every unused card slot left at 255.
		using var play = Table(freshWait: 60);
		var p = new VIEW_CLOSE_CARD { winner_pos = winner };
		for (int i = 0; i < 5; i++) for (int k = 0; k < 4; k++) p.card[i, k] = 255;
		foreach (var (seat, cards) in new[] { (0, mine), (1, robots) }) {
			var c = cards.Split(',').Select(byte.Parse).ToArray();
			p.card[seat, 0] = c[0];
			p.card[seat, 1] = c[1];
		}
		int from = play.Said.Length;
		Mng_Game.instance.StartCoroutine(Mng_Game.instance.Recv_VIEW_CLOSE_CARD(p));
		// Run(3) lets the coroutine play out, and the Open sounds are dropped so only the hand
		// voices remain, in order. In the third row, the robot's month-9 pair is voiced first as
		// 9ddang, and this client's winning 4,12 comes last as ddangjabi.
		play.Run(3);
		var said = play.Said.Substring(from).Split('\n').Where(l => l.StartsWith("[sound] ") && !l.Contains("Open"));
		Assert.Equal(voices, string.Join(" ", said.Select(l => l.Split(' ')[1])));
	}
}
