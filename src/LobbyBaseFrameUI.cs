/*
 * On Awake, instantiates the BaseFrameAlpha prefab from Resources, attaches it under this object
 * and keeps its LobbyBaseFrameRC so title text can be written through it. Title and both
 * SetTitleString overloads dereference that reference, so they only work after Awake has run.
 */
using UnityEngine;

public class LobbyBaseFrameUI : MonoBehaviour
{

    #region Variables
    // 題名
    [SerializeField]
    private int titleStringID;

    private LobbyBaseFrameRC BaseFrameRC;

    public UILabel Title
    {
        get { return BaseFrameRC.Title; }
    }

    #endregion // Variables


    #region Methods
    private void Awake()
    {
        Load();
    }

    /// <summary>
    /// プレハブ読み込み処理
    /// </summary>
    private void Load()
    {
        // プレハブ読み込み
        if (BaseFrameRC == null)
        {
            GameObject prefab = Resources.Load("Prefabs/UI/Common/Base/BaseFrameAlpha") as GameObject;
            BaseFrameRC = Instantiate<GameObject>(prefab).GetComponent<LobbyBaseFrameRC>();
            GameObjectUtil.AttachObject(this.gameObject, BaseFrameRC.gameObject);
        }
    }

    /// <summary>
    /// 題名　設定
    /// </summary>
    /// <param name="stringID">題名ID</param>
    public void SetTitleStringID(int stringID)
    {
        titleStringID = stringID;
    }

    /// <summary>
    /// 題名　設定
    /// </summary>
    /// <param name="title">題名</param>
    public void SetTitleString(string title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }

    /// <summary>
    /// 題名　設定
    /// </summary>
    /// <param name="title">題名</param>
    public void SetTitleString(int title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }
    #endregion // Methods
}
