/// <summary>
/// Camera detail level of a CameraDataTBL row; the match starts at _02.
/// </summary>
public enum CameraLevel
{
	_02
}
