/*
 * Fills a scroll list with one CapsuleListItem per capsule held by the shared CapsuleManager
 * singleton and shows the remaining time from that manager's timer. Init builds the row pool once,
 * and each Apply rebuilds the rows and then the time text.
 */
using UnityEngine;

using CapsuleData 	 = Capsule.CapsuleData;
using CapsuleManager = Capsule.CapsuleManager;

public class CapsuleListUI : UIBase
{
	[SerializeField]
	private Unit.ScrollViewUI   scrollViewUI    = null;
    [SerializeField]
    private UILabel             label_Time      = null;

	CapsuleManager capsuleMgr
	{
		get
		{
			return Singleton< CapsuleManager >.Inst;
		}
	}

	public override void Init()
	{
        base.Init();
		// 일단 넉넉하게 7개만 ㄱㄱ (단일아이템.. 세트.. 2아이템이 늘어나면.. 일단은 여유롭게..)
		scrollViewUI.MakeGameObjectPool( 7, 1 );
	}

    public void Apply()
	{
        SetList();
        SetTime();
    }

	private void SetList()
	{
		// If the view, the manager or its list is missing, the existing rows are left unchanged.
		if( scrollViewUI != null && 
			capsuleMgr != null &&
			capsuleMgr.lstData != null )
		{
			if( capsuleMgr.lstData.Count == 0 )
			{
				scrollViewUI.RemoveAll();
				return;
			}

			// The rows are made anew on each apply.
			scrollViewUI.RemoveAll();
			foreach( CapsuleData data in capsuleMgr.lstData ) 
			{
				var item = scrollViewUI.AddItem<CapsuleListItem>();
				if( item != null )
				{
					// Each new row is initialised before it is filled, as CapsuleListItem
					// requires.
					item.Init();
					item.Apply( data );
				}
			}
			
			// Layout is reset and recalculated only after every row exists, so positions cover the
			// whole list.
			scrollViewUI.ResetPosition();
            scrollViewUI.Reposition();
		}
    }

    private void SetTime()
    {
        string str = string.Empty;
        // Picks a format by the largest non-zero unit. For example, 1 h 5 min uses the
        // hours-and-minutes string, 0 h 5 min uses the minutes string, and 0 h 0 min falls to the
        // third string with 0.
        if( capsuleMgr.timer.hours > 0 )
        {
            str = string.Format( Manage.Utility.GetString( 936142 ), capsuleMgr.timer.hours, capsuleMgr.timer.minutes );
        }
        else if( capsuleMgr.timer.minutes > 0 )
        {
            str = string.Format( Manage.Utility.GetString( 936143 ), capsuleMgr.timer.minutes );
        }
        else
        {
            str = string.Format( Manage.Utility.GetString( 936145 ), capsuleMgr.timer.minutes );
        }

        UIUtil.SetLabel( label_Time, str );
    }
}
