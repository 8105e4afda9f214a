/*
 * On Awake, instantiates the MiddleBoxBaseFrame prefab from Resources and attaches it under this
 * object. It then subscribes the inspector-set closeEvent to the frame's close list and writes the
 * stored title ID into the frame's label.
 */
using UnityEngine;

public class MiddleBoxBaseFrameUI : MonoBehaviour
{

    #region Variables
    // 閉じるボタン
    [SerializeField]
    private EventDelegate closeEvent;

    // 題名
    [SerializeField]
    private int titleStringID;

    private MiddleBoxBaseFrameRC baseFrameRC;

    public UILabel label_Title
    {
        get { return baseFrameRC.label_Title; }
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
        if (baseFrameRC == null)
        {
            GameObject prefab = Resources.Load("Prefabs/UI/Scenario/Middle/MiddleBoxBaseFrame") as GameObject;
            baseFrameRC = Instantiate<GameObject>(prefab).GetComponent<MiddleBoxBaseFrameRC>();
            GameObjectUtil.AttachObject(this.gameObject, baseFrameRC.gameObject);
            // After this Add, MiddleBoxBaseFrameRC.OnClose runs closeEvent. The frame's list
            // starts out empty rather than null, so no null check is needed.
            baseFrameRC.onClose.Add(closeEvent);

            // titleStringID is read only here, once, so a later SetTitleStringID call does not
            // relabel the frame; SetTitleString changes the label afterwards.
            UIUtil.SetLabel(label_Title, titleStringID);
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
        UIUtil.SetLabel(baseFrameRC.label_Title, title);
    }

    /// <summary>
    /// 題名　設定
    /// </summary>
    /// <param name="title">題名</param>
    public void SetTitleString(int title)
    {
        UIUtil.SetLabel(baseFrameRC.label_Title, title);
    }
    #endregion // Methods
}
