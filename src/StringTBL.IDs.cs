/// <summary>
/// System string IDs that the uniform screens name as constants.
/// </summary>
public partial class StringTBL
{
	public const int _929001 = 929001;
	public const int _929002 = 929002;
	public const int _929003 = 929003;
	public const int _929010 = 929010;
	public const int _929015 = 929015;
	public const int _929016 = 929016;
	public const int _929017 = 929017;
	public const int _929019 = 929019;
	public const int _929054 = 929054;
	public const int _929069 = 929069;
	public const int _929086 = 929086;
	public const int _929146 = 929146;

	/// <summary>
	/// Words that Module.GetLocaleValue puts into a formatted string.
	/// </summary>
	public enum _LocaleId
	{
		Team,
		Player,
	}
}
