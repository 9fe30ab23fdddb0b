/*
 * Two camera capture kinds with fixed values: 0 for a thumbnail, 1 for a full-size photo.
 */
using UnityEngine;


public enum AN_CameraCaptureType {
	Thumbnail = 0,
	FullSizePhoto = 1
}
