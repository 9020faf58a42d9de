/*
 * Builds culture-formatted date text from the clock, month names and weekday counts for reports;
 * GetMonthName passes full names through TurnFirstToUpper, and no state is shared between calls.
 */
using System;

namespace Melvolin.Lorrera.Reports.Functions
{
   public class DateUtil
    {
        public static String GetDateLiteralSring(int formatOption)
        {
            DateTime d = DateTime.Now;
            String result = string.Empty;

            switch (formatOption)
            {

                case 0://March 2012
                    result = d.ToString("MMMM") + " " + d.Year.ToString();
                    break;
                case 1://Wednesday, 12 September 2012
                    // The weekday is the DayOfWeek enum name, so it stays English, while "MMMM"
                    // follows the current culture; the day is unpadded, as in "Monday, 5 February
                    // 2024".
                    result = d.DayOfWeek + ", " + d.Day + " " + d.ToString("MMMM") + " " + d.Year.ToString();
                    break;
                case 2://Friday 28 September 10:02:21
                    result = d.DayOfWeek + " " + d.Day + " " + d.ToString("MMMM") + " " + d.ToString("HH:mm:ss");
                    break;
                case 3://Friday 28 September 10:02:21 AM
                    result = d.DayOfWeek + " " + d.Day + " " + d.ToString("MMMM") + " " + d.ToString("hh:mm:ss tt");
                    break;
                // Any option outside 0 to 3, negatives included, gives the same text as option 1.
                default:
                    result = d.DayOfWeek + ", " + d.Day + " " + d.ToString("MMMM") + " " + d.Year.ToString();
                    break;
            }
            return result;
        }
        public static String GetMonthName(int month, bool abbrev)
        {
            // month must be 1 to 12 or the DateTime constructor throws; the year and day only
            // anchor the name.
            DateTime d = new DateTime(1900, month, 1);
            if (abbrev)
                return d.ToString("MMM");
            return TurnFirstToUpper(d.ToString("MMMM"));
        }
        public static String TurnFirstToUpper(String input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;
            String firstLetter = input.Substring(0, 1);

            return firstLetter.ToUpper() + input.Remove(0, 1);
        }
        public static int GetNumberExplicitDay(DateTime beginDate, DateTime endDate, DayOfWeek day)
        {
            int count = 0;

            // Both ends count and full DateTime values are compared, so Monday 1 January 2024 to
            // Sunday 14 January gives 2 for Monday, and a start after the end gives 0.
            while (beginDate <= endDate)
            {
                if (beginDate.DayOfWeek == day)
                    count++;
                beginDate = beginDate.AddDays(1);
            }
            return count;
        }
    }
}
