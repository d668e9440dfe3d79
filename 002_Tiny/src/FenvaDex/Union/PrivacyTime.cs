/*
 * Stores a year, month and day as given. The constructor does no range checking, so a month of 13
 * is accepted.
 */
namespace FenvaDex.Union
{
    public class PrivacyTime
    {
        public int Year;
        public int Month;
        public int Day;

        public PrivacyTime(int year, int month, int day)
        {
            Year = year;
            Month = month;
            Day = day;
        }
    }
}
