// Stand-in for an SMTP server: listens on 127.0.0.1, answers the plain SMTP dialogue (no TLS,
// no AUTH) and keeps the text of each message it receives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Smtp
{
    public sealed class LocalSmtpServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<string> messages = new List<string>();

        public LocalSmtpServer(int port = 25)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public List<string> Messages
        {
            get { lock (messages) return new List<string>(messages); }
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                        Talk(client.GetStream());
                }
            }
            catch (SocketException) { }
            // A stopped listener throws ObjectDisposedException or, under Mono, InvalidOperationException.
            catch (InvalidOperationException) { }
        }

        private void Talk(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            writer.WriteLine("220 localhost SMTP");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string command = line.Length < 4 ? line.ToUpperInvariant() : line.Substring(0, 4).ToUpperInvariant();
                if (command == "DATA")
                {
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    var text = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".")
                        text.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                    lock (messages) messages.Add(text.ToString());
                    writer.WriteLine("250 OK");
                }
                else if (command == "QUIT")
                {
                    writer.WriteLine("221 Bye");
                    return;
                }
                else
                    writer.WriteLine("250 OK");
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
