/*
 * Shows a banner for a special ball on each AttackHit interface event. It takes the ball ID from
 * the event's first argument, looks it up in the special-ball table, and sets the background tint
 * and the name from that entry.
 */
using UnityEngine;
using Match;

public class GameHRModeSpecialBallUI : UIBase
{
    #region Variable
    [SerializeField] UISprite sprite_BG;
    [SerializeField] UILabel label_Text;
    #endregion

    #region Property
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    #endregion

    #region IUIManager
    public override void Init()
	{
        base.Init();

        gameMgr.gameInterface.AddDelegate(InterfaceToken.AttackHit, ShowSpecialBall);
        
        SetActive(false);
    }
    #endregion

    #region Apply
    /// <summary>
    /// The panel is shown even when the ID has no table entry, which leaves the previous color and
    /// text. Kinds 1 and 2 share a blue tint, 3 is red and 4 is green; any other kind keeps the
    /// current color.
    /// </summary>
    public void Apply(int ballID)
    {
        SetActive(true);
        HomerunSpecialBallData data = HomerunSpecialBallTBL.GetData(ballID);
        if (data != null) 
        {
            int kind = data.specialBallKind;

			if (sprite_BG != null)
            {
                if (kind == 1 || kind == 2)
					UIUtil.SetColor(sprite_BG, (Color)new UIColor(0, 186, 255));
                else if (kind == 3)
					UIUtil.SetColor(sprite_BG, (Color)new UIColor(255, 0, 0));
                else if (kind == 4)
					UIUtil.SetColor(sprite_BG, (Color)new UIColor(30, 255, 0));
            }

			if (label_Text != null)
				UIUtil.SetLabel(label_Text, data.specialBallName);
        }
    }
    #endregion

    #region Action

    private void ShowSpecialBall(params object[] args)
    {
        if (args == null)
        {
            Debug.LogErrorFormat("HRModeModule.ShowSpecialBall => 파라미터 누락");
            return;
        }

        // The first argument must be the ball ID as a boxed int.
        int ballID = (int)args[0];

        Apply(ballID: ballID);
    }

    #endregion
}
