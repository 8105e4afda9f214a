using System;

namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// Server seconds since 1970 as local time, as the club's own Utility reads them.
		/// </summary>
		public static DateTime GetLocalTime(int spanSec)
		{
			return Club.Utility.GetLocalTime(spanSec);
		}

		/// <summary>
		/// Calls action with 0 to count - 1 in order until it answers true (done); nothing for a
		/// count of 0 or less.
		/// </summary>
		public static void Loop(this int count, Func<int, bool> action)
		{
			for (int i = 0; i < count; ++i)
			{
				if (action(i))
					break;
			}
		}
	}
}
