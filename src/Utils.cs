using System;

namespace NewLogic {
    public static class Utils {
        public static long CurrentTimeMillis() {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Whether the Unix time in milliseconds falls on today's local date.
        /// </summary>
        public static bool isSameDay(long millis) {
            return DateTimeOffset.FromUnixTimeMilliseconds(millis).LocalDateTime.Date == DateTime.Now.Date;
        }
    }
}
