/*
 * Registers the four recruit sub-scenes under their types and forwards back presses. The current
 * sub-scene handles back first, and the base stack's Return runs only if it declines.
 */
using UnityEngine;

//----------------------------------------------------
public class PlayerRecruitSceneManager : TSceneManager<PlayerRecruitSubScene.Type>
{
    public PlayerRecruitScene scene { get; set; }
    public PlayerRecruitSceneUI sceneUI { get { return scene.sceneUI; } }

    //----------
    public PlayerRecruitSceneManager() : base(null, 8)
    {
    }

    //----------
    public bool Initialize(PlayerRecruitScene obj)
    {
        scene = obj;

        // A null scene logs an error and returns false without registering any sub-scene.
        if (scene != null)
        {
            Initialize();

            // Only Lobby is flagged as the root scene, and all four are flagged as back scenes.
            Add(PlayerRecruitSubScene.Type.Lobby, new PlayerRecruitLobbyScene(scene, true, true));
            Add(PlayerRecruitSubScene.Type.Auction, new PlayerRecruitAuctionScene(scene, false, true));
            Add(PlayerRecruitSubScene.Type.Scout, new PlayerRecruitScoutScene(scene, false, true));
            Add(PlayerRecruitSubScene.Type.PlayerPiece, new PlayerRecruitPlayerPieceScene(scene, false, true));
        }
        else
        {
            Debug.LogError("[PlayerRecruitScene] Failed to initialize !!");

            return false;
        }

        return true;
    }

    public void Destroy()
    {
        // Guarded by scene, so a second Destroy call does nothing.
        if (scene != null)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        // A current object that is not a sub-scene falls straight through to Return.
        PlayerRecruitSubScene sceneObj = currentObject as PlayerRecruitSubScene;
        if (sceneObj != null)
        {
            if (sceneObj.OnBack())
                return true;
        }

        return Return();
    }
}
