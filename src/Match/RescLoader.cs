/*
 * Queues resource-load steps, each a RescType paired with a delegate, and runs them in insertion
 * order. RescLoader runs every step within one Loading call. RescAsyncLoader runs them in a
 * coroutine on a given MonoBehaviour, one step per frame. Callers add steps (directly or through
 * the static ADD on Instance.rescLoader), call Loading, then watch isDone, loadCount and
 * loadRatio. Break stops an async run and clears the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class RescAsyncLoader : RescLoader
    {
        private Coroutine loadRoutine;

        /// <summary>
        /// The coroutine lives on this MonoBehaviour, so deactivating or destroying its object
        /// stops loading.
        /// </summary>
        public RescAsyncLoader(MonoBehaviour gc) => this.gcLoad = gc;

        public MonoBehaviour gcLoad { get; private set; }

        public override bool Loading()
        {
            // Returns at once; completion is signalled later through isDone.
            this.loadRoutine = this.gcLoad.StartCoroutine(this.LoadAsync());
            return true;
        }

        private IEnumerator LoadAsync()
        {
            RescLoader.LOG("[{0}]BEFORE Loading: RESOURCES:{1}", RescLoader.Now(), this.rescCount);
            this.isDone = false;
            this.loadCount = 0;
            // A frame passes before the first step and after each one, so loadCount trails each
            // load by a frame.
            yield return null;
            for (int index = 0; index < this.rescCount; ++index)
            {
                IGameResc rescResc = this.rescList[index];
                bool flag = rescResc.Load();
                RescLoader.LOG("[{0}]Loading: COUNT:{1} TYPE:{2} STATE:{3}", RescLoader.Now(), this.loadCount, rescResc.type.ToString(), !flag ? "Finish" : "Loading");
                yield return null;
                ++this.loadCount;
            }
            RescLoader.LOG("[{0}]AFTER Loading: RESOURCES:{1}", RescLoader.Now(), this.rescCount);
            yield return null;
            // isDone turns true only one frame after the last step.
            this.isDone = true;
        }

        public override void Break()
        {
            // Only the queue is cleared; loadCount and isDone keep their values.
            if (this.loadRoutine != null)
            {
                this.gcLoad.StopCoroutine(this.loadRoutine);
                this.loadRoutine = null;
            }
            base.Break();
        }
    }

    public class GameResc : IGameResc
    {
        public GameResc(RescType rcType, dgRescLoad rcLoad)
        {
            this.type = rcType;
            this.load = rcLoad;
        }

        public RescType type { get; private set; }

        public dgRescLoad load { get; private set; }

        public bool Load()
        {
            // A null delegate counts as finished; the result only affects the log text.
            if (this.load == null)
                return false;
            return this.load();
        }
    }

    public class RescLoader
    {
        public RescLoader()
        {
            this.isDone = false;
            if (this.rescList != null)
                return;
            this.rescList = new List<IGameResc>(4);
        }

        public bool isDone { get; protected set; }

        public List<IGameResc> rescList { get; protected set; }

        public int rescCount => this.rescList.Count;

        public int loadCount { get; protected set; }

        /// <summary>
        /// Adding one to both sides keeps the ratio above zero, e.g. 1 of 3 done gives 2/4 = 0.5,
        /// and an empty queue gives 1.
        /// </summary>
        public float loadRatio => Mathf.Clamp01((float)(this.loadCount + 1) / (float)(this.rescCount + 1));

        public virtual void AddResc(IGameResc resc)
        {
            // Null entries are dropped, so rescCount counts only real steps.
            if (resc == null)
                return;
            this.rescList.Add(resc);
        }

        public virtual bool Loading()
        {
            RescLoader.LOG("[{0}]BEFORE Loading: RESOURCES:{1}", RescLoader.Now(), this.rescCount);
            this.isDone = false;
            this.loadCount = 0;
            for (int index = 0; index < this.rescCount; ++index)
            {
                IGameResc rescResc = this.rescList[index];
                bool flag = rescResc.Load();
                RescLoader.LOG("[{0}]Loading: COUNT:{1} TYPE:{2} STATE:{3}", RescLoader.Now(), this.loadCount, rescResc.type.ToString(), !flag ? "Finish" : "Loading");
                ++this.loadCount;
            }
            RescLoader.LOG("[{0}]AFTER Loading: RESOURCES:{1}", RescLoader.Now(), this.rescCount);
            this.isDone = true;
            return true;
        }

        public virtual void Break()
        {
            if (this.rescList == null)
                return;
            this.rescList.Clear();
        }

        public static void ADD(IGameResc gResc)
        {
            // Silently ignored when no global loader exists.
            if (Instance.rescLoader == null)
                return;
            Instance.rescLoader.AddResc(gResc);
        }

        public static void ADD(RescType rcType, dgRescLoad rcLoad) => RescLoader.ADD(new GameResc(rcType, rcLoad));

        public static void LOG(string format, params object[] args) => Debug.LogFormat(format, args);

        /// <summary>
        /// Local time as minutes:seconds:milliseconds, used to timestamp log lines.
        /// </summary>
        public static string Now() => System.DateTime.Now.ToString("mm:ss:fff");
    }
}
