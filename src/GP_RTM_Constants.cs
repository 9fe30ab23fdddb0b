/*
 * Real-time room constants: room status codes with -1 as the default variant, participant statuses
 * 0 to 6, and two reliable/unreliable enums holding the same values 0 and 1.
 */
using UnityEngine;

public enum GP_RTM_RoomStatus : int {
	ROOM_VARIANT_DEFAULT = -1,
	ROOM_STATUS_INVITING = 0,
	ROOM_STATUS_AUTO_MATCHING = 1,
	ROOM_STATUS_CONNECTING = 2,
	ROOM_STATUS_ACTIVE = 3
}
public enum GP_RTM_ParticipantStatus : int {
	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED = 1,
	STATUS_JOINED = 2,
	STATUS_DECLINED = 3,
	STATUS_LEFT = 4,
	STATUS_FINISHED = 5,
	STATUS_UNRESPONSIVE = 6
}



public enum GP_RTM_MessageType : int {
	Reliable = 0,
	Unreliable = 1
}
public enum GP_RTM_PackageType : int {
	RELIABLE = 0,
	UNRELIABLE = 1
}
