/*
 * One mode tab button tied to a serialized eModeType. Init writes its localized name, Apply
 * highlights its background when the selected mode equals its own, and a click reports a
 * ModeMoveType derived from that mode to the onClickMode listener.
 */
using UnityEngine;

public class VersusModeSelectButtonUI : UIBase {
    public enum SelectType {
        Default,

        Select
    }

    [UnityEngine.SerializeField] private Versus.eModeType modeType;

    [UnityEngine.SerializeField] private UILabel label_Name;

    [UnityEngine.SerializeField] private UISprite sprite_SelectBG;

    public VersusMode.ModeMoveType moveModeType {
        get { return this.GetModeType(); }
    }

    public System.Action<VersusMode.ModeMoveType> onClickMode;

    protected VersusModeSelectButtonUI.SelectType currSelType;

    public void Init() {
        UIUtil.SetLabel( this.label_Name, this.GetSortName() );
    }

    /// <summary>
    /// Simulation maps to Simul, and every other mode, including Friendly, falls through to Action.
    /// </summary>
    private VersusMode.ModeMoveType GetModeType() {
        Versus.eModeType eModeType = this.modeType;
        if ( eModeType != Versus.eModeType.Action ) {
            if ( eModeType == Versus.eModeType.Simulation ) {
                return VersusMode.ModeMoveType.Simul;
            }
        }
        return VersusMode.ModeMoveType.Action;
    }

    /// <summary>
    /// With distinct modeType values across the tab, one Apply call selects at most one button and
    /// resets all the others to Default.
    /// </summary>
    public void Apply( Versus.eModeType selMode ) {
        if ( selMode == this.modeType ) {
            this.currSelType = VersusModeSelectButtonUI.SelectType.Select;
        } else {
            this.currSelType = VersusModeSelectButtonUI.SelectType.Default;
        }
        this.SetSelectBG();
    }

    private void SetSelectBG() {
        UIUtil.SetActive( this.sprite_SelectBG, this.currSelType == VersusModeSelectButtonUI.SelectType.Select );
    }

    /// <summary>
    /// Action, Simulation and Friendly each get a localized string; any other mode leaves the label
    /// empty.
    /// </summary>
    private string GetSortName() {
        Versus.eModeType eModeType = this.modeType;
        if ( eModeType != Versus.eModeType.Action ) {
            if ( eModeType != Versus.eModeType.Simulation ) {
                if ( eModeType != Versus.eModeType.Friendly ) {
                    return string.Empty;
                } else {
                    return Manage.Utility.GetString( 913054 );
                }
            } else {
                return Manage.Utility.GetString( 913052 );
            }
        } else {
            return Manage.Utility.GetString( 913053 );
        }
    }

    /// <summary>
    /// The MenuSelect sound plays even when no listener is attached.
    /// </summary>
    public void OnClickItem() {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );
        if ( this.onClickMode != null ) {
            this.onClickMode.Invoke( this.moveModeType );
        }
    }
}
