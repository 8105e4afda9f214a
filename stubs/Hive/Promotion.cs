// Stand-in for the platform SDK's Promotion: banners, notices, review, offer wall and exit views. No view
// is shown here: each call answers at once with success and CLOSE, as a view the user closed.
namespace hive
{
	public static class Promotion
	{
		public delegate void onPromotionView(ResultAPI result, PromotionEventType promotionEventType);
		public delegate void onEngagement(ResultAPI result, EngagementEventType engagementEventType, EngagementEventState engagementState, JSONObject param);

		// Kept as the SDK would; nothing here raises an engagement event.
		static onEngagement engagementListener;

		public static void setEngagementListener(onEngagement listener)
		{
			engagementListener = listener;
		}

		public static void showPromotion(PromotionType promotionType, bool isForced, onPromotionView listener)
		{
			Closed(listener);
		}

		public static void showCustomContents(PromotionCustomType customType, string contentsKey, onPromotionView listener)
		{
			Closed(listener);
		}

		public static void showReview(onPromotionView listener)
		{
			Closed(listener);
		}

		public static void showOfferwall(onPromotionView listener)
		{
			Closed(listener);
		}

		public static void showExit(onPromotionView listener)
		{
			Closed(listener);
		}

		/// <summary>There is no offer wall here.</summary>
		public static OfferwallState getOfferwallState()
		{
			return OfferwallState.DISABLED;
		}

		static void Closed(onPromotionView listener)
		{
			if (listener != null)
				listener(ResultAPI.Success(), PromotionEventType.CLOSE);
		}
	}
}
