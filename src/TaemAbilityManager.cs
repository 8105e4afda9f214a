using System.Collections.Generic;

/// <summary>
/// The user's team abilities, one info per ability of the table, with their state, timer and the
/// player materials registered for making them. The server's info and manufacture answers fill it.
/// </summary>
public class TeamAbilityManager : Singleton<TeamAbilityManager>
{
	Dictionary<int, TeamAbilityInfo> infos = new Dictionary<int, TeamAbilityInfo>();

	Dictionary<int, TeamAbilityMaterial> materials = new Dictionary<int, TeamAbilityMaterial>();

	public static TeamAbilityManager Instance
	{
		get { return Singleton<TeamAbilityManager>.Inst; }
	}

	/// <summary>
	/// The ability being filled with materials; the material update request sends its ID.
	/// </summary>
	public TeamAbilityInfo selectInfo { get; set; }

	public void Initialize()
	{
		infos.Clear();
		materials.Clear();
		selectInfo = null;

		foreach (TeamAbilityData data in TeamAbilityTBL.GetDataList())
			GetOrAddInfo(data.teamAbilityID);
	}

	TeamAbilityInfo GetOrAddInfo(int teamAbilityID)
	{
		TeamAbilityInfo info;
		if (infos.TryGetValue(teamAbilityID, out info))
			return info;

		info = new TeamAbilityInfo();
		info.teamAbilityID = teamAbilityID;
		info.timer = new ExpireTimer();
		infos.Add(teamAbilityID, info);
		return info;
	}

	/// <summary>
	/// Null for an ID that no ability has (0 is an empty deck slot).
	/// </summary>
	public TeamAbilityInfo GetTeamAbilityInfo(int teamAbilityID)
	{
		TeamAbilityInfo info;
		return infos.TryGetValue(teamAbilityID, out info) ? info : null;
	}

	/// <summary>
	/// The abilities of one kind in ID order; All gives every ability.
	/// </summary>
	public List<TeamAbilityInfo> GetTeamAbilityInfos(TeamAbilityType type)
	{
		// Filled from the table on first use: the server's info answer names only the abilities made.
		if (infos.Count == 0)
			Initialize();

		List<TeamAbilityInfo> result = new List<TeamAbilityInfo>();
		foreach (TeamAbilityInfo info in infos.Values)
		{
			if (type == TeamAbilityType.All || info.playerType == type)
				result.Add(info);
		}
		result.Sort((a, b) => a.teamAbilityID.CompareTo(b.teamAbilityID));
		return result;
	}

	/// <summary>
	/// The team abilities for the deck of a roster, each marked active when the roster has as many
	/// players of the deck's team as the deck asks.
	/// </summary>
	public List<TeamAbilityInfo> GetTeamAbilityDeckInfo(int rosterNo)
	{
		List<PlayerBase> players = Singleton<CardManager>.Inst.GetRosterPlayers(rosterNo);
		List<TeamAbilityInfo> result = GetTeamAbilityInfos(TeamAbilityType.Team);
		foreach (TeamAbilityInfo info in result)
			info.isTeamDeckActive = info.deckPlayerCount <= players.FindAll(player => player != null && player.teamNo == info.deckTeamNo).Count;
		return result;
	}

	public void SetTeamAbilityInfoState(int teamAbilityID, int state)
	{
		GetOrAddInfo(teamAbilityID).SetState((byte)state);
	}

	/// <summary>
	/// seconds is the time left until the ability is made.
	/// </summary>
	public void SetTeamAbilityInfoTimer(int teamAbilityID, int seconds)
	{
		GetOrAddInfo(teamAbilityID).remainTime = seconds;
	}

	/// <summary>
	/// The material list of an ability's recipe; null when the recipe table has no row for it.
	/// </summary>
	public TeamAbilityMaterial GetTeamAbilityMaterial(int teamAbilityID)
	{
		TeamAbilityMaterial material;
		if (materials.TryGetValue(teamAbilityID, out material))
			return material;

		TeamAbilityCreateData data = TeamAbilityCreateTBL.GetData(teamAbilityID);
		if (data == null)
			return null;

		material = new TeamAbilityMaterial(data);
		materials.Add(teamAbilityID, material);
		return material;
	}

	/// <summary>
	/// Registers a card in material slot index of an ability's recipe; a zero playerUID empties it.
	/// </summary>
	public void SetPlayerMaterial(int teamAbilityID, int index, int slotIndex, int playerUID)
	{
		TeamAbilityMaterial material = GetTeamAbilityMaterial(teamAbilityID);
		if (material == null || material.lstPlayer == null || index < 0 || index >= material.lstPlayer.Count)
			return;

		PlayerMaterial slot = material.lstPlayer[index];
		if (playerUID == 0)
		{
			slot.RemovePlayer();
			return;
		}

		PlayerBase player = Singleton<CardManager>.Inst.FindCard(playerUID);
		slot.playerUID = playerUID;
		slot.slotIndex = (byte)slotIndex;
		slot.registerPlayerID = (player != null) ? player.playerID : playerUID;
		slot.enchant = (player != null) ? player.playerEnchant : 0;
	}
}
