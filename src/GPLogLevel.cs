/*
 * Log severities ordered from VERBOSE (0) up to ERROR (3).
 */
using System;

[Serializable]
public enum GPLogLevel
{
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}
