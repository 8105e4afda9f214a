/*
 * Keeps the current UI module for a match and swaps it by type. New UI modules come from a
 * callback the caller sets, not from this class. A swap happens only when none exists yet, or when
 * it is forced to a different type. State enter, update and exit calls are forwarded to the
 * current UI module when one exists.
 */
using UnityEngine;

/// <summary>
/// 游戏对战模块的界面模块
/// </summary>
namespace Match
{
    /// <summary>
    /// 获取对应界面模块的回调
    /// </summary>
    public delegate ModuleUI dgOnGetModuleUI(PlayModuleType type);

    /// <summary>
    /// 界面模块抽象
    /// </summary>
    public abstract class ModuleUI
    {
        public abstract PlayModuleType GetModuleType();

        public abstract bool Initialize();
        public abstract void Destroy();

        public abstract void OnEnter(StateType state);
        public abstract void OnUpdate(StateType state);
        public abstract void OnExit(StateType state);

        public abstract void OnModuleChanged(PlayModuleType module);
    }

    /// <summary>
    /// 游戏对战模块的界面模块
    /// </summary>
    public class GameModuleUI
    {
        /// <summary>
        /// If left unset, Create returns null and Change returns false.
        /// </summary>
        public dgOnGetModuleUI onGetModuleUI
        {
            get;
            set;
        }

        /// <summary>
        /// 当前的界面模块
        /// </summary>
        public ModuleUI curModuleUI
        {
            get;
            private set;
        }
        /// <summary>
        /// 转换界面模块
        /// </summary>
        public bool Change(PlayModuleType type, bool force = false)
        {
            // The first call builds a UI module whether or not force is set.
            if (curModuleUI == null)
            {
                curModuleUI = Create(type);
            }
            else if (force && curModuleUI.GetModuleType() != type)
            {
                // A forced change to a different type destroys the current UI module and retries,
                // and the recursive call then takes the null branch above.
                curModuleUI.Destroy();
                curModuleUI = null;

                return Change(type, force);
            }
            else
            {
                // Same type, or no force, changes nothing. For example, with Single current,
                // Change(Network) without force returns false.
                return false;
            }

            if (curModuleUI == null)
            {
                return false;
            }

            // On failure curModuleUI stays assigned, so later Enter, Update and Exit calls still
            // reach it.
            if (!curModuleUI.Initialize())
            {
                return false;
            }

            // The new UI module is told its own type.
            curModuleUI.OnModuleChanged(curModuleUI.GetModuleType());

            if (force)
            {
                // A forced change enters at once with the game's current state. Otherwise entering
                // waits for a later Enter call.
                Enter(Instance.gameMgr.GetGameState());
            }

            return true;
        }

        /// <summary>
        /// 创建新的界面模块
        /// </summary>
        private ModuleUI Create(PlayModuleType type)
        {
            if (onGetModuleUI == null)
            {
                return null;
            }

            return onGetModuleUI.Invoke(type);
        }

        /// <summary>
        /// 进入
        /// </summary>
        public void Enter(StateType state)
        {
            // Forwarding is skipped while no UI module exists.
            if (curModuleUI != null)
            {
                curModuleUI.OnEnter(state);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update(StateType state)
        {
            if (curModuleUI != null)
            {
                curModuleUI.OnUpdate(state);
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void Exit(StateType state)
        {
            if (curModuleUI != null)
            {
                curModuleUI.OnExit(state);
            }
        }
    }
}
