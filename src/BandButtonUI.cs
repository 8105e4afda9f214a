/*
 * A button that can be covered by a band. Showing the band disables the button and hides its text.
 * SetButtonEnabled has no effect while the band is visible, so the band state wins. Init starts
 * with the band hidden.
 */
using UnityEngine;

public class BandButtonUI : UIBase
{
    /// <summary>
    /// Writes are dropped when the button or its label is missing, and reads then return null.
    /// </summary>
    public string buttonText
    {
        set
        {
            if ( buttonObject != null )
            {
                if ( buttonObject.textLabel != null )
                    buttonObject.textLabel.text = value;
            }
        }

        get
        {
            return buttonObject != null && buttonObject.textLabel != null ? buttonObject.textLabel.text : null;
        }
    }

    public string bandText
    {
        set
        {
            if (label_bandText != null)
                label_bandText.text = value;
        }

        get
        {
            return label_bandText != null ? label_bandText.text : null;
        }
    }

    [SerializeField]
    private UIButtonEx buttonObject;

    [SerializeField]
    private GameObject bandObject;

    [SerializeField]
    private UILabel label_bandText;

    public override void Init()
    {
        base.Init();

        SetActiveBand(false);
    }

    public void SetButtonEnabled(bool bEnabled)
    {
        // Leaves the button disabled while the band is up; calling SetActiveBand(false) is what
        // re-enables it.
        if ( bandObject != null && bandObject.activeSelf )
            return;

        if ( buttonObject != null )
        {
            UIUtil.SetButtonEnable(buttonObject, bEnabled);
        }
    }

    public void SetActiveBand(bool bActive)
    {
        if (bandObject != null )
        {
            UIUtil.SetActive(bandObject, bActive);
        }

        if (buttonObject != null )
        {
            // The button is enabled exactly when the band is hidden, and its text label is shown
            // only then.
            buttonObject.isEnabled = bActive ? false : true;
            UIUtil.SetActive(buttonObject.textLabel, !bActive);
        }
    }
}
