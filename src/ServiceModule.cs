/// <summary>
/// The game's entry to the platform service: every call goes to the module given to Init (the
/// HIVE module at start).
/// </summary>
public class ServiceModule
{
	private IModule module = null;

	public void Init(IModule obj)
	{
		module = obj;
	}

	public string GetPID()						{ return module.GetPID(); }
	public void HiveLogin()						{ module.HiveLogin(); }
	public bool IsAccount()						{ return module.IsAccount(); }
	public bool IsGuest()						{ return module.IsGuest(); }
	public void ShowCommunity()					{ module.ShowCommunity(); }
	public void ShowDirectBanner(int eventID)	{ module.ShowDirectBanner(eventID); }
	public void ShowEvent()						{ module.ShowEvent(); }
	public void ShowHive()						{ module.ShowHive(); }
	public void ShowPrivacy()					{ module.ShowPrivacy(); }
	public void ShowPromotion()					{ module.ShowPromotion(); }
	public void ShowReview(int market)			{ module.ShowReview(market); }
	public void showInquire()					{ module.ShowInquire(); }
}
