/*
 * Shows either the player list for a chosen synergy or an empty-state group, and switches between
 * the two so that only one is visible after each Apply.
 */
using UnityEngine;

public class SynergyDetailInfoUI : UIBase
{
    [SerializeField]
    SynergyPlayerListUI uiPlayerList;
    [SerializeField]
    GameObject goNullGroup;

    public override void Init()
    {
        base.Init();

        if (uiPlayerList)
            uiPlayerList.Init();

        SetStaticUI();
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(this, "UIDetailPlayerOption", 925418, null);
        UIUtil.SetLabel(this, "UIDetailSynergyInfo", 925419, null);
        UIUtil.SetLabel(this, "UIDetailSynergyEffect", 925420, null);
    }

    public void Apply(int rosterNo, SynergyData data = null)
    {
        if(data != null)
        {
            UIUtil.SetActive(uiPlayerList, true);
            UIUtil.SetActive(goNullGroup, false);

            // The player list is shown only when data is given and the roster lookup returns true;
            // every other case falls through to the empty state below.
            if (Synergy.Utility.ApplyPlayerInfoByRoster(data.lstPlayers, rosterNo))
            {
                uiPlayerList.Apply(data);

                return;
            }
        }

        UIUtil.SetActive(uiPlayerList, false);
        UIUtil.SetActive(goNullGroup, true);
    }
}
