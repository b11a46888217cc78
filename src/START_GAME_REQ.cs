/*
 * Builds the start-game request, whose body is just the type byte.
 */
using System.Net.Sockets;

	public class START_GAME_REQ : Proto_Base
	{
		public const byte AUTO = 0;							// 자동(for test)
		public const byte User_Click = 1;				// 유저가 스타트 버튼 누른 경우

		/// <summary>
		/// Set to AUTO or User_Click before Write; it is the only byte after the header.
		/// </summary>
		public byte type;

		public START_GAME_REQ()
		{
		}

		public override short fixsize()
		{
			return 5;
		}

		public override byte[] Write()
		{
			Make_Header(pid.PID_START_GAME_REQ);
            Write(type);
			return Get_Buffer();
		}

	}
