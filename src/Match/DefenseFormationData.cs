/*
 * Holds a defense formation id, which Reset sets to 2.
 */
namespace Match{
	public class DefenseFormationData{
		
		public DefenseFormationData ()
		{
		}

		public int formationId {
			get;
			set;
		}

		public void Reset ()
		{
			formationId = 2;
		}
	}
}
