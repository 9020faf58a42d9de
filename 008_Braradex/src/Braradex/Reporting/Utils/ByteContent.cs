/*
 * Holds a raw byte payload together with its MIME type and title.
 */
namespace Braradex.Reporting.Utils
{
    public class ByteContent
    {
        public byte[] Content { get; set; }
        public string MimeType { get; set; }
        public string Title { get; set; }
    }
}
