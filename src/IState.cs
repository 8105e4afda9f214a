/// <summary>
/// State contract with three hooks, Enter, Execute and Exit, which take no arguments and return
/// nothing.
/// </summary>
public interface IState
{
	void Enter ();
	void Execute ();
	void Exit ();
}
