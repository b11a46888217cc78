/*
 * Game request kinds numbered from 1: gift is 1 and wish is 2.
 */
using System;

[Serializable]
public enum GPGameRequestType
{
	TYPE_GIFT = 1,
	TYPE_WISH
}
