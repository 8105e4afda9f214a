using UnityEngine;

/// <summary>
/// The versus result's grade by points: the grade the rank points reach and the points.
/// </summary>
public class MatchResultVsPointGradeUI : UIBase
{
	[SerializeField] private UILabel label_Grade;
	[SerializeField] private UILabel label_Point;

	public void Apply(VersusInfo vsInfo)
	{
		if (vsInfo == null)
			return;

		var data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
		UIUtil.SetLabel(label_Grade, data != null ? Manage.Utility.GetString(data.classNameStringID) : string.Empty);
		UIUtil.SetLabel(label_Point, vsInfo.nowRankPoint.ToString());
	}
}
