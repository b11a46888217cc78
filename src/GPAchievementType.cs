/*
 * Kind of achievement: standard one-shot or incremental progress.
 */
using System;

[Serializable]
public enum GPAchievementType
{
	TYPE_STANDARD,
	TYPE_INCREMENTAL
}
