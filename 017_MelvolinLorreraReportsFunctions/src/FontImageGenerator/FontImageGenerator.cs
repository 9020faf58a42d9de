using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Melvolin.Lorrera.Reports.Functions.FontImageGenerator
{
    /// <summary>
    /// Clase que genere una imagen a partir de un string, devuelva un array de bytes
    /// o un stream listo para mostrar en un <img ... /> . 
    /// Utiliza un font instalado en el sistema.
    /// </summary>
    public class FontImageGenerator
    {
        /// <summary>
        /// Nombre del Font Activado
        /// </summary>
        private string _FontActivated;
        /// <summary>
        /// Nombre de Font Activado
        /// </summary>
        private string FontActivated
        {
            get { return _FontActivated; }
            set { _FontActivated = value; }
        }

        /// <summary>
        /// String que contiene los datos a codificar en la imagen
        /// </summary>
        private string _StringToEncode;
        /// <summary>
        /// String que contiene los datos a codificar en la imagen
        /// </summary>
        private string StringToEncode
        {
            get { return _StringToEncode; }
            set { _StringToEncode = value; }
        }

        /// <summary>
        /// Ancho del la imagen generada
        /// </summary>
        private int _Width;
        /// <summary>
        /// Ancho del la imagen generada
        /// </summary>
        private int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        /// <summary>
        /// Alto de la imagen generada
        /// </summary>
        private int _Height;
        /// <summary>
        /// Alto de la imagen generada
        /// </summary>        
        private int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        /// <summary>
        /// Formato de la imagen a retornar
        /// </summary>
        private ImageFormat _ImageFormat;
        /// <summary>
        /// Formato de la imagen a retornar
        /// </summary>
        private ImageFormat ImageFormat
        {
            get { return _ImageFormat; }
            set { _ImageFormat = value; }
        }

        /// <summary>
        /// Byte[] de la imagen generada
        /// </summary>
        private byte[] _ImageGenerated;
        /// <summary>
        /// Byte[] de la imagen generada
        /// </summary>
        public byte[] ImageGenerated
        {
            get { return _ImageGenerated; }
            internal set { _ImageGenerated = value; }
        }
        /// <summary>
        /// Stream de la imagen generada
        /// </summary>
        private Stream _StreamGenerated;
        /// <summary>
        /// Stream de la imagen generada
        /// </summary>
        public Stream StreamGenerated
        {
            get { return _StreamGenerated; }
            internal set { _StreamGenerated = value; }
        }
        #region Extras variables
        private int _FontSize;
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Uses a fixed 43-pixel font size regardless of the requested image size.
        /// </summary>
        public FontImageGenerator(string fontActivated, string text, int width, int height, ImageFormat imageFormat)
        {
            //Se guardan los datos para generar el codigo
            this.FontActivated = fontActivated;
            this.StringToEncode = text;
            this.Width = width;
            this.Height = height;
            this.ImageFormat = imageFormat;
            // agregado por inconsistencia de Microsoft en png, gif, jpg, bmp (no es dpi dependiente)
            this.FontSize = 43;
            //Se invoca el metodo que genera la imagen
            this.BuildFontImage();
        }
        public FontImageGenerator(string fontActivated, string text, int fontSize, int width, int height, ImageFormat imageFormat)
        {
            //Se guardan los datos para generar el codigo
            this.FontActivated = fontActivated;
            this.StringToEncode = text;
            this.Width = width;
            this.Height = height;
            this.ImageFormat = imageFormat;
            // modificado segun el tamaño
            this.FontSize = fontSize;
            //Se invoca el metodo que genera la imagen
            this.BuildFontImage();
        }
        /// <summary>
        /// Defaults to a 710 by 50 BMP with a 43-pixel font.
        /// </summary>
        public FontImageGenerator(string fontActivated, string text)
        {
            //Se guardan los datos para generar el codigo
            this.FontActivated = fontActivated;
            this.StringToEncode = text;
            //Se establece la imagen por defecto a generar. Es necesario
            // utilizar BMP porque los demas generan imagenes con bordes
            this.Width = 710;
            this.Height = 50;
            this.FontSize = 43;
            // BMP is chosen because, per the note above, other formats produce borders around the
            // image.
            this.ImageFormat = ImageFormat.Bmp;
            //Se invoca el metodo que genera la imagen
            this.BuildFontImage();
        }
        #endregion

        #region Metodos "internos" de construccion de la imagen
        /// <summary>
        /// Runs from every constructor, so ImageGenerated is ready once the object exists; it is
        /// null if drawing failed.
        /// </summary>
        internal void BuildFontImage()
        {
            //Se invoca el metodo que genera la imagen
            this.ImageGenerated = GenerateImage();
        }
        internal byte[] GenerateImage()
        {
            Bitmap bitmap = null;
            Graphics g = null;
            try
            {
                //Creo String temporal con los datos para generar el codigo
                string text = this.StringToEncode;
                //Creo el font a utilizar
                using Font font = new Font(this.FontActivated, this.FontSize, GraphicsUnit.Pixel);
                //Bitmap temporal para calcular el tamaño
                bitmap = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
                //Creo el objeto Graphics a partir del Bitmap
                g = Graphics.FromImage(bitmap);
                //guardo tamaño maximo del texto
                SizeF stringSize = g.MeasureString(text, font);
                int width = this.Width;
                int height = this.Height;
                //Libero Objetos
                g.Dispose();
                bitmap.Dispose();

                //Creo Bitmap final, al tamaño dado y en el formato de pixels seleccionado
                bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                //Creo el objeto Graphics a partir del Bitmap
                g = Graphics.FromImage(bitmap);
            
                //Antisaliasemiento desactivado (se dibuja el String a la presicion del pixel)
                g.SmoothingMode = SmoothingMode.None;
                //Llenado de constraste, entre el codigo (data) y el fonde(bitmap) 
                //modo de renderisado del texto presico pixel
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                //Agrego fondo blanco utilizando tamaño final del Bitmap
                g.FillRectangle(Brushes.White, new Rectangle(0, 0, width, height));
                //Agregro el String que genera el codigo (color negro)
                g.DrawString(text, font, Brushes.Black, 0, 0);

                // BmpToBytes disposes the bitmap; the finally block disposes it again, which
                // Bitmap tolerates.
                return BmpToBytes(bitmap);
            }
            catch (Exception ex)
            {
                // Any failure, such as a zero width or height, is written to the console and
                // reported only as a null result.
                Console.WriteLine(ex.ToString());
                return null;
            }
            finally
            {
                //Liberando objetos de memoria
                if (null != g)
                    g.Dispose();
                if (null != bitmap)
                    bitmap.Dispose();
            }

        }
        internal byte[] BmpToBytes(Bitmap bmp)
        {
            //Pasando bmp a un arreglo de bytes y un stream
            MemoryStream stream = new MemoryStream();
            //Guardo la imagen en el stream
            bmp.Save(stream, this.ImageFormat);
            //Obtengo los bytes escritos
            byte[] bmpBytes = stream.ToArray();
            //Libero objetos
            bmp.Dispose();
            // StreamGenerated is never set here, so it stays null.
            stream.Close();
            return bmpBytes;
        }
        #endregion
    }
}
