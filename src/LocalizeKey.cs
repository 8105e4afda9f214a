/// <summary>
/// Keys of localised texts (string ids) and the names of the label children that carry them.
/// </summary>
public static class LocalizeKey
{
	public const int Key900081 = 900081;
	public const int Key925019 = 925019;
	public const int Key961047 = 961047;
	public const int Key961057 = 961057;

	public const string Uuid_label_tittle = "label_tittle";
	public const string Uuid_label_name = "label_name";
}
