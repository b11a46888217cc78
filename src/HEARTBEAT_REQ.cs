/*
 * Builds a body-less heartbeat message: Write emits just the PID_HEARTBEAT_REQ header.
 */
using System.Net.Sockets;

	public class HEARTBEAT_REQ : Proto_Base
	{
		public HEARTBEAT_REQ()
		{
		}

		public override short fixsize()
		{
			return 4;
		}

		public override byte[] Write()
		{
			Make_Header(pid.PID_HEARTBEAT_REQ);
			return Get_Buffer();
		}

	}
