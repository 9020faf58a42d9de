/*
 * Checks utility helpers by their results. A dictionary is joined into and parsed from a
 * key=value;key=value string, and a mail is sent to a local SMTP stub that records what it
 * receives. Images are scaled by percentage, width, height, a bounding box or a byte stream,
 * keeping their aspect ratio.
 */
using System.Drawing;
using System.IO;
using Braradex.Utils;
using Braradex.Utils.Mail;
using Braradex.Utils.Media;
using Stubs.Smtp;
using Xunit;

namespace Backend.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void DictionaryUtilJoinsAndSplitsPairs()
        {
            var text = DictionaryUtil.GetAsString(new System.Collections.Generic.Dictionary<string, string> { { "a", "1" }, { "b", "2" } });
            Assert.Equal("a=1;b=2", text);
            // A repeated key does not replace its value: both values are appended in order, giving
            // "12".
            Assert.Equal("12", DictionaryUtil.GetDictionary("a=1;a=2")["a"]);
            // One pair lacking '=' makes the whole parse return an empty dictionary rather than
            // skipping only that pair.
            Assert.Empty(DictionaryUtil.GetDictionary("a=1;b"));
            // Empty values must survive a join and parse round trip as empty strings.
            var empty = DictionaryUtil.GetDictionary(DictionaryUtil.GetAsString(new System.Collections.Generic.Dictionary<string, string> { { "a", "" }, { "b", "" } }));
            Assert.Equal(new[] { "", "" }, new[] { empty["a"], empty["b"] });
            // The generic overload converts each value, so "2" reads back as the integer 2.
            Assert.Equal(2, DictionaryUtil.GetDictionary<int>(text)["b"]);
        }

        [Fact]
        public void SenderDeliversTheMessageToTheSmtpServer()
        {
            using (var server = new LocalSmtpServer())
            {
                var setting = new SmtpSetting { SmtpServer = "127.0.0.1", SmtpUser = "mailer@example.com", SmtpPassword = "x" };

                // The settings point at the loopback stub, so the mail stays on the machine; the
                // return value reports success.
                Assert.True(Sender.SendMail(setting, "ana@example.com", "Report ready", "<b>Done</b>"));

                var message = Assert.Single(server.Messages);
                // The recorded message is raw text, so the headers and the HTML body are matched
                // as substrings.
                Assert.Contains("To: ana@example.com", message);
                Assert.Contains("Subject: Report ready", message);
                Assert.Contains("<b>Done</b>", message);
            }
            // The preset settings are read outside the using block, after the stub is disposed, so
            // this check needs no server.
            Assert.Equal("tests-smtp-password", SmtpSetting.GetGmailSetting().SmtpPassword);
        }

        [Fact]
        public void ImageResizeScalesEachWay()
        {
            var image = new Bitmap(200, 100);
            image.SetResolution(96, 96);

            // From 200x100, half size is 100x50, width 50 gives height 25, and height 20 gives
            // width 40, each keeping the 2:1 ratio.
            Assert.Equal(new Size(100, 50), ImageResize.ScaleByPercentage(image, 50).Size);
            Assert.Equal(new Size(50, 25), ImageResize.ScaleByWidth(image, 50).Size);
            Assert.Equal(new Size(40, 20), ImageResize.ScaleByHeight(image, 20).Size);
            var fitted = ImageResize.ScaleDownTillFits(image, new Size(60, 60));
            // In a 60x60 box the width limits first. The result must end strictly inside the box
            // with a width from 56 to 59, so the shrinking has to stop soon after the image fits.
            Assert.True(fitted.Width < 60 && fitted.Width >= 56 && fitted.Height < 30);
            // An image already inside the box comes back as the same instance, not a copy.
            Assert.Same(image, ImageResize.ScaleDownTillFits(image, new Size(300, 300)));
            var indexed = new Bitmap(200, 100, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            indexed.SetResolution(96, 96);
            // An 8-bit indexed source must still scale like any other bitmap.
            Assert.Equal(new Size(20, 10), ImageResize.ScaleByWidth(indexed, 20).Size);

            var png = MultimediaProcesor.BitMapToBytes(new Bitmap(200, 100));
            var resized = ImageResize.ResizeStream(50, new MemoryStream(png));
            Assert.Equal(new Size(50, 25), Image.FromStream(new MemoryStream(resized)).Size);
            // ResizeStream bounds the longer side: 200x100 becomes 50x25, and 100x200 becomes
            // 25x50.
            Assert.Equal(new Size(25, 50), Image.FromStream(new MemoryStream(ImageResize.ResizeStream(50, new MemoryStream(MultimediaProcesor.BitMapToBytes(new Bitmap(100, 200)))))).Size);
        }
    }
}
