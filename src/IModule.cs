//네이티브에서 사용하는 인터페이스
//최대한 가볍게...
//

public interface IModule
{
	/// <summary>
	/// The market is passed as a plain int, so the caller and the implementer must agree on which
	/// codes are valid.
	/// </summary>
	void ShowReview(int market);
	void ShowEvent();
	void ShowPromotion();
	void ShowDirectBanner(int eventID);
	void ShowNotice();
	void ShowInquire();
	void ShowPrivacy();
	void ShowCommunity();
	void ShowCoupon();
	void HiveLogin();
	void ShowHive();

	// get_uids
	string GetPID ();
	string GetUID();

	// submit_token_for_gameserver
	string GetGameToken();

    /// <summary>
    /// IsAccount and IsGuest are separate queries, so callers should not assume that one is the
    /// negation of the other.
    /// </summary>
    bool IsAccount();
    bool IsGuest();

	void AccountAlert (MsgID id);

	// launching sequence
	void SendLocalPush (int id, string title, string msg, int sec);
	void CancelLocalPush (int id);

	// tapjoy
	bool GetOfferwallState ();
	void ShowOfferwall ();
};
