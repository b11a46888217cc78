using System.Net.Sockets;

	public class USER_INVITE_RESULT : Proto_Base
	{
		public byte agree;          // 수락(1) or 거부(0)
		public string req_account;  // 요청한 사람 회원 아이디
		public string res_account;  // 초대받은 사람 회원 아이디
		
		public USER_INVITE_RESULT()
		{
		}
		
		public override short fixsize()
		{
			return 65;
		}
		
		/// <summary>
		/// The agree byte is read first, then the requester and invitee accounts, 30 bytes each.
		/// </summary>
		public void Read(byte[] input)
		{
			Read_Header(input);
			
			Read(ref agree);
			Read(ref req_account, ps.MAX_ACCOUNT_LENGTH);
			Read(ref res_account, ps.MAX_ACCOUNT_LENGTH);
		}
	}
