/*
 * Orderings for listing turn-based matches: most recent first or social aggregation.
 */
using System;

[Serializable]
public enum GP_TBM_MatchesSortOrder
{
	SORT_ORDER_MOST_RECENT_FIRST,
	SORT_ORDER_SOCIAL_AGGREGATION
}
