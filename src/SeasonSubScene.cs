/*
 * Base state for each season sub-scene. It is built with its owning SeasonScene and a Type, and
 * exposes the scene's protocol, manager and UI along with the shared singleton managers. Enter
 * logs the change and passes the type's integer value to AppScene.Change, and Exit only logs.
 * Execute and OnBack do nothing by default, for subclasses to override.
 */
using UnityEngine;


public class SeasonSubScene : IState
{
    /// <summary>
    /// The integer value of each member is passed to AppScene.Change in Enter, so reordering or
    /// inserting members changes the values sent.
    /// </summary>
    public enum Type
    {
        SeasonCreate,
        SeasonFinish,
        SeasonResult,

        SeasonMain,
        SeasonLoad,

        SeriesFinish,

        MatchStart,
        MatchSimul,
        MatchFinish,
        MatchResult,

        HRDerbyStart,
        HRDerbySimul,
        HRDerbyFinish,
        HRDerbyResult,

        AllStarGame,
    }
 
    //---------------------------------------------------------------------
    // Property
    //---------------------------------------------------------------------
    public SeasonScene scene { get; private set; }

    /// <summary>
    /// These read through scene on every access, so they follow its current members and return null
    /// once SeasonScene.Destroy has run.
    /// </summary>
    public SeasonSceneUI     sceneUI       { get{ return scene.sceneUI;       } }
    public SeasonSceneManager sceneMgr     { get{ return scene.sceneMgr;      } }
    public SeasonSceneProtocol sceneProtocol { get{ return scene.sceneProtocol; } }

    public SeasonManager  seasonMgr        { get{ return scene.seasonMgr;  } }
    public SeasonInfo     seasonInfo       { get{ return seasonMgr.seasonInfo; } }

    public RosterManager    rosterMgr      { get{ return RosterManager.Inst;   } } 
    public ItemManager      itemMgr        { get{ return ItemManager.Inst;     } } 

    public UserBase userBase
    {
        get{ return UserBase.Inst; }
    }

    public SeasonSubScene.Type sceneType { get; private set; }

    //---------------------------------------------------------------------
    // Constructor
    //---------------------------------------------------------------------    
    public SeasonSubScene( SeasonScene root, Type type )
    {
        scene = root;
        sceneType = type;
    }

    //---------------------------------------------------------------------
    // IState Interface
    //---------------------------------------------------------------------
    public virtual void Enter()
    {
        Debug.Log("#### Season SubScene Enter "+sceneType.ToString());
        // The sub-scene type is cast to int and reported as the current scene id on every state
        // entry.
        AppScene.Change( (int)sceneType );
    }
    public virtual void Exit()
    {
        Debug.Log("#### Season SubScene Exit "+sceneType.ToString() );
    }
    public virtual void Execute()
    {
    }
    public virtual bool OnBack()
    {
        // Returning false here makes SeasonScene.OnBack report the back press as unhandled.
        return false;
    }
}
