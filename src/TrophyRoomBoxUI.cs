/*
 * Shows a trophy detail panel next to a rank list. The static Open activates the box and fills
 * both child panels through Apply. Clicks come back from the children. Picking a trophy closes the
 * box and moves to the scene and sub-scene linked in its table row. Picking a rank entry sends a
 * lineup request for that user and division, then closes the box.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrophyRoomBoxUI : UIBase
{
    #region Variables
    [SerializeField] private TrophyRoomBoxDetailUI trophyDetailUI;
    [SerializeField] private TrophyRoomBoxRankUI trophyRankUI;
    #endregion

    #region Methods.Init
    /// <summary>
    /// The child panels are initialised after the base, so both are ready before Open calls Apply.
    /// </summary>
    public override void Init()
    {
        base.Init();

        trophyDetailUI.Init();
        trophyRankUI.Init();
    }
    #endregion

    #region Methods.Base
    /// <summary> Shut UI </summary>
    public override bool Shuts()
    {
        // It always returns true after closing.
        OnClose();
        return true;
    }
    #endregion

    #region Methods.UI
    /// <summary> Click CancelButton </summary>
    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
    }
    #endregion

    #region Methods.Apply
    public void Apply(int UID, List<Trophy.TrophyRoomRankData> lstRankData)
    {
        // The detail panel gets the same handler here and again through its Apply call below.
        trophyDetailUI.onClickGetTrophy = OnClickGetTrophy;

        ApplyDetailUI(UID);
        ApplyRankUI(lstRankData);
    }
    private void ApplyDetailUI(int UID)
    {
        trophyDetailUI.Apply(UID, OnClickGetTrophy);
    }
    private void ApplyRankUI(List<Trophy.TrophyRoomRankData> lstRankData)
    {
        trophyRankUI.onClickLineUpView = OnClickLineView;
        trophyRankUI.Apply(lstRankData);
    }
    #endregion

    #region Methods.OnClick
    public void OnClickGetTrophy(TrophyTBLData data)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The OK sound plays before the null check, so a click with no data still makes a sound
        // but does nothing else.
        if (null == data) return;

        // The box closes before the scene move is requested.
        OnClose();

        /* Action Move Scene */
        AppMove.Action(data.linkType_Scene, data.linkType_SubScene);
    }
    public void OnClickLineView(Trophy.TrophyRoomRankData data)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null == data) return;

        // The request is sent with the entry's user key and division before the box closes.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(data.userKey, data.division);

        OnClose();
    }
    #endregion

    #region Methods.Static
    public static void Open(int UID, List<Trophy.TrophyRoomRankData> lstRankData)
    {
        TrophyRoomBoxUI inst = MainUI.ActiveUI<TrophyRoomBoxUI>(UI.TrophyRoomBoxUI, new UIResc(Module1.kg<string>(2170184181u)));
        // ActiveUI may return null, and then nothing is applied.
        if (null == inst) return;

        // When UID is 0, the box that was just activated is closed again and message 961059 is
        // shown instead of applying data.
        if (0 == UID)
        {
            inst.OnClose();
            MessageUI.Active(961059);

            return;
        }

        inst.Apply(UID, lstRankData);
    }
    #endregion
}
