/*
 * Enumerates camera capture kinds: thumbnail (0) or full-size photo (1).
 */
using UnityEngine;

public enum AN_CameraCaptureType  {
	Thumbnail 		= 0,
	FullSizePhoto 	= 1
}
