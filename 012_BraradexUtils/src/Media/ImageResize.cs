using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Braradex.Utils.Media
{
    /// <summary>
    /// Static helpers only. The private constructor prevents instances.
    /// </summary>
    public class ImageResize
    {

        private ImageResize()
        {
        }

        /// <summary>
        /// Resize image by percentage
        /// </summary>
        /// <param name="img">Image which you need to scale</param>
        /// <param name="percent">Scale percentage</param>
        /// <returns>Scaled Image</returns>
        public static Image ScaleByPercentage(Image img, double percent)
        {
            // A percent of 50 gives a factor of 0.5, so 640x480 becomes 320x240. Fractions are
            // truncated.
            double factor = percent / 100.0;

            // Scale width & height with '%'    
            int width = (int)(img.Width * factor);
            int height = (int)(img.Height * factor);

            return ScaleImage(img, width, height);
        }

        /// <summary>
        /// Scale the image until it fits in the given size
        /// </summary>
        /// <param name="img">Image to be scaled</param>
        /// <param name="size">Size in which image to be fitted</param>
        public static Image ScaleDownTillFits(Image img, Size size)
        {
            Image scaledImage = img;
            bool isImageScaled = false;
            // An image that already fits is returned as the same instance, not a copy.
            if (!(img.Width <= size.Width && img.Height <= size.Height))
            {
                // Steps down one percent at a time. The first percent at which both sides are
                // strictly smaller wins.
                for (double percent = 100; percent > 0; percent--)
                {
                    double factor = percent / 100.0;

                    // Scale width & height with '%'    
                    int width = (int)(img.Width * factor);
                    int height = (int)(img.Height * factor);

                    // Strict comparison: 1000x500 into 400x400 stops at 39% (390x195), because 40%
                    // gives width 400.
                    if (width < size.Width && height < size.Height)
                    {
                        isImageScaled = true;
                        scaledImage = ScaleImage(img, width, height);

                        break;
                    }

                }
                // If even 1% does not fit, the image is stretched to the exact size and the aspect
                // ratio is not kept.
                if (!isImageScaled)
                {
                    scaledImage = ScaleImage(img, size.Width, size.Height);
                }
            }
            return scaledImage;
        }

        /// <summary>
        /// Resize an image by given width. Aspect ratio will be maintained
        /// </summary>
        /// <param name="img">Image which you need to scale</param>
        /// <param name="width">Scale width</param>
        /// <returns>Scaled Image by width</returns>
        public static Image ScaleByWidth(Image img, int width)
        {
            // Width 400 on an 800x600 source gives factor 0.5 and height 300.
            double factor = (double)width / (double)img.Width;

            int outputWidth = width;
            int outputHeight = (int)(img.Height * factor);

            return ScaleImage(img, outputWidth, outputHeight);
        }

        /// <summary>
        /// Resize an image by given height. Aspect ratio will be maintained
        /// </summary>
        /// <param name="img">Image which you need to scale</param>
        /// <param name="height">Scale height</param>
        /// <returns>Scaled Image by height</returns>
        public static Image ScaleByHeight(Image img, int height)
        {
            double factor = (double)height / (double)img.Height;

            int outputWidth = (int)(img.Width * factor);
            int outputHeight = height;

            return ScaleImage(img, outputWidth, outputHeight);
        }



        /// <summary>
        /// Draws the image into a new bitmap of the given size
        /// </summary>
        /// <param name="img">Image to be scaled</param>
        /// <param name="outputWidth">Width of the new image</param>
        /// <param name="outputHeight">Height of the new image</param>
        /// <returns>Scaled Image</returns>
        public static Image ScaleImage(Image img, int outputWidth, int outputHeight)
        {

            // Create a new Image to create a graphics object    
            // An indexed (palette) format cannot supply a Graphics object, so such a source is
            // drawn into a 32-bit bitmap.
            Bitmap destImg = new Bitmap(outputWidth, outputHeight, (img.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : img.PixelFormat);

            // Apply resolution to the Image        
            destImg.SetResolution(img.HorizontalResolution, img.VerticalResolution);

            // Keeps the source resolution, and the pixel format of a source that is not indexed.
            Graphics g = Graphics.FromImage(destImg);

            // Set HighQuality interpolation mode     
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // Resize the image with rectangle and graphics unit pixel     
            g.DrawImage(img, new Rectangle(0, 0, outputWidth, outputHeight), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);

            // Dispose the Graphics object       
            g.Dispose();

            // The caller owns the new bitmap. The source image is left undisposed.
            return destImg;
        }

        /// <summary>
        /// The longer side becomes imageSize and the other scales by integer arithmetic: 1200x800
        /// at 300 gives 300x200.
        /// </summary>
        public static byte[] ResizeStream(int imageSize, Stream stream)
        {
            Image img = Image.FromStream(stream);
            //you can specify your resized image parameters
            int resizedImageHeight;
            int resizedImageWidth;

            // Square images take the else branch, so both sides equal imageSize.
            if (img.Width > img.Height)
            {
                resizedImageWidth = imageSize;
                resizedImageHeight = img.Height * imageSize / img.Width;
            }
            else
            {
                resizedImageWidth = img.Width * imageSize / img.Height;
                resizedImageHeight = imageSize;
            }

            Bitmap resizedImage = new Bitmap(resizedImageWidth, resizedImageHeight);
            Graphics graphics = Graphics.FromImage(resizedImage);
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            Rectangle rectangle = new Rectangle(0, 0, resizedImageWidth, resizedImageHeight);
            graphics.DrawImage(img, rectangle);
            ImageConverter converter = new ImageConverter();
            // Encodes to bytes before the bitmap and source are disposed below. The stream itself
            // stays open.
            byte[] imageResized = (byte[])converter.ConvertTo(resizedImage, typeof(byte[]));

            graphics.Dispose();
            resizedImage.Dispose();
            img.Dispose();

            return imageResized;
        }

    }
}
