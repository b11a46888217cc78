/*
 * Decodes a chat message using the same field order and fixed widths that CHAT_REQ writes. The
 * fixsize of both is 236.
 */
using System.Net.Sockets;

	public class CHAT_RES : Proto_Base
	{
		public byte type;
		public byte macro_type;
		public string account;
		public string message;
		
		public CHAT_RES()
		{
		}
		
		public override short fixsize()
		{
			return 236;
		}
		
		public void Read(byte[] input)
		{
			Read_Header(input);
			Read(ref type);
			Read(ref macro_type);
			Read(ref account, ps.MAX_ACCOUNT_LENGTH);
			Read(ref message, ps.MAX_CHAT_LENGTH);
		}
	}
