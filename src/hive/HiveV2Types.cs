/**
 * \file HiveV2Types.cs
 * \~Korean
 * \brief HIVE V2 SDK의 interface에 사용되는 enum 값들을 담은 파일.
 * \~English
 * \brief File that contains enum values used in the interface of HIVE V2 SDK.
 */

namespace hive {

	/**
	 * \addtogroup interface_common
	 * @{
	 */

	/**
	 * \~Korean
	 * \brief SDK에서 사용 되는 권한의 타입 목록
	 * \~English
	 * \brief List of permission types used in the SDK.
	 */
    public enum HIVEPermissionType
    {
        /// <summary>
        /// Permission types passed to the publishing SDK.
        /// </summary>
        SDWRITE,     /**< \~Korean sd storage에 쓰기 권한 요청. @~English Permission to write to sd storage. */
    }

	/**
	 * \~Korean
	 * \brief SDK에서 사용 되는 다이얼로그의 타입 목록
	 * \~English
	 * \brief List of dialog types used in the SDK.
	 */
    public enum HiveDialogType
    {
        /// <summary>
        /// Dialog types in the SDK, numbered in order from 0.
        /// </summary>
        HOME,
        GAME,
        USER,
        CAFE,
        INQUIRY,
        MESSAGE,
        TYPE_CALL_CENTER,
        TYPE_MY,
    }
	/** @} */ // end of interface_common


	/**
	 * \addtogroup interface_promotion
	 * @{
	 */

	/**
	 * \~Korean
	 * \brief IPromotionData의 type 목록
	 * \see IPromotionData
	 * \~English
	 * \brief List of IPromotionData's type 
	 * \see IPromotionData
	 */
	public enum PromotionType {
		/// <summary>
		/// The explicit values match the SDK's promotion type codes, so they must not be
		/// renumbered.
		/// </summary>
		BANNER		= 0,		/**< \~Korean 배너 @~English Banner */
		NEWS		= 1,		/**< \~Korean 뉴스 및 이벤트. @~English News and Event. */
		NOTICE		= 2,		/**< \~Korean 공지 사항. @~English Notice */
		PROMOTION	= 3,
	};

	/**
	 * \~Korean
	 * \brief IPromotionData의 customType 목록
	 * \see IPromotionData
	 * \~English
	 * \brief List of IPromotionData's customType
	 * \see IPromotionData
	 */
	public enum PromotionCustomType {
		/// <summary>
		/// Custom promotion kinds, with fixed codes from 0 to 3.
		/// </summary>
		VIEW	= 0,			/**< \~Korean 패키지 내부에 있는 view 출력. */
		BOARD   = 1,			/**< \~Korean 인터넷에 있는 url을 브라우저로 출력. */
		SPOT    = 2,			/**< \~Korean 게임의 기능을 실행 또는 웹브라우저 실행. */
		DIRECT  = 3,			/**< \~Korean 인터넷에 있는 url을 브라우저로 바로 출력. (웹브라우저의 기능을 사용하지 못함.) */
		DIRECTBANNER = 4,
	}

	/**
	 * \~Korean
	 * \brief IPromotionBadgeState의 target목록
	 * \see IPromotionBadgeState
	 * \~English
	 * \brief List of IPromotionBadgeState's target
	 * \see IPromotionBadgeState
	 */
	public enum PromotionBadgeTarget {
		/// <summary>
		/// Badge targets. NEWS is 0 and NOTICE is 1, which differs from PromotionType, where NEWS
		/// is 1.
		/// </summary>
		NEWS		= 0,	/**< \~Korean 뉴스 별 뱃지 정보. */
		NOTICE		= 1,	/**< \~Korean 공지 사항 별 뱃지 정보. */
		CUSTOMVIEW	= 2,
		CUSTOMBOARD	= 3,
	}

	/**
	 * \~Korean
	 * \brief IPromotionEvent의 eventType 목록
	 * \see IPromotionEvent
	 * \~English
	 * \brief List of IPromotionEvent's eventType
	 * \see IPromotionEvent
	 */
	public enum PromotionEventType {
		/// <summary>
		/// Promotion view event codes, from 0 to 4.
		/// </summary>
		OPEN			= 0,		/**< \~Korean promotion view 열기. */
		CLOSE			= 1,		/**< \~Korean promotion view 닫기. */
		START_PLAYBACK  = 2,		/**< \~Korean 동영상 플레이 시작 */
		FINISH_PLAYBACK = 3,		/**< \~Korean 동영상 플레이 종료. */
		EXIT			= 4,		/**< \~Korean promotion view에서 보관함 나가기 아이콘 클릭. */
	}

	/** @} */ // end of interface_promotion

	/**
	 * \addtogroup interface_offerwall
	 * @{
	 */

	/**
	 * \~Korean
	 * \brief IOfferwall의 getState(boolean b)에 리턴 값으로 사용하는 상태
	 * \~English
	 * \brief  State values returned by getState (boolen b) of IOfferwall
	 */
	public enum OfferwallState
	{
		/// <summary>
		/// ENABLED is 0, so a zero state means the offerwall is enabled, not unknown.
		/// </summary>
		ENABLED          = 0,	/**< \~Korean 오퍼월이 활성화 상태가 되었다. */
		DISABLED         = 1,	/**< \~Korean 오퍼월이 비활성화 상태가 되었다. */
		UNKNOWN          = 2,	/**< \~Korean 상태를 기다리는 중이다. */
		NONE             = 3,
	};

	/** @} */ // end of interface_offerwall




	/**
	 * \addtogroup interface_purchase
	 * @{
	 */

	/**
	 * \~Korean
	 * \brief 인앱 결제 타입
	 * \~English
	 * \brief In-app purchase type
	 */
	public enum IAPType {
		/// <summary>
		/// Store codes start at 1, so 0 names no market.
		/// </summary>
		APPLE_APPSTORE                    = 1, /**< \~Korean iOS 인앱 결제 */
		GOOGLE_PLAYSTORE                  = 2, /**< \~Korean Google Android 인앱 결제 */
		HIVE_LEBI		                  = 3, /**< \~Korean HIVE 레비 결제(충전,환불) */
		ONESTORE						  = 4, /**< \~Korean 원스토어 결제 */
	};

	/** @} */ // end of interface_purchase



	/**
	 * \addtogroup interface_engagement
	 * @{
	 */

	/** 
	 * \~Korean
	 * \brief 인게이지 먼트의 주요 타입 정의
	 * \~English
	 * \brief  Defines the key type of engagement 
	 */
	public enum EngagementEventType {
		/// <summary>
		/// Engagement event codes with fixed values from 0 to 13.
		/// </summary>
		EVENT_TYPE		      = 0, /**< \~Korean 이벤트 */
		PROMOTION_VIEW		  = 1, /**< \~Korean 프로모션 */
		OFFERWALL_VIEW		  = 2, /**< \~Korean 오퍼월 */
		USERACQUISTION		  = 3, /**< \~Korean 인입경로 */
		COUPON		          = 4, /**< \~Korean 쿠폰 */
		AUTH_LOGIN_VIEW		  = 5, /**< \~Korean 계정 보관함 진입 */
		SOCIAL_CAFE_VIEW	  = 6, /**< \~Korean 공식카페 */
		SOCIAL_INQUIRY_VIEW	  = 7, /**< \~Korean 게임 내 고객센터 */
		SOCIAL_INVITATION_VIEW = 8, /**< \~Korean 초대하기 */
		SOCIAL_MESSAGE		  = 9, /**< \~Korean 쪽지하기 */
		EVENT		          = 10, /**< \~Korean 추가함, 이벤트 URL 클릭 형태로 존재하는 경우 해당 이벤트 아이디 반환*/
		IAP_UPDATED		      = 11, /**< \~Korean 상품정보 변경 */
		IAP_PURCHASE		  = 12, /**< \~Korean 인앱 상품 하나 구매 */
		IAP_PROMOTE		      = 13, /**< \~Korean 인앱 프로모션 클릭 */
	};

	/**
	 * \~Korean
	 * \brief 이벤트의 상태
	 * \~English
	 * \brief Defines the status of event
	 */
	public enum EngagementEventState {
		/// <summary>
		/// BEGIN and FINISH bracket an event. START and END are the chat room pair.
		/// </summary>
		BEGIN		 = 0, /**< \~Korean 시작 */
		FINISH		 = 1, /**< \~Korean 종료 */
		START		 = 2, /**< \~Korean 채팅방 시작 */
		END		     = 3, /**< \~Korean 채팅방 종료 */
	};

	/** @} */ // end of interface_engagement



	/**
	 * \addtogroup interface_friend
	 * @{
	 */

	/**
	 * \~Korean
	 * \brief 친구 타입
	 * \~English
	 * \brief Friend type
	 */
	public enum FriendType {
		/// <summary>
		/// IN_GAME is 0 and is the default friend type.
		/// </summary>
		IN_GAME		= 0, /**< \~Korean 해당 게임 친구 */
		OUT_GAME    = 1, /**< \~Korean 해당 게임 친구가 아님 */
		INVITED     = 2, /**< \~Korean 해당 게임에 초대 받은 친구 */
		ALL_GAME    = 3, /**< \~Korean 모든 게임 친구 */
	};

	/** @} */ // end of interface_friend



	/**
	 * \addtogroup interface_hiveprovider
	 * @{
	 */
	/**
	 * \~Korean
	 * \brief 계정 타입
	 * \~English
	 * \brief Account type
	 */
    public enum LoginType {
		/// <summary>
		/// GUEST is 0, so an unset login type reads as guest.
		/// </summary>
		GUEST		    = 0, /**< \~Korean 게스트 */
		ACCOUNT		    = 1, /**< \~Korean 로그인한 계정 */
		SELECT			= 2, /**< \~Korean 선택으로 로그인 */
		AUTO			= 3, /**< \~Korean 자동으로 로그인 */
	};
	/** @} */ // end of interface_hiveprovider


	/**
	 * \addtogroup interface_auth
	 * @{
	 */

	/**
	 * \~Korean
	 * \brief 점검 중팝업 버튼을 클릭했을 때 수행할 동작.
	 * \~English
	 * \brief 	Actions when clicked on the maintenance popup button.
	 */
	public enum AuthMaintenanceActionType {
		/// <summary>
		/// OPEN_URL is 0, so an unset action opens the URL.
		/// </summary>
		OPEN_URL		= 0, /**< \~Korean URL을 브라우저로 열기 */
		EXIT		    = 1, /**< \~Korean 앱 종료 */
		DONE		    = 2, /**< \~Korean 아무 작업하지 않기 */
	};

	/** @} */ // end of interface_auth
	
	/**
	 * \addtogroup interface_common
	 * @{
	 */
	/**
	 * \~Korean
	 * \brief HIVEProvider으로 추가된 person에 대한 관계 경로
	 */
	public enum HiveRelationRoute {
		/**
		 * \~Korean
		 * \brief alias에 기본적으로 부여하는 route
		 */
		DEFAULT = 0,
		
		/**
		 * \~Korean
		 * \brief 레비의 친구 게임에서 부여된 관계
		 */
		HIVE	= 1,
		
		/**
		 * \~Korean
		 * \brief 페이스북 친구 게임에서 부여된 관계
		 */
		FACEBOOK= 2,
		
		/**
		 * \~Korean
		 * \brief 해당 게임에서 부여된 관계
		 */
		GAME	= 3,
		
		/**
		 * \~Korean
		 * \brief 사용자의 주소록에 있는 전화번호(또는 메일)에서 부여된 관계
		 */
		CONTACT	= 4
	};
	/** @} */ // end of interface_common
}
