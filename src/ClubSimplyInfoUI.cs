/*
 * Fills two labels from the ClubManager singleton's clubBase: the club level with exp progress
 * toward the next level, and the club point total. Init calls Refresh once, so later changes show
 * only after Refresh runs again.
 */
using UnityEngine;


public class ClubSimplyInfoUI : UIBase
{
/* VARIABLES *****************************************************************/
    // 레벨 텍스트
    [SerializeField] private UILabel label_Level;

	// 클럽 포인트
	[SerializeField] private UILabel label_ClubPoint;
/* PROPERTIES ****************************************************************/
	private ClubManager clubMgr
	{
		get{return Singleton<ClubManager>.Inst;}
	}

	/* DELEGATE ******************************************************************/
	/* UNITY CALLBACKS ***********************************************************/

	/* PUBLIC METHODS ************************************************************/
	// 초기화
	public override void Init ()
	{
		base.Init();
		Refresh();
	}

	// 갱신
	public void Refresh()
	{
		// 클럽 레벨
		if(label_Level != null)
		{
			ClubLevelUpData curData = ClubLevelUpTBL.GetData(clubMgr.clubBase.level);
            ClubLevelUpData nextData = ClubLevelUpTBL.GetData(clubMgr.clubBase.level+1);
			
			// Exp gained within the current level: a clubExp of 1500 minus an accLevelupExp of
			// 1200 gives 300, and a missing level row subtracts 0.
			long exp = clubMgr.clubBase.clubExp - (curData == null ? 0 : curData.accLevelupExp);
			// At the table's max level or above, only the level is shown, since there is no next
			// level to progress toward.
			if(Singleton<ClubLevelUpTBL>.Inst.maxLevel <= clubMgr.clubBase.level)
				UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat (970189, new object[]{clubMgr.clubBase.level}));
			else
				UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat (970109, new object[]{clubMgr.clubBase.level, exp, nextData == null ? 0 : nextData.levelUpExp}));
		}

		// 클럽 포인트
		if(label_ClubPoint != null)
			UIUtil.SetLabel(label_ClubPoint, Manage.Utility.GetMoneyText(clubMgr.clubBase.clubPoint));
	}
}
