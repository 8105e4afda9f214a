/*
 * Setup writes a fixed guide string into the guide label.
 */
using UnityEngine;

public class FriendETCInvitePageUI : MonoBehaviour {

	public UILabel label_Guide;

	public void Setup()
	{
		UIUtil.SetLabel( label_Guide, 961034 );
	}
}
