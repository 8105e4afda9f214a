/*
 * Wraps a single numeric value of each built-in type in a small holder that is read with get and
 * changed with set, add or sub. Each holder starts at zero and carries a flag, fixed at
 * construction, that forbids add and sub. When that flag is on, those calls report through
 * GgSvSet.LogBreak and leave the value unchanged, while set still works. Every mutator returns a
 * bool, true on success and false from LogBreak, so callers can test the outcome.
 */
namespace GGSV
{
    public static class GgSvSet
    {
        /// <summary>
        /// Logs the message as an error, pauses the editor through Debug.Break, and returns false
        /// so the mutators can return its result directly.
        /// </summary>
        public static bool LogBreak(string log)
        {
            UnityEngine.Debug.LogError(log);
            UnityEngine.Debug.Break();
            return false;
        }

        public static bool isSecurity = true;
    }

    public class GgSvByte
    {
        private byte oVar;
        /// <summary>
        /// When true, only set may change the value; add and sub are refused.
        /// </summary>
        private bool isSp;

        public GgSvByte(bool bIsSp = false)
        {
            this.oVar = 0;
            this.isSp = bIsSp;
        }

        public byte get()
        {
            return this.oVar;
        }

        /// <summary>
        /// Always succeeds and ignores the flag, so it is the only way to change a flagged holder.
        /// </summary>
        public bool set(byte value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(byte value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use byte Operation add");
            }
            // The sum is cast back to byte and wraps in an unchecked context, for example 250 plus
            // 10 gives 4.
            this.oVar += value;
            return true;
        }

        public bool sub(byte value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use byte Operation sub");
            }
            // Going below zero wraps as well, for example 3 minus 5 gives 254.
            this.oVar -= value;
            return true;
        }
    }

    public class GgSvShort
    {
        private short oVar;
        private bool isSp;

        public GgSvShort(bool bIsSp = false)
        {
            this.oVar = 0;
            this.isSp = bIsSp;
        }

        public short get()
        {
            return this.oVar;
        }

        public bool set(short value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(short value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use short Operation add");
            }
            // The sum is cast back to short, so 32767 plus 1 wraps to -32768 in an unchecked
            // context.
            this.oVar += value;
            return true;
        }

        public bool sub(short value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use short Operation sub");
            }
            // Subtraction wraps the same way, with -32768 minus 1 giving 32767.
            this.oVar -= value;
            return true;
        }
    }

    public class GgSvInt
    {
        private int oVar;
        private bool isSp;

        public GgSvInt(bool bIsSp = false)
        {
            this.oVar = 0;
            this.isSp = bIsSp;
        }

        public int get()
        {
            return this.oVar;
        }

        public bool set(int value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(int value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use int Operation add");
            }
            // Int overflow wraps in an unchecked context instead of throwing.
            this.oVar += value;
            return true;
        }

        public bool sub(int value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use int Operation sub");
            }
            this.oVar -= value;
            return true;
        }
    }

    public class GgSvLong
    {
        private long oVar;
        private bool isSp;

        public GgSvLong(bool bIsSp = false)
        {
            this.oVar = 0L;
            this.isSp = bIsSp;
        }

        public long get()
        {
            return this.oVar;
        }

        public bool set(long value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(long value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use long Operation add");
            }
            // Follows the same add and sub pattern as the smaller types, over a 64-bit value that
            // starts at 0L.
            this.oVar += value;
            return true;
        }

        public bool sub(long value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use long Operation sub");
            }
            this.oVar -= value;
            return true;
        }
    }

    public class GgSvFloat
    {
        private float oVar;
        private bool isSp;

        public GgSvFloat(bool bIsSp = false)
        {
            this.oVar = 0f;
            this.isSp = bIsSp;
        }

        public float get()
        {
            return this.oVar;
        }

        public bool set(float value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(float value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use float Operation add");
            }
            // Float arithmetic does not wrap; very large sums lose precision or become infinity.
            this.oVar += value;
            return true;
        }

        public bool sub(float value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use float Operation sub");
            }
            this.oVar -= value;
            return true;
        }
    }

    public class GgSvDouble
    {
        private double oVar;
        private bool isSp;

        public GgSvDouble(bool bIsSp = false)
        {
            this.oVar = 0.0;
            this.isSp = bIsSp;
        }

        public double get()
        {
            return this.oVar;
        }

        public bool set(double value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(double value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use double Operation add");
            }
            // Double behaves like float here but with more precision.
            this.oVar += value;
            return true;
        }

        public bool sub(double value)
        {
            if (this.isSp)
            {
                return GgSvSet.LogBreak("Not Use double Operation sub");
            }
            this.oVar -= value;
            return true;
        }
    }
}
