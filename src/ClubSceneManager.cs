/// <summary>
/// 클럽 서브 씬 관리자.
/// </summary>
public class ClubSceneManager : TSceneManager<ClubSubScene.Type>
{
    public ClubSceneManager() : base(null, 8)
    {
    }

    public ClubScene scene { get; private set; }

    public bool Initialize(ClubScene obj)
    {
        this.scene = obj;
        if (null == this.scene)
        {
            UnityEngine.Debug.LogError("Invalid argument : null == scene");
            return false;
        }

        Initialize();

        // Both are root scenes: moving between the club house and search clears the history.
        Add(ClubSubScene.Type.Main, new ClubMainScene(this.scene));
        Add(ClubSubScene.Type.Search, new ClubSearchScene(this.scene));
        return true;
    }

    public void Destroy()
    {
        if (null != this.scene)
        {
            base.Destroy();
            this.scene = null;
        }
    }

    public bool OnBack()
    {
        ClubSubScene current = this.currentObject as ClubSubScene;
        if (null != current && current.OnBack())
            return true;

        return this.Return();
    }
}
