/*
 * Holds the running match module and switches it by type, creating the new module and setting the
 * Unity quality level for it. A switch is requested by recording nextModuleType, and OnChange
 * applies it. Change with force applies it at once and enters the new module with the game's
 * current state. Enter, Update and Exit forward the state-machine calls to whichever module is
 * current.
 */
namespace Match
{
    /// <summary>
    /// 对战模块.
    /// </summary>
    public class Module
    {
        /// <summary>
        /// Base defaults: Initialize reports failure, and GetModuleType returns Max, which Create
        /// has no case for.
        /// </summary>
        public virtual bool Initialize() { return false; }
        public virtual void Destroy() { }
        public virtual PlayModuleType GetModuleType() { return PlayModuleType.Max; }

        #region State
        public virtual float CalcTimeScale(StateType state) { return 1; }
        public virtual void OnEnter(StateType state) { }
        public virtual void OnUpdate(StateType state) { }
        public virtual void OnExit(StateType state) { }
        #endregion
    }

    /// <summary>
    /// 游戏对战主模块控制器.
    /// </summary>
    public class GameModule
    {
        public Module curModule { get; private set; }

        /// <summary>
        /// Only OnChange applies this value, so setting it through SetNextModule does not switch
        /// modules by itself.
        /// </summary>
        public PlayModuleType nextModuleType { get; private set; }
        public void SetNextModule(PlayModuleType type)
        {
            nextModuleType = type;
        }

        /// <summary>
        /// Always returns true. Without force it only records the type, and the switch waits for a
        /// later OnChange call.
        /// </summary>
        public bool Change(PlayModuleType type, bool force = false)
        {
            nextModuleType = type;
            if (force)
            {
                OnChange();
                Enter(Instance.gameMgr.GetGameState());
            }
            return true;
        }

        /// <summary>
        /// 销毁当前模式，创建新模式.
        /// </summary>
        public void OnChange()
        {
            Module newModule = null;
            // A module is built only when none exists or the pending type differs. For example,
            // with current Single and next Single, newModule stays null and the running module is
            // kept untouched.
            if (curModule == null || curModule.GetModuleType() != nextModuleType)
            {
                newModule = Create(nextModuleType);
            }

            // Also reached when Create rejects the type, so a failed switch leaves the current
            // module in place.
            if (newModule == null)
            {
                return;
            }

            // The old module is destroyed before the new one is initialized.
            if (curModule != null)
            {
                curModule.Destroy();
            }

            curModule = newModule;
            // The result of Initialize is ignored, so the new module stays current even if it
            // reports false.
            curModule.Initialize();
        }

        /// <summary>
        /// 创建新模式.
        /// </summary>
        private Module Create(PlayModuleType type)
        {
            // Quality level index 1 when real-time shadows are enabled, otherwise 0.
            var use_shadow = GameSetting.IsRealTimeShadowDrawing ? 1 : 0;
            switch (type)
            {
                case PlayModuleType.Single: { UnityEngine.QualitySettings.SetQualityLevel(use_shadow); return new SinglePlayModule(); }
                case PlayModuleType.Network: { UnityEngine.QualitySettings.SetQualityLevel(use_shadow); return new NetPlayModule(); }
                // The two AI relay modes always use quality level 0, whatever the shadow setting.
                case PlayModuleType.SingleAI: { UnityEngine.QualitySettings.SetQualityLevel(0); return new RelayPlayModule(); }
                case PlayModuleType.NetworkAI: { UnityEngine.QualitySettings.SetQualityLevel(0); return new NetRelayPlayModule(); }
                case PlayModuleType.Tutorial: { UnityEngine.QualitySettings.SetQualityLevel(use_shadow); return new TutorialModule(); }
                case PlayModuleType.TurnVersus: { UnityEngine.QualitySettings.SetQualityLevel(use_shadow); return new TurnVersusPlayModule(); }
                case PlayModuleType.SingleView: { UnityEngine.QualitySettings.SetQualityLevel(use_shadow); return new SingleViewPlayModule(); }
                case PlayModuleType.NetworkView: { UnityEngine.QualitySettings.SetQualityLevel(use_shadow); return new NetViewPlayModule(); }
                case PlayModuleType.HomerunDerby: { UnityEngine.QualitySettings.SetQualityLevel(use_shadow); return new HomerunDerbyModule(); }
                case PlayModuleType.HomerunMode: { UnityEngine.QualitySettings.SetQualityLevel(use_shadow); return new HomerunModeModule(); }
            }
            // Any type without a case, including Max, is logged and yields null.
            UnityEngine.Debug.LogError("No support gamemode " + type);
            return null;
        }

        /// <summary>
        /// 模块进入.
        /// </summary>
        public void Enter(StateType state)
        {
            // Enter, Update and Exit do nothing while no module is current.
            if (curModule != null)
            {
                curModule.OnEnter(state);
            }
        }

        /// <summary>
        /// 模块更新.
        /// </summary>
        public void Update(StateType state)
        {
            if (curModule != null)
            {
                curModule.OnUpdate(state);
            }
        }

        /// <summary>
        /// 模块退出.
        /// </summary>
        public void Exit(StateType state)
        {
            if (curModule != null)
            {
                curModule.OnExit(state);
            }
        }
    }
}
