using UnityEngine;

namespace TeamManage
{
	public static partial class Utility
	{
		/// <summary>
		/// The colour of a training grade, as the card grades are coloured (Perfect as S down to
		/// None as D); a phase not yet complete shows it at half strength.
		/// </summary>
		public static Color GetColor_TrainingGrade(TrainingGrade grade, bool isComplete)
		{
			ContentsColorData.Color_Grade colorGrade;
			switch (grade)
			{
				case TrainingGrade.Perfect: colorGrade = ContentsColorData.Color_Grade.S; break;
				case TrainingGrade.Greate: colorGrade = ContentsColorData.Color_Grade.A; break;
				case TrainingGrade.Good: colorGrade = ContentsColorData.Color_Grade.B; break;
				case TrainingGrade.Nomal: colorGrade = ContentsColorData.Color_Grade.C; break;
				default: colorGrade = ContentsColorData.Color_Grade.D; break;
			}

			Color color = ContentsColorTBL.GetColor_Grade(colorGrade);
			if (!isComplete)
				color.a = 0.5f;
			return color;
		}

		/// <summary>
		/// The icon of a training phase, one for pitchers and one for batters.
		/// </summary>
		public static Texture2D GetTexture_TrainingIcon(bool isPitcher, TrainingPhase phase)
		{
			return AssetLoader.LoadAsset<Texture2D>("Image/Training/" + (isPitcher ? "Pitcher_" : "Batter_") + phase.ToString());
		}
	}
}
