/*
 * Builds and updates the floating name cards over the players on the field. On entering
 * PitchAndSteal, Apply makes one pooled card for the current batter, one for each defender and one
 * for each base runner. Each card is kept in nameCardList. On every update, Refresh shows or hides
 * all stored cards according to the game camera's name flag. Init must run before Apply or
 * Refresh, because it creates the pool and the list they use; Clear empties both.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameNameCardUI : UIBase, Match.IGameStateUI
{
    [SerializeField] GameObject prefab_Item;
    [SerializeField] GameObject object_ListRoot;

    List<GameNameCardItem> nameCardList { get; set; }
    GameObjectPool goPool { get; set; }

    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public override void Init()
    {
        base.Init();

        // The null checks let Init run more than once without replacing the existing pool or list.
        if(goPool == null)
        {
            goPool = GameObjectPool.MakeComponent(this.gameObject, prefab_Item, 13, 1);
        }
        if(nameCardList == null)
        {
            nameCardList = new List<GameNameCardItem>();
        }
    }

    public override void Clear()
    {
        base.Clear();

        // With the list emptied, Refresh iterates no cards until Apply builds new ones.
        if (nameCardList != null)
        {
            nameCardList.Clear();
        }

        if (goPool != null)
        {
            goPool.Remove(this.gameObject);
        }
    }

    public void Apply(Match.GameManager gameMgr)
    {
        Match.Player playerData;

        // 원정팀.
        if(gameMgr.attackTeam != null)
        {
            playerData = gameMgr.attackTeam.curBatter;
            AddChild(playerData);
        }

        // 수비팀.
        if (gameMgr.defenseTeam != null)
        {
            // Cards for defenders are added in the order the defender collection enumerates.
            foreach(var k in gameMgr.defenseTeam.defender)
            {
                playerData = k.Value;

                AddChild(playerData);
            }

            // The runner cards are added only inside the defense-team check, so a null defense
            // team means no runner cards either.
            playerData = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
            if(playerData != null)
            {
                AddChild(playerData);
            }

            playerData = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
            if(playerData != null)
            {
                AddChild(playerData);
            }

            playerData = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
            if (playerData != null)
            {
                AddChild(playerData);
            }
        }

        // 히트볼 타입이라면 모든 네임카드를 뺀다.
        if(gameMgr.ballMgr.ballType == BallType.HitBall && object_ListRoot != null)
        {
            nameCardList.Clear();

            goPool.Remove(object_ListRoot);
        }
    }

    public void Refresh()
    {
        // 이름카드 Refresh.
        bool isImpact = gameMgr.ballMgr.ballType != BallType.HitBall;

        for (int i = 0; i < nameCardList.Count; i++)
        {
            // Visibility is set again each update from the camera flag, which overrides the hidden
            // state a card gets when it is created.
            nameCardList[i].SetActive(gameMgr.gameCamera.isActiveName);

            nameCardList[i].Refresh(isImpact);
        }
    }

    GameNameCardItem AddChild(Match.Player player)
    {
        // No player (the fielding side's empty DH), no name card or a hidden object: no card;
        // callers ignore the null result.
        if (player == null || player.playerNameCard == null || player.playerObject.activeInHierarchy == false)
        {
            return null;
        }

        // If the pool yields no object, no card is made.
        GameObject goTemp = goPool.AddChild(object_ListRoot);

        if (goTemp == null)
        {
            return null;
        }

        GameNameCardItem nameCardItem = goTemp.GetComponent<GameNameCardItem>();

        if (nameCardItem == null)
        {
            // An object without the card component is given back to the pool, not kept.
            goPool.Delete(goTemp);

            return null;
        }

        nameCardItem.Init();         // 꼭 필요하다 => apply 하기전에.
        nameCardItem.Apply(player, false);

        // New cards start hidden; Refresh decides when they appear.
        nameCardItem.SetActive(false);

        nameCardList.Add(nameCardItem);

        return nameCardItem;
    }

    #region IGameStateUI implementation

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        // Cards are built only at the start of a pitch. This happens even when the UI is inactive,
        // because Apply is not gated by visibility.
        if (state != Match.StateType.PitchAndSteal)
        {
            return;
        }

        Apply(gameMgr);
    }

    public void OnUpdate(Match.StateType state)
    {
        Refresh();
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        // Every listed state makes the cards' visibility follow isManualGame; any state not listed
        // hides them.
        switch (state)
        {
        case Match.StateType.None:
        case Match.StateType.StartWait:
        case Match.StateType.Wait:
        case Match.StateType.MatchInfo:
        case Match.StateType.AttackLineupInfo:
        case Match.StateType.DefenseLineupInfo:
        case Match.StateType.PitcherAdmission:
        case Match.StateType.BatterAdmission:
        case Match.StateType.PlayerStatusView:
        case Match.StateType.PitchAndSteal:
        case Match.StateType.ThrowWait:
        case Match.StateType.ThrowStart:
        case Match.StateType.Throw:
        case Match.StateType.Hit:
        case Match.StateType.ThrowEnd:
        case Match.StateType.Hold:
        case Match.StateType.Control:
        case Match.StateType.ControlEnd:
        case Match.StateType.TurnEnd:
        case Match.StateType.HomeRun:
        case Match.StateType.Score:
        case Match.StateType.ChangeInning:
        case Match.StateType.ChangeInningEnd:
        case Match.StateType.ChangePlayer:
        case Match.StateType.Pause:
        case Match.StateType.GameEnd:
        case Match.StateType.GameExit:
            bActive = gameMgr.isManualGame;
            break;
        }

        SetActive(bActive);
    }

    #endregion
}
