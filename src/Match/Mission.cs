/*
 * Tracks a set of game missions, each pairing a condition checker with an optional control hook
 * and a small state machine. A Mission starts in eReady and does nothing on Setting or Checking
 * until Doing moves it to eDoing. From eDoing, its terms decide the next state on each check, or
 * Breaking moves it to eBreak. GameMission applies each of these operations to every mission in
 * its list and summarizes the results.
 */
namespace Match
{
    public class Mission
    {
        public interface ITerms
        {
            string typeInfo { get; }
            string valueInfo { get; }

            Mission.eState Checking(GameManager gMgr);
        }

        public interface IControls
        {
            void Setting(GameManager gMgr);
        }

        /// <summary>
        /// Terms must be non-null, since their descriptions are read immediately for the log line.
        /// </summary>
        public Mission(int _uID, Mission.ITerms _terms, Mission.IControls _controls = null)
        {
            uID = _uID;
            terms = _terms;
            controls = _controls;
            state = Mission.eState.eReady;

            Mission.LOG("미션 생성 [uID={0}/type={1}/value={2}]",
                uID, terms.typeInfo, terms.valueInfo);
        }

        public int uID { get; private set; }
        public Mission.IControls controls { get; private set; }
        public Mission.ITerms terms { get; private set; }

        public eState state { get; private set; }
        public bool isReady { get { return state == eState.eReady; } }
        public bool isDoing { get { return state == eState.eDoing; } }
        public bool isClear { get { return state == eState.eClear; } }

        public enum eState
        {
            eReady,
            eDoing,
            eClear,
            eBreak,
        };

        /// <summary>
        /// Runs the control hook only while the mission is in progress and a hook exists.
        /// </summary>
        public void Setting(GameManager gMgr)
        {
            if (controls == null)
                return;

            if (isDoing == false)
                return;

            controls.Setting(gMgr);
        }

        public void Checking(GameManager gMgr)
        {
            if (isDoing == false)
                return;

            // Whatever state the terms return is applied, so a check can also move the mission
            // back to eReady or on to eBreak.
            OnState(terms.Checking(gMgr));
        }

        /// <summary>
        /// Has no state guard, so it also restarts a cleared or broken mission.
        /// </summary>
        public void Doing()
        {
            OnState(Mission.eState.eDoing);
        }

        public void Breaking()
        {
            if (isDoing == false)
                return;

            OnState(Mission.eState.eBreak);
        }

        /// <summary>
        /// Setting the same state again is a no-op and logs nothing.
        /// </summary>
        public void OnState(Mission.eState _state)
        {
            if (_state == state)
                return;

            Mission.LOG("상태변화 [uID={0}/type={1}/value={2}] [{3}→{4}]",
               uID, terms.typeInfo, terms.valueInfo, state.ToString(), _state.ToString());

            state = _state;
        }

        public static void LOG(string format, params object[] args)
        {
        }
    }

    public class GameMission
    {
        public GameMission(int capacity = 4)
        {
            missions = new System.Collections.Generic.List<Mission>(capacity);

            isContinue = false;
        }

        public System.Collections.Generic.List<Mission> missions { get; private set; }
        public bool isContinue { get; private set; }

        public int missionCount { get { return missions.Count; } }

        /// <summary>
        /// Linear search that returns the first match, so with duplicate IDs the later missions are
        /// never found here.
        /// </summary>
        public Mission Find(int uID)
        {
            Mission nowMission = null;

            for (int n = 0; n < missions.Count; ++n)
            {
                nowMission = missions[n];
                if (nowMission.uID == uID)
                    return nowMission;
            }

            return null;
        }

        public void Add(Mission mission)
        {
            if (mission == null)
                return;

            missions.Add(mission);
        }

        /// <summary>
        /// The default of -1 clears every mission. Any other ID removes only its first match, and a
        /// missing ID returns false.
        /// </summary>
        public bool Remove(int uID = -1)
        {
            if (uID == -1)
            {
                missions.Clear();
                return true;
            }

            var item = Find(uID);
            if (item == null)
                return false;

            missions.Remove(item);
            return true;
        }

        public void Update(GameManager gMgr)
        {
            for (int n = 0; n < missions.Count; ++n)
                missions[n].Checking(gMgr);
        }

        public void Control(GameManager gMgr)
        {
            for (int n = 0; n < missions.Count; ++n)
                missions[n].Setting(gMgr);
        }

        public void Doing()
        {
            for (int n = 0; n < missions.Count; ++n)
                missions[n].Doing();
        }

        public void Break()
        {
            for (int n = 0; n < missions.Count; ++n)
                missions[n].Breaking();
        }

        public void Continue()
        {
            isContinue = true;
        }

        /// <summary>
        /// An empty list counts as all clear. Any mission not in eClear makes the result false.
        /// </summary>
        public bool IsAllClear()
        {
            for (int n = 0; n < missions.Count; ++n)
            {
                if (missions[n].isReady)
                    return false;

                if (missions[n].isClear == false)
                    return false;
            }

            return true;
        }

        public int ClearCount()
        {
            int count = 0;
            for (int n = 0; n < missions.Count; ++n)
            {
                if (missions[n].isClear == false)
                    continue;

                count++;
            }

            return count;
        }
    }
}
