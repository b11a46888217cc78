using System.Net.Sockets;

	public class KICKOUT_USER_RESULT : Proto_Base
	{
		public byte result;				// 1이면 강퇴, 0이면 거절 당함
		public string account;			// 강퇴당해서 방이 깨질 플레이어의 멤버 아이디
		public string reason;			// 강퇴당한 이유
		public byte agree;				// 동의 수
		public byte disagree;			// 반대 수

		public KICKOUT_USER_RESULT()
		{
		}

		public override short fixsize()
		{
			return 67;
		}

		/// <summary>
		/// result comes first and the vote counts last, both after the two 30-byte strings. 4 + 1 +
		/// 60 + 2 = 67.
		/// </summary>
		public void Read(byte[] input)
		{
			Read_Header(input);
			Read(ref result);
			Read(ref account, ps.MAX_ACCOUNT_LENGTH);
			Read(ref reason, ps.MAX_KICKOUT_REASON);
			Read(ref agree);
			Read(ref disagree);
		}
	}
