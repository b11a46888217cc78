using UnityEngine;

/// <summary>
/// Each constant is the one-byte message code exchanged with the game server, so both sides must
/// agree on every value. Codes run without gaps from 0x01 to 0x40 and none repeats, so a new code
/// should take the next free value.
/// </summary>
public static class pid {
	public const byte PID_HEARTBEAT_REQ		= 0x01;				// 하트비트 요청
	public const byte PID_USER_LOGIN_REQ	= 0x02;				// 로그인 요청
	public const byte PID_USER_LOGIN_RES	= 0x03;				// 로그인 응답
	public const byte PID_CHAT_REQ			= 0x04;				// 채팅 요청
	public const byte PID_CHAT_RES			= 0x05;				// 채팅 응답
	public const byte PID_USER_INFO_REQ		= 0x06;				// 사용자 정보 요청	
	public const byte PID_USER_INFO_RES		= 0x07;				// 사용자 정보 응답
	public const byte PID_DELETE_USER_INFO	= 0x08;				// 접속 종료 사용자 알림
	public const byte PID_ROOM_INFO_RES		= 0x09;				// 방 정보 응답.
	public const byte PID_CREATE_ROOM_REQ	= 0x0A;				// 방 생성 요청
	public const byte PID_ENTER_ROOM_REQ	= 0x0B;				// 방 입장 요청
	public const byte PID_ENTER_ROOM_RES	= 0x0C;				// 방 입장 응답
	public const byte PID_LEAVE_ROOM_REQ	= 0x0D;				// 방 퇴장 요청
	public const byte PID_LEAVE_ROOM_RES	= 0x0E;				// 방 퇴장 응답
	public const byte PID_USER_INVITE_REQ	= 0x0F;				// 사용자 초대 요청
	public const byte PID_USER_AGREE_INVITE_REQ = 0x10;			// 사용자 초대 승낙 요청
	public const byte PID_USER_AGREE_INVITE_RES = 0x11;			// 사용자 초대 승낙 응답
	
	/// <summary>
	/// This code has no request/response pair; it sits between the invite agreement reply and the
	/// kickout codes.
	/// </summary>
	public const byte PID_USER_INVITE_RESULT= 0x12;
	
	public const byte PID_KICKOUT_USER_REQ	= 0x13;				// 강퇴 요청.
	public const byte PID_VOTE_KICKOUT_REQ	= 0x14;				// 투표 강퇴 요청.
	public const byte PID_VOTE_KICKOUT_RES	= 0x15;				// 투표 강퇴 응답.
	
	public const byte PID_KICKOUT_STATUS	= 0x16;				// 강퇴 사용자 현황
	/// <summary>
	/// Kickout status and result follow the kick and vote requests in numbering, 0x16 and 0x17.
	/// </summary>
	public const byte PID_KICKOUT_RESULT	= 0x17;				// 강클 완료 통보.
		
	public const byte PID_START_GAME_REQ	= 0x18;				// 게임 시작 요청.	
	
	public const byte PID_USER_LIST_RES		= 0x19;
	public const byte PID_DELETE_USER_LIST	= 0x1A;
	public const byte PID_ROOM_LIST			= 0x1B;
	public const byte PID_DELETE_ROOM_LIST	= 0x1C;
	
	public const byte PID_JACKPOT_CHIP		= 0x1D;
	
	public const byte PID_NOTICE_REQ		= 0x1E;
	public const byte PID_NOTICE_RES		= 0x1F;
	
	public const byte PID_CHANNEL_INFO_REQ	= 0x20;
	public const byte PID_CHANNEL_INFO_RES	= 0x21;
	
	public const byte PID_MEMO_REQ			= 0x22;
	public const byte PID_MEMO_RES			= 0x23;
	
	public const byte PID_ROLLING_RES		= 0x24;
	
	public const byte PID_FREE_CHARGE_REQ	= 0x25;
	public const byte PID_FREE_CHARGE_RES	= 0x26;
	
	public const byte PID_STOREBOX_REQ		= 0x27;
	public const byte PID_STOREBOX_RES		= 0x28;
	public const byte PID_STOREBOX_LIST_REQ	= 0x29;
	public const byte PID_STOREBOX_LIST_RES	= 0x2A;
	
	public const byte PID_DIV_FIRST_CARD	= 0x2B;
	public const byte PID_DIV_CARD			= 0x2C;
	
	public const byte PID_BETTING_REQ		= 0x2D;
	public const byte PID_BETTING_RES		= 0x2E;
	public const byte PID_BETTING_RESULT	= 0x2F;
	
	/// <summary>
	/// Arrows in the comments mark direction: "&lt;-" is sent by the client, "-&gt;" is received
	/// from the server.
	/// </summary>
	public const byte PID_STAND_ABANDON_CARD_REQ	= 0x30;		// <- 버림 카드 요청 
	public const byte PID_ABANDON_CARD_RES			= 0x31;		// -> 자신에게 버리기 응답
	public const byte PID_ABANDON_CARD_RESULT		= 0x32;		// ->다른 사람 카드 버린거 알림

	public const byte PID_GAME_SITUATION	= 0x33;
	
	public const byte PID_VIEW_CLOSE_CARD = 0x34;
	
	public const byte PID_GAME_RESULT = 0x35;
	
	public const byte PID_REG_REQ = 0x36;
	public const byte PID_REG_RES = 0x37;

	/// <summary>
	/// Trump change uses a request, a reply to the sender and a result broadcast, the same
	/// three-step pattern as betting and abandoned cards.
	/// </summary>
	public const byte PID_CHANGE_TRUMP_REQ    = 0x38;
	public const byte PID_CHANGE_TRUMP_RES    = 0x39;
	public const byte PID_CHANGE_TRUMP_RESULT = 0x3A;

	public const byte PID_ROLLING_REQ = 0x3B;
	public const byte PID_GAME_SITUATION_REQ = 0x3C;
	
	/// <summary>
	/// This is a separate code from PID_CHANNEL_INFO_REQ (0x20), so the server can tell the two
	/// channel info requests apart.
	/// </summary>
	public const byte PID_CHANNEL_INFO_REQ_BP = 0x3D;
	
	public const byte PID_REGAME_JOIN_REQ = 0x3E;
	public const byte PID_REGAME_JOIN_RES = 0x3F;
	public const byte PID_REGAME_JOIN_RESULT = 0x40;
}
