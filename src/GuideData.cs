/// <summary>
/// Holds a main scene and sub scene number pair; the parameterless constructor leaves both at zero.
/// </summary>
public class GuideData
{
    public int mainScene;

    public int subScene;

    public GuideData()
    {
    }

    public GuideData(int mainScene, int subScene)
    {
        this.mainScene = mainScene;
        this.subScene = subScene;
    }
}
