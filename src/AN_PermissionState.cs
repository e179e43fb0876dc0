/*
 * Permission state codes: granted is 0 and denied is -1.
 */
using UnityEngine;

public enum AN_PermissionState {
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
}
