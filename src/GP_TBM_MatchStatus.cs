/*
 * Turn-based match statuses, numbered 0 to 4 from auto-matching to canceled.
 */
using System;

[Serializable]
public enum GP_TBM_MatchStatus
{
	MATCH_STATUS_AUTO_MATCHING,
	MATCH_STATUS_ACTIVE,
	MATCH_STATUS_COMPLETE,
	MATCH_STATUS_EXPIRED,
	MATCH_STATUS_CANCELED
}
