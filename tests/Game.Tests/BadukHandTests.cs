using UnityEngine;
using Xunit;

// The Baduk hand: deal, three change steps, betting, showdown and the result log.
public class BadukHandTests {
	// A new Baduk room from the Lobby and the author's start, as a person does.
	static Play Table() {
		var play = Play.WithServer();
		play.server.RobotDelay = 0.05; play.server.ResultDelay = 0.3; play.server.Seed = 3;
		play.ToRoom("kim01", "Baduk");
		play.Do("click Btn_Start On_ButtonClick_Game");
		return play;
	}

	static bool On(string name) {
		var g = GameObject.Find(name);
		return g != null && g.GetComponent<UIButton>().enabled && g.transform.localPosition.x < 5000;
	}
	static Transform Slot(int i) { return GameObject.Find("User_Slot" + i).transform; }
	static Card Mine(int i) { return Slot(0).FindChild("Card" + i).GetComponent<Card>(); }
	static string Sprite(Transform t) { return t.gameObject.activeInHierarchy ? t.GetComponent<UISprite>().spriteName : ""; }
	static string Marker(int slot, int step) { return Sprite(Slot(slot).FindChild("Sprite_ChangeInfo" + (step - 1))); }

	// Bets on my turn as a person would: check, call, or bbing first.
	static void Bet(Play play) {
		var b = new[] { "Btn_Check", "Btn_Call", "Btn_PPing" }.FirstOrDefault(On);
		if (b != null) play.host.Command("click " + b + " On_ButtonClick_Game");
	}

	// Bets until the next change turn is mine, then lets the server's suggestion settle on the
	// raised cards.
	static void UntilMyChange(Play play) {
		Assert.True(play.Until(() => { Bet(play); return On("Btn_Change"); }, 150));
		play.Run(1.2f);
	}

	static void UntilResult(Play play) {
		Assert.True(play.Until(() => { Bet(play); return Enumerable.Range(0, 2).Any(i => Slot(i).FindChild("Sprite_Win").gameObject.activeSelf); }, 150));
	}

	[Fact]
	public void A_whole_hand_against_the_robot_ends_in_the_result_log() {
		using var play = Table();
		string[] banners = { "Baduki_morning", "Baduki_afternoon", "Baduki_evening" };
		for (int step = 1; step <= 3; step++) {
			UntilMyChange(play);
			if (step == 1) {
				Assert.All(Enumerable.Range(0, 4), i => Assert.StartsWith("Card_b_", Sprite(Slot(0).FindChild("Card" + i))));
				Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("Card_s_back", Sprite(Slot(1).FindChild("Card" + i))));
				Assert.Contains("] ", Slot(0).FindChild("Label_Jokbo").GetComponent<UILabel>().text);
			}
			Assert.Equal(banners[step - 1], GameObject.Find("Sprite_Cutting").GetComponent<UISprite>().spriteName);
			play.Do(step == 2 ? "click Btn_Pass On_ButtonClick_Game" : "click Btn_Change On_ButtonClick_Game");
		}
		// The showdown opens the lower rank first: the robot's cards are open at the first "Open"
		// only if it lost.
		int from = play.Said.Length;
		Assert.True(play.Until(() => { Bet(play); return play.Said.IndexOf("[sound] Open", from) >= 0; }, 150));
		bool robotOpenedFirst = Sprite(Slot(1).FindChild("Card0")) != "Card_s_back";
		UntilResult(play);
		for (int step = 1; step <= 3; step++) {
			Assert.Matches("^change_blue_(1|2|3|box|pass)_b$", Marker(0, step));
			Assert.Matches("^change_grey_(1|2|3|box|pass)_s$", Marker(1, step));
		}
		Assert.Equal("change_blue_pass_b", Marker(0, 2));
		Assert.All(Enumerable.Range(0, 4), i => Assert.Matches("^Card_s_(?!back)", Sprite(Slot(1).FindChild("Card" + i))));
		string[] hands = { Slot(0).FindChild("Label_Jokbo").GetComponent<UILabel>().text, Slot(1).FindChild("Label_Jokbo").GetComponent<UILabel>().text };
		bool iWon = Slot(0).FindChild("Sprite_Win").gameObject.activeSelf;
		Assert.Equal(iWon, robotOpenedFirst);
		Assert.Contains(iWon ? "Win" : "Lose", play.Said);

		play.Do("click Btn_Result On_ButtonClick_Game");
		var log = GameObject.Find("Result_Log").transform.FindChild("Label").GetComponent<UILabel>().text;
		Assert.Contains("[승] " + (iWon ? "kim01 : " + hands[0] : "로봇1 : " + hands[1]) + " 승리하셨습니다.", log);
		Assert.Contains("[패] " + (iWon ? "로봇1 : " + hands[1] : "kim01 : " + hands[0]), log);
		Assert.Contains("kim01님 : " + (iWon ? "2,000칩" : "-2,000칩"), log);
		Assert.Contains("hand won by seat(s) " + (iWon ? 0 : 1), play.ServerLog);
	}

	// Each step of two hands: the cards raised (slot numbers), how my turn ends, and the marker it
	// leaves on my seat. Change and the time-out send the raised cards, Pass sends none.
	[Fact]
	public void The_change_sends_the_raised_cards_and_marks_the_step_with_their_count() {
		var rows = new (string raised, string end, string marker)[] {
			("02", "Btn_Change", "change_blue_2_b"),
			("", "Btn_Change", "change_blue_pass_b"),
			("1", "Btn_Pass", "change_blue_pass_b"),
			("0123", "time-out", "change_blue_box_b"),
			("3", "Btn_Change", "change_blue_1_b"),
			("013", "Btn_Change", "change_blue_3_b"),
		};
		using var play = Table();
		for (int r = 0; r < rows.Length; r++) {
			var (raised, end, marker) = rows[r];
			int step = r % 3 + 1;
			UntilMyChange(play);
			for (int i = 0; i < 4; i++)
				if ((Mine(i).cutting_card != 255) != raised.Contains((char)('0' + i))) play.host.Command("press User_Slot0/Card" + i);
			var before = Enumerable.Range(0, 4).Select(i => Mine(i).div_card).ToArray();
			if (end != "time-out") play.Do("click " + end + " On_ButtonClick_Game");
			Assert.True(play.Until(() => Marker(0, step) != "", 60), "row " + r);
			Assert.Equal(marker, Marker(0, step));
			var replaced = string.Concat(Enumerable.Range(0, 4).Where(i => Mine(i).div_card != before[i]));
			Assert.Equal(end == "Btn_Pass" ? "" : raised, replaced);
		}
	}
}
