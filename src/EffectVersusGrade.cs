using UnityEngine;

/// <summary>
/// The effect that shows a versus grade: the new grade a week starts with, or a grade gained or
/// lost by a match. One is shown at a time.
/// </summary>
public class EffectVersusGrade : UIBase
{
	public enum Type
	{
		NewWeek = 0,
		Upgrade,
		Degrade,
	}

	[SerializeField] UISprite	sprite_Grade;
	[SerializeField] UISprite	sprite_GradeMark;
	[SerializeField] UILabel	label_GradeName;

	static EffectVersusGrade s_effect;

	public Type type { get; private set; }

	/// <summary>
	/// Shows the grade that info's rank point holds; nothing when the point holds no grade.
	/// </summary>
	public static EffectVersusGrade Open(VersusInfo info, Type type)
	{
		if (info == null)
			return null;

		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(info.modeType, info.nowRankPoint);
		if (data == null)
			return null;

		if (s_effect == null)
		{
			s_effect = MakeUI<EffectVersusGrade>(UIManager.uiMainMgr != null ? UIManager.uiMainMgr.gameObject : null, new UIResc("UI/Versus/EffectVersusGrade"), true);
			if (s_effect == null)
				return null;
			s_effect.Init();
		}

		s_effect.type = type;
		s_effect.SetActive(true);
		s_effect.Apply(data);
		return s_effect;
	}

	public static void Close()
	{
		if (s_effect != null)
			s_effect.SetActive(false);
	}

	void Apply(VersusUserGroupPointData data)
	{
		UIUtil.SetSprite(sprite_Grade, data.classIcon, true);
		UIUtil.SetSprite(sprite_GradeMark, data.classMark_S, true);
		UIUtil.SetLabel(label_GradeName, data.classNameStringID);
	}

	public override bool Shuts()
	{
		SetActive(false);
		return true;
	}

	public void OnClickClose()
	{
		SetActive(false);
	}
}
