/// <summary>
/// Table contract: Initialize reports success as a bool, and Destroy takes no arguments and returns
/// nothing.
/// </summary>
public interface ITable
{
	bool Initialize ();
	void Destroy ();
}
