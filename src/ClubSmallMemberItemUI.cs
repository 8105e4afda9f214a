/*
 * Shows one club member as a row with an authority-level sprite and the user's name; Apply can be
 * called again on a reused row to overwrite both.
 */
using UnityEngine;

public class ClubSmallMemberItemUI : UIBase
{
/* VARIABLES *****************************************************************/
	[SerializeField] private UISprite sprite_LevelIcon;		// 클럽 등급
	[SerializeField] private UILabel  label_UserName;		// 유저 닉네임

/* PROPERTIES ****************************************************************/
/* DELEGATE ******************************************************************/
/* UNITY CALLBACKS ***********************************************************/
/* PUBLIC METHODS ************************************************************/
	// 적용
	public void Apply(Club.User user)
	{
		// A null user leaves whatever the row showed before unchanged.
		if(user == null) return;

		// 등급
		if(sprite_LevelIcon != null)
			Club.Utility.SetAuthImage(sprite_LevelIcon, user.authLevel, false);

		// 닉네임
		if(label_UserName != null)
			UIUtil.SetLabel(label_UserName, user.userName);
	}
/* PRIVATE METHODS ***********************************************************/
}
