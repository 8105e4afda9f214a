/*
 * Shows the live home run derby scoreboard for the user and the AI while a round is being played.
 * It does this as a game state UI: on each state entry it shows or hides itself. When it becomes
 * visible in PitchAndSteal or ThrowWait, it reloads the round and fills both player panels. In the
 * other visible states it keeps the last values it drew. Each HRPlayerInfo panel sets its own
 * labels, mask color and card.
 */
using UnityEngine;
using Match;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class HRDerbyRecordUI : UIBase, Match.IGameStateUI
{
    public GameManager gameMgr {
        get {
            return Match.Instance.gameMgr;
        }
    }

    public DataManager dataMgr {
        get {
            return Match.Instance.dataMgr;
        }
    }

    public HRDerby hrDerby {
        get {
            return dataMgr.hrDerby;
        }
    }

    private bool isDrawRound {
        get {
            return hrDerby.info.isDrawRound;
        }
    }

    /// <summary>
    /// One side's panel. Labels set to null are passed to UIUtil as they are, except the two
    /// distance labels, which are checked first.
    /// </summary>
    [System.Serializable]
    public class HRPlayerInfo
    {
        public GameObject goCardRoot;
        public GameObject prefabItem;
        public UISprite sprite_Mask;
        public UILabel label_UserType;
        public UILabel label_Count;
        public UILabel label_EffCount;
        public UILabel label_HRText;
        public UILabel label_CurrDistance;
        public UILabel label_BestDistance;

        public GameManager gameMgr
        {
            get
            {
                return Match.Instance.gameMgr;
            }
        }

        public DataManager dataMgr
        {
            get
            {
                return Match.Instance.dataMgr;
            }
        }

        public void Init()
        {
            SetStaticUI();
        }

        /// <summary>
        /// Unlike the result screen, this has no fallback to derby player data. If the player is
        /// not in the matching game team, the card is still fetched but is left without player
        /// data.
        /// </summary>
        public void Apply(HRDerbyPlayerEx player, bool bUser)
        {
            SetUserType(bUser);
            SetMaskColor(bUser);

            Player playerInfo = null;

            if (bUser)
            {
                playerInfo = gameMgr.awayTeam.FindPlayer(player.player.playerID);
            }
            else
            {
                playerInfo = gameMgr.homeTeam.FindPlayer(player.player.playerID);
            }

            SetCard(goCardRoot, playerInfo);

            RefreshUserRecord(player.totalCount, player.curDistance, player.maxDistance);
        }

        private void SetStaticUI()
        {
            UIUtil.SetLabel(label_HRText, 910099);
        }

        private void SetUserType(bool bUser)
        {
            int localIndex = 0;

            if (bUser)
            {
                localIndex = 910106;
            }
            else
            {
                localIndex = 910107;
            }

            UIUtil.SetLabel(label_UserType, Utility.GetString(localIndex));
        }

        private void SetMaskColor(bool bUser)
        {
            int colorIndex = 0;

            if (bUser)
            {
                colorIndex = 19;
            }
            else
            {
                colorIndex = 15;
            }

            UIUtil.SetColor(sprite_Mask, ContentsColorTBL.GetColor(colorIndex));
        }

        private CardUI SetCard(GameObject root, Player player)
        {
            if (root != null)
            {
                CardUI card = UIUtil.GetPrefab<CardUI>(root, prefabItem);

                if (card != null)
                {
                    if (player != null)
                    {
                        card.Apply(player);
                        card.SetConditionActive(true);
                    }

                    return card;
                }
            }

            return null;
        }

        /// <summary>
        /// The same count is written to both count labels. Distances are cut down to whole numbers
        /// by the cast, so 123.9 shows as 123.
        /// </summary>
        public void RefreshUserRecord(int hrCount, float currDist, float bestDist)
        {
            UIUtil.SetLabel(label_Count, hrCount.ToString());
            UIUtil.SetLabel(label_EffCount, hrCount.ToString());

            if (label_CurrDistance != null)
            {
                UIUtil.SetLabel(label_CurrDistance, Utility.GetStringFormat(910095, (int)currDist));
            }

            if (label_BestDistance != null)
            {
                UIUtil.SetLabel(label_BestDistance, Utility.GetStringFormat(910095, (int)bestDist));
            }
        }
    }

    [SerializeField] private HRPlayerInfo userInfo;
    [SerializeField] private HRPlayerInfo otherInfo;

    public override void Init()
    {
        if( userInfo != null )
            userInfo.Init();

        if( otherInfo != null )
            otherInfo.Init();
    }

    /// <summary>
    /// If there is no round, or one side's player is missing, that panel keeps what it showed
    /// before. The widget is marked as changed only after both panels are filled.
    /// </summary>
    public void Apply()
    {
        HRDerbyRound roundInfo = dataMgr.hrDerby.GetPlayerRound();

        if (roundInfo != null)
        {
            HRDerbyPlayerEx userPlayer = roundInfo.GetUserPlayer();
            HRDerbyPlayerEx otherPlayer = roundInfo.GetAIPlayer();

            if (userPlayer != null)
                userInfo.Apply(userPlayer, true);

            if (otherPlayer != null)
                otherInfo.Apply(otherPlayer, false);

            UIUtil.MarkAsChanged(this);
        }
    }

    #region IGameStateUI

    /// <summary>
    /// SetActive runs first so that isActive reflects the new state before deciding whether to
    /// refresh.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);

        if (isActive)
        {
            if (state == StateType.PitchAndSteal || state == StateType.ThrowWait)
                Apply();
        }
    }

    public void OnUpdate(StateType state)
    {
    }

    public void OnExit(StateType state)
    {
    }

    public void SetActive(StateType state)
    {
        SetActive(IsActiveState(state));
    }

    /// <summary>
    /// These twelve states are the ones where the scoreboard is shown; any other state hides it.
    /// </summary>
    private bool IsActiveState(StateType state)
    {
        switch (state)
        {
            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
            case StateType.HomeRun:
            case StateType.Score:
            {
                return true;
            }
        }

        return false;
    }

    #endregion
}
