/*
 * Tints the invite image when pressed and again when released, and shows a fixed message on click.
 */
using UnityEngine;

public class FriendETCInviteItemUI : MonoBehaviour {

	public UISprite sprite_InviteImage;

	public void OnPressedItem()
	{
		UIUtil.SetColor( sprite_InviteImage, CustomColor.Color_07 );
	}

	public void OnReleaseItem()
	{
		UIUtil.SetColor( sprite_InviteImage, CustomColor.Color_11 );
	}

	public void OnClickItem()
	{
		MessageUI.Active(938015);
	}
}
