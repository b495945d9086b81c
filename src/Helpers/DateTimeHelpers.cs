/*
 * Extension methods that convert between Unix timestamps in whole seconds and DateTime values.
 */
using System;

namespace LorsaFen.App.Helpers {
    public static class DateTimeHelpers {
        public static DateTime ConvertFromUnixTimestamp(this int timestamp) {
            var origin = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // The epoch value has unspecified kind, which ToLocalTime treats as UTC, so the result
            // is local time.
            return origin.AddSeconds(timestamp).ToLocalTime();
        }

        public static int ConvertToUnixTimestamp(this DateTime date) {
            var origin = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt32(Math.Floor((date.ToUniversalTime() - origin).TotalSeconds));
        }
    }
}
