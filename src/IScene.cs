/// <summary>
/// Scene navigation hooks: OnBack and OnMove both return a bool, and OnMove takes a subscene as an
/// int.
/// </summary>
public interface IScene
{
	bool OnBack ();
	bool OnMove (int subScene);
}
