/*
 * Serializes an outgoing chat or macro message. It writes the PID_CHAT_REQ header, type,
 * macro_type, then account and message padded to fixed ps widths.
 */
using System.Net.Sockets;

	public class CHAT_REQ : Proto_Base
	{
		public const byte Chat = 0;
		public const byte Macro = 1;
		public byte type;
		public byte macro_type;
		public string account;
		public string message;
		
		public CHAT_REQ()
		{
		}
		
		public override short fixsize()
		{
			return 236;
		}

		public override byte[] Write()
		{
			Make_Header(pid.PID_CHAT_REQ);
			Write(type);
			Write(macro_type);
			Write(account, ps.MAX_ACCOUNT_LENGTH);
			Write(message, ps.MAX_CHAT_LENGTH);
			return Get_Buffer();
		}


	}
