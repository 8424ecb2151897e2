/// <summary>
/// Two camera capture choices: a thumbnail image or a full-size photo.
/// </summary>
public enum AN_CameraCaptureType
{
	Thumbnail,
	FullSizePhoto
}
