/*
 * Turns touches inside an NGUI widget's area into joystick input: it builds a screen-space
 * rectangle from that widget, hands it to a Joystick_N, and routes the joystick's callbacks into
 * stick sprite moves and the public onBegin/onMove/onEnd delegates. The rectangle is built in Init
 * and rebuilt on the first LateUpdate after any real activation change, through the isResize flag.
 * Refresh polls the joystick each time it is called, and skips that poll while the pointer is over
 * UI or a tutorial runs. OnEnter and SetActive(StateType) decide, per game state, whether the
 * stick is shown and accepts input, based on which team is the player's and on auto tracking.
 */
using System;
using LitJson;
using Match;
using UnityEngine;

public class MatchJoystickUI : UIBase, Match.IGameStateUI{
    [SerializeField]
    private GameObject go_Joystick;

    [SerializeField]
    private UISprite sprite_StickMain;

    [SerializeField]
    private UIWidget widget_StickBack;

    [SerializeField]
    private UIWidget widget_InputArea;

    [SerializeField]
    private UIWidget widget_AnchorObj;

    public UISprite sprite_StrikcZone;

    private Joystick_N joystick;

    private Vector3 centerPos = Vector2.zero;

    private Rect inputArea;

    private bool isResize { get; set; }

    public System.Action<Joystick_N.Result> onBeginEvent;

    public System.Action<Joystick_N.Result> onMoveEvent;

    public System.Action<Joystick_N.Result> onEndEvent;

    private Vector3 orgnalPos = Vector3.zero;

    public bool isEnable{
        get
        {
            return joystick.options.isAvailable;
        }
    }

    public bool isReleaseReset { get; set; }

    public bool isDraging
    {
        get
        {
            return joystick.caches.isDragStart;
        }
    }

    public bool isSticked { get; private set; }

    public override void Init()
    {
        base.Init();
        if(go_Joystick != null)
        {
            orgnalPos = go_Joystick.transform.position;
        }

        joystick = new Joystick_N();
        
        Vector3 inputWorldPos = GameUtil.NGUIWorldToScreen(widget_InputArea.transform.position);
        // Centres the rectangle on the widget's screen position, scaling NGUI size to screen
        // pixels; for example, width 400 with resolutionToNGUI 2 gives a rectangle 800 wide
        // starting 400 left of centre.
        inputArea = new Rect(inputWorldPos.x - widget_InputArea.width * 0.5f * GameUtil.resolutionToNGUI, 
            inputWorldPos.y - widget_InputArea.height * 0.5f * GameUtil.resolutionToNGUI, 
            widget_InputArea.width * GameUtil.resolutionToNGUI,
            widget_InputArea.height * GameUtil.resolutionToNGUI);
        joystick.Init(inputArea);

        joystick.onInit = OnInitStickEvent;
        joystick.onBegin = OnBeginStickEvent;
        joystick.onMove = OnMoveStickEvent;
        joystick.onEnd = OnEndStickEvent;
        isResize = true;

        // When the common table value is 1, the stick base follows the first touch (see
        // OnInitStickEvent); any other value keeps the base fixed.
        isSticked = GameCommonTBL.GetData(GameCommonData.STICK_CONTROL_ON_OFF) == 1;
    }

    public override void Clear() {
        go_Joystick = null;
        sprite_StickMain = null;
        widget_StickBack = null;
        widget_InputArea = null;

        joystick.Clear();
        joystick = null;

        base.Clear();
    }

    public override void SetActive(bool value) {
        // Returns early on an unchanged value, so isResize only changes on a real switch: showing
        // schedules a rebuild of the input area, and hiding cancels a pending one.
        if(isActive == value) return;

        base.SetActive(value);
        isResize = value;
    }
    
    void LateUpdate()
    {
        if (isResize)
        {
            // Anchors are refreshed first so the input widget's position reflects the current
            // screen layout before it is converted to screen space.
            if (widget_AnchorObj != null) widget_AnchorObj.ResetAndUpdateAnchors();

            Vector3 inputWorldPos = default(Vector3);
            if (widget_InputArea != null)
            {
                inputWorldPos = GameUtil.NGUIWorldToScreen(widget_InputArea.transform.position);
                inputArea = new Rect(inputWorldPos.x - widget_InputArea.width * 0.5f * GameUtil.resolutionToNGUI,
                    inputWorldPos.y - widget_InputArea.height * 0.5f * GameUtil.resolutionToNGUI,
                    widget_InputArea.width * GameUtil.resolutionToNGUI,
                    widget_InputArea.height * GameUtil.resolutionToNGUI);
                joystick.OnResize(inputArea);
            }
                
            isResize = false;
        }
    }

    public void Refresh()
    {
        // Skips polling while the pointer is over another UI element or a tutorial is running;
        // ForceRefresh polls without these checks.
        if(UIUtil.IsOverUI()) return;
        if (
            Singleton<TutorialManager>.Inst.IsTutorial()
            ) return;

        joystick.OnUpdate();
    }

    public void ForceRefresh(){
        joystick.OnUpdate();
    }
    
    public void MoveStick(Vector3 deltaPos)
    {
        sprite_StickMain.transform.localPosition = deltaPos;
    }

    public void SetEnable(bool bEnable)
    {
        if (joystick != null)
        {
            joystick.options.isAvailable = bEnable;
        }
    }

    /// <summary>
    /// Runs when a touch starts the stick and fixes its centre. In sticked mode the centre is the
    /// touch point, and the visible base moves there only if the touch lies inside the input area.
    /// Otherwise the centre is the fixed back widget's screen position.
    /// </summary>
    private void OnInitStickEvent(Vector2 centerPosition)    {
        if(go_Joystick != null)
        {
            if (inputArea.Contains(centerPosition) && isSticked)
            go_Joystick.transform.position = GameUtil.ScreenToNGUIWorld(centerPosition);
        }

        if (isSticked)
        {
            centerPos = centerPosition;
        }
        else
        {
            centerPos = GameUtil.NGUIWorldToScreen(widget_StickBack.transform.position);
        }

        Vector2 ratio = GetRatio();
        // The active back area is the back widget's size times the strike zone ratio, around
        // centerPos; for example, a back width of 200 and a strike zone width of 300 give a ratio
        // of 1.5 and an area 300 times resolutionWidth wide.
        Rect backAreaWorld = new Rect(
            centerPos.x - widget_StickBack.width * ratio.x * 0.5f * GameUtil.resolutionWidth, 
            centerPos.y - widget_StickBack.height * ratio.y * 0.5f * GameUtil.resolutionHeight, 
            widget_StickBack.width * GameUtil.resolutionWidth * ratio.x,
            widget_StickBack.height * GameUtil.resolutionHeight * ratio.y);

        joystick.OnRePotiion(backAreaWorld, centerPos);
    }

    private Vector2 GetRatio(){
        // Ratio stays 1,1 when no strike zone sprite is assigned, so the area then matches the
        // back widget.
        Vector2 ratio = new Vector2(1.0f, 1.0f);

        if (sprite_StrikcZone != null)
        {
            ratio.x = (float)sprite_StrikcZone.width / (float)widget_StickBack.width;
            ratio.y = (float)sprite_StrikcZone.height / (float)widget_StickBack.height;
        }

        return ratio;
    }

    private void OnBeginStickEvent(Joystick_N.Result result)
    {
        MoveStick(result.deltaPosition);

        if (onBeginEvent != null)
        {
            onBeginEvent.Invoke(result);
        }
    }

    private void OnMoveStickEvent(Joystick_N.Result result)
    {
        MoveStick(result.deltaPosition);

        if (onMoveEvent != null)
        {
            onMoveEvent.Invoke(result);
        }
    }

    private void OnEndStickEvent(Joystick_N.Result result)
    {
        // On release the base returns to its local origin only when isReleaseReset is set, and
        // this happens before listeners are told.
        ResetBack();

        if (onEndEvent != null)
        {
            onEndEvent.Invoke(result);
        }
    }

    private void ResetBack()
    {
        if (!isReleaseReset) return;
        if(go_Joystick != null)
        {
            go_Joystick.transform.localPosition = Vector3.zero;
        }
    }

    private GameManager gameMgr{
        get{
            return Match.Instance.gameMgr;
        }
    }

    private GameInfo gameInfo{
        get{
            return gameMgr.gameInfo;
        }
    }
    public void OnEnter(StateType state){
        // Visibility is decided first. Only PitchAndSteal re-centres the stick, sets whether it
        // takes input and clears the joystick's data; any other state turns input off only when
        // the player's team is defending.
        SetActive(state);

        if (state == StateType.PitchAndSteal)
        {
            MoveStick(Vector3.zero);

            if(gameMgr.attackTeam.isMyTeam)
            {
                SetEnable(!gameMgr.isAutoTracking);
            }
            else if(gameMgr.defenseTeam.isMyTeam)
            {
                SetEnable(true);
            }

            joystick.ResetData();
        }
        else if(gameMgr.defenseTeam.isMyTeam)
        {
            SetEnable(false);
        }
    }

    public void OnUpdate(StateType state){ }

    public void OnExit(StateType state){ }

    public void SetActive(StateType state){
        bool bEnable = false;
        switch (state)
        {
            case StateType.PitchAndSteal:
                {
                    if (gameMgr.attackTeam.isMyTeam)
                    {
                        bEnable = !gameMgr.isAutoTracking;
                    }
                    else if (gameMgr.defenseTeam.isMyTeam)
                    {
                        bEnable = true;
                    }
                    break;
                }

            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
                {
                    // The throw states show the stick only for an attacking player without auto
                    // tracking whose hit result is not Balls, and only if input is still available
                    // from the earlier enable.
                    if (gameMgr.attackTeam.isMyTeam
                        && !gameMgr.isAutoTracking
                        && gameInfo.hitResult != HitResult.Balls
                        && joystick.options.isAvailable)
                    {
                        bEnable = true;
                    }
                    break;
                }

            default:
                {
                    bEnable = false;
                    break;
                }
        }

        SetActive(bEnable);
    }
}
