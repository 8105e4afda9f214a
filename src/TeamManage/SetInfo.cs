/*
 * Holds the selection state of one roster-editing screen: a destination and a source player card,
 * a destination and a source staff card, and the sort, filter and step settings. Lineup type and
 * the DH flag are stored in PlayerPrefs under keys built from the contents type name and roster
 * number, so they outlive this object; everything else lives only in memory. Each set or reset of
 * a player card recomputes changeType and then firstType from which sides currently hold valid
 * cards. Staff cards are tracked separately, and setting a destination staff drops the source
 * staff unless both share a position.
 */
using UnityEngine;

namespace TeamManage
{
    public class SetInfo
    {
        /// <summary>
        /// Lineup type and DH are written to PlayerPrefs only when force is true; otherwise
        /// _lineupType and bDHo are ignored and the values already stored for this contents type
        /// and roster number are read back, or 0 if none were saved.
        /// </summary>
        public SetInfo(ContentsType type, int _rosterNo, Roster.LineupType _lineupType, bool bDHo, bool force = false)
        {
            contentsType = type;
            rosterNo = _rosterNo;

            if (force)
            {
                lineupType = _lineupType;
                isDH = bDHo;
            }

            changeType = Roster.ChangeCardType.None;
            destInfo = new CardInfo();
            srcInfo = new CardInfo();
            destStaffInfo = new StaffCardInfo();
            srcStaffInfo = new StaffCardInfo();
            // isPitcherCoach starts true whatever lineupType is stored, and changes only through
            // SetLineupType or SetisPitcherCoach.
            isPitcherCoach = true;

            SetStaffSortType(StaffSortType.OldStaff);
        }

        public ContentsType contentsType { get; private set; }
        /// <summary>
        /// The enum name forms part of every PlayerPrefs key below, so two instances with the same
        /// contents type and roster number share the stored lineup type and DH flag.
        /// </summary>
        public string regName { get { return contentsType.ToString(); } }
        public int rosterNo { get; private set; }

        public CardInfo destInfo { get; private set; }
        public PlayerBase destPlayer { get { return destInfo.player; } }
        public int destUID { get { return destInfo.uID; } }
        public Roster.SelectCardType destSelType { get { return destInfo.selType; } }
        public bool isDestCard { get { return destInfo.isValid; } }
        /// <summary>
        /// True when the destination was set or reset most recently while the source already held a
        /// valid card.
        /// </summary>
        public bool isDestChange { get { return changeType == Roster.ChangeCardType.Dest; } }
        /// <summary>
        /// True when the destination card was chosen before the source and is still valid.
        /// </summary>
        public bool isDestBlind { get { return firstType == Roster.ChangeCardType.Dest; } }

        public CardInfo srcInfo { get; private set; }
        public PlayerBase srcPlayer { get { return srcInfo.player; } }
        public int srcUID { get { return srcInfo.uID; } }
        public Roster.SelectCardType srcSelType { get { return srcInfo.selType; } }
        public bool isSrcCard { get { return srcInfo.isValid; } }
        public bool isSrcChange { get { return changeType == Roster.ChangeCardType.Src; } }
        public bool isSrcBlind { get { return firstType == Roster.ChangeCardType.Src; } }

        public Roster.LineupType lineupType
        {
            // Key is "R1_" plus regName and rosterNo, so roster 3 ends in "_3"; an unsaved key
            // reads back as the enum value 0.
            get { return (Roster.LineupType)PlayerPrefs.GetInt($"R1_{regName}_{rosterNo}", 0); }
            private set { PlayerPrefs.SetInt($"R1_{regName}_{rosterNo}", (int)value); }
        }

        public bool isPitcherType { get { return lineupType == Roster.LineupType.Pitcher; } }

        public bool isDH
        {
            // Any non-zero stored int reads as true; the setter only ever writes 0 or 1.
            get { return PlayerPrefs.GetInt($"R2_{regName}_{rosterNo}", 0) != 0 ? true : false; }
            private set { PlayerPrefs.SetInt($"R2_{regName}_{rosterNo}", (value == true ? 1 : 0)); }
        }

        public byte btDH
        {
            // Byte form of isDH; setting any non-zero byte stores true in PlayerPrefs.
            get { return (isDH == true) ? (byte)1 : (byte)0; }
            set { isDH = (value != 0 ? true : false); }
        }

        public int starterPitcher { get; private set; }
        public Roster.PlayerSortType sortType { get; private set; }
        public Roster.PositionFilterType filterType { get; private set; }
        public Roster.ChangeCardType firstType { get; private set; }
        public Roster.ChangeCardType changeType { get; private set; }
        public Roster.StepType stepType { get; private set; }
        /// <summary>
        /// Resolves the singleton on every access; nothing is cached in this object.
        /// </summary>
        public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
        public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }

        public void SetStepType(Roster.StepType type)
        {
            stepType = type;
        }

        public void SetLineupType(Roster.LineupType type)
        {
            // Persists the type first, then updates isPitcherCoach; lineup types other than the
            // four checked below leave isPitcherCoach as it was.
            lineupType = type;

            if ((type == Roster.LineupType.Pitcher) || (type == Roster.LineupType.Coach_Pitcher))
            {
                SetisPitcherCoach(true);
            }
            else if ((type == Roster.LineupType.Batter) || (type == Roster.LineupType.Coach_Batter))
            {
                SetisPitcherCoach(false);
            }
        }

        public void SetDHType(bool bDHo)
        {
            isDH = bDHo;
        }

        public void SetStarterPitcher(int starter)
        {
            starterPitcher = starter;
        }

        public void SetDestInfo(PlayerBase player, Roster.SelectCardType type)
        {
            destInfo.SetCard(player, type);
            // changeType must be updated before firstType, and both read card validity after
            // SetCard, so a null or zero-ID player counts as no card.
            SetDestChangeType();
            SetFirstType();
        }

        public void ResetDestInfo()
        {
            destInfo.Reset();
            SetDestChangeType();
            SetFirstType();
        }

        /// <summary>
        /// Marks Dest whenever the source holds a valid card, including when the destination was
        /// just reset; with no source card the result is None.
        /// </summary>
        private void SetDestChangeType()
        {
            changeType = Roster.ChangeCardType.None;

            if (isSrcCard)
            {
                changeType = Roster.ChangeCardType.Dest;
            }
        }

        public void SetSrcInfo(PlayerBase player, Roster.SelectCardType type)
        {
            srcInfo.SetCard(player, type);
            SetSrcChangeType();
            SetFirstType();
        }

        public void ResetSrcInfo()
        {
            srcInfo.Reset();
            SetSrcChangeType();
            SetFirstType();
        }

        /// <summary>
        /// Mirror of SetDestChangeType: Src is marked only when the destination already holds a
        /// valid card.
        /// </summary>
        private void SetSrcChangeType()
        {
            changeType = Roster.ChangeCardType.None;

            if (isDestCard)
            {
                changeType = Roster.ChangeCardType.Src;
            }
        }

        public void ResetCardUID()
        {
            destInfo.Reset();
            srcInfo.Reset();
            changeType = Roster.ChangeCardType.None;
            // Resets the filter to match the persisted lineup: pitcher positions for a pitcher
            // lineup, batter positions for every other type.
            filterType = isPitcherType ? Roster.PositionFilterType.PosPitcher : Roster.PositionFilterType.PosBatter;
            SetFirstType();
        }

        /// <summary>
        /// Keeps the side that was chosen first for as long as it stays valid. Trace from None: set
        /// dest gives Dest; set src keeps Dest; reset dest hands over to Src; reset src gives None.
        /// From None with both or neither valid, it stays None.
        /// </summary>
        private Roster.ChangeCardType SetFirstType()
        {
            if (firstType == Roster.ChangeCardType.None)
            {
                if (isDestCard == true && isSrcCard == false)            firstType = Roster.ChangeCardType.Dest;
                else if (isDestCard == false && isSrcCard == true)       firstType = Roster.ChangeCardType.Src;
            }
            else if (firstType == Roster.ChangeCardType.Dest)
            {
                // The first-chosen destination was cleared, so the role passes to the source if it
                // still holds a card.
                if (isDestCard == false)
                {
                    if (isSrcCard == true)          firstType = Roster.ChangeCardType.Src;
                    else                            firstType = Roster.ChangeCardType.None;
                }
            }
            else
            {
                // This branch covers Src; it mirrors the Dest case above.
                if (isSrcCard == false)
                {
                    if (isDestCard == true)         firstType = Roster.ChangeCardType.Dest;
                    else                            firstType = Roster.ChangeCardType.None;
                }
            }

            return firstType;
        }

        public void SetSortType(Roster.PlayerSortType type)
        {
            sortType = type;
        }

        public void SetFilterType(Roster.PositionFilterType type)
        {
            filterType = type;
        }

        public void ResetPlayer()
        {
            // Dest is reset before source, so after the second call changeType and firstType both
            // end at None even if only the source held a card.
            ResetDestInfo();
            ResetSrcInfo();
        }

        // schown staff 했을 때 player 인지 확인
        public bool isPlayer { get { return lineupType == Roster.LineupType.Batter || lineupType == Roster.LineupType.Pitcher; } }
        // schown staff 를 했을 때 코치 정보창을 보여줄 것인지?
        public bool isPitcherCoach { get; private set; }
        // 코치정보를 담은 Info class
        public StaffCardInfo destStaffInfo { get; private set; }
        public StaffBase destStaff { get { return destStaffInfo.staff; } }
        public int destStaffUID { get { return destStaffInfo.staffUID; } }
        public int destStaffID { get { return destStaffInfo.staffID; } }
        public int destStaffNO { get { return destStaffInfo.staffNO; } }
        public bool isDestStaffValid { get { return destStaffInfo.isValid; } }

        public StaffCardInfo srcStaffInfo { get; private set; }
        public StaffBase srcStaff { get { return srcStaffInfo.staff; } }
        public int srcStaffUID { get { return srcStaffInfo.staffUID; } }
        public int srcStaffID { get { return srcStaffInfo.staffID; } }
        public int srcStaffNO { get { return srcStaffInfo.staffNO; } }
        public bool isSrcStaffValid { get { return srcStaffInfo.isValid; } }

        // 구성 라인업창을 보여줄 것인지 확인
        public bool isEmptyLineup { get; set; }

        // 임시 코치 정보 셋팅
        public void SetDestStaffInfo(StaffBase staff, Roster.SelectCardType selType)
        {
            destStaffInfo.SetCard(staff, selType);
            // Select 에서 Staff 슬롯 선택 시 Swap List에 보여질 Source 코치 정보의 유효성 비교
            if(!CheckDestSrcPosition())
            {
                // Also reached when the new destination staff is null, because the position check
                // needs both staff non-null.
                ResetSrcStaffInfo();
            }
        }

        // 임시 코치 정보 Reset
        public void ResetDestStaffInfo()
        {
            destStaffInfo.Reset();
        }
        
        // 코치카드 리스트에서 선택한 코치 셋팅
        public void SetSrcStaffInfo(StaffBase staff, Roster.SelectCardType selType)
        {
            srcStaffInfo.SetCard(staff, selType);
        }
        
        // 코치카드 리스트에서 선택한 코치 리셋
        public void ResetSrcStaffInfo()
        {
            srcStaffInfo.Reset();
        }

        // 좌우 포지션 이동 확인
        private bool CheckDestSrcPosition()
        {
            // Returns true only when both staff exist and their staffPosition values are equal;
            // every other case returns false.
            if(destStaff != null)
            {
                if(srcStaff == null)
                {
                    return false;
                }
                else if (destStaff.staffPosition == srcStaff.staffPosition)
                {
                    return true;
                }
            }

            return false;
        }
        // 코치 정렬 조건(조건 추가 가능성 합도)
        public StaffSortType staffSortType { get; private set; }
        // 코치 a, p 조건(조건 추가 가능성 합도)
        public StyleFilterType staffFilterType { get; private set; }

        // 코치 정령 조건 셋팅
        public void SetStaffSortType(StaffSortType sortType)
        {
            staffSortType = sortType;
        }

        // 코치 a, p 조건 셋팅
        public void SetStyleFilterType(StyleFilterType filterType)
        {
            staffFilterType = filterType;
        }

        // pitcher/coach 코치 select 유지 시키기 위해서 넣은 조건
        public void SetisPitcherCoach(bool isPitcher)
        {
            isPitcherCoach = isPitcher;
        }

        // 코치 셋팅 Reset
        public void ResetStaff()
        {
            ResetDestStaffInfo();
            ResetSrcStaffInfo();
        }

        /// <summary>
        /// One selected player slot; the card counts as present only through its unique ID.
        /// </summary>
        public class CardInfo
        {
            public CardInfo()
            {
                // Starts empty: no player and selType None.
                Reset();
            }

            public PlayerBase player { get; private set; }
            /// <summary>
            /// A null player gives 0, and isValid needs a positive ID, so a player whose uniqueID
            /// is 0 or negative is treated as an empty slot.
            /// </summary>
            public int uID { get { return (player == null ? 0 : player.uniqueID); } }
            public bool isValid { get { return (0 < uID ? true : false); } }
            public Roster.SelectCardType selType { get; private set; }

            public void SetCard(PlayerBase _player, Roster.SelectCardType _type)
            {
                player = null;          // 카드가 null을 참조할 수도 있어서 클리어 해줌.
                player = _player;
                selType = _type;
            }

            public void Reset()
            {
                player = null;
                selType = Roster.SelectCardType.None;
            }
        }

        // 코치정보(코치정보가 바뀔때마다 변경해줌)
        public class StaffCardInfo
        {
            /// <summary>
            /// Same empty state as Reset, set directly instead of by calling it.
            /// </summary>
            public StaffCardInfo()
            {
                staff = null;
                selType = Roster.SelectCardType.None;
            }

            public StaffBase staff { get; private set; }
            /// <summary>
            /// staffUID, staffID and staffNO each fall back to 0 for a null staff; validity depends
            /// only on staffUID being positive.
            /// </summary>
            public int staffUID { get { return (staff == null ? 0 : staff.uniqueID); } }
            public int staffID { get { return (staff == null ? 0 : staff.staffID); } }
            public int staffNO { get { return (staff == null ? 0 : staff.staffNO); } }
            public bool isValid { get { return (0 < staffUID ? true : false); } }
            public Roster.SelectCardType selType { get; private set; }

            public void SetCard(StaffBase staff, Roster.SelectCardType selType)
            {
                this.staff = null;
                this.staff = staff;
                this.selType = selType;
            }

            public void Reset()
            {
                staff = null;
                selType = Roster.SelectCardType.None;
            }
        }
    }
}
