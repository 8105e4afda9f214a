/*
 * Handles the server's reply to an in-game player substitution in a versus match. A zero result
 * byte means success: the packet then names the side and lists out/in player ID pairs. Each pair
 * is applied to one team, with pitcher stamina or substitution records logged per applied change,
 * and the game then enters ChangePlayer. Any other result clears both teams' pending changes and
 * ends the turn.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Match
{
    public partial class MatchProtocol
    {
        #region

        public Net.Result OnRecv_A_VERSUS_INGAME_PLAYER_CHANGE(PacketRead reader)
        {
            // Unlocked before parsing, so the request type is released on the failure and
            // early-return paths as well.
            Packet.Unlock(PROTOCOL_TYPE_AX.R_VERSUS_INGAME_PLAYER_CHANGE);

            FieldType fieldType = FieldType.Max;
            int[] uiPlayerID = new int[3];

            byte result = reader.ReadByte();

            if (result == 0)
            {
                fieldType = (FieldType)reader.ReadByte();

                for (int idx = 0; idx < 3; ++idx)
                {
                    Player player = null;
                    if (gameMgr.playerMgr.IsEmptyRunner())
                        player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_ON_1B + idx);
                    else
                        player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_ON_2B + idx);

                    if (player != null)
                        uiPlayerID[idx] = player.playerID;
                }

                // The count is a single byte, so there are at most 255 pairs; each pair is two
                // Int32 values, so a count of 2 reads 16 more bytes.
                byte size = reader.ReadByte();
                List<ChangeData> changeList = new List<ChangeData>(size);
                for (int idx = 0; idx < size; ++idx)
                {
                    int outPlayerID = reader.ReadInt32();
                    int inPlayerID = reader.ReadInt32();
                    changeList.Add(new ChangeData(outPlayerID, inPlayerID));
                }

                Team changeTeam;
                // Only attack selects the home team; any other field type, including an unexpected
                // value, selects the away team.
                if (fieldType == FieldType.attack)
                {
                    changeTeam = gameMgr.homeTeam;
                }
                else
                {
                    changeTeam = gameMgr.awayTeam;
                }

                // With no team the changes cannot be applied, so the turn ends and the success
                // result is still returned.
                if (changeTeam == null)
                {
                    Debug.LogErrorFormat("VersusInGamePlayerChange : change team not found");
                    gameMgr.SetGameState(StateType.TurnEnd);
                    return new Net.Result(result);
                }

                foreach (ChangeData data in changeList)
                {
                    // Stamina and records follow only changes that ChangePlayer reports as
                    // applied; other pairs are skipped.
                    if (changeTeam.ChangePlayer(data.outPlayerID, data.inPlayerID))
                    {
                        if (changeTeam.isPitcherChange)
                        {
                            // Stamina is registered for the defending team's pitcher as read after
                            // the swap.
                            Team pitcherTeam = gameMgr.defenseTeam;

                            gameMgr.gameKeeper.AddPitcherStamina(
                                pitcherTeam.teamInfo.teamID,
                                pitcherTeam.pitcher.playerID,
                                (int)pitcherTeam.pitcher.StaminaValue);
                        }
                        else if (changeTeam.teamInfo.teamID == gameMgr.attackTeam.teamInfo.teamID)
                        {
                            Team recordTeam = gameMgr.attackTeam;

                            GameRecorder.OnSituation(GameSituationType.CHANGE_IN, recordTeam.FindPlayer(data.inPlayerID), 0);
                            GameRecorder.OnSituation(GameSituationType.CHANGE_OUT, recordTeam.FindPlayer(data.outPlayerID), 0);
                        }
                    }
                }

                gameMgr.SetGameState(StateType.ChangePlayer, true);
            }
            else
            {
                // Both teams' queued selections and chosen roles are reset, so a rejected change
                // leaves nothing pending.
                attackTeam.changeList.Clear();
                defenseTeam.changeList.Clear();

                defenseTeam.changePlayerRole = E_PLAYER_POSITION.ePP_NONE;
                attackTeam.changePlayerRole = E_PLAYER_POSITION.ePP_NONE;

                Debug.LogErrorFormat(result.ToString());

                gameMgr.SetGameState(StateType.TurnEnd, true);
            }

            return new Net.Result(result);
        }

        #endregion
    }
}
