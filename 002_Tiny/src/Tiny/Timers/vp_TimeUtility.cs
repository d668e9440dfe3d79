/*
 * Time formatting for countdowns.
 */
namespace Tiny.Timers
{
    public static class vp_TimeUtility
    {
        /// <summary>
        /// Seconds as hours, minutes and seconds, two digits each, joined by separator
        /// (3725 with ':' gives "01:02:05"); fractions of a second are dropped.
        /// </summary>
        public static string TimeToStringByHMS(float seconds, char separator)
        {
            int total = (int)seconds;
            int hours = total / 3600;
            int minutes = total % 3600 / 60;
            int secs = total % 60;
            return hours.ToString("00") + separator + minutes.ToString("00") + separator + secs.ToString("00");
        }
    }
}
