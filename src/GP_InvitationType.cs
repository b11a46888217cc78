/*
 * Invitation kinds for real-time or turn-based multiplayer.
 */
using System;

[Serializable]
public enum GP_InvitationType
{
	INVITATION_TYPE_REAL_TIME,
	INVITATION_TYPE_TURN_BASED
}
