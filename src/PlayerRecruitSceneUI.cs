/*
 * Manages the four player-recruit panels as numbered slots in the base UI manager. Init sizes the
 * slot table from the enum's Max value before base initialization, then applies the scene unit if
 * one is assigned. Each Active method loads its panel from a resource path into a fixed slot with
 * render-texture caching, and the matching Inactive method removes that slot.
 */
using UnityEngine;

public class PlayerRecruitSceneUI :UIManager {

    /// <summary>
    /// Values are the slot indices passed to Active and Remove, and Max is the slot count, so a new
    /// panel must be added before Max.
    /// </summary>
    public enum UI {
		PlayerRecruitLobby = 0,
		PlayerRecruitAuction,
		PlayerRecruitScout,
		PlayerRecruitPlayerPiece,
		Max,
	}

	[SerializeField] private Unit.SceneUnitUI uiSceneUnit;

	public override void Init()
	{
		// Slots are allocated before base.Init runs, sized by Max, which is four here.
		NewBases((int)UI.Max);
		base.Init();
		{
			// The serialized scene unit may be left unassigned, so it is applied only when set.
			if (uiSceneUnit != null)
				uiSceneUnit.Apply();
		}
	}
	public override void Clear(){
		base.Clear();
	}


	public PlayerRecruitLobbySceneUI ActivePlayerRecruitLobbyUI()
	{
		PlayerRecruitLobbySceneUI ret = Active<PlayerRecruitLobbySceneUI>( (int)UI.PlayerRecruitLobby, new UIResc("SceneUI/PlayerRecruitScene/PlayerRecruitLobbySceneUI") ,null, bCacheRenderTexuture:true);
		return ret;
	}
	
	public void InactivePlayerRecruitMainUI()
	{
		Remove((int)UI.PlayerRecruitLobby );
	}

	public PlayerRecruitAuctionSceneUI ActivePlayerRecruitAuctionUI()
	{
		PlayerRecruitAuctionSceneUI ret = Active<PlayerRecruitAuctionSceneUI>( (int)UI.PlayerRecruitAuction, new UIResc("SceneUI/PlayerRecruitScene/PlayerRecruitAuctionSceneUI") ,null, bCacheRenderTexuture:true);
		// The null result is logged but still returned, so callers must check it themselves.
		if( ret == null ){
			Debug.LogError("ActivePlayerRecruitAuctionUI Error");
		}
		return ret;
	}
	
	public void InactivePlayerRecruitAuctionUI()
	{
		Remove((int)UI.PlayerRecruitAuction );
	}
	
	public PlayerRecruitScoutSceneUI ActivePlayerRecruitScoutUI()
	{
		PlayerRecruitScoutSceneUI ret = Active<PlayerRecruitScoutSceneUI>( (int)UI.PlayerRecruitScout, new UIResc("SceneUI/PlayerRecruitScene/PlayerRecruitScoutSceneUI") ,null, bCacheRenderTexuture:true);
		if( ret == null ){
			Debug.LogErrorFormat("PlayerRecruitScoutSceneUI Error",new object[0]);
		}
		return ret;
	}
	
	/// <summary>
	/// Returns null after removing the slot, which lets a caller clear its own reference with the
	/// result.
	/// </summary>
	public PlayerRecruitScoutSceneUI InactivePlayerRecruitScoutUI()
	{
		Remove((int)UI.PlayerRecruitScout );
		return null;
	}

	public PlayerRecruitPlayerPieceSceneUI ActivePlayerRecruitPlayerPieceUI()
	{
		PlayerRecruitPlayerPieceSceneUI ret = Active<PlayerRecruitPlayerPieceSceneUI>( (int)UI.PlayerRecruitPlayerPiece, new UIResc("SceneUI/PlayerRecruitScene/PlayerRecruitPlayerPieceSceneUI") ,null, bCacheRenderTexuture:true);
		if( ret == null ){
			Debug.LogErrorFormat("PlayerRecruitPlayerPieceSceneUI Error",new object[0]);
		}
		return ret;
	}
	
	public PlayerRecruitPlayerPieceSceneUI InactivePlayerRecruitPlayerPieceUI()
	{
		Remove((int)UI.PlayerRecruitPlayerPiece );
		return null;
	}
}
