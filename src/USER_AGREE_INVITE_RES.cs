using System.Net.Sockets;

	public class USER_AGREE_INVITE_RES : Proto_Base
	{
		public byte agree;                              // 수락(1) or 거절(0)
		public string account;                          // 초대 요청한 사람 회원 아이디(중계서버로 같이 넘어옴)

		public USER_AGREE_INVITE_RES()
		{
		}

		public override short fixsize()
		{
			return 35;
		}

		/// <summary>
		/// Message id 17. The agree byte precedes the 30-byte account, giving 4 + 1 + 30 = 35.
		/// </summary>
		public override byte[] Write()
		{
			Make_Header(pid.PID_USER_AGREE_INVITE_RES);
			Write(agree);
			Write(account, ps.MAX_ACCOUNT_LENGTH);              // 초대 요청한 사람 회원 아이디
			return Get_Buffer();
		}
	}
