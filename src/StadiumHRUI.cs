using UnityEngine;

/// <summary>
/// The stadium's home-run display: the distance of the last home run, shown when one is hit.
/// </summary>
public class StadiumHRUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_Distance;
    [SerializeField] private GameObject go_HomeRun;

    /// <summary>
    /// args[0] is the distance of the home run.
    /// </summary>
    public void Set(object[] args)
    {
        float distance = (args != null && args.Length > 0) ? System.Convert.ToSingle(args[0]) : 0f;

        UIUtil.SetLabel(label_Distance, Manage.Utility.GetStringFormat(910109, (int)distance));
        UIUtil.SetActive(go_HomeRun, true);
    }

    public void OnEnter(Match.StateType state)
    {
        if (state == Match.StateType.PitchAndSteal)
            UIUtil.SetActive(go_HomeRun, false);
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
