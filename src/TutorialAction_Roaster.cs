/*
 * Runs a scripted roster-editing walkthrough, one step per Play call: each call takes the next
 * step value from the inherited queue, acts on ActionObject and then calls Stop, except the
 * scene-load step, which returns early. The goRoaster step must run before the later steps because
 * its SetRoaster call fills the four player lists from tutorial table sets 1 and 2, and every
 * later step reads them. Pitchers go to lineuplist and invenlist, other players to the batter
 * lists. The pitcher steps select and then swap a pitcher between inventory and lineup; the batter
 * steps switch to the batter view and swap the positions of the first two batters.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage.Roster;
using System;

public class TutorialAction_Roaster : TutorialAction
{
    /// <summary>
    /// Play casts dequeued integers to these members, so their order sets which value means which
    /// step; Play has no case for Max.
    /// </summary>
    public enum Type
    {
        goTeamManagement = 0,
        goRoaster,
        DetailPopup,
        DetailPopupClose,
        PlayerSelect1,
        PlayerSelect2,
        PlayerChange1,
        setBatter,
        BatterSelect1,
        BatterSelect2,
        BatterChange,
        Max
    };

    public TutorialAction_Roaster(TutorialInfoTBL.TYPE type, TutorialUI parent) : base(type, parent)
    {
    }

    /// <summary>
    /// Pitchers from table set 1 (lineup) and set 2 (inventory); SetRoaster fills them and
    /// PlayerChange swaps entries between them in place.
    /// </summary>
    List<PlayerBase> lineuplist = new List<PlayerBase>();
    List<PlayerBase> invenlist = new List<PlayerBase>();

    /// <summary>
    /// Non-pitchers split the same way; they are used only after the setBatter step.
    /// </summary>
    List<PlayerBase> lineupBatterlist = new List<PlayerBase>();
    List<PlayerBase> invenBatterlist = new List<PlayerBase>();

    public override void Play(int index)
    {
        // Each Play consumes exactly one queued step, so the queue order is the walkthrough order.
        Type m_type = (Type)queue.Dequeue();
        currentIndex = index;

        switch (m_type)
        {
            case Type.goTeamManagement:
                {
                    // After the scene load, the tutorial at this index is hidden and the method
                    // returns without reaching Stop.
                    AppScene.Load(SceneType.TeamManageScene, 0);
                    parent.Hide(index);
                    Log.LogSystem.OnSend_TutorialRoster_Log(1);
                }
                return;

            case Type.goRoaster:
                {
                    ((TeamManageSceneManager)ActionObject).Change(TeamManageSubScene.Type.Roster_A);
                    SetRoaster();
                    Log.LogSystem.OnSend_TutorialRoster_Log(2);
                }
                break;
            case Type.DetailPopup:
                {
                    // Opens details for the first lineup pitcher, so SetRoaster must have added at
                    // least one pitcher from set 1.
                    PlayerDetailBoxUI.Open(lineuplist[0], null);
                    Log.LogSystem.OnSend_TutorialRoster_Log(3);
                }
                break;
            case Type.DetailPopupClose:
                {
                    MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI).OnClose();
                }
                break;
            case Type.PlayerSelect1:
                {
                    PlayerSelect(0);
                }
                break;
            case Type.PlayerSelect2:
                {
                    PlayerSelect(1);
                }
                break;
            case Type.PlayerChange1:
                {
                    PlayerChange();
                    Log.LogSystem.OnSend_TutorialRoster_Log(4);
                }
                break;
            case Type.setBatter:
                {
                    SetBatter();
                }
                break;
            case Type.BatterSelect1:
                {
                    batterSelect(0);
                }
                break;
            case Type.BatterSelect2:
                {
                    batterSelect(1);
                }
                break;
            case Type.BatterChange:
                {
                    batterChange();
                    Log.LogSystem.OnSend_TutorialRoster_Log(5);
                }
                break;
        }
        currentIndex = index;
        Stop();
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Switches the roster view to the batter lineup with DH on and redraws it with the batter
    /// lists that SetRoaster built.
    /// </summary>
    void SetBatter() 
    {
        var scene = ActionObject as TeamManageRosterScene;
        scene.setInfo.SetLineupType(LineupType.Batter);
        scene.setInfo.SetDHType(true);
        scene.rosterUI.Apply(scene.setInfo, lineupBatterlist, invenBatterlist);
    }

    /// <summary>
    /// Index 0 clicks the first pitcher in the inventory, any other index the first pitcher in the
    /// lineup; if none is found, null is passed to the click handler. The view is then adjusted and
    /// the scene advanced with ApplyChangeStep.
    /// </summary>
    void PlayerSelect(int index)
    {
        var scene = ActionObject as TeamManageRosterScene;
        PlayerBase m_player = null;

        if (index == 0)
        {
            // With lists built by SetRoaster, which adds only players whose isPitcher was true,
            // this scan ends at the first element.
            for (int i = 0; i < invenlist.Count; i++)
            {
                if (!invenlist[i].isPitcher)
                {
                    continue;
                }

                m_player = invenlist[i];
                break;
            }

            scene.OnClickInvenCard(m_player);
            scene.rosterUI.Adjust(scene.setInfo, lineuplist, invenlist);
        }
        else
        {
            for (int j = 0; j < lineuplist.Count; j++)
            {
                if (!lineuplist[j].isPitcher)
                {
                    continue;
                }

                m_player = lineuplist[j];
                break;
            }

            scene.OnClickLineupCard(m_player);
            scene.rosterUI.Adjust(scene.setInfo, lineuplist, invenlist);
        }

        scene.ApplyChangeStep();

    }
    /// <summary>
    /// Clicks the lineup batter at the given position (0, then 1 for the two select steps), so set
    /// 1 needs at least two non-pitchers.
    /// </summary>
    void batterSelect(int index) 
    {
        var scene = ActionObject as TeamManageRosterScene;

        scene.OnClickLineupCard(lineupBatterlist[index]);

        scene.rosterUI.Adjust(scene.setInfo, lineupBatterlist, invenBatterlist);
        scene.ApplyChangeStep();
    }

    /// <summary>
    /// Swaps the field positions of the first two batters, not their order in the list: if batter 0
    /// plays A and batter 1 plays B, afterwards 0 plays B and 1 plays A. The source and destination
    /// selections are cleared before the redraw.
    /// </summary>
    void batterChange() 
    {
        var scene = ActionObject as TeamManageRosterScene;

        PlayerPosition pos = lineupBatterlist[0].batterPosition;
        lineupBatterlist[0].batterPosition = lineupBatterlist[1].batterPosition;
        lineupBatterlist[1].batterPosition = pos;

        scene.setInfo.ResetDestInfo();
        scene.setInfo.ResetSrcInfo();
        scene.rosterUI.Apply(scene.setInfo, lineupBatterlist, invenBatterlist);
    }

    /// <summary>
    /// Swaps the first inventory pitcher with the first lineup pitcher, hands the outgoing
    /// pitcher's slot to the incoming one, clears the selection, redraws, and puts the scene into
    /// the Wait step. If no pitcher is found in a list, its index stays 0.
    /// </summary>
    void PlayerChange()
    {
        var scene = ActionObject as TeamManageRosterScene;

        int findedIndex = 0;
        int changeInvenIndex = 0;
        PlayerBase temp = null;
        for (int i = 0; i < invenlist.Count; i++)
        {
            if (!invenlist[i].isPitcher)
            {
                continue;
            }

            changeInvenIndex = i;
            break;
        }

        for (int k = 0; k < lineuplist.Count; k++)
        {
            if (!lineuplist[k].isPitcher)
            {
                continue;
            }

            findedIndex = k;
            break;
        }

        temp = invenlist[changeInvenIndex];
        invenlist[changeInvenIndex] = lineuplist[findedIndex];
        lineuplist[findedIndex] = temp;

        // Must follow the swap: invenlist[changeInvenIndex] now holds the old lineup pitcher.
        // Example: P1 at lineup 0 with pitcherIndex 0 and position X swaps with P2; P2 gets index
        // 0 and X in the lineup, and P1 keeps its values in the inventory.
        lineuplist[findedIndex].pitcherIndex = invenlist[changeInvenIndex].pitcherIndex;
        lineuplist[findedIndex].pitcherPosition = invenlist[changeInvenIndex].pitcherPosition;

        scene.setInfo.ResetDestInfo();
        scene.setInfo.ResetSrcInfo();
        scene.rosterUI.Apply(scene.setInfo, lineuplist, invenlist);
        scene.ChangeStepState(StepType.Wait);
    }

    /// <summary>
    /// Builds the tutorial's fixed roster: table set 1 is the starting lineup, set 2 the inventory.
    /// </summary>
    void SetRoaster()
    {
        var scene = ActionObject as TeamManageRosterScene;

        PlayerBase temp;
        List<TutorialRosterLineupData> propdata = TutorialRosterLineupTBL.GetData(1);
        for (int i = 0; i < propdata.Count; i++)
        {
            // Lineup players get ids 1, 2, 3… from their row order.
            temp = new PlayerBase(i + 1, propdata[i].PlayerUID);
            if (temp.isPitcher)
            {
                // DHBattingOrder is 1-based, so order 1 becomes index 0.
                temp.pitcherIndex = propdata[i].DHBattingOrder - 1;
                temp.pitcherPosition = (PlayerPosition)propdata[i].DHPosition;
                lineuplist.Add(temp);
            }
            else
            {
                temp.batterIndex = propdata[i].DHBattingOrder - 1;
                temp.batterPosition = (PlayerPosition)propdata[i].DHPosition;
                lineupBatterlist.Add(temp);
            }
        }

        PlayerBase temp2;
        propdata = TutorialRosterLineupTBL.GetData(2);
        for (int i = 0; i < propdata.Count; i++)
        {
            // Inventory ids start at 50, and these players get no order or position.
            temp2 = new PlayerBase(50 + i, propdata[i].PlayerUID);
            if (temp2.isPitcher)
            {
                invenlist.Add(temp2);
            }
            else
            {
                invenBatterlist.Add(temp2);
            }
        }

        // The walkthrough starts in the pitcher view.
        scene.setInfo.SetLineupType(LineupType.Pitcher);
        scene.rosterUI.Apply(scene.setInfo, lineuplist, invenlist);
    }
}
