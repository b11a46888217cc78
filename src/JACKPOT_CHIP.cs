/*
 * Decodes a single long chip amount that follows the header.
 */
using System.Net.Sockets;

	public class JACKPOT_CHIP : Proto_Base
	{
		public long chip;

		public JACKPOT_CHIP()
		{
		}

		public override short fixsize()
		{
			return 12;
		}
		
		public void Read(byte[] input)
		{
			Read_Header(input);
			Read(ref chip);
		}

	}
