/*
 * Builds a request with no body, made of only the PID_GAME_SITUATION_REQ header.
 */
using System.Net.Sockets;

	public class GAME_SITUATION_REQ : Proto_Base
	{
		
		public GAME_SITUATION_REQ()
		{

		}
				
		public override short fixsize()
		{
			return 4;
		}
				
		public override byte[] Write()
		{
			Make_Header(pid.PID_GAME_SITUATION_REQ);
			return Get_Buffer();
		}

	}
