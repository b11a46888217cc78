/*
 * Builds the enter-room request. It writes the header, room number, game id and long base_chip,
 * then the password padded to ps.MAX_ROOM_PASSWORD_LENGTH.
 */
using System.Net.Sockets;

	public class ENTER_ROOM_REQ : Proto_Base
	{
		public byte number;
		public byte game_id;
		public long base_chip;       // 방의 테이블 비율이 들어있다.
		public string password;			// 비밀번호

		public ENTER_ROOM_REQ()
		{
		}

		public override short fixsize()
		{
			return 19;
		}

		public override byte[] Write()
		{
			Make_Header(pid.PID_ENTER_ROOM_REQ);
			Write(number);
			Write(game_id);
			Write(base_chip);
			Write(password, ps.MAX_ROOM_PASSWORD_LENGTH);
			return Get_Buffer();
		}

	}
