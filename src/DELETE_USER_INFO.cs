/*
 * Decodes a message whose only body field is one seat position, read after the header.
 */
using System.Net.Sockets;

	public class DELETE_USER_INFO : Proto_Base
	{
		public byte position;

		public DELETE_USER_INFO()
		{
		}

		public override short fixsize()
		{
			return 5;
		}

		public void Read(byte[] input)
		{
			Read_Header(input);
			Read(ref position);
		}

	}
