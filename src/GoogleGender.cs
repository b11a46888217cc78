/*
 * Player gender values, with Unknown as the zero default.
 */
using System;

[Serializable]
public enum GoogleGender
{
	Unknown,
	Male,
	Female
}
