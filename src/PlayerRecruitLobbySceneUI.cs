/*
 * Hosts the recruit lobby screen. It sets its fixed labels, builds the select panel and shop list,
 * and forwards scene-button clicks from the select panel to whoever set onClickScene. Apply must
 * come after Init, since the select panel exists only once Init has made it.
 */
using UnityEngine;
using Manage;

public class PlayerRecruitLobbySceneUI : UIBase
{
    [SerializeField] private GameObject goRoot_RecruitLobby;
    [SerializeField] private Unit.StringUIs uiStrings;
    [SerializeField] private PlayerRecruitLobbyShopUI uiShopList;

    public enum ButtonType
    {
        Auction,
        Scout,
        PlayerPiece,
        Max
    }

    public delegate void dgOnClickScene(ButtonType type);
    public dgOnClickScene onClickScene { get; set; }

    public dgOnClickEvent onClickBack { get; set; }

    private PlayerRecruitLobbySelectUI uiLobbySelect;

    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(uiStrings, 0, 901074);

        // The shop list labels and the select panel are set up only when a shop list is assigned;
        // without one, uiLobbySelect stays null and Apply skips it.
        if (uiShopList != null)
        {
            uiShopList.Init();
            Unit.StringUIs.SetLabel(uiStrings, 1, 901075);
            Unit.StringUIs.SetLabel(uiStrings, 2, 936486);

            uiLobbySelect = UIBase.MakeUI<PlayerRecruitLobbySelectUI>(goRoot_RecruitLobby, new UIResc(AppResc.prefab_PRLobbySelect), true, false);
        }
    }
    
    public override void Clear()
    {
        if (uiShopList != null)
        {
            // Clears the shop list before the base class clears.
            uiShopList.Clear();
        }

        base.Clear();
    }

    public void Apply()
    {
        if (uiLobbySelect != null)
        {
            // The callback is reassigned on every Apply, before the panel refreshes.
            uiLobbySelect.onClickScene = OnClickScene;
            uiLobbySelect.Apply();
        }

        if (uiShopList != null)
        {
            uiShopList.Apply();
        }
    }

    #region UI 컨트롤
    public void OnClickScene(ButtonType type)
    {
        if (onClickScene != null)
            onClickScene(type);
    }

    public void OnClickBack()
    {
        if (onClickBack != null)
            onClickBack();
    }

    /// <summary>
    /// Plays the confirm sound, then opens a banner by its ID.
    /// </summary>
    public void OnClickItemProb()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        Singleton<ServiceModule>.Inst.ShowDirectBanner(991068);
    }
    #endregion
}
