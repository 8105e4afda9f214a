/*
 * ContentsType names the screen that opens a lineup view; IPlayerInfo exposes read-only player
 * data: base player, order name, record text and stamina.
 */
using UnityEngine;

namespace LineupView {
	public enum ContentsType {
		None,
		Auction,
		Season,
		VersusSimul,
		VersusAction,
		TurnVersus,
		UserView,
		Friend,
		Ranker,
		Preview,
	}

	public interface IPlayerInfo {
		PlayerBase playerBase { get; }
		string orderName { get; }
		string record { get; }
		float stamina { get; }
	}
}
