/*
 * Writes a login request and checks its 312 bytes: a ten-byte start, then account and password as
 * UTF-8 in zero-padded fixed fields, then the is_pc and game_id bytes.
 */
using System.Text;
using Xunit;

public class WireTests {
	[Fact]
	public void Login_request_puts_header_fixed_width_fields_and_padding_on_the_wire() {
		var req = new USER_LOGIN_REQ { version = 69, account = "kim", password = "pw", is_pc = 2, game_id = 3, device_id = "", imei = "" };
		byte[] b = req.Write();

		Assert.Equal(312, b.Length);
		Assert.Equal(new byte[] { 0x36, 0x01, 0x02, 0x00, 0x36, 0x01, 69, 0, 0, 0 }, b[..10]);
		Assert.Equal("kim", Encoding.UTF8.GetString(b, 10, 3));
		// The account field spans bytes 10 to 39, so "kim" is followed by 27 zero bytes.
		Assert.All(b[13..40], x => Assert.Equal(0, x));
		Assert.Equal("pw", Encoding.UTF8.GetString(b, 40, 2));
		Assert.Equal(2, b[60]);
		Assert.Equal(3, b[61]);
	}
}
