/*
 * Shows one player's overall rating in a lineup slot. A slider is filled by the rating relative to
 * a table-defined maximum, and a bar is tinted by rating band. The rating appears as text, next to
 * a position or pitcher-slot name. Apply runs the four setters in order, and each reads only from
 * the given player, which must be non-null.
 */
using UnityEngine;

/// <summary>
/// スタメンに出てくる野手の能力表示スロットのDB.
/// プレイヤーの値を見せるだけの存在.
/// </summary>
public class TeamManagePositionGradeItem : UIBase
{
    [SerializeField]
    private UISlider uiSlider;

    [SerializeField]
    private UISprite sprite_Bar;

    [SerializeField]
    private UILabel label_Value;

    [SerializeField]
    private UILabel label_Name;

	public override void Init()
	{
		base.Init();
    }

    //===============================================================
    /// <summary>
    /// 表示更新.
    /// </summary>
    public void Apply(PlayerBase player)
    {
		SetSlider(player);
		SetBarColor(player);
		SetPosName(player);
		SetOvarallValue(player);
    }
//----------------------------
    /// <summary>
    /// スライダーのセット.
    /// </summary>
    private void SetSlider(PlayerBase player)
    {
        if (uiSlider != null)
        {
            // The float casts avoid integer division; e.g. with a table maximum of 150, an overall
            // of 75 fills the slider to 0.5.
            uiSlider.value = (float)player.overall / (float)GameCommonTBL.GetData(GameCommonData.DefaultStatMax);
        }
    }

	/// <summary>
	/// スライダーのバーのカラー変更.
	/// </summary>
	private void SetBarColor(PlayerBase player)
	{
		UIUtil.SetColor(sprite_Bar, GetOverallColor(player.overall));
	}

    /// <summary>
    /// ポジション名のセット.
    /// </summary>
    private void SetPosName(PlayerBase player)
    {
        if (player.isPitcher == true)
        {
            UIUtil.SetLabel(label_Name, TeamManage.Utility.GetLineupItemPitcherName(player.pitcherIndex), CustomColor.Color_10);

            // The first five pitcher slots, indices 0 to 4, get their one-based number prefixed
            // and replace the label set above; e.g. index 0 shows 1 before the name.
            if (player.pitcherIndex < 5)
            {
                UIUtil.SetLabel(label_Name, string.Format("{0}{1}", player.pitcherIndex + 1, TeamManage.Utility.GetLineupItemPitcherName(player.pitcherIndex)), CustomColor.Color_10);
            }
        }
        else
        {
            UIUtil.SetLabel(label_Name, TeamManage.Utility.GetLineupItemBatterPositionName(player.batterPosition), CustomColor.Color_10);
        }
    }

	/// <summary>
	/// 表示している能力値のセット.
	/// </summary>
	private void SetOvarallValue(PlayerBase player)
	{
		UIUtil.SetLabel(label_Value, player.overall);
	}
//----------------------------
	/// <summary>
	/// 能力値によるカラー変更.
	/// </summary>
	private UIColor GetOverallColor(int value)
	{
		// The bands are 111 and above, 91 to 110, 66 to 90, and below 66; e.g. 95 falls in the
		// second band and gets Color_20.
		if (value >= 111)
		{
			return CustomColor.Color_16;
		}
		else if (value >= 91)
		{
			return CustomColor.Color_20;
		}
		else if (value >= 66)
		{
			return CustomColor.Color_15;
		}
		else
		{
			return CustomColor.Color_03;
		}
	}
}
