/*
 * Fills one result row whose kind is chosen in the inspector: Apply writes the kind's name text
 * with a value and an optional multiplier, SetRecord writes the distance and point labels, and
 * IsEqualType lets callers pick the row that matches a result.
 */
using UnityEngine;

public class GameHRModeHitResultItem : UIBase
{
    [SerializeField]
    UILabel label_Text;
    [SerializeField]
    GameObject object_Dist;
    [SerializeField]
    UILabel label_Dist;
    [SerializeField]
    GameObject object_Point;
    [SerializeField]
    UILabel label_Point;
    [SerializeField]
    Match.HRGameResult enum_Result = Match.HRGameResult.Max;

    public void Apply(int value, int subValue)
    {
        string ret = GetNameText();
        if (label_Text != null)
        {
            ret = string.Format("{0} : {1}", ret, value);
            // With value 120 and subValue 3, the text becomes " x3 Name : 120"; a subValue of zero
            // or less leaves the multiplier off.
            if (0 < subValue)
            {
                ret = string.Format(" x{0} {1}", subValue, ret);
            }
            UIUtil.SetLabel(label_Text, ret);
        }
    }

	public void SetRecord(int topValue, int botValue)
    {
        if (label_Dist != null)
        {
            UIUtil.SetLabel(label_Dist, Manage.Utility.GetString(910094) + " : "
                + Manage.Utility.GetStringFormat(910109, topValue));
        }
        if (object_Point != null)
        {
            // The point object shows only when botValue is above 1.
            UIUtil.SetActive(object_Point, 1 < botValue);
        }
        if (label_Point != null)
        {
            UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(910096, botValue));
        }
    }

    public bool IsEqualType(Match.HRGameResult type)
    {
        return (this.enum_Result == type);
    }

    private string GetNameText()
    {
        // The string ID is offset by the enum's integer, so each result kind gets its own entry.
        return Manage.Utility.GetString(910098 + (int)enum_Result);
    }
}
