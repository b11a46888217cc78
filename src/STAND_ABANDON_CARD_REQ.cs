using System.Net.Sockets;

	public class STAND_ABANDON_CARD_REQ : Proto_Base
	{
		public byte[] is_live = new byte[gid.Max_UserCnt];	// 내 카드 상태만 넘어온다. 나머지는 해당 위치에 0이다.

		public STAND_ABANDON_CARD_REQ()
		{
		}

		public override short fixsize()
		{
			return 9;
		}

		/// <summary>
		/// Five per-seat live flags follow the header, 4 + 5 = 9. Only this client's seat is
		/// non-zero.
		/// </summary>
		public void Read(byte[] input)
		{
			Read_Header(input);

			for (int i = 0; i < gid.Max_UserCnt; i++) {
				Read(ref is_live[i]);		// 카드 살아 있는지 죽었는지 상태 표시
			}

		}

	}
