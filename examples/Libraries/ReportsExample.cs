/*
 * Prints the results of a few report helper functions: the groups of a sort parameter string, a
 * month name, and the number of a given weekday between two dates. It also prints the byte size of
 * a bar code image drawn from a text with the given font, size and image format.
 */
using System;
using System.Drawing.Imaging;
using Melvolin.Lorrera.Reports.Functions;
using Melvolin.Lorrera.Reports.Functions.FontImageGenerator;

namespace Examples
{
    public static class ReportsExample
    {
        public static void Run()
        {
            Console.WriteLine("groups of \"1|0,4|1\": " + string.Join(",", SorterUtil.GetParametersList("1|0,4|1")));
            Console.WriteLine("month 3: " + DateUtil.GetMonthName(3, false));
            Console.WriteLine("Mondays in January 2024: " + DateUtil.GetNumberExplicitDay(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), DayOfWeek.Monday));
            var image = new FontImageGenerator(FontActivated.CodeBar39, "*123*", 120, 40, ImageFormat.Png);
            Console.WriteLine("bar code image: " + image.ImageGenerated.Length + " bytes");
        }
    }
}
