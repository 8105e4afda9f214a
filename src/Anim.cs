/// <summary>
/// Clip names of the match screens' Animation components.
/// </summary>
public static class Anim
{
	public const string eDetailView_In	= "eDetailView_In";
	public const string eDetailView_Out	= "eDetailView_Out";
}
