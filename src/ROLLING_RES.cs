using System.Net.Sockets;

	public class ROLLING_RES : Proto_Base
	{
		public const int Max_BaseChip = 10;

		public uint charge_chip;															// 손전등 버튼 클릭시 리필 금액
		public uint charge_time;															// 손전등 버튼 클릭 가능 시간(단위:초)
		public uint muhanEvent_active;														// X2이벤트 플래그
		public uint refill_active;															// 리필 이벤트 플래그
		public uint refill_pansu;															// 리필 이벤트 몇판인지 
		public long betting_limitMoney;														// 베팅한도 조절용 기준금
		public long betting_limitPansu;														// 베팅한도 조절용 기준판수	 	
		public uint is_validUser;

		public string[] channel = new string[3];					// 채널링에서 공지 하고 싶은 내용(공지 하지 않을때는 비워 놓아야 한다.)
		public string[] lobby = new string[3];						// 기본 로비 롤링 공지
		public string[] lobby2 = new string[3];					// 이벤트 로비 롤링 공지
		public string[] lobby3 = new string[3];					// 이벤트 로비 롤링 공지
		public string[] notice = new string[3];									// 공지사항

		public long[,] base_chip = new long[3, Max_BaseChip];	// 베팅 금액(최대 10개)
		/// <summary>
		/// Each row holds Max_BaseChip entries, as base_chip's rows do.
		/// </summary>
		public long[,] base_chipLimit = new long[3, Max_BaseChip];	// 베팅 상한선

		public uint[] notice_active = new uint[3];			// 공지사항 이벤트 플래그
		public uint[] notice_pansu = new uint[3];			// 공지사항 이벤트 플래그

		public ROLLING_RES()
		{
		}

		/// <summary>
		/// This is a fixed 2048-byte buffer. Fifteen 100-byte strings plus two uints, sixty longs
		/// and the later fields must fit inside it.
		/// </summary>
		public override short fixsize()
		{
			return 2048;
		}

		/// <summary>
		/// Read order differs from field declaration order: the strings come first, then charge
		/// values, then the base chip grids, then the notice flags, then the event fields.
		/// </summary>
		public void Read(byte[] input)
		{
			Read_Header(input);

			for (int i = 0; i < 3; i++) {
				Read(ref channel[i], 100);
			}
			for (int i = 0; i < 3; i++) {
				Read(ref lobby[i], 100);
			}
			for (int i = 0; i < 3; i++) {
				Read(ref lobby2[i], 100);
			}
			for (int i = 0; i < 3; i++) {
				Read(ref lobby3[i], 100);
			}
			for (int i = 0; i < 3; i++) {
				Read(ref notice[i], 100);
			}

			Read(ref charge_chip);
			Read(ref charge_time);

			// Three rows of Max_BaseChip longs each, read row by row.
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < Max_BaseChip; j++) {
					Read(ref base_chip[i, j]);
				}
			}
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < Max_BaseChip; j++) {
					Read(ref base_chipLimit[i, j]);
				}
			}
			for (int i = 0; i < 3; i++) {
				Read(ref notice_active[i]);
			}
			for (int i = 0; i < 3; i++) {
				Read(ref notice_pansu[i]);
			}


			// These trailing fields come after every array, so adding an array earlier shifts
			// them.
			Read(ref muhanEvent_active);
			Read(ref refill_active);
			Read(ref refill_pansu);
			Read(ref betting_limitMoney);
			Read(ref betting_limitPansu);
			Read(ref is_validUser);
		}

	}
