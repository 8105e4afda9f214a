/*
 * Hosts a lobby frame's title label and banner list. At Start it matches its UIPanel depth to an
 * enclosing panel when no scene unit is assigned, and it routes banner clicks either to an in-app
 * destination or to a web link.
 */
using UnityEngine;

public class LobbyBaseFrameRC : MonoBehaviour
{
    #region Variables
    // 題名
    public UILabel Title;

    //! バナー全般
    public BannerUI bannerUI = null;
    //! リーグ開催中バナー
    [SerializeField]
    private Unit.SceneUnitUI uiSceneUnit = null;
    #endregion // Variables

    #region Messages
    private void Awake()
    {
    }

    private void Start()
    {
        UIPanel parent = null;
        if (uiSceneUnit != null)
        {
            uiSceneUnit.Apply();
        }
        else
        {
            parent = NGUITools.FindInParents<UIPanel>(this.transform.parent.gameObject);
        }
        // When uiSceneUnit is set, parent stays null, so the depth copy is skipped.
        if (parent != null)
        {
            gameObject.GetComponent<UIPanel>().depth = parent.depth;
        }

        bannerUI.Initialize(1, OnClickBanner);
    }
    #endregion // Messages

    #region Methods
    // 終了
    private void Clear()
    {
        bannerUI = null;
    }

    // クリック
    private void OnClickBanner(CommonMainBannerData data)
    {
        if (data != null)
        {
            // RL共通処理
            if (0 < data.linkCode)
            {
                AppMove.Action(data.linkCode, data.linkSubCode);
            }
            // URL開く
            else
            {
                Application.OpenURL(data.linkURL);
            }
        }
    }
    #endregion // Methods
}
