/*
 * Native utility bridge for free disk size, toast messages, logging at three levels, and the phone
 * number.
 */
namespace Garlania.Plugins
{
    public interface IUtil
    {
        long _GetFreeDiskSize();
        void _ShowToastMsg(string msg);
        void _Log(string msg);
        void _LogWarning(string msg);
        void _LogError(string msg);
        string _GetPhoneNumber();
    }
}
