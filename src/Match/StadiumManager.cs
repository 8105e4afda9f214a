using UnityEngine;

namespace Match
{
	/// <summary>
	/// The stadium of the match: its table row, the object its boards hang under, and whether the
	/// game is played by day or by night (the lights come on from the table's change inning).
	/// </summary>
	public class StadiumManager
	{
		private StadiumData data;
		private GameObject stadiumObject;

		public StadiumDayNightState dayNight { get; private set; }

		public StadiumData stadiumData
		{
			get
			{
				if (data == null && Instance.dataMgr != null && Instance.dataMgr.setInfo != null)
					data = StadiumTBL.GetData(Instance.dataMgr.setInfo.stadiumID);
				return data;
			}
		}

		public GameObject stadium
		{
			get
			{
				if (stadiumObject == null)
					stadiumObject = new GameObject(stadiumData != null ? stadiumData.resource : "Stadium");
				return stadiumObject;
			}
		}

		public void SetInningDayNight(int inning)
		{
			StadiumData sd = stadiumData;
			if (sd == null || sd.lensFlareData == null)
			{
				dayNight = StadiumDayNightState.Day;
				return;
			}

			int change = sd.lensFlareData.changeInning;
			if (inning < change)
				dayNight = StadiumDayNightState.Day;
			else if (inning == change)
				dayNight = StadiumDayNightState.Sunset;
			else
				dayNight = StadiumDayNightState.Night;
		}
	}
}
