/*
 * Loads an image embedded in this class's own assembly and returns it as a Silverlight
 * BitmapImage.
 */
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace Braradex.Silverlight.Shared
{
    public class ImageProcesor
    {
        public static BitmapImage GetBitMapImage(string imgPath)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // imgPath must be the full manifest resource name, and an unknown name yields a null
            // stream.
            Stream stream = assembly.GetManifestResourceStream(imgPath);
            BitmapImage bitmap = new BitmapImage();
            bitmap.SetSource(stream);
            return bitmap;
        }
    }
}
