using System.Net.Sockets;

	public class DIV_CARD : Proto_Base
	{
		public byte first_pos;
		public byte[] div = new byte[gid.Max_UserCnt];
		public byte[] is_live = new byte[gid.Max_UserCnt];			// 0:죽은 카드, 1:살아 있는 카드
		public string[] rank_text = new string[gid.Max_UserCnt];	// 카드 오픈 기능일때 필요(자기 and 현재 베팅사 카드만 넘어 온다.)

		public DIV_CARD()
		{
		}

		public override short fixsize()
		{
			return 165;
		}

		/// <summary>
		/// first_pos comes after the arrays on the wire, even though it is declared first. 4 + 5 +
		/// 5 + 150 + 1 = 165.
		/// </summary>
		public void Read(byte[] input)
		{
			Read_Header(input);
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref div[i]);
			}
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref is_live[i]);
			}
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref rank_text[i], ps.Rank_TextSize);
			}
			Read(ref first_pos);
		}

	}
