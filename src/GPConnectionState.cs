/*
 * Connection lifecycle states, from unconfigured through connecting to connected.
 */
using System;

[Serializable]
public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}
