/*
 * Checks the report helper functions: naming the sort groups of an order-by string, month names,
 * weekday counts and date texts, joining and splitting key-value text, and drawing a barcode
 * image. Each helper is called directly with fixed input. The culture is fixed first wherever
 * names depend on it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;
using Melvolin.Lorrera.Reports.Functions;
using Melvolin.Lorrera.Reports.Functions.FontImageGenerator;
using Xunit;

namespace Backend.Tests
{
    public class ReportFunctionsTests
    {
        [Fact]
        public void SorterUtilNamesTheGroupsOfAnOrderByString()
        {
            // Each comma-separated "index|flag" pair gives one field name, and the names are
            // joined with commas.
            Assert.Equal("Fund,Account,Date", new SorterUtil().GetGroupParameterCustom("1|0,4|1,7|0"));
            Assert.Equal(new[] { "Fund", "Account" }, SorterUtil.GetParametersList("1|0,4|1"));
            Assert.Equal("Account", SorterUtil.GetFieldName(1));
            // An index with no field name gives an empty string instead of an exception.
            Assert.Equal("", SorterUtil.GetFieldName(5));
            Assert.StartsWith("Journal,nothing,", SorterUtil.GetParametersAsString("16|1"));
            // A null order-by string still gives a list, starting with nothing.
            Assert.StartsWith("nothing,", SorterUtil.GetParametersAsString(null));
        }

        [Fact]
        public void DateUtilNamesMonthsAndCountsWeekdays()
        {
            // Sets the thread culture so month names come out in English; the culture is not set
            // back afterwards.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            Assert.Equal("March", DateUtil.GetMonthName(3, false));
            Assert.Equal("Mar", DateUtil.GetMonthName(3, true));
            Assert.Equal("Abc", DateUtil.TurnFirstToUpper("abc"));
            // January 2024 begins on a Monday and has five of them, the 1st, 8th, 15th, 22nd and
            // 29th, so both end dates count.
            Assert.Equal(5, DateUtil.GetNumberExplicitDay(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), DayOfWeek.Monday));
            Assert.Equal(DateTime.Now.ToString("MMMM") + " " + DateTime.Now.Year, DateUtil.GetDateLiteralSring(0));
        }

        [Fact]
        public void ReportDictionaryUtilJoinsAndSplitsPairs()
        {
            Assert.Equal("x=1;y=2", Melvolin.Lorrera.Reports.Functions.DictionaryUtil.GetAsString(
                Melvolin.Lorrera.Reports.Functions.DictionaryUtil.GetDictionary("x=1;y=2")));
            // One pair without '=' makes the whole text give an empty dictionary rather than part
            // of one.
            Assert.Empty(Melvolin.Lorrera.Reports.Functions.DictionaryUtil.GetDictionary("x=1;y"));
            // Empty values survive the round trip as "x=" and "y=".
            Assert.Equal("x=;y=", Melvolin.Lorrera.Reports.Functions.DictionaryUtil.GetAsString(
                Melvolin.Lorrera.Reports.Functions.DictionaryUtil.GetDictionary("x=;y=")));
        }

        [Fact]
        public void FontImageGeneratorDrawsWithAMissingFont()
        {
            var generator = new FontImageGenerator(FontActivated.CodeBar39, "*123*", 120, 40, ImageFormat.Png);

            // The image is drawn at the requested 120 by 40 pixels even though the barcode font is
            // missing.
            Assert.Equal(new Size(120, 40), Image.FromStream(new MemoryStream(generator.ImageGenerated)).Size);
        }
    }
}
