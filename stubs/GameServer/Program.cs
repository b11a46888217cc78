// Stand-in for the game's server: the console program. Usage: GameServer [basePort] (default 9000).
// Typed "deck 4,14,1,3" stacks the first cards of the next hand; "chips ACCOUNT AMOUNT" sets an account's chips (Server.Command).
using GameServer;

int basePort = args.Length > 0 && int.TryParse(args[0], out int p) ? p : 9000;
var server = new Server(basePort) { Log = line => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + line) };
server.Start();
Console.WriteLine("Type 'quit' or press Ctrl+C to stop.");

var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) =>
{
    e.Cancel = true;
    stop.Set();
};
new Thread(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        if (line.Trim() == "quit")
        {
            stop.Set();
            return;
        }
        server.Command(line);
    }
}) { IsBackground = true }.Start();

stop.Wait();
server.Stop();
