using System.Net.Sockets;

	public class GAME_SITUATION : Proto_Base
	{
		public byte betting_cur;		// 진행중인 배팅 사람
		public byte betting_first;		// 배팅시작 사람
		public byte is_regame;			// 리게임 플래그
		/// <summary>
		/// The value runs from 0 to 4, and only the first cur_divCnt columns of card_div hold dealt
		/// cards.
		/// </summary>
		public byte cur_divCnt;			// 현재 나눈 카드 수(총 4장)

		public long table_chip;			// 판돈 총액
		public long call_chip;			// 콜 하기 위한 대기 금액
		public long base_chip;			// 게임 배팅금액
		public byte[] cur_betting = new byte[gid.Max_UserCnt];		// 이전 배팅 정보(배팅중일때만 정보)
		public byte[] cutting_status0 = new byte[gid.Max_UserCnt];	// 다이, 체크 핸들이 나에게 있는지 유무
		public byte[] cutting_status1 = new byte[gid.Max_UserCnt];	// 하프, 콜 핸들이 나에게 있는지 유무
		public byte[] cutting_status2 = new byte[gid.Max_UserCnt];	// 삥, 따당 핸들이 나에게 있는지 유무
		public byte cutting_step;		// 커팅 단계(0:없음, 1:첫 배팅 종료시)
		public byte[,] card_div = new byte[gid.Max_UserCnt, 4];	// 카드 ※ 카드는 200이 넘을일이 없으므로 byte로 설정

		public GAME_SITUATION()
		{
		}
		
		/// <summary>
		/// 73 does not equal the header plus the bytes read here (4 + 4 + 24 + 20 + 1 + 20), so
		/// only change it together with the other side.
		/// </summary>
		public override short fixsize()
		{			
			return 73;
		}
		
		/// <summary>
		/// Field order here is the wire layout: four bytes, three longs, four five-byte arrays with
		/// cutting_step between them, then the cards.
		/// </summary>
		public void Read(byte[] input)
		{
			Read_Header(input);

			Read(ref betting_cur);
			Read(ref betting_first);
			Read(ref is_regame);
			Read(ref cur_divCnt);

			Read(ref table_chip);
			Read(ref call_chip);
			Read(ref base_chip);
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref cur_betting[i]);
			}

			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref cutting_status0[i]);
			}
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref cutting_status1[i]);
			}
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref cutting_status2[i]);
			}
			Read(ref cutting_step);

			// Cards are stored per seat with four slots each, read seat-major.
			for (int i = 0; i < gid.Max_UserCnt; i++) {
				for (int j = 0; j < 4; j++) {
					Read(ref card_div[i, j]);
				}
			}
		}
	}
