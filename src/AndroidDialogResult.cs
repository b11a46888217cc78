/*
 * Possible answers from an Android dialog, including rate and remind choices.
 */
using System;

[Serializable]
public enum AndroidDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
