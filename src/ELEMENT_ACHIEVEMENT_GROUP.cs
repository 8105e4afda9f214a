/// <summary>
/// Index into an achievement's mission groups (nMission_Group): its large group, then its middle
/// group.
/// </summary>
public enum ELEMENT_ACHIEVEMENT_GROUP
{
	No_MISSION_GROUP1 = 0,
	No_MISSION_GROUP2,
}
