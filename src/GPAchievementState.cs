/*
 * Achievement visibility states: unlocked, revealed or hidden, numbered from 0.
 */
using System;

[Serializable]
public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN
}
