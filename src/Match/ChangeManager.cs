using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// Gathers the substitutions of one change: Start opens it (for the attacking or the defending
	/// side), each Change puts a player in for another, and ChangeComplete hands the list over.
	/// </summary>
	public class ChangeManager
	{
		private List<ChangeData> datas = new List<ChangeData>();

		public bool isAttack { get; private set; }
		public bool isStarted { get; private set; }

		public void Start(bool attack)
		{
			isAttack = attack;
			isStarted = true;
			datas.Clear();
		}

		/// <summary>
		/// inPlayerID comes in for outPlayerID. Refused when no change is open, when a player would
		/// replace himself, or when either player is already part of this change.
		/// </summary>
		public bool Change(int inPlayerID, int outPlayerID)
		{
			if (!isStarted || inPlayerID == outPlayerID)
				return false;

			if (datas.Exists(d => d.inPlayerID == inPlayerID || d.outPlayerID == outPlayerID))
				return false;

			datas.Add(new ChangeData(outPlayerID, inPlayerID));
			return true;
		}

		public bool ChangeComplete(out List<ChangeData> data)
		{
			data = new List<ChangeData>(datas);
			isStarted = false;
			datas.Clear();
			return data.Count > 0;
		}
	}
}
