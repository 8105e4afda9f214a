/*
 * Holds the settings of a versus room: mode, innings, play type, game rule, roster, lock and
 * stadium. Its properties have private setters, so they change only through the Set methods or
 * through the byte-valued properties, which convert to and from compact byte forms. The roster
 * choice is stored per mode: SetPlayRoster saves it and RegLoad reads it back.
 */
using Match;
using Versus;
using UnityEngine;

public class VersusSetInfo
{
    public byte IsReady = 0;

    public VersusSetInfo(Versus.eModeType _modeType, Versus.eInningType _innType = Versus.eInningType.Inning3, Match.GameRule _ruleType = Match.GameRule.Normal)
    {
        modeType = _modeType;
        inningType = _innType;
        ruleType = _ruleType;
        // The starting play type is derived from the mode by Versus.Utility.GetDefaultPlayType.
        playType = Versus.Utility.GetDefaultPlayType(_modeType);
        // Starts at the default roster until RegLoad or SetPlayRoster replaces it.
        playRoster = Roster.defRosterNo;

        isRoomLock = false;
        stadiumID = 0;
    }

    public eModeType modeType { get; private set; }            	// 모드타입 (enum Versus.ModeType) - 일반시즌, 친선시즌
    public eInningType inningType { get; private set; }        	// 진행 이닝 (enum Versus.InningType) - 5 이닝, 3 이닝, 1 이닝
    public Match.PlayType playType { get; private set; }      	// 경기방식 (enum Versus.VersusPlayType) - 단판승부, 3전2승, 5전3승, 7전4승
    public Match.GameRule ruleType { get; private set; }		// 게임룰 (enum Versus.GameRuleType) - 평범한 게임, 모두 거포
    public int playRoster { get; private set; }                 // 경기 진행시 적용할 로스터 번호
    public bool isRoomLock { get; private set; }               	// 방 잠금 여부
    public int stadiumID { get; private set; }					// 경기장 ID

    /// <summary>
    /// This flag is the inverse of isRoomLock: 1 means open. On set, any nonzero byte unlocks the
    /// room and 0 locks it.
    /// </summary>
    public byte IsOpenMatch
    {
        get { return (byte)((isRoomLock) ? 0 : 1); }
        set { isRoomLock = (0 < value) ? false : true; }
    }

    /// <summary>
    /// Both directions of the byte conversion are handled by Versus.Utility.
    /// </summary>
    public byte btVersusType
    {
        get { return Versus.Utility.GetVersusType(playType); }
        set { playType = Versus.Utility.GetPlayType(value); }
    }

    /// <summary>
    /// This is a raw enum cast with no range check, so a byte outside eInningType is stored as an
    /// unnamed value. btActionType does the same for GameRule.
    /// </summary>
    public byte btMatchInning
    {
        get { return (byte)inningType; }
        set { inningType = (eInningType)value; }
    }

    public byte btActionType
    {
        get { return (byte)ruleType; }
        set { ruleType = (GameRule)value; }
    }

    /// <summary>
    /// The getter keeps only the low 8 bits, so roster 300 reads as 44. The setter does not call
    /// SavePlayRoster, unlike SetPlayRoster.
    /// </summary>
    public byte btRosterNum
    {
        get { return (byte)playRoster; }
        set { playRoster = (int)value; }
    }

    /// <summary>
    /// Write-only; it has the same effect as SetStadiumID.
    /// </summary>
    public int nStadiumID
    {
        set
        {
            stadiumID = value;
        }
    }

    public void RegLoad()
    {
        // RegRead 
        playRoster = Versus.Utility.LoadPlayRoster(modeType);
    }

    /// <summary>
    /// For Friendly mode this logs an error and pauses the editor through Debug.Break, but the
    /// assignment still happens afterwards.
    /// </summary>
    public void SetPlayType(Match.PlayType type)
    {
        if (modeType == eModeType.Friendly)
        {
            Debug.LogError("Versus.VersusMatchSetInfo.SetPlayType - 친선경기 연승전 방식을 바꾸려 합니다.");
            Debug.Break();
        }

        this.playType = type;
    }

    public void SetPlayInning(eInningType type)
    {
        this.inningType = type;
    }

    public void SetGameRule(Match.GameRule type)
    {
        this.ruleType = type;
    }

    /// <summary>
    /// The roster is saved under the current modeType, so a later RegLoad for the same mode reads
    /// this value back.
    /// </summary>
    public void SetPlayRoster(int roster)
    {
        this.playRoster = roster;
        // RegWrite
        Versus.Utility.SavePlayRoster(modeType, this.playRoster);
    }

    public void SetRoomLock(bool isLock)
    {
        this.isRoomLock = isLock;
    }

    public void SetStadiumID(int sID)
    {
        stadiumID = sID;
    }
}
