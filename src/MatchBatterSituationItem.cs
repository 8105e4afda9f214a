/// <summary>
/// Match Batter Situation item script
/// </summary>
#pragma warning disable 660, 661

/// <summary>
/// (UIBase) Match Batter Situation item script
/// </summary>
/// <seealso cref="UIBase"/>
public class MatchBatterSituationItem : UIBase
{
    #region [ Define & Enum & Const Variable ] 

    //--------------------
    // Skill Information
    //--------------------
    [System.Serializable]
    public struct SkillInfo
    {
        //--------------------
        // SerializeField
        //--------------------
        #region [ Serialize Field ]

        [UnityEngine.SerializeField] private UISprite sprite_Icon;

        #endregion

        //--------------------
        // Public
        //--------------------
        #region [ Public Method ]

        /// <summary>
        /// Apply the skill to the player
        /// </summary>
        public void ApplySkill(Match.Player player)
        {
            // An unassigned icon makes the method a no-op, so a prefab without this sprite never
            // touches the skill lookups below.
            if (sprite_Icon == null)
            {
                return;
            }

            // A missing player, caster or skill list, or an empty list, resets the icon to the
            // default key instead of leaving an earlier player's icon showing.
            if (player == null || player.skillCaster == null || player.skillCaster.skills == null || player.skillCaster.skills.Count <= 0)
            {
                // Clear
                UIUtil.SetSprite(sprite_Icon, IconPath.DEFAULT_KEY, false);
                return;
            }

            // Every skill flagged as isSkill overwrites the icon, so the last such skill in list
            // order decides the grade icon shown. If no entry is flagged, the icon keeps whatever
            // it had before this call.
            for (int index = 0; index < player.skillCaster.skills.Count; index++)
            {
                if (player.skillCaster.skills[index].isSkill == false)
                {
                    continue;
                }

                var skillData = player.skillCaster.skills[index].skillData;
                // Missing skill data falls back to grade 0 rather than skipping the entry, so the
                // grade table is still consulted.
                var gradeData = SkillGradeTBL.GetData(skillData != null ? skillData.skillGrade : 0);

                // Show skill icon
                if (sprite_Icon != null)
                {
                    // An unknown grade shows the default icon key instead of leaving the previous
                    // icon in place.
                    UIUtil.SetSprite(sprite_Icon, gradeData == null ? IconPath.DEFAULT_KEY : gradeData.gradeIcon, false);
                }
            }
        }

        //--------------------
        // Only Player Synergy
        //--------------------
        /// <summary>
        /// Apply the synergy to the player
        /// </summary>
        public void ApplySynergy(Match.Player player, Synergy.IDs _IDs)
        {
            // Stays false unless at least one synergy ID matches a skill the player holds; that
            // decides whether the fallback colour below is applied.
            var active = false;

            if (player != null && player.skillCaster != null)
            {
                for (int index = 0; index < _IDs.Count; index++)
                {
                    // IDs of zero or below are treated as empty slots and skipped.
                    if (_IDs[index] <= 0)
                    {
                        continue;
                    }

                    for (int index2 = 0; index2 < player.skillCaster.skills.Count; index2++)
                    {
                        var skill = player.skillCaster.skills[index2];
                        if (skill == null)
                        {
                            continue;
                        }

                        // Find the synergy data
                        var item = PlayerSynergyTBL.GetData(_IDs[index]);
                        // A skill counts only when its unique ID equals the skillUID of the
                        // synergy row looked up for the current ID.
                        if (skill.skillData.uniqueID != item.skillUID)
                        {
                            continue;
                        }

                        active = true;

                        // The first matching skill that is active sets colour entry 13 and ends
                        // the method at once. A match that is not active sets entry 7, and the
                        // search continues, so a later active match can still override it.
                        if (skill.isActive)
                        {
                            UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(13));
                            return;
                        }

                        UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(7));
                    }
                }
            }

            // When no ID matched any skill, colour entry 10 is used. Example: IDs {0, 0} skip
            // every loop, so the icon ends with entry 10.
            if (active == false && sprite_Icon != null)
            {
                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(10));
            }
        }

        /// <summary>
        /// Set to enable and disable
        /// </summary>
        public void SetActive(bool isActive)
        {
            // Set symbol sprite
            UIUtil.SetActive(sprite_Icon, isActive);
        }

        #endregion
    }

    //--------------------
    // Set Equip Information
    //--------------------
    [System.Serializable]
    public struct SetEquipInfo
    {
        //--------------------
        // SerializeField
        //--------------------
        #region [ Serialize Field ]

        [UnityEngine.SerializeField] private UISprite sprite_Icon;

        #endregion

        //--------------------
        // Public
        //--------------------
        #region [ Public Method ]

        /// <summary>
        /// Apply the setEquip to the player
        /// </summary>
        /// <param name="player">Player</param>
        public void ApplySetEquip(PlayerBase player)
        {
            // Active equip
            if (player.equipment.setEquips != null && player.equipment.setEquips.Count > 0)
            {
                // Any set bonus at all uses colour entry 13. A null or empty set list uses entry
                // 7.
                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(13));
            }
            else
            {
                UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(7));
            }
        }

        #endregion
    }

    #endregion

    //--------------------
    // SerializeField
    //--------------------
    #region [ Serialize Field ] 

    [UnityEngine.SerializeField] private Unit.PlayerBaseUI unit_PlayerBase;
    [UnityEngine.SerializeField] private Unit.PlayerRecordUI unit_Record;
    [UnityEngine.SerializeField] private MatchSituationInfoUI item_Situation;
    /// <summary>
    /// The skill icon is refreshed from the player's skill list on every Apply.
    /// </summary>
    [UnityEngine.SerializeField] private SkillInfo item_Skill;
    /// <summary>
    /// This reuses the SkillInfo layout, but Apply only hides it and never calls ApplySynergy on
    /// it.
    /// </summary>
    [UnityEngine.SerializeField] private SkillInfo item_Synergy;
    [UnityEngine.SerializeField] private SetEquipInfo item_SetEquip;

    [UnityEngine.SerializeField] private UILabel label_Bat;

    [UnityEngine.SerializeField] private UIWidget widget_Root;
    /// <summary>
    /// The card prefab is instantiated once under widget_Root and then cached in smallCard for
    /// later calls.
    /// </summary>
    [UnityEngine.SerializeField] private UnityEngine.GameObject object_CardPrefab;

    #endregion

    //--------------------
    // Private Variable
    //--------------------
    private SmallCardItem smallCard;

    //--------------------
    // Variable
    //--------------------

    /// <summary>
    /// The value indicating whether this User Interface is setting or not.
    /// </summary>
    public bool isSetting
    {
        get;
        private set; //< 설정 중인 경우 true, 그렇지 않다면 false
    }

    /// <summary>
    /// Each access resolves the manager through Match.Instance again, so these properties hold no
    /// cached state and need that instance to exist whenever Apply runs.
    /// </summary>
    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private Match.GameSituation gameSituation
    {
        get { return gameMgr.gameSituation; }
    }

    private Match.InningType inningType
    {
        get { return gameMgr.gameInfo.gameScore.inningType; }
    }

    #region [ Public Method ] 

    /// <summary>
    /// Apply the batter data
    /// </summary>
    public virtual void Apply(Match.Player player)
    {
        // Check exception eventual situation
        var situation = default(Match.GameSituationInfo);
        // Both counters end up in label_Bat as "hits/at-bats" and are only assigned inside that
        // branch.
        var auxilaryBatterCurrentAB_No_SLG_Accumulate = default(int);
        var auxilaryBatterCurrentHIT = default(int);

        // A null player hides the whole item and returns before any child widget is updated, so
        // they keep their old values until the next non-null Apply.
        if (player == null)
        {
            // Clear
            SetActive(false);
            return;
        }

        // Re-shows the item in case an earlier null Apply hid it.
        SetActive(true);

        //====================
        // Base
        //====================
        #region [ Base ]

        // Set records
        if (unit_Record != null)
        {
            // The record widget gets whatever Manage.Utility.GetRecord derives for this player.
            unit_Record.Apply(Manage.Utility.GetRecord(player));
        }

        // Set base information
        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(player.playerBase);
            unit_PlayerBase.SetPlayerPosition(player.lineupData.batter_pos, true);
            unit_PlayerBase.SetPlayerSlotIndex(player.lineupData.batter_idx, false);
            unit_PlayerBase.SetPlayerOverall(player.realOverall);
        }

        // Set situation
        if (item_Situation != null)
        {
            // The situation entry is looked up by the player's ID together with the current inning
            // type.
            situation = gameSituation.FindFromDesc(player.playerID, inningType);
            // The result is passed on even when it is null, and SetSituation is then called only
            // when an entry was found.
            item_Situation.Apply(situation);

            if (situation != null)
            {
                item_Situation.SetSituation(situation.situation, 0);
            }
        }

        // Set batter record
        if (label_Bat != null)
        {
            // A missing batting record counts as zero. Example: HIT 2 and AB 5 show "2/5", and a
            // null record shows "0/0".
            if (player.batterRec != null)
            {
                auxilaryBatterCurrentAB_No_SLG_Accumulate = player.batterRec.AB;
            }
            else
            {
                auxilaryBatterCurrentAB_No_SLG_Accumulate = 0;
            }

            if (player.batterRec != null)
            {
                auxilaryBatterCurrentHIT = player.batterRec.HIT;
            }
            else
            {
                auxilaryBatterCurrentHIT = 0;
            }
            UIUtil.SetLabel(label_Bat, string.Format("{0}/{1}", auxilaryBatterCurrentHIT, auxilaryBatterCurrentAB_No_SLG_Accumulate));
        }

        #endregion

        //====================
        // Skill
        //====================
        // Set skill

        item_Skill.ApplySkill(player);
        // The synergy icon is always hidden here, whatever skills the batter has.
        item_Synergy.SetActive(false);

        // Set setEquip
        item_SetEquip.ApplySetEquip(player.playerBase);

        //====================
        // Card
        //====================
        // Set card
        SetPlayerCard(player);
    }

    /// <summary>
    /// Set player card
    /// </summary>
    private void SetPlayerCard(Match.Player player)
    {
        // Without a root widget no card is created or updated.
        if (widget_Root == null)
        {
            return;
        }

        if (smallCard == null)
        {
            // Creation happens only on the first call; every later Apply reuses the same card
            // instance.
            smallCard = UIUtil.GetPrefab<SmallCardItem>(widget_Root.gameObject, object_CardPrefab);
        }

        // If instantiation fails, smallCard stays null, so the next call tries to create it again.
        if (smallCard == null)
        {
            return;
        }

        smallCard.Apply(player);
        // The card's condition display is switched on after every Apply.
        smallCard.SetConditionActive(true);
    }

    /// <summary>
    /// Reset to information
    /// </summary>
    public void Reset()
    {
        // Only the situation widget is cleared; the record, skill, set-equip, label and card
        // widgets keep their last values.
        if (item_Situation != null)
        {
            item_Situation.Reset();
        }
    }

    #endregion
}
