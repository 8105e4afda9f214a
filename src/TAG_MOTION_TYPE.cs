/// <summary>
/// Six tag motions numbered 1 to 6; no member is 0, so default(TAG_MOTION_TYPE) matches none of
/// them.
/// </summary>
public enum TAG_MOTION_TYPE
{
	TAG_1 = 1,
	TAG_2,
	TAG_3,
	TAG_4,
	TAG_5,
	TAG_6
}
