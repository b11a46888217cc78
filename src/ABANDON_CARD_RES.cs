using System.Net.Sockets;

	public class ABANDON_CARD_RES : Proto_Base
	{
		public const byte Abandon = 0;				// 딜러의 다이 액션
		public const byte Sel = 1;					// 딜러의 선택 액션
		public const byte Sel_Open = 2;			// 딜러의 선택 액션 + 해당 카드 오픈

		public byte type;							// Abandon:다이, Sel:선택
		public byte sel;							// Abandon:1, Sel:0
		public byte card_index;						// 내가 선택한 카드

		public ABANDON_CARD_RES()
		{
		}

		public override short fixsize()
		{
			return 7;
		}

		/// <summary>
		/// Message id 49, carrying three bytes: type, sel and card_index.
		/// </summary>
		public override byte[] Write()
		{
			Make_Header(pid.PID_ABANDON_CARD_RES);
			Write(type);
			Write(sel);
			Write(card_index);
			return Get_Buffer();
		}

	}
