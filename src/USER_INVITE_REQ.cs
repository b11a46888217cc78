using System.Net.Sockets;

	public class USER_INVITE_REQ : Proto_Base
	{
		public string account;        // 초대할 사람 회원 아이디

		public USER_INVITE_REQ()
		{
		}

		public override short fixsize()
		{
			return 34;
		}

		/// <summary>
		/// Message id 15, carrying only a 30-byte account field.
		/// </summary>
		public override byte[] Write()
		{
			Make_Header(pid.PID_USER_INVITE_REQ);
			Write(account, ps.MAX_ACCOUNT_LENGTH);        // 초대할 사람 회원 아이다
			return Get_Buffer();
		}
	}
