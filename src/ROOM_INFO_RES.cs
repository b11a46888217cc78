/*
 * Decodes a room description in wire order: title, password, owner account, the limit, max and
 * base chip amounts, play rule, and room number.
 */
using System.Net.Sockets;

	public class ROOM_INFO_RES : Proto_Base
	{
		public const byte Play_Rule0 = 0;			// 1:1 게임 규칙(2세션에서 규칙이 달라 구분함)
		public const byte Play_Rule1 = 1;			// 2,4게임 규칙
		public const byte Play_RuleDieRoom = 10;	// 비정상 종료된 방

		public string title;
		public string password;
		public string auth_account;		// 방장의 memID
		public long limit_chip;
		public long max_chip;
		public long base_chip;
		public byte play_rule;			// Play_Rule0, Play_Rule1
		public byte room_number;

		public ROOM_INFO_RES()
		{
		}

		public override short fixsize()
		{
			return 110;
		}

		public void Read(byte[] input)
		{
			Read_Header(input);
			Read(ref title, ps.MAX_ROOM_TITLE_LENGTH);
			// The password width here is the literal 20, so it must equal the sender's field width
			// or every later field shifts.
			Read(ref password, 20);
			Read(ref auth_account, ps.MAX_ACCOUNT_LENGTH);
			Read(ref limit_chip);
			Read(ref max_chip);
			Read(ref base_chip);
			Read(ref play_rule);
			Read(ref room_number);
		}
	}
