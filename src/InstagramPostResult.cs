/*
 * Outcomes of an Instagram post attempt, with RESULT_OK as 0.
 */
using System;

[Serializable]
public enum InstagramPostResult
{
	RESULT_OK,
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,
	INTERNAL_EXCEPTION
}
