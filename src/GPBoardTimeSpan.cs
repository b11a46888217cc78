/*
 * Leaderboard time spans: today, this week, or all time.
 */
using System;

[Serializable]
public enum GPBoardTimeSpan
{
	TODAY,
	WEEK,
	ALL_TIME
}
