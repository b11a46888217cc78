/*
 * Decodes a kick-out vote prompt in wire order: seat position, then nickname and reason at fixed
 * ps widths.
 */
using System.Net.Sockets;

	public class VOTE_KICKOUT_REQ : Proto_Base
	{
		public byte position;
		public string nickname;
		public string reason;

		public VOTE_KICKOUT_REQ()
		{
		}

		public override short fixsize()
		{
			return 65;
		}

		public void Read(byte[] input)
		{
			Read_Header(input);
			Read(ref position);
			Read(ref nickname, ps.MAX_NICKNAME_LENGTH);
			Read(ref reason, ps.MAX_KICKOUT_REASON);
		}


	}
