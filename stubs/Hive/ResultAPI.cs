// Stand-in for the platform SDK's ResultAPI: the outcome that every SDK call hands to its callback.
namespace hive
{
	public class ResultAPI
	{
		public enum ErrorCode
		{
			SUCCESS,
			NOT_PAID,		// a purchase that was not paid (billing here always answers unpaid)
		}

		public ErrorCode errorCode;
		public string message;

		public ResultAPI(ErrorCode errorCode, string message)
		{
			this.errorCode = errorCode;
			this.message = message;
		}

		internal static ResultAPI Success()
		{
			return new ResultAPI(ErrorCode.SUCCESS, "");
		}

		public bool isSuccess()
		{
			return errorCode == ErrorCode.SUCCESS;
		}

		public string toString()
		{
			return "ResultAPI { errorCode = " + errorCode + ", message = " + message + " }";
		}
	}
}
