using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace Braradex.Silverlight.Shared
{
    public class ImageProcesor
    {
        public static BitmapImage GetBitMapImage(string imgPath)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            // Resolves against this shared assembly, not the caller's, so imgPath must be the full
            // manifest resource name; an unmatched name yields a null stream.
            Stream s = a.GetManifestResourceStream(imgPath);
            BitmapImage im = new BitmapImage();
            im.SetSource(s);
            return im;
        }
    }
}
