using System.Net.Sockets;

public class GAME_RESULT : Proto_Base
{
	public const byte Regame_Draw = 1;				// 비김
	public const byte Regame_94 = 2;				// 9포/4포(지역타짜 전용)

	public byte is_regame;		// MKT_Regame_Draw:비김, MKT_Regame_94:9포,4포(지역타짜 전용)
	public byte live_userCnt;	// 게임이 끝났을때 살아 있는 카드수
	public byte jackpot_type;	// 0:홀짝맞추기/족보맞추기 당첨 없음, 1:홀짝맞추기 당첨, 2:족보맞추기 당첨, 3:홀짝맞추기 + 족보맞추기 당첨

	// 족보맞추기 & 홀짝맞추기 갱신
	public byte[] winner_pos = new byte[gid.Max_UserCnt];		// 이긴 사람 [0]이면 뒤집지 않음
	public long[] win_chip = new long[gid.Max_UserCnt];			// 배팅게임 종료후 각 유저에게 갱신되는 win_taja, win_notaja 배팅한 만큼만 깐 값
	public long jackpot_winMoney;										// 족보잭팟 당첨금 유저 각자의 (달러)획득금액을 알려준다.
	public long[] user_alterChip = new long[gid.Max_UserCnt];
	public long[] user_chip = new long[gid.Max_UserCnt];
	public long[] jokbo_chip = new long[gid.Max_UserCnt];

	public GAME_RESULT()
	{
	}
	
	/// <summary>
	/// The fixed size of 372 must change together with any field added to or removed from Read.
	/// </summary>
	public override short fixsize()
	{
		return 372;
	}
	
	/// <summary>
	/// Fields are read in wire order, so reordering these calls or the arrays shifts every later
	/// value. All arrays hold one slot per seat, five seats.
	/// </summary>
	public void Read(byte[] input)
	{
		// The header is consumed first, so the body starts right after it.
		Read_Header(input);
		Read(ref is_regame);
		Read(ref live_userCnt);
		Read(ref jackpot_type);

		for (int i = 0; i < gid.Max_UserCnt; i++) {
			Read(ref winner_pos[i]);
		}
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			Read(ref win_chip[i]);
		}
		Read(ref jackpot_winMoney);
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			Read(ref user_alterChip[i]);
		}		
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			Read(ref user_chip[i]);
		}
		for (int i = 0; i < gid.Max_UserCnt; i++) {
			Read(ref jokbo_chip[i]);
		}			
	}
	
}
