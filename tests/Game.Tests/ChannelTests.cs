/*
 * Covers the screens after log-in: TotalMain's game choices, the Channel scene's profile, notices
 * and music, multi-IDs, admin commands typed in the Lobby chat and a lost connection. Each of
 * these runs against its own test server through Play. One test instead starts the Player
 * executable as a separate process with a rewritten settings file and reads what it prints.
 */
using System.Diagnostics;
using UnityEngine;
using Xunit;

// TotalMain, the Channel scene, multi-IDs, the PC start and the server's notices.
public class ChannelTests {
	[Fact]
	public void TotalMain_choices_lead_to_each_games_channel_scene() {
		using var play = Play.WithServer();
		play.LogIn("kim01", "secret99", "김");
		play.Do("click Btn_Matgo On_ButtonClick_TotalMain");
		// Matgo only shows a not-ready message. Poker and Stand each open their own channel scene,
		// and X returns to TotalMain.
		Assert.Contains("준비중입니다", play.Message);
		play.Do("click Btn_Poker On_ButtonClick_TotalMain");
		Assert.True(play.UntilScene("BP_Channel"));
		play.Do("click Btn_X On_ButtonClick_Channel");
		Assert.True(play.UntilScene("TotalMain"));
		play.Do("click Btn_Stand On_ButtonClick_TotalMain");
		Assert.True(play.UntilScene("Stand_Channel"));
		play.Do("click Btn_X On_ButtonClick_Channel");
		Assert.True(play.UntilScene("TotalMain"));
		// X on TotalMain logs out to the Login scene.
		play.Do("click Btn_X On_ButtonClick_TotalMain");
		Assert.True(play.UntilScene("Stand_Login"));
	}

	[Fact]
	public void Channel_shows_the_profile_rolling_messages_first_notice_and_music_and_a_channel_leads_to_the_lobby() {
		using var play = Play.WithServer();
		play.LogIn("kim01", "secret99", "김");
		play.Do("click Btn_Stand On_ButtonClick_TotalMain");
		Assert.True(play.UntilScene("Stand_Channel"));
		// The labels fill from the channel-info reply, so the screen is read only after that reply
		// has arrived and 0.3 more seconds have run.
		play.Until(() => Mng_TCP.instance.save_CHANNEL_INFO_RES != null);
		play.Run(0.3f);
		var screen = play.Screen;
		foreach (var shown in new[] { "Label_ID  \"kim01\"", "Label_Nickname  \"김\"", "Label_Grade  \"초보\"", "Label_TotalPlay  \"0승 0패\"",
			"Label_Chip  \"100억냥\"", "Label0  \"섯다에 오신 것을 환영합니다.\"", "Label  \"섯다 공지사항: 테스트 서버입니다.\"", "Label_Name  \"채널2\"" })
			Assert.Contains(shown, screen);
		Assert.Contains("[sound] BGM", play.Said);
		play.Do("click Btn_CH1 On_ButtonClick_Channel");
		Assert.True(play.UntilScene("Stand_Lobby"));
		// Searching only after the last "opened on port" line for channel 1 ties the logged-in
		// line to the channel server just chosen rather than to the earlier log-in.
		Assert.Contains("'kim01' logged in", play.ServerLog.Substring(play.ServerLog.LastIndexOf("opened on port " + play.server.ChannelPort(1))));
	}

	[Fact]
	public void Multi_id_is_refused_when_absent_then_made_and_logged_in_as() {
		using var play = Play.WithServer();
		play.LogIn("kim01", "secret99", "김", remember: true);
		play.Do("click Btn_Stand On_ButtonClick_TotalMain");
		play.UntilScene("Stand_Channel");

		play.Do("click Btn_MultiID On_ButtonClick_Channel");
		play.Do("click Multi_ID(Clone)/Btn_Login");
		// Before any multi-ID exists, logging in with one is refused.
		Assert.Equal("멀티아이디가 없습니다", play.Message);
		play.Do("click Btn_CreateMultiID");
		play.Do("click Multi_IDCreate/Btn_Comfirm");
		Assert.True(play.Until(() => play.Shows("Multi_IDCreateComplete")));
		play.Do("click Multi_IDCreateComplete(Clone)/Btn_Comfirm");

		play.Do("click Btn_MultiID On_ButtonClick_Channel");
		play.Do("click Multi_ID(Clone)/Btn_Login");
		// Logging in as the multi-ID returns to the Login scene with the new ID (the account ID
		// plus "2") already typed. The click below types nothing more.
		Assert.True(play.UntilScene("Stand_Login"));
		Assert.Contains("Input_ID  input=\"kim012\"", play.Screen);
		play.Do("click Btn_Login On_ButtonClick_Login Input_ID Input_Password");
		Assert.True(play.Until(() => play.ServerLog.Contains("'kim012' logged in")));
	}

	// The PC build takes the account from its command line and lands in the Lobby of channel 0.
	[Fact]
	public void Pc_start_logs_in_from_the_command_line_and_refuses_a_wrong_argument_count() {
		// This test has no Play; it runs its own server and removes it and the data folder in the
		// finally block.
		var server = new GameServer.Server(GameServer.Server.FindFreeBasePort());
		server.Start();
		server.AddAccount("kim01", "secret99", "김");
		var data = Path.Combine(Path.GetTempPath(), "game-tests-pc-" + Guid.NewGuid().ToString("N"));
		var settings = Path.Combine(data, "settings.txt");
		Directory.CreateDirectory(data);
		// "{here}/data" is replaced before "{here}"; otherwise the shorter pattern would rewrite
		// the data path first and leave it under the base directory. TrimEnd avoids a doubled
		// slash. The appended lines set PC mode and channel 0's port.
		File.WriteAllLines(settings, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "settings.txt"))
			.Select(l => l.Replace("{here}/data", data).Replace("{here}", AppContext.BaseDirectory.TrimEnd('/')))
			.Append("Mng_UI.is_pc=true").Append("Mng_TCP.pc_servicePortStand=" + server.ChannelPort(0)));
		try {
			// Two arguments, ID and password, log straight into the Lobby, whose room button and
			// nickname appear in the dump. A single argument is refused with a message.
			var shown = RunPlayer(settings, "kim01 secret99");
			Assert.Contains("Btn_MakeRoom", shown);
			Assert.Contains("Label_Nickname  \"김\"", shown);
			Assert.Contains("인자를 잘못받음", RunPlayer(settings, "kim01"));
		} finally {
			server.Stop();
			Directory.Delete(data, true);
		}
	}

	/// <summary>
	/// Runs Player.exe under dotnet with the settings path in PLAYER_SETTINGS and feeds it commands
	/// to wait 5 seconds, dump the screen and quit. It returns everything the player printed.
	/// </summary>
	static string RunPlayer(string settings, string args) {
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.exe") + " " + args) {
			RedirectStandardInput = true, RedirectStandardOutput = true };
		start.Environment["PLAYER_SETTINGS"] = settings;
		using var player = Process.Start(start);
		player.StandardInput.Write("wait 5\nshow\nquit\n");
		player.StandardInput.Close();
		// Reading starts before WaitForExit, so a full output pipe cannot stall the player while
		// the test waits. The test fails if the player has not exited within 30 seconds.
		var output = player.StandardOutput.ReadToEndAsync();
		Assert.True(player.WaitForExit(30000));
		return output.Result;
	}

	[Fact]
	public void Server_notices_show_with_their_confirm_button_and_a_force_out_disconnects() {
		using var play = Play.WithServer();
		play.ToLobby("kim01", nickname: "김");
		// A chat line starting with /notice comes back as a popup with a confirm button, and
		// confirming clears the message.
		play.Do("type Input_Chat /notice 점검 안내");
		play.Do("click Btn_Chat On_ButtonClick_Lobby");
		Assert.True(play.Until(() => play.Message == "점검 안내"));
		Assert.Contains("Btn_Comfirm  [button]", play.Screen);
		play.Do("click Btn_Comfirm");
		Assert.Equal("", play.Message);

		play.Do("type Input_Chat /userout kim01");
		play.Do("click Btn_Chat On_ButtonClick_Lobby");
		// /userout on the logged-in account shows a message and leaves the client with no socket.
		Assert.True(play.Until(() => play.Message != "" && Mng_TCP.instance.server_socket == null));
	}

	[Fact]
	public void A_lost_server_is_told_and_confirming_quits() {
		using var play = Play.WithServer();
		play.ToLobby("kim01");
		play.server.Stop();	// a plain close, as when the server exits
		Assert.True(play.Until(() => play.Message == "접속이 끊겼습니다", 1));
		play.Do("click Btn_Comfirm");
		// Confirming the lost-connection message makes the client quit, seen as "[quit]" in
		// play.Said.
		Assert.Contains("[quit]", play.Said);
	}
}
