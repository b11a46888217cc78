// The Player's start: settings.txt beside it (or the file PLAYER_SETTINGS names), then frames in
// real time with the typed commands between them; the end of input quits once they are done.
using System.Collections.Concurrent;
using UnityEngine;

var host = new Host(Environment.GetEnvironmentVariable("PLAYER_SETTINGS") ?? Path.Combine(AppContext.BaseDirectory, "settings.txt"));
var commands = new BlockingCollection<string>();
new Thread(() => {
	string line;
	while ((line = Console.ReadLine()) != null) commands.Add(line);
	commands.CompleteAdding();
}) { IsBackground = true }.Start();

host.Start();
var clock = System.Diagnostics.Stopwatch.StartNew();
double last = 0;
while (true) {
	if (!host.Waiting) {
		if (commands.IsCompleted) break;
		if (commands.TryTake(out var cmd) && !host.Command(cmd)) break;
	}
	double now = clock.Elapsed.TotalSeconds;
	host.Tick((float)(now - last));
	last = now;
	if (Engine.quitRequested) break;
	int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
	Thread.Sleep(Math.Max(1, (int)(1000.0 / fps - (clock.Elapsed.TotalSeconds - now) * 1000)));
}
