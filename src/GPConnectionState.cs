/*
 * Connection states ordered from unconfigured to connected, with implicit values 0 to 3.
 */
using UnityEngine;

public enum GPConnectionState  {
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}
