using UnityEngine;

/// <summary>
/// Table constants that have no other name in gid.
/// </summary>
public static class G {
	public const byte NOT_USE_CELL = 255;		// no card in this cell
}
