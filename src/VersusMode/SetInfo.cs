namespace VersusMode
{
	/// <summary>
	/// The mode a versus mode screen shows, with that mode's info from VersusManager.
	/// </summary>
	public class SetInfo
	{
		public Versus.eModeType modeType { get; private set; }

		public VersusInfo vsInfo { get { return Singleton<VersusManager>.Inst.GetVersusInfo(modeType); } }

		public SetInfo(Versus.eModeType modeType)
		{
			this.modeType = modeType;
		}
	}
}
