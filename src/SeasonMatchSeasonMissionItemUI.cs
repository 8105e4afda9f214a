/*
 * Fills one row of the mission popup from a single MissionClear. Apply passes the mission data to
 * the mission label, the clearing player's data to the year label, icon and name, and the
 * mission's reward to the item label. A null mission leaves the row's labels unchanged.
 */
using UnityEngine;

public class SeasonMatchSeasonMissionItemUI : UIBase
{
    [SerializeField]
    private UILabel     label_Mission   ;

    [SerializeField]
    private UILabel     label_Year      ;
    [SerializeField]
    private UISprite    sprite_Year     ;
    [SerializeField]
    private UILabel     label_Name      ;

    [SerializeField]
    private UILabel     label_Item      ;

    
    public void Apply( Season.MissionClear mission )
    {
		if( mission != null )
		{
			SetMission( mission.data );
			SetPlayer( mission.player.playerData  );
			SetReward( mission.data.reward );
		}
    }

    private void SetMission( SeasonMissionData data ) // 미션 정보 컴포넌트 초기화
    {
		// The mission text comes from the format string stringID filled in with the mission's
		// goals.
		UIUtil.SetLabel( label_Mission, Manage.Utility.GetStringFormat( data.stringID, data.goals ) );
    }

	private void SetPlayer( PlayerData pData )
	{		
		UIUtil.SetLabel( label_Year, Card.Utility.GetYearText( pData ) );
        // The year icon is always requested in the large size.
        Card.Utility.SetCardIcon( sprite_Year, Card.Utility.GetYearIcon( pData, UnitEnum.Size.Large ), true );
		UIUtil.SetLabel( label_Name, pData.name );		
	}
        
	private void SetReward( ItemUnit itemUnit )
	{
		// The item text is built from the reward's ID and count together.
		UIUtil.SetLabel( label_Item, Manage.Utility.GetItemName( itemUnit.itemID, itemUnit.itemCount, true ) );
    }
}
