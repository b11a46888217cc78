using System.Net.Sockets;

	public class VIEW_CLOSE_CARD : Proto_Base
	{
		public byte winner_pos;		// 승자 인덱스
		public byte is_jackpot;
		public byte[,] card = new byte[gid.Max_UserCnt, 4];	// 카드
		public string[] rank_text = new string[gid.Max_UserCnt];	// 족보 문자열
		/// <summary>
		/// A value of 5 marks a card that is not part of the rank.
		/// </summary>
		public byte[,] is_rankCard = new byte[gid.Max_UserCnt, 5];	// 족보에 사용된 열려진카드(안 된 카드는 무조건 5) - 족보 깔 때 보여주기 위한 것
		public byte[] rank = new byte[gid.Max_UserCnt];		// 진행시 유저들 족보 표시용
		public byte[] rank_hiNum = new byte[gid.Max_UserCnt];	// 족보에서 높은 카드 숫자
		public byte[] rank_lowNum = new byte[gid.Max_UserCnt];	// 족보에서 낮은 카드 숫자

		public VIEW_CLOSE_CARD()
		{
		}
		
		public override short fixsize()
		{
			return 196;
		}
		
		/// <summary>
		/// Cards are read seat by seat, four per seat, in row-major order, followed by five 30-byte
		/// rank texts.
		/// </summary>
		public void Read(byte[] input)
		{
			Read_Header(input);
			Read(ref winner_pos);
			Read(ref is_jackpot);
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				for (int j = 0; j < 4; j++) {
					Read(ref card[i, j]);
				}
			}
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref rank_text[i], ps.Rank_TextSize);
			}

			// Five flags are read per seat, one for each card position.
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				for (int j = 0; j < 5; j++) {
					Read(ref is_rankCard[i, j]);
				}
			}
			// The three per-seat byte arrays keep this order on the wire: rank, then high number,
			// then low number.
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref rank[i]);
			}

			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref rank_hiNum[i]);
			}

			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref rank_lowNum[i]);
			}
		}

	}
