/*
 * Shows the homerun rank reward popup, with a reward list part and an info part for the player's
 * own rank. OpenDialog activates the popup through MainUI and then Apply fills both parts from the
 * given manager, while Refresh refills them from the HomerunManager singleton. Closing, whether
 * through Shuts or the close button, hides the object and resets the list instead of going through
 * CloseDialog.
 */
using UnityEngine;

public class HomerunRankRewardBoxUI : UIBase
{
    [SerializeField] HomerunRankRewardListUI uiList;
    [SerializeField] HomerunRankRewardInfoUI uiInfo;

    private HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        if(uiList != null)
        {
            uiList.Init();
        }

        if(uiInfo != null)
        {
            uiInfo.Init();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

	public override bool Shuts()
	{
        // NOTE : 창을 한번만 열어놓고 재사용하기에, 데이터 타이밍을 서버와 코드적으로 값을 주고 받기가 애매하여 처리를 위해 ClosDialog 호출 지양
        OnClickClose();
        // Closing is already handled by OnClickClose above.
        return true;
	}

    public void Apply(HomerunManager hMgr)
    {
        if(uiList != null)
        {
            uiList.Apply(hMgr);
        }

        if(uiInfo != null)
        {
            uiInfo.Apply(hMgr.GetRankInfo().myRankInfo);
        }
    }

    /// <summary>
    /// Unlike Apply, this does not null-check uiList or uiInfo, so both must be assigned in the
    /// inspector.
    /// </summary>
    public void Refresh()
    {
        uiList.Apply(homerunMgr);
        uiInfo.Apply(homerunMgr.GetRankInfo().myRankInfo);
    }

    void SetChangeTap()
    {
        Refresh();
    }

    #region Button Event Handler
    public void OnClickClose()
    { 
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);

        // The list is reset after hiding, so the next Apply starts from a reset list.
        uiList.Reset();
    }
    #endregion

#region Public Static Methods
    public static HomerunRankRewardBoxUI OpenDialog(HomerunManager hMgr)
    {
        HomerunRankRewardBoxUI ui = MainUI.ActiveUI<HomerunRankRewardBoxUI>(
            UI.HomerunRankRewardBox, new UIResc (AppResc.uiPopupDoAction11_R), true);

        // When MainUI returns no instance, Apply is skipped and the caller receives null.
        if(ui != null)
        {
            ui.Apply(hMgr);
        }

        return ui;
    }

    public static void CloseDialog()
    {
        MainUI.InactiveUI<HomerunRankRewardBoxUI>(UI.HomerunRankRewardBox);
    }
#endregion
}
