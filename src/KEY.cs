/// <summary>
/// Resource paths of the message boxes.
/// </summary>
public static class KEY
{
	public const string PLAYSTYLE_MSGBOX_RESC = "UI/MessageBox/PlayStyleChangeMessageBoxUI";
}
