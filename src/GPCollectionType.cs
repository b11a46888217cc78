/*
 * Which players a collection covers: everyone or friends only.
 */
using System;

[Serializable]
public enum GPCollectionType
{
	GLOBAL,
	FRIENDS
}
