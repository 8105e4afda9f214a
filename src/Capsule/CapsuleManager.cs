using System.Collections.Generic;

namespace Capsule
{
    /// <summary>
    /// The capsule machine now open: its id, its slots and the time until it closes.
    /// </summary>
    public class CapsuleManager : Singleton<CapsuleManager>
    {
        public int uid;
        public List<CapsuleData> lstData = new List<CapsuleData>();
        public ExpireTimer timer = new ExpireTimer();
    }
}
