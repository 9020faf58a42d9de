/*
 * Sends a message through a local SMTP server that runs inside the using block and prints the
 * first message the server received. It then scales a bitmap, converts the bitmap to bytes, and
 * formats a dictionary parsed from a semicolon-separated key=value string.
 */
using System;
using System.Drawing;
using Braradex.Utils;
using Braradex.Utils.Mail;
using Braradex.Utils.Media;
using Stubs.Smtp;

namespace Examples
{
    public static class UtilsExample
    {
        public static void Run()
        {
            // The server is disposed when the block ends, so its Messages are read inside the
            // block.
            using (var server = new LocalSmtpServer())
            {
                var setting = new SmtpSetting { SmtpServer = "127.0.0.1", SmtpUser = "mailer@example.com", SmtpPassword = "x" };
                Sender.SendMail(setting, "ana@example.com", "Hello", "Sent by the utils example");
                Console.WriteLine("the SMTP server on 127.0.0.1 received:");
                Console.WriteLine(server.Messages[0]);
            }

            var image = new Bitmap(400, 300);
            image.SetResolution(96, 96);
            Console.WriteLine("400x300 scaled to width 100: " + ImageResize.ScaleByWidth(image, 100).Size);
            Console.WriteLine("as PNG: " + MultimediaProcesor.BitMapToBytes(image).Length + " bytes");
            Console.WriteLine("dictionary: " + DictionaryUtil.GetAsString(DictionaryUtil.GetDictionary("a=1;b=2")));
        }
    }
}
