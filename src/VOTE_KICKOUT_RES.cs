/*
 * Builds the vote reply for a pending kick-out. The agree byte is its whole body.
 */
using System.Net.Sockets;

	public class VOTE_KICKOUT_RES : Proto_Base
	{
		public byte agree;			// 1이면 동의, 0이면 반대

		public VOTE_KICKOUT_RES()
		{
		}

		public override short fixsize()
		{
			return 5;
		}

		public override byte[] Write()
		{
			Make_Header(pid.PID_VOTE_KICKOUT_RES);
			Write(agree);
			return Get_Buffer();
		}

	}
