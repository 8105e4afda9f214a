/*
 * Drives the roulette scene. Start registers the scene with AppScene, builds RouletteSceneUI,
 * creates a protocol handler bound to this scene, routes the UI's play request to OnPlayRoulette
 * and sends the roulette info request. AdjustScene chooses between the select and gamble views
 * from the current sub-scene type and the manager's data for it. OnDestroy tears down the protocol
 * and then the UIs.
 */
using UnityEngine;

public class RouletteScene : MonoBehaviour, IScene
{
    //  properties
    public  RouletteSceneUI                 sceneUI             { get; private set; }
    public  RouletteSceneProtocol           sceneProtocol       { get; private set; }

    public  RouletteManager                 rouletteMgr       { get { return Singleton< RouletteManager >.Inst; } }


    //  mono
    void Start()
    {
        AppScene.Push( this );

        UIBase baseUI = MainUI.ActiveUI< UIBase >( UI.RouletteScene, new UIResc( AppResc.uiRouletteSceneUI ), goMainCamera : true );
        // The scene UI component is made on the activated base UI's object, using the same
        // resource.
        this.sceneUI = UIBase.MakeUI< RouletteSceneUI >( baseUI.gameObject, new UIResc( AppResc.uiRouletteSceneUI ), goMainCamera : true );

        this.sceneProtocol = new RouletteSceneProtocol();
        this.sceneProtocol.Initialize( this );


        // The UI's play request goes to OnPlayRoulette, which returns the protocol send result to
        // the UI.
        this.sceneUI.onPlayRoulette = OnPlayRoulette;

        MainBottomUI.Active( MainBottomUI.Type.Default );
        MainTopUI.Active( true, string.Empty, Manage.Utility.GetString( 936110 ) );     //  타이틀 룰렛
        //  프로토콜 요청
        this.sceneProtocol.OnSend_R_ROULETTE_INFO();
    }
    void OnDestroy()
    {
        if( this.sceneProtocol != null )
        {
            this.sceneProtocol.Destroy();
            this.sceneProtocol = null;
        }

        if( this.sceneUI != null )
        {
            this.sceneUI = null;
            // UIs are cleaned only if Start got far enough to set sceneUI.
            MainUI.CleanUIs();
        }
    }

    public bool OnBack()
    {
        if( sceneUI == null )
            return false;
        // Back counts as handled only when the scene UI's Shuts reports it.
        return sceneUI.Shuts();
    }
    public bool OnMove( int subScene )
    {
        return true;
    }

    public void AdjustScene()
    {
        //  페이지 상태 확인
        Roulette.eType
            eType = (Roulette.eType)Singleton< AppScene >.Inst.subSceneType;
        Roulette.RouletteData
            rouletteData = rouletteMgr.GetRouletteData( eType );

        //  구조가 Select, Gamble, Result로 나뉜다...

        //  이쪽으로 넘어오는 경우. Gamble == SubScene넘버 / AppScene.SubSceneJump / RouletteSelectUI::Apply
        if( eType == Roulette.eType.CASH || eType == Roulette.eType.GOLD )
        {
            if( rouletteData != null && rouletteData.isValid )
            {
                sceneUI.ActiveGambleUI( eType );
                return;
            }
        }

        //  데이터 없거나 하면 셀렉트 ui.
        sceneUI.ActiveSelectUI();
    }

    public bool OnPlayRoulette( Roulette.eType type, int uItemID )
    {
        //  패킷 전송
        //  돌려버린다신호만 보냄. 아래 if가 약식의 의미도 있다...
        return sceneProtocol.OnSend_R_ROULETTE_RECV( rouletteMgr.rouletteIndex, (byte)type, uItemID == 0 ? true : false, uItemID );
    }
}
