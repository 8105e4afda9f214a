/*
 * Runs the capsule draw screen. Start registers the scene, builds the UI and protocol, and
 * requests the machine info. OnRecvInfo stores that info in the shared CapsuleManager and in the
 * scene's fields, then redraws. A draw of 1 or 10 sets triggerCount and sends a single draw
 * request. Each successful reply lowers triggerCount by one, and a failed send or reply sets it to
 * 0. Further draws of a series are sent through onTriggerContinue.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The capsule machine: its prizes and what is left of them, the teams that drew the best ones, and
/// draws one at a time or ten in a row.
/// </summary>
public class CapsuleScene : MonoBehaviour, IScene
{
    //  properties
    public  CapsuleSceneUI                  sceneUI             { get; private set; }
    public  CapsuleSceneProtocol            sceneProtocol       { get; private set; }

    public  Capsule.CapsuleManager          capsuleMgr          { get { return Singleton< Capsule.CapsuleManager >.Inst; } }

    //! 남은 연속 뽑기 횟수.
    public  int                             triggerCount        { get; private set; }
    //! 연속 뽑기 중 다음 한 번.
    public  System.Action< int >            onTriggerContinue;

    public  List< Capsule.CapsuleRanking >  lstRanking          = new List< Capsule.CapsuleRanking >();
    public  int                             remainCoin          { get; private set; }
    //! 이벤트 가격, -1이면 이벤트 없음.
    public  int                             eventCoin           { get; private set; }
    public  int                             eventCash           { get; private set; }

    /// <summary>
    /// An event price of 0 or more replaces the table cost. For example, eventCoin 80 gives a cost
    /// of 80, and eventCoin -1 gives COST_COIN from the table. Since 0 also counts, eventCoin 0
    /// makes a draw cost 0.
    /// </summary>
    public  int                             costCoin            { get { return 0 <= eventCoin ? eventCoin : (int)CapsuleDefineTBL.GetData( Capsule.CapsuleDefine.COST_COIN ); } }
    public  int                             costCash            { get { return 0 <= eventCash ? eventCash : (int)CapsuleDefineTBL.GetData( Capsule.CapsuleDefine.COST_CASH ); } }

    public  const string                    PREFAB_PATH         = "UI/Capsule/CapsuleSceneUI";

    //  mono
    void Start()
    {
        AppScene.Push( this );

        UIBase baseUI = MainUI.ActiveUI< UIBase >( UI.CapsuleScene, new UIResc( PREFAB_PATH ), goMainCamera : true );
        this.sceneUI = UIBase.MakeUI< CapsuleSceneUI >( baseUI.gameObject, new UIResc( PREFAB_PATH ), goMainCamera : true );
        this.sceneUI.SetScene( this );

        this.sceneProtocol = new CapsuleSceneProtocol();
        this.sceneProtocol.Initialize( this );

        // Trigger is private, so this delegate is how other code sends the next draw of a series
        // with the count still left.
        this.onTriggerContinue = Trigger;

        MainBottomUI.Active( MainBottomUI.Type.Default );
        MainTopUI.Active( true, string.Empty, Manage.Utility.GetString( 936203 ) );
        //  프로토콜 요청
        this.sceneProtocol.OnSend_R_CAPSULEGACHA_INFO();
    }
    void OnDestroy()
    {
        // Destroying the protocol hands network replies back to GlobalProtocol.
        if( this.sceneProtocol != null )
        {
            this.sceneProtocol.Destroy();
            this.sceneProtocol = null;
        }

        if( this.sceneUI != null )
        {
            this.sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    public bool OnBack()
    {
        if( sceneUI == null )
            return false;
        return sceneUI.Shuts();
    }
    public bool OnMove( int subScene )
    {
        return true;
    }

    public void SetTriggerCount( int count )
    {
        triggerCount = count;
    }

    //! 뽑기 버튼, count번 연속(1 또는 10).
    public void OnClickTrigger( int count )
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        // capsuleMgr.uid is written by OnRecvInfo. While it is 0, or the count is not positive,
        // the click only plays the sound.
        if( capsuleMgr.uid == 0 || count <= 0 )
            return;

        // The count is set before sending so that each reply's decrement counts down from it. A
        // ten-draw starts at 10 and is at 9 after the first reply.
        SetTriggerCount( count );
        Trigger( count );
    }

    //! 한 번 뽑기 요청, 결과가 오면 남은 횟수가 하나 준다.
    void Trigger( int remain )
    {
        if( remain <= 0 )
            return;

        // One draw is always requested at the single-draw price. A send that fails at once ends
        // the series.
        if( !sceneProtocol.OnSend_R_CAPSULEGACHA_TRIGGER( capsuleMgr.uid, 1, costCoin, costCash ) )
            SetTriggerCount( 0 );
    }

    public void OnRecvInfo( int capsuleListUID, int expireSec, int remainCoin, Capsule.CapsuleData[] datas, List< Capsule.CapsuleRanking > lstRanking, int eventCoin, int eventCash )
    {
        capsuleMgr.uid = capsuleListUID;
        capsuleMgr.lstData.Clear();
        capsuleMgr.lstData.AddRange( datas );
        capsuleMgr.timer.Active( expireSec );

        this.lstRanking = lstRanking;
        this.remainCoin = remainCoin;
        this.eventCoin = eventCoin;
        this.eventCash = eventCash;

        if( sceneUI != null )
            sceneUI.Apply();
    }

    public void OnRecvTrigger( Capsule.CapsuleTriggerResult result, int[] remainQts, int remainCoin, long remainCash )
    {
        // This runs once per reply. With one draw left, the count becomes 0.
        SetTriggerCount( triggerCount - 1 );
        ApplyRemainQts( remainQts );
        this.remainCoin = remainCoin;
        // The server's cash total replaces the user's local cash.
        Singleton< UserBase >.Inst.Cash_Change( remainCash );

        if( sceneUI != null )
        {
            // The coins and the prizes left.
            sceneUI.Apply();
            sceneUI.effectUI.Play( result );
        }
    }

    //! 다른 사람이 뽑아 남은 수량이 바뀜.
    public void ApplyRemainQts( int[] remainQts )
    {
        // The loop stops at the shorter of the two lists, so extra entries on either side are
        // ignored.
        for( int i = 0; i < capsuleMgr.lstData.Count && i < remainQts.Length; ++i )
            capsuleMgr.lstData[i].remainQt = remainQts[i];
    }

    //! 뽑기 실패, 연속 뽑기를 멈춘다.
    public void OnTriggerFail()
    {
        // Setting the count to 0 ends the series, and the effect UI is told to stop the draw.
        SetTriggerCount( 0 );
        if( sceneUI != null )
            sceneUI.effectUI.OnStopDraw();
    }
}
