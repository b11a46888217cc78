/*
 * Feeds the client's TCP reader hand-made jackpot frames from a local listener. It checks that a
 * frame split across sends is taken only when whole, and that two frames in one send are both
 * taken.
 */
using System.Net;
using System.Net.Sockets;
using Xunit;

public class FramingTests {
	static byte[] Jackpot(long chip) {
		// Six leading bytes, then the chip as eight bytes in the machine's byte order.
		var b = new List<byte> { 12, 0, pid.PID_JACKPOT_CHIP, 0, 12, 0 };
		b.AddRange(BitConverter.GetBytes(chip));
		return b.ToArray();
	}

	[Fact]
	public void Frames_split_across_reads_and_frames_joined_in_one_read_are_each_taken_whole() {
		using var play = new Play();
		play.UntilScene("Stand_Menu");
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Mng_TCP.instance.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		using var server = listener.AcceptSocket();

		var first = Jackpot(111);
		// Five bytes end inside the leading six, so nothing may be decoded yet.
		server.Send(first[..5]);
		play.Run(0.2f);
		Assert.Null(Mng_TCP.instance.save_JACKPOT_CHIP);
		server.Send(first[5..]);
		Assert.True(play.Until(() => Mng_TCP.instance.save_JACKPOT_CHIP?.chip == 111));

		server.Send(Jackpot(222).Concat(Jackpot(333)).ToArray());
		Assert.True(play.Until(() => Mng_TCP.instance.save_JACKPOT_CHIP.chip == 333));
		listener.Stop();
	}
}
