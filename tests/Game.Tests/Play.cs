using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the Player starts it, in simulated time, with what it prints collected.
public sealed class Play : IDisposable {
	public readonly StringWriter output = new StringWriter();
	public readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	public readonly Host host;

	public GameServer.Server server;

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
		return new Play(ports.Concat(overrides).ToArray()) { server = server };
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
	public void Run(float seconds) { host.Run(seconds); }

	// A typed command; returns what it printed in the next half second.
	public string Do(string command) {
		int from = output.GetStringBuilder().Length;
		host.Command(command);
		host.Run(0.5f);
		return output.ToString().Substring(from);
	}
	public string Screen { get { return Engine.Dump(); } }

	public void Dispose() {
		Mng_TCP.instance?.Disconnect();
		server?.Stop();
		Engine.Reset();
		Engine.Out = Console.Out;
		try { Directory.Delete(data, true); } catch (IOException) { }
	}
}
