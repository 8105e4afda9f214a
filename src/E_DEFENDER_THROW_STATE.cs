/// <summary>
/// Steps of a fielder's throw motion.
/// </summary>
public enum E_DEFENDER_THROW_STATE
{
	ACTION1,
	ACTION2,
	ACTION3,
	ACTION4,
	ACTION5,
	ACTION6,
	ACTION7
}
