using UnityEngine;

/// <summary>
/// The friend scene's invite tab: a guide page.
/// </summary>
public class FriendInviteSceneUI : UIBase
{
#pragma warning disable 0649
	[SerializeField] private FriendETCInvitePageUI page;
#pragma warning restore 0649

	public void Apply()
	{
		if (page != null)
			page.Setup();
	}
}
