/*
 * Owns the club state for the client as a singleton: Initialize creates every sub-object,
 * OnLeaveClub empties them while keeping the instances, and Destroy clears and releases most of
 * them. Convenience properties reach into the user club and return null at any missing link. Scene
 * and connection status are simply stored by the On... setters. MainInfo tracks occupation seasons
 * and flips a playing flag once its start timer has run out.
 */
using System.Collections.Generic;
using Club;
using UnityEngine;

public class ClubManager : Singleton<ClubManager>
{
    #region Variables
    public ClubSceneState sceneState { get; private set; }
    public ConnectState connectState { get; private set; }
    public ClubUnit userClub { get; private set; }
    public DailyCheck dailyCheck { get; private set; }
    public Community community { get; private set; }
    public Mission mission { get; private set; }
    public SearchInfo searchInfo { get; private set; }
    public Users waitingUsers { get; private set; }
    /// <summary>
    /// These derived properties chain null checks, so callers get null instead of an exception
    /// before a club is loaded.
    /// </summary>
    public ClubBase clubBase { get { return userClub != null ? userClub.clubBase : null; } }
    public Buffs buffs { get { return userClub != null ? userClub.buffs : null; } }
    public Emblem clubEmblem { get { return clubBase != null ? clubBase.emblem : null; } }
    public Users members { get { return userClub != null ? userClub.members : null; } }
    public Users online { get { return userClub != null ? userClub.online : null; } }
    public User myMemberInfo { get; set; }
    public bool isExpel { get; set; }
    public bool isJoin
    {
        get
        {
            // False when no club base is present.
            return clubBase == null ? false : clubBase.isJoin;
        }
    }
    public MainInfo mainInfo { get; private set; }
    public ClubWar clubWarInfo { get; private set; }
    public int joinRecvCount { get; set; }
    #endregion

    #region Game Function
    #endregion

    #region Custom Function
    /// <summary>
    /// Must run before OnLeaveClub or Destroy, which dereference the objects created here without
    /// null checks.
    /// </summary>
    public void Initialize()
    {
        connectState = ConnectState.None;
        userClub = new ClubUnit(null);
        dailyCheck = new DailyCheck();
        community = new Community();
        mission = new Mission();
        searchInfo = new SearchInfo();
        waitingUsers = new Users(0);
        clubWarInfo = new ClubWar();
        myMemberInfo = new User();
        mainInfo = new MainInfo();
        mainInfo.Initialize();
    }
    /// <summary>
    /// After this, the nulled members make OnLeaveClub and Destroy throw until Initialize runs
    /// again.
    /// </summary>
    public void Destroy()
    {
        userClub.Clear();
        userClub = null;
        dailyCheck.Clear();
        dailyCheck = null;
        community.Clear();
        community = null;
        mission.Clear();
        mission = null;
        mainInfo.Destroy();
        mainInfo = null;
        clubWarInfo.Clear();
        clubWarInfo = null;
    }
    public void CleanUp()
    {

    }
    public void OnStatus(ClubSceneState _state) { sceneState = _state; }
    public void OnConnectStatus(ConnectState _state) { connectState = _state; }
    public void OnExpelClub(bool bExile)
    {
        isExpel = bExile;
    }
    public bool OnLeaveClub()
    {
        userClub.Clear();
        dailyCheck.Clear();
        community.Clear();
        mission.Clear();
        // buffs is read through userClub after userClub.Clear has already run.
        buffs.Clear();
        return true;
    }
    //протокол\
    public void ConnectCServer(NetworkCallBack.OnConnectResult resCallback, NetworkCallBack.OnRecvMessageCx recvCallback)
    {
        //CServer 넘겨주자.
        NetworkManager.Inst.ConnectToServerEx(resCallback, SERVER_TYPE.CSERVER);
        // The receive callback is registered right after the connect request is issued.
        NetworkManager.Inst.CallBackRecvCx(recvCallback);
    }

    #endregion
}
namespace Club
{
    public class MainInfo
    {
        /// <summary>
        /// Clear drops the club base reference rather than resetting its contents.
        /// </summary>
        public class ClubOccupy
        {
            public ClubBase clubBase = new ClubBase();
            public long point;
            public int rank;

            public ClubOccupy() { }
            public void Clear()
            {
                clubBase = null;
            }
        }

        public class Occupy
        {
            public int weeklyIndex;

            public int stadiumID;
            public int fieldID;

            public long myClubPoint;
            public int myClubRank;
            public long myFieldPoint;
            public int myFieldRank;
            public List<ClubOccupy> lstRanking;
            /// <summary>
            /// Takes the first ranking entry as the owner; null when the list is missing or empty.
            /// </summary>
            public ClubOccupy ownerClub { get { return lstRanking != null ? 0 < lstRanking.Count ? lstRanking[0] : null : null; } }

            /// <summary>
            /// Submission is inferred from a positive stadium or field id.
            /// </summary>
            public bool isSubmit { get { return 0 < stadiumID ? true : false; } }
            public bool isFieldSubmit { get { return 0 < fieldID ? true : false; } }
            /// <summary>
            /// Capacity only presizes the list; it can still grow past it.
            /// </summary>
            public Occupy(int capacity = 0)
            {
                lstRanking = new List<ClubOccupy>(capacity);
            }

            /// <summary>
            /// After this, ownerClub returns null.
            /// </summary>
            public void Destroy()
            {
                lstRanking.Clear();
                lstRanking = null;
            }
        }

        public Occupy currOccupy;
        public Occupy prevOccupy;
        public ExpireTimer startTimer;
        public ExpireTimer endTimer;
        public int regStadiumCount;
        public int regFieldCount;

        public bool isPlaying;

        public MainInfo() { }

        /// <summary>
        /// The current season presizes one ranking slot, the previous one three. The timers are not
        /// created here.
        /// </summary>
        public void Initialize()
        {
            currOccupy = new Occupy(1);
            prevOccupy = new Occupy(3);
            regStadiumCount = 0;
            regFieldCount = 0;
            isPlaying = false;
        }
        public void Destroy()
        {
            currOccupy.Destroy();
            currOccupy = null;
            prevOccupy.Destroy();
            prevOccupy = null;
        }

        /// <summary>
        /// Latches: once true it never goes back to false here. It turns true when startTimer has
        /// zero or fewer seconds left, and startTimer must be non-null.
        /// </summary>
        public void Update()
        {
            if (!isPlaying) isPlaying = 0 < startTimer.totalSeconds ? false : true;
        }
    }
}
