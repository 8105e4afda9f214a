namespace DetailBox
{
	/// <summary>
	/// Which buttons a player detail box shows: typeNo is a set of PlayerDetailStateUI.btnType bits
	/// (63 shows them all).
	/// </summary>
	public class DetailButton
	{
		public int typeNo { get; private set; }

		public void SetTypeNo(int typeNo)
		{
			this.typeNo = typeNo;
		}

		public bool IsActive(PlayerDetailStateUI.btnType type)
		{
			return 0 != (typeNo & (int)type);
		}
	}
}
