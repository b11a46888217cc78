/*
 * Banner ad sizes numbered from 1, so BANNER is 1 and MEDIUM_RECTANGLE is 5.
 */
using System;

[Serializable]
public enum GADBannerSize
{
	BANNER = 1,
	SMART_BANNER,
	FULL_BANNER,
	LEADERBOARD,
	MEDIUM_RECTANGLE
}
