/*
 * Keeps four on/off buff flags for an occupation. An index at or past the array length is ignored
 * by the setter and reads as false.
 */
namespace Club
{
	public class OccupyBuffInfo
	{
		public bool[] selectBuff;
		public OccupyBuffInfo()
		{
			Clear();
		}
		/// <summary>
		/// Replaces the array rather than reusing it, so a reference taken earlier keeps its old
		/// values.
		/// </summary>
		public void Clear()
		{
			selectBuff = new bool[4];
			for( int i = 0; i < selectBuff.Length; i++ )
			{
				selectBuff[i] = false;
			}
		}
		public void SelectBuff( int type, bool isActive )
		{
			if( null == selectBuff || selectBuff.Length <= type )
			{
				return;
			}

			selectBuff[type] = isActive;
		}
		public bool GetBuffState( int type )
		{
			if( null == selectBuff || selectBuff.Length <= type )
			{
				return false;
			}

			return selectBuff[type];
		}
	}
}
