/*
 * Package delivery modes, using the same 0 and 1 values.
 */
using System;

[Serializable]
public enum GP_RTM_PackageType
{
	RELIABLE = 0,
	UNRELIABLE = 1
}
