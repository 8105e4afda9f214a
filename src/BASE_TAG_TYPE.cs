/// <summary>
/// Steps of a fielder tagging a base.
/// </summary>
public enum BASE_TAG_TYPE
{
	Base_Tag_Wait,
	Base_Tag_Action_Start,
	Base_Tag,
	Base_Tag_Cancel
}
