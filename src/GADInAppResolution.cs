/*
 * Results of an in-app purchase resolution, fixed to values 0 to 3.
 */
using System;

[Serializable]
public enum GADInAppResolution
{
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
}
