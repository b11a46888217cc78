/*
 * Quest states numbered from 1, so STATE_FAILED has the value 6.
 */
using System;

[Serializable]
public enum GP_QuestState
{
	STATE_UPCOMING = 1,
	STATE_OPEN,
	STATE_ACCEPTED,
	STATE_COMPLETED,
	STATE_EXPIRED,
	STATE_FAILED
}
