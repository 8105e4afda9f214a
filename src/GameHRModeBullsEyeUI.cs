/*
 * Shows a bulls-eye message when a CMD_BULLS_EYE_SET command arrives with three flags.
 * ShowBullsEye unpacks the flags, and Apply picks a localized string and shows the panel. The
 * panel starts hidden from Init, and no code in this class hides it again.
 */
using Match;
using UnityEngine;

public class GameHRModeBullsEyeUI : UIBase
{
    #region static const
    #endregion

    #region inspector setting
	[SerializeField]
	private UILabel             label_Text;
    #endregion

    #region proeprty
    GameManager gameMgr
    {
        get { return Instance.gameMgr; }
    }
    #endregion

    #region IGameUserInterface

    public override void Init()
    {
        base.Init();

        gameMgr.gameInterface.AddDelegate(GameConst.CMD_BULLS_EYE_SET, ShowBullsEye);

        SetActive(false);
    }

	public void Apply(bool isL, bool isC, bool isR)
	{
        string text = string.Empty;

        // Each later check overwrites the earlier ones, so R wins over L and L wins over C. With
        // isL and isR both true, the string for 910129 is shown.
        if (isC)
        {
            text = Utility.GetString(910127);
        }

        if (isL)
        {
            text = Utility.GetString(910128);
        }

        if (isR)
        {
            text = Utility.GetString(910129);
        }

        // When all three flags are false, the text stays empty and the panel keeps its current
        // visibility.
        if (string.IsNullOrEmpty(text) == false)
        {
            SetActive(true);

            if (label_Text != null)
            {
                UIUtil.SetLabel(label_Text, text);
            }
        }
	}
    #endregion

    #region private
    void ShowBullsEye(params object[] args)
    {
        if (args == null)
        {
            Debug.LogErrorFormat("[ERROR][GameHRModeBullsEye] not valid value.");
            return;
        }

        bool isL = false;
        bool isC = false;
        bool isR = false;

        // With fewer than three arguments every flag stays false, so nothing is shown. Each of the
        // first three arguments must be a boxed bool, or the cast throws.
        if (args.Length >= 3)
        {
            isL = (bool)args[0];
            isC = (bool)args[1];
            isR = (bool)args[2];
        }

        Apply(isL, isC, isR);
    }
    #endregion
}
