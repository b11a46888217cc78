/*
 * Quest list orderings: recently updated first or ending soonest first.
 */
using System;

[Serializable]
public enum GP_QuestSortOrder
{
	SORT_ORDER_RECENTLY_UPDATED_FIRST,
	SORT_ORDER_ENDING_SOON_FIRST
}
