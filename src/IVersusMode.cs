/// <summary>
/// Implemented by versus modes, which take a roster number through SetRoster.
/// </summary>
public interface IVersusMode
{
	void SetRoster (int roster);
}
