/*
 * Lazily created singleton that stores the offset between the local clock and the server clock, so
 * callers can get Unix timestamps adjusted to server time in seconds or milliseconds.
 */
using System;

namespace Chronicle
{
    public class TimeManager
    {
        private static TimeManager s_Instance;
        public static TimeManager Instance
        {
            get
            {
                return s_Instance ?? (s_Instance = new TimeManager());
            }
        }
        private TimeManager()
        {
            m_DeltaSeconds = 0;
        }

        #region Time

        /// <summary>
        /// Local time minus server time, in seconds. It stays 0 until the first sync, so timestamps
        /// equal local time until then.
        /// </summary>
        private long m_DeltaSeconds;

        public void SyncServerTime(long serverTimeStamp)
        {
            var localTSeconds = GetLocalTimeStamp();
            // Example: local time 1000 and server time 990 give an offset of 10, and a later
            // GetTimeStamp subtracts it.
            m_DeltaSeconds = localTSeconds - serverTimeStamp;
        }

        public long GetLocalTimeStamp(bool isSecond = true)
        {
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Measured from the Unix epoch in UTC. Convert.ToInt64 rounds to the nearest value
            // rather than truncating.
            return isSecond ? Convert.ToInt64(ts.TotalSeconds) : Convert.ToInt64(ts.TotalMilliseconds);
        }

        public long GetTimeStamp(bool isSecond = true)
        {
            var ts = GetLocalTimeStamp(isSecond);
            // In millisecond mode the offset is scaled, so an offset of 10 seconds subtracts
            // 10000.
            return isSecond ? ts - m_DeltaSeconds : ts - m_DeltaSeconds * 1000;
        }

        public double GetDoubleTimeStamp(bool isSecond = true)
        {
            var ts = GetLocalTimeStamp(isSecond);
            // Same arithmetic as GetTimeStamp, widened to double after the integer math, so no
            // fractional part is added.
            return isSecond ? ts - m_DeltaSeconds : ts - m_DeltaSeconds * 1000;
        }
        #endregion
    }
}
