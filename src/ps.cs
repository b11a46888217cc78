/*
 * Gathers byte-typed size and length constants, so each value must fit within 0 to 255.
 */
using UnityEngine;

internal static class ps {
	public const byte PROTOCOL_HEADER_SIZE				= 4;	
	public const byte BYTE_SIZE								= 1;
	/// <summary>
	/// Four, matching the size of a C# uint.
	/// </summary>
	public const byte UINT_SIZE								= 4;
	/// <summary>
	/// Eight, matching the size of a C# long.
	/// </summary>
	public const byte INT64_SIZE							= 8;	
	public const byte DWORD_SIZE							= 4;
	public const byte MAX_ACCOUNT_LENGTH					= 30;	
	public const byte MAX_NICKNAME_LENGTH					= 30;	
	public const byte MAX_PASSWORD_LENGTH					= 20;	
	public const byte MAX_KICKOUT_REASON					= 30;
	public const byte MAX_ROOM_TITLE_LENGTH					= 30;
	public const byte MAX_ROOM_PASSWORD_LENGTH				= 5;
	public const byte MAX_CHAT_LENGTH						= 200;
	
	public const byte Rank_TextSize = 30;
}
