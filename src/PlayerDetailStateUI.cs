using UnityEngine;

/// <summary>
/// A player's state in the detail box: name, overall, lock, and the buttons that the box's
/// DetailButton allows; the buttons show only for the user's own card.
/// </summary>
public class PlayerDetailStateUI : MonoBehaviour
{
	[System.Flags]
	public enum btnType
	{
		None = 0,
		Lock = 1 << 0,
		Sell = 1 << 1,
		Favorite = 1 << 2,
		Upgrade = 1 << 3,
		Training = 1 << 4,
		Equip = 1 << 5,
		All = Lock | Sell | Favorite | Upgrade | Training | Equip,
	}

	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Overall;
	[SerializeField] GameObject go_Lock;
	[SerializeField] GameObject[] go_Buttons;

	public PlayerBase player { get; private set; }

	public void Apply(PlayerBase player, bool isMy, DetailBox.DetailButton detailButton)
	{
		this.player = player;
		UIUtil.SetLabel(label_Name, player == null ? string.Empty : player.name);
		UIUtil.SetLabel(label_Overall, player == null ? string.Empty : player.overall.ToString());
		UIUtil.SetActive(go_Lock, player != null && player.isLock);

		if (go_Buttons == null)
			return;
		for (int i = 0; i < go_Buttons.Length; i++)
		{
			bool active = isMy && detailButton != null && detailButton.IsActive((btnType)(1 << i));
			UIUtil.SetActive(go_Buttons[i], active);
		}
	}
}
