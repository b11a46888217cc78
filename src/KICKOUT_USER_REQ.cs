/*
 * Builds a kick-out request carrying a nickname and a reason, each written at its fixed ps width
 * after the header.
 */
using System.Net.Sockets;

	public class KICKOUT_USER_REQ : Proto_Base
	{
		public string nickname;
		public string reason;

		public KICKOUT_USER_REQ()
		{
		}

		public override short fixsize()
		{
			return 64;
		}

		public override byte[] Write()
		{
			Make_Header(pid.PID_KICKOUT_USER_REQ);
			Write(nickname, ps.MAX_NICKNAME_LENGTH);
			Write(reason, ps.MAX_KICKOUT_REASON);
			return Get_Buffer();
		}

	}
