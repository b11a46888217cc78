/*
 * Purchase states numbered 0 to 2: purchased, canceled, refunded.
 */
using System;

[Serializable]
public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}
