using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the Player starts it, in simulated time, with what it prints collected.
public sealed class Play : IDisposable {
	public readonly StringWriter output = new StringWriter();
	public readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	public readonly Host host;

	public GameServer.Server server;
	readonly System.Text.StringBuilder serverLog = new System.Text.StringBuilder();
	public string ServerLog { get { lock (serverLog) return serverLog.ToString(); } }

	public Play(params string[] overrides) {
		Engine.Out = output;
		host = new Host(Path.Combine(AppContext.BaseDirectory, "settings.txt"), overrides.Append("Player.data=" + data).ToArray());
		host.Start();
	}

	// The game with the server stand-in in-process on free loopback ports.
	public static Play WithServer(params string[] overrides) {
		var server = new GameServer.Server(GameServer.Server.FindFreeBasePort());
		server.Start();
		var ports = new[] { "Mng_TCP.test_servicePort=" + server.BasePort, "Mng_TCP.server_port=" + server.BasePort,
			"Mng_TCP.pc_servicePortStand=" + server.ChannelPort(0), "Mng_TCP.pc_servicePortBP=" + server.ChannelPort(0) };
		var play = new Play(ports.Concat(overrides).ToArray()) { server = server };
		server.Log = line => { lock (play.serverLog) play.serverLog.AppendLine(line); };
		return play;
	}

	// Frames until the condition holds (network replies come in real time), at most the given game time.
	public bool Until(Func<bool> condition, float seconds = 10f) {
		for (float t = 0; t < seconds; t += 1f / 30f) {
			if (condition()) return true;
			Engine.Frame(1f / 30f);
			Thread.Sleep(1);
		}
		return condition();
	}
	// The scene is loaded and its Load_LevelEnd has run.
	public bool UntilScene(string scene) {
		bool ok = Until(() => Application.loadedLevelName.EndsWith(scene));
		Run(0.2f);
		return ok;
	}
	// Game time in frames, each with a moment of real time for the network.
	public void Run(float seconds) {
		for (float t = 0; t < seconds; t += 1f / 30f) {
			Engine.Frame(1f / 30f);
			Thread.Sleep(1);
		}
	}

	// A typed command; returns what it printed in the next half second.
	public string Do(string command) {
		int from = output.GetStringBuilder().Length;
		host.Command(command);
		Run(0.5f);
		return output.ToString().Substring(from);
	}
	public string Screen { get { return Engine.Dump(); } }
	public string Said { get { return output.ToString(); } }

	// Whether an object of that name (or a copy of that prefab) is on screen.
	public bool Shows(string name) {
		return Engine.Objects().Any(g => (g.name == name || g.name == name + "(Clone)") && g.activeInHierarchy);
	}

	// The text of the newest message box on screen ("" when none).
	public string Message {
		get {
			var box = Engine.Objects().LastOrDefault(g => g.name.StartsWith("Msgbox_") && g.activeInHierarchy);
			return box == null ? "" : box.transform.FindChild("Label").GetComponent<UILabel>().text;
		}
	}

	// Menu → Login → (Google_Agree) → TotalMain, as a user does, for an account the server knows.
	public void LogIn(string account, string password = "secret99", string nickname = null, bool remember = false) {
		if (nickname != null) server.AddAccount(account, password, nickname);
		Assert.True(UntilScene(Mng_UI.instance.game_id == 3 ? "Stand_Menu" : "BP_Menu"));
		Do("click Btn_Login On_ButtonClick_Menu");
		Assert.True(UntilScene("_Login"));
		Do("type Input_ID " + account);
		Do("type Input_Password " + password);
		if (remember) Do("check Check_BoxAutoLogin");
		Do("click Btn_Login On_ButtonClick_Login Input_ID Input_Password");
		Until(() => GameObject.Find("Google_Agree") != null || Application.loadedLevelName == "TotalMain");
		if (GameObject.Find("Google_Agree") != null) Do("click Btn_Comfirm");
		Assert.True(UntilScene("TotalMain"));
	}

	// … then the game's button in TotalMain, and a channel: the Lobby.
	public void ToLobby(string account, string game = "Stand", int channel = 0, string nickname = null) {
		LogIn(account, "secret99", nickname ?? account);
		Do("click Btn_" + game + " On_ButtonClick_TotalMain");
		Assert.True(UntilScene("_Channel"));
		Until(() => Mng_TCP.instance.save_CHANNEL_INFO_RES != null);
		Do("click Btn_CH" + channel + " On_ButtonClick_Channel");
		Assert.True(UntilScene("_Lobby"));
	}

	public void Dispose() {
		Mng_TCP.instance?.Disconnect();
		server?.Stop();
		Engine.Reset();
		Engine.Out = Console.Out;
		try { Directory.Delete(data, true); } catch (IOException) { }
	}
}
