using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// Several table rows of one camera type: each time the camera is asked for, one of them is
	/// picked at random.
	/// </summary>
	public class CameraDataEx : ICameraData
	{
		private List<CameraData> listData;

		public CameraDataEx(List<CameraData> list)
		{
			listData = new List<CameraData>(list);
		}

		public bool isValid
		{
			get { return 0 < listData.Count; }
		}

		public CameraType getType
		{
			get { return isValid ? listData[0].type : (CameraType)0; }
		}

		public CameraData getData
		{
			get { return isValid ? listData[Random.Range(0, listData.Count)] : null; }
		}
	}
}
