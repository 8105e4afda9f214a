/*
 * Reuses all of SingleAIPlayModuleUI's UI behaviour for the NetworkAI module, changing only the
 * reported module type.
 */
using UnityEngine;
using Match;

///////////////////////////////////////////////////////////////////////////
// 라이브 플레이 모듈 UI 클래스.
///////////////////////////////////////////////////////////////////////////
public class NetAIPlayModuleUI : SingleAIPlayModuleUI
{
    /////////////////////////////////////////////////////////////////////
    // 클래스 생성자.
    /////////////////////////////////////////////////////////////////////
    public NetAIPlayModuleUI() { sceneUI = null; }
    public NetAIPlayModuleUI(GamePlaySceneUI sUI)
    {
        // Sets the sceneUI inherited from the base class, which all inherited UI calls use.
        sceneUI = sUI;
    }

    /////////////////////////////////////////////////////////////////////
    public override PlayModuleType GetModuleType()
    {
        return PlayModuleType.NetworkAI;
    }
}
