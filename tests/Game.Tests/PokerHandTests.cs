using UnityEngine;
using Xunit;

// The Poker hand (game 1): discard one and open one, further cards, showdown, result.
public class PokerHandTests {
	static Transform Slot(int rpos) { return GameObject.Find("User_Slot" + rpos).transform; }
	static string Sprite(Transform t) { return t.GetComponent<UISprite>().spriteName; }
	static string Jokbo(int rpos) { return Slot(rpos).Find("Label_Jokbo").GetComponent<UILabel>().text; }
	static bool On(string name) { var g = GameObject.Find(name); return g != null && g.GetComponent<UIButton>().enabled; }
	static int Count(string text, string part) { return (text.Length - text.Replace(part, "").Length) / part.Length; }

	static Play ToPokerRoom() {
		var play = Play.WithServer();
		play.server.RobotDelay = 0.02; play.server.ResultDelay = 0.3; play.server.Seed = 9;
		play.ToRoom("poker01", "Poker");
		return play;
	}

	[Fact]
	public void DiscardAndOpen_ThenPlayTheHandToItsResult_AndTheChoiceTimesOut() {
		using var play = ToPokerRoom();
		play.Do("click Btn_Start On_ButtonClick_Game");
		Assert.True(play.Until(() => play.Shows("Sel_Card")));
		string opened = Sprite(GameObject.Find("Sel_Card").transform.Find("Btn_Card0"));
		play.Do("click Btn_Card3");		// discard
		play.Do("click Btn_Card0");		// open
		Assert.False(play.Shows("Sel_Card"));
		Assert.Equal(opened, Sprite(Slot(0).Find("Card2")));
		// The next card, and the hand the robot's open cards make.
		Assert.True(play.Until(() => Jokbo(1) != ""));
		Assert.Equal("J 탑", Jokbo(1));

		int from = play.Said.Length;
		Func<string> said = () => play.Said.Substring(from);
		for (int k = 0; k < 300 && !said().Contains("[sound] Win") && !said().Contains("[sound] Lose"); k++) {
			if (On("Btn_Check")) play.Do("click Btn_Check On_ButtonClick_Game");
			else if (On("Btn_Call")) play.Do("click Btn_Call On_ButtonClick_Game");
			else play.Run(0.2f);
		}
		// The robot's open card stays face up; both hands are shown down, the winner's last.
		Assert.NotEqual("Card_Poker_s_back", Sprite(Slot(1).Find("Card2")));
		Assert.Equal(2, Count(said(), "[sound] Open "));
		Assert.Contains("[sound] onepair ", said());
		Assert.Contains("[sound] twopair ", said());
		Assert.Contains("[sound] Win ", said());
		Assert.Contains("Sprite_JokboPoker  sprite=zb_twoPair", play.Screen);
		// Of seven cards, the two outside the best five wear the "not used" overlay.
		for (int r = 0; r < 2; r++)
			Assert.Equal(2, Enumerable.Range(0, 7).Count(i => Slot(r).Find("Card" + i).Find("Sprite_IsUse").GetComponent<UISprite>().enabled));
		play.Do("click Btn_Result On_ButtonClick_Game");
		var log = GameObject.Find("Result_Log").transform.Find("Label").GetComponent<UILabel>().text;
		Assert.StartsWith("[승] poker01 : 10 투페어 승리하셨습니다.\n[패] 로봇1 : 3 원페어\n", log);

		// The next hand: no choice made, the popup's timer discards and opens by itself.
		Assert.True(play.Until(() => play.Shows("Sel_Card"), 15));
		Assert.True(play.Until(() => !play.Shows("Sel_Card"), 5));
		Assert.True(play.Until(() => Count(play.ServerLog, "AbandonCardRes") == 4));
	}

	// The hand text (as the server sends it) → the guide's sprite and the voice, at a showdown.
	static readonly string[,] Hands = {
		{ "A 탑", "zb_top", "nopair" },
		{ "J 원페어", "zb_onePair", "onepair" },
		{ "K 투페어", "zb_twoPair", "twopair" },
		{ "7 트리플", "zb_triple", "triple" },
		{ "9 스트레이트", "zb_straight", "straight" },
		{ "백스트레이트", "zb_backStraight", "backstraight" },
		{ "마운틴", "zb_mountain", "mountine" },
		{ "Q 플러쉬", "zb_flush", "flush" },
		{ "3 풀하우스", "zb_fullHouse", "fullhouse" },
		{ "8 포커", "zb_fourCard", "fourcard" },
		{ "9 스트레이트플러쉬", "zb_straightFlush", "stiple" },
		{ "로얄스트레이트플러쉬", "zb_RoyalStraightFlush", "royal" },
	};

	[Fact]
	public void HandText_ChoosesGuideSpriteAndVoice() {
		using var play = ToPokerRoom();
		var game = Mng_Game.instance;
		for (int h = 0; h < Hands.GetLength(0); h++) {
			var proto = new VIEW_CLOSE_CARD { winner_pos = game.my_pos };
			for (int i = 0; i < 5; i++)
				for (int j = 0; j < 4; j++) proto.card[i, j] = i == game.my_pos ? (byte)(j + 8) : G.NOT_USE_CELL;
			proto.rank_text[game.my_pos] = Hands[h, 0];
			int from = play.Said.Length;
			game.StartCoroutine(game.Recv_VIEW_CLOSE_CARD(proto));
			play.Run(1);
			Assert.Equal(Hands[h, 1], Sprite(GameObject.Find("Sprite_JokboPoker").transform));
			Assert.Contains("[sound] " + Hands[h, 2] + " ", play.Said.Substring(from));
		}
	}
}
