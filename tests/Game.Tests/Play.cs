using System.Net.Sockets;
using System.Text;
using GameServer;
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
	public void Run(float seconds) { Until(() => false, seconds); }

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

	// The dump lines of one object and what it holds on screen ("" when it is not shown).
	public string Part(string name) {
		var lines = Screen.Split('\n');
		int i = Array.FindIndex(lines, l => l.Trim() == name || l.TrimStart().StartsWith(name + "  "));
		if (i < 0) return "";
		int depth = lines[i].Length - lines[i].TrimStart().Length;
		var part = lines.Skip(i).TakeWhile((l, k) => k == 0 || l.Length - l.TrimStart().Length > depth);
		return string.Join("\n", part);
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

	// … then Btn_MakeRoom, a toggle of the popup if given, and Btn_Comfirm: my new room.
	public void ToRoom(string account, string game = "Stand", string nickname = null, string choose = null) {
		ToLobby(account, game, nickname: nickname);
		Do("click Btn_MakeRoom On_ButtonClick_Lobby");
		if (choose != null) Do("check " + choose);
		Do("click Btn_Comfirm");
		Assert.True(UntilScene("_Game"));
	}

	public void Dispose() {
		Mng_TCP.instance?.Disconnect();
		server?.Stop();
		Engine.Reset();
		Engine.Out = Console.Out;
		try { Directory.Delete(data, true); } catch (IOException) { }
	}
}

// Another player beside the Player: a raw socket logged in on a channel, sending the game's own
// request classes or the server stand-in's packets, and keeping every reply's payload.
public sealed class Raw : IDisposable {
	readonly Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
	readonly List<byte[]> got = new List<byte[]>();

	public Raw(Play play, string account, string nickname = null, int channel = 0) {
		play.server.AddAccount(account, "secret99", nickname ?? account);
		socket.Connect("127.0.0.1", play.server.ChannelPort(channel));
		new Thread(Receive) { IsBackground = true }.Start();
		Send(new USER_LOGIN_REQ { version = 69, account = account, password = "secret99", game_id = 3 });
		Assert.True(play.Until(() => Has(Pid.UserLoginRes, "")));
	}
	public void Send(Proto_Base p) { socket.Send(p.Write()); }
	public void Send(PacketWriter p) { socket.Send(p.ToFrame()); }
	public void MakeRoom(string title, long stake, int rule = 0) {
		Send(new CREATE_ROOM_REQ { game_id = 3, play_rule = (byte)rule, title = title, password = "", base_money = stake });
	}

	void Receive() {
		try {
			var r = new BinaryReader(new NetworkStream(socket));
			while (true) {
				byte[] payload = r.ReadBytes(r.ReadInt16());
				lock (got) got.Add(payload);
			}
		} catch (Exception) { }
	}

	// Whether a reply of that id came whose text holds the given one.
	public bool Has(short id, string text) {
		lock (got) return got.Any(p => BitConverter.ToInt16(p, 0) == id && Encoding.UTF8.GetString(p, 4, p.Length - 4).Contains(text));
	}
	// The replies of one packet id received so far, read by the game's own class.
	public List<T> Got<T>(short id) where T : Proto_Base, new() {
		lock (got) return got.Where(p => BitConverter.ToInt16(p, 0) == id).Select(p => {
			var t = new T();
			typeof(T).GetMethod("Read", new[] { typeof(byte[]) }).Invoke(t, new object[] { p });
			return t;
		}).ToList();
	}
	public void Dispose() { socket.Close(); }
}
