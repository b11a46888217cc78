/*
 * Plus button sizes, numbered explicitly from 0 to 3.
 */
using System;

[Serializable]
public enum AN_PlusBtnSize
{
	SIZE_SMALL = 0,
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3
}
