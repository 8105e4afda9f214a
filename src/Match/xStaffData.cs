/*
 * Turns stored staff fields into a StaffBase: BuildStaff creates the card, applies playStyle, then
 * adds each positive addStat entry by its index, which SetAddStat must fill beforehand.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

namespace Match
{
	public class xStaffData
	{
		public int uniqueID;
		public int staffID;
		
		public byte playStyle;
		
		public byte grade;
		
		public List<AddStatData> lstAddStat;
		
		public int[] addStat;
		
		public xStaffData()
		{
		}
		
		public StaffBase BuildStaff ()
		{
			StaffBase ret = null;
			// A zero staffID means no card, so null returns without logging.
			if( staffID != 0) {
				ret = StaffBase.BuildCard(uniqueID,staffID);
			} else {
				return null;
			}

			if( ret == null) {
				Debug.LogErrorFormat("StaffBuilder is Null !! staffID = {0}", staffID);	
				return ret;
			}
			ret.SetPlayStyle(playStyle);

			if( addStat != null) {
				for( int i=0;i<addStat.Length;i++) {
					// Only positive entries apply, e.g. addStat[3]=5 calls AddStat(3,5).
					if( addStat[i] > 0) {
						Debug.Log("!Building same");
						ret.AddStat(i,addStat[i]);
					}
				}
			}
			
		
			return ret;
		}

		

		public void SetAddStat(int type, int value)
		{
			if( addStat == null)
			{
				// The array is created on the first set, and types outside 0 to 13 are ignored.
				addStat  = new int[14];
			}

			if( 0 <= type && type < 14)
				addStat[type] = value;

		}
		public void SetAddStat(PlayerAddStat type, int value)
		{
			if( addStat == null)
			{
				addStat  = new int[14];
			}

			if( 0 <= (int)type && (int)type < 14)
				addStat[(int)type] = (byte)value;

		}
	}


}
