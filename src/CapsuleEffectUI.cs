/*
 * Runs the capsule draw presentation for a CapsuleScene. Init wraps the serialized roots in the
 * machine, start and result effect objects. Play hides the main menus and the ranking panel, then
 * starts a coroutine. The coroutine raises the input blocker and plays the machine start once per
 * chain. It then shows the result and times the second sound 1.7 seconds before the result clip
 * ends. While the scene's triggerCount is above zero, it hands off to onTriggerContinue; otherwise
 * it shows the touch screen. SetScene must run before Play, because almost every step reads scene.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Garlania;
using Capsule;
using Capsule.Effect;

public class CapsuleEffectUI : UIBase {
    #region SerializeField delegate       
    [SerializeField] GameObject goEffMachine;
    [SerializeField] GameObject goEffStart;
    [SerializeField] GameObject goEffResult;
    [SerializeField] GameObject blockBg;
    [SerializeField] GameObject touchScreen;
    [SerializeField] UILabel label_TouchScreen;
    [SerializeField] UIButton button_DrawStop;
    [SerializeField] UILabel label_DrawStop;
    #endregion

    #region property
    public Gacha_Machine effMachine { get; private set; }
    public Gacha_Effect effStart { get; private set; }
    public Gacha_Result effResult { get; private set; }
    #endregion

    #region member variable
    /// <summary>
    /// Once set, later draws in a chain skip the machine start. Only OnTouchScreen clears it.
    /// </summary>
    bool playedMachine = false;
    CapsuleScene scene;
    #endregion

    #region Scene
    public override void Init()
    {
        base.Init();
        
        if (goEffMachine != null)
        {
            effMachine = new Gacha_Machine(goEffMachine);
            UIUtil.SetActive(effMachine.gameObject, true);
        }

        if (goEffStart != null)
            effStart = new Gacha_Effect(goEffStart);

        if (goEffResult != null)
            effResult = new Gacha_Result(goEffResult);

        // These lines use effStart and effResult without null checks, so both roots must be
        // assigned in the inspector.
        UIUtil.SetActive(effStart.gameObject, false);
        effResult.Stop();

        UIUtil.SetLabel(label_TouchScreen, 936206);

        UIUtil.SetActive(button_DrawStop, false);

        SetActiveBlock(false);
        SetTouchScreen(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void SetScene(CapsuleScene scene)
    {
        this.scene = scene;
    }
    #endregion

    #region method - public
    public void Play(CapsuleTriggerResult result)
    {
        MainTopUI.Active(false);
        MainBottomUI.InActive();

        UIUtil.SetActive(scene.sceneUI.capsuleRankingUI, false);

        RefreshDrawStop();

        StartCoroutine(PlayCoroutine(result));
    }

    IEnumerator PlayCoroutine(CapsuleTriggerResult result)
    {
        SetActiveBlock(true);

        if (!playedMachine)
            yield return StartCoroutine(PlayMachine(result));
        
        effResult.SetResult(result);

        effResult.Play();

        // With a 3.0 s clip this waits 1.3 s, plays the sounds, then waits 1.7 s. The branch below
        // therefore runs as the clip ends.
        float time = 1.7f;
        yield return new WaitForSeconds(effResult.GetLength() - time);

        effMachine.StopSound();
        effResult.PlaySound();

        yield return new WaitForSeconds(time);

        // On continuation the result is stopped but the blocker stays up. Only OnTouchScreen
        // lowers it.
        if (scene.onTriggerContinue != null && scene.triggerCount > 0)
        {
            effResult.Stop();
            scene.onTriggerContinue(scene.triggerCount);
        }
        else
        {
            SetTouchScreen(true);
        }
    }

    IEnumerator PlayMachine(CapsuleTriggerResult result)
    {
        // The flag is set before the wait, so it is already true when the coroutine resumes.
        playedMachine = true;

        effMachine.Stop();
        effMachine.PlayGachaStart();

        effStart.SetCritical(result.type);
        effStart.Play();

        // The result is not shown until the machine's full Gacha_Start clip has played.
        var clip = effMachine.GetClip("Gacha_Start");
        yield return new WaitForSeconds(clip.length);
    }

    void SetActiveBlock(bool active)
    {
        UIUtil.SetActive(blockBg, active);
    }

    #region Draw Stop
    public void RefreshDrawStop()
    {
        // With triggerCount 3 the button shows and the label is formatted with 7. At 0 the button
        // hides and the label is left as it was.
        UIUtil.SetActive(button_DrawStop, scene.triggerCount > 0);

        if (scene.triggerCount > 0)
            UIUtil.SetLabel(label_DrawStop, string.Format(Manage.Utility.GetString(936258), 10 - scene.triggerCount));
    }
    #endregion

    #region TouchScreen
    public void SetTouchScreen(bool active)
    {
        UIUtil.SetActive(touchScreen, active);
    }

    public void OnTouchScreen()
    {
        // Clearing the flag makes the next Play run the machine start again.
        playedMachine = false;

        effResult.Stop();
        SetActiveBlock(false);
        SetTouchScreen(false);
        effMachine.PlayIdle();

        scene.sceneUI.Apply();

        MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(936203));
        MainBottomUI.Active(MainBottomUI.Type.Default);

        UIUtil.SetActive(scene.sceneUI.capsuleRankingUI, true);
    }

    /// <summary>
    /// Zeroing the count makes the check after the current result fail, so the chain ends with the
    /// touch screen.
    /// </summary>
    public void OnDrawStop()
    {
        scene.SetTriggerCount(0);
        UIUtil.SetActive(button_DrawStop, false);
    }
    #endregion

    /// <summary>
    /// Restores only the menus and the ranking panel. Effects, the blocker and playedMachine are
    /// left as they are.
    /// </summary>
    public void OnStopDraw()
    {
        MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(936203));
        MainBottomUI.Active(MainBottomUI.Type.Default);

        UIUtil.SetActive(scene.sceneUI.capsuleRankingUI, true);
    }
    #endregion
}
