/*
 * Encodes a bitmap as PNG bytes and then disposes the bitmap, so callers must not use it
 * afterwards.
 */
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace Braradex.Utils
{
    public class MultimediaProcesor
    {
        public static byte[] BitMapToBytes(Bitmap bmp)
        {
            MemoryStream stream = new MemoryStream();
            bmp.Save(stream, ImageFormat.Png);
            byte[] bytes = stream.ToArray();
            bmp.Dispose();
            stream.Close();

            return bytes;
        }
    }
}
