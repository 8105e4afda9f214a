public static partial class Define
{
	/// <summary>
	/// Folder of the shared box frames (SmallBoxBaseFrame ...).
	/// </summary>
	public const string ResourcesFrameUIPath = "Prefabs/UI/Common/Base/";
}
