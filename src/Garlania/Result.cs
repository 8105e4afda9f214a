namespace Garlania
{
    /// <summary>
    /// The outcome of a platform call (store, sign-in): a code, 0 for success, and its message.
    /// </summary>
    public class Result
    {
        public int errorCode { get; private set; }
        public string message { get; private set; }

        public Result(int errorCode, string message)
        {
            this.errorCode = errorCode;
            this.message = message;
        }

        public bool IsSuccess()
        {
            return errorCode == 0;
        }

        public string toString()
        {
            return string.Format("Result {{ errorCode = {0}, message = {1} }}", errorCode, message);
        }
    }
}
