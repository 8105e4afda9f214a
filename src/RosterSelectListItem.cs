/*
 * Shows one selectable roster entry: a name label tinted by state, plus a lock sprite. Both Apply
 * overloads store the roster number in currRoster and differ only in where validity comes from,
 * either the RosterManager singleton or a supplied UserRosterInfo. A click plays a menu sound and
 * passes currRoster to onSelectRoster, so Apply must run before clicks report the right roster.
 */
using UnityEngine;
public class RosterSelectListItem :UIBase
{

	/// <summary>
	/// Receives the stored roster number on click and may be left unset.
	/// </summary>
	public dgOnSelectRoster onSelectRoster;

    [SerializeField]
    private UILabel label_RosterName;

    [SerializeField]
	private UISprite sprite_Lock;

	private int currRoster;

	/// <summary>
	/// Looks up the singleton on every access.
	/// </summary>
	public RosterManager rosterMgr{ get { return Singleton<RosterManager>.Inst;}}

	public void Apply(int playRoster, int roster)
	{
		currRoster = roster;

		bool isValidRoster = rosterMgr.IsValidRoster(currRoster);

		bool isSelectedRoster = false;
		// The entry counts as selected when the roster in play equals this one.
		if(playRoster == currRoster)
			isSelectedRoster = true;

		SetRosterName(isValidRoster, isSelectedRoster);
		SetLock(isValidRoster);
	}

	public void Apply(int playRoster, int roster, UserRosterInfo _rosterInfo)
	{
		currRoster = roster;

		bool isValidRoster = _rosterInfo.IsValidRoster(currRoster);

		bool isSelectedRoster = false;
		if(playRoster == currRoster)
			isSelectedRoster = true;

		SetRosterName(isValidRoster, isSelectedRoster);
		SetLock(isValidRoster);
	}
	
	/// <summary>
	/// Precedence: a true first argument gives Color_02 whatever the selection, otherwise a
	/// selected entry gets Color_12 and any other gets Color_10. Both Apply overloads pass their
	/// IsValidRoster result as the first argument.
	/// </summary>
	private void SetRosterName(bool isInvalidRoster, bool isSelected = false)
	{
        Color updateColor = Color.white;

        if (isInvalidRoster)
        {
            updateColor = CustomColor.Color_02;
        }
        else if (isSelected)
        {
            updateColor = CustomColor.Color_12;
        }
        else
        {
            updateColor = CustomColor.Color_10;
        }

        label_RosterName.color = updateColor;

        UIUtil.SetLabel(label_RosterName, GetRosterName());
	}

    private string GetRosterName()
    {
        string rosterName = string.Empty;
        // Roster 1 uses one name string and every other roster number uses another. The chosen
        // name is then inserted into format string 912017.
        if (currRoster == 1)
            rosterName = Module1.kf<string>(3314344319u);
        else
            rosterName = Module1.ki<string>(4287289580u);

        return Manage.Utility.GetStringFormat(912017, rosterName);
    }

    private void SetLock(bool isInvalidRoster)
	{
		// The lock sprite is active only when the argument is false, that is, when IsValidRoster
		// returned false.
		sprite_Lock.gameObject.SetActive(isInvalidRoster == false);
	}

    
    public void OnClick_Roaster()
    {
        // The sound plays even when no listener is attached.
        AppSound.PlayUISound(UIEffectSound.MenuSelect); if (onSelectRoster != null)
            onSelectRoster(currRoster);
    }
    
}
