/// <summary>
/// Contract for an object whose string can be set with SetText and read back with GetText.
/// </summary>
internal interface IBoard
{
    void SetText(string str);
    string GetText();
}
