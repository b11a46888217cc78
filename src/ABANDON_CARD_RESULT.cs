using System.Net.Sockets;

	public class ABANDON_CARD_RESULT : Proto_Base
	{
		public byte type;			// 다이 종류, Sel:선택
		public byte position;		// 버린 사람 위치
		public byte sel;			// 선택된 사람
		/// <summary>
		/// A value of 0 means no card was thrown away.
		/// </summary>
		public byte card_index;		// 버린 카드 인덱스(0이면 버린 카드가 없다.)

		public ABANDON_CARD_RESULT()
		{
		}

		public override short fixsize()
		{
			return 8;
		}

		/// <summary>
		/// Four bytes follow the header in declaration order.
		/// </summary>
		public void Read(byte[] input)
		{
			Read_Header(input);
			Read(ref type);
			Read(ref position);
			Read(ref sel);
			Read(ref card_index);
		}
	}
