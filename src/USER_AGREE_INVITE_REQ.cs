using System.Net.Sockets;

	public class USER_AGREE_INVITE_REQ : Proto_Base
	{
		public string account;          // 초대 요청한 사람 회원 아이디
		public string nickname;         // 방장또는 초대 요청한 사람 이름
		public string title;            // 방 제목 들어간다.
		/// <summary>
		/// Only an approximate amount.
		/// </summary>
		public long chip;              // 요청한 사람 금액 대략적인 금액, 참가자의 채팅에 문구 하나 만들어 중계서버로 같이 넘어온다. 등급 이모티콘 넣어서
		public long base_chip;         // 방의 테이블 비율이 들어간다.
		public byte sex;                // 요청한 사람 성별(참가자의 채팅에 문구 하나 만들어 중계서버로 같이 넘어온다. 등급 이모티콘 넣어서)
		public byte room_number;        // 참조할 사람 방번호

		public USER_AGREE_INVITE_REQ()
		{
		}

		public override short fixsize()
		{
			return 112;
		}

		/// <summary>
		/// Three 30-byte strings are read, then two longs, then sex and room_number. 4 + 90 + 16 +
		/// 2 = 112.
		/// </summary>
		public void Read(byte[] input)
		{
			Read_Header(input);

			Read(ref account, ps.MAX_ACCOUNT_LENGTH);
			Read(ref nickname, ps.MAX_NICKNAME_LENGTH);
			Read(ref title, ps.MAX_ROOM_TITLE_LENGTH);
			Read(ref chip);
			Read(ref base_chip);
			Read(ref sex);
			Read(ref room_number);
		}
	}
