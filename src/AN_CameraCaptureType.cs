/*
 * Camera capture choice: a small thumbnail or a full-size photo.
 */
using System;

[Serializable]
public enum AN_CameraCaptureType
{
	Thumbnail,
	FullSizePhoto
}
