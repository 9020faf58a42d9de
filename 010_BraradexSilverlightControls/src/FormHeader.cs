/*
 * Defines a templated header that shows a title, a description and an icon. The constructor sets
 * sample texts and loads a default icon from an embedded resource. Setting IconSource runs a
 * change callback that keeps a code-side Image in step with the property. OnApplyTemplate then
 * replaces that Image with the template's imgContent element and copies the source into it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace Braradex.Silverlight.Controls
{
    public class FormHeader : ContentControl
    {
        public FormHeader()
        {
            // DefaultStyleKey points the runtime at the theme style keyed by FormHeader, which
            // supplies the template containing imgContent.
            DefaultStyleKey = typeof(FormHeader);
            TitleText = "Form Title";
            DescriptionText = "Some Description about form";
            // The property is set before any template exists, so the callback stores the bitmap in
            // a detached Image created by OnIconCancelChanged.
            IconSource = GetBitMapImage("Braradex.Silverlight.Controls.Images.Find.png");              
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must provide an Image named imgContent; if it does not, the cast yields
            // null and the following line throws.
            ImageIcon = GetTemplateChild("imgContent") as Image;
            ImageIcon.Source = IconSource;
        }

        /// <summary>
        /// The resource must be embedded in this assembly under its full manifest name; each call
        /// decodes a new bitmap for the calling instance.
        /// </summary>
        private static BitmapImage GetBitMapImage(string imgPath)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream(imgPath);
            BitmapImage bitmap = new BitmapImage();
            bitmap.SetSource(stream);
            return bitmap;
        }

        #region Title and Description
        private static readonly DependencyProperty TitleTextProperty =
            DependencyProperty.Register("TitleText", typeof(string), typeof(FormHeader), null);
       
        public string TitleText
        {
            get
            {
                return (string)GetValue(TitleTextProperty);
            }
            set
            {
                SetValue(TitleTextProperty, value);
            }
        }

        private static readonly DependencyProperty DescriptionTextProperty =
        DependencyProperty.Register("DescriptionText", typeof(string), typeof(FormHeader), null);
      
        public string DescriptionText
        {
            get
            {
                return (string)GetValue(DescriptionTextProperty);
            }
            set
            {
                SetValue(DescriptionTextProperty, value);
            }
        }
        #endregion

        #region IconSource
        private static readonly DependencyProperty IconSourceProperty =
        DependencyProperty.Register("IconSource",
        typeof(ImageSource), typeof(FormHeader), 
        new PropertyMetadata(OnImageSourcePropertyChanged)); 
        
        /// <summary>
        /// Called for every change of IconSource, including the first assignment in the
        /// constructor.
        /// </summary>
        static void OnImageSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FormHeader source = (FormHeader)d;
            source.OnIconCancelChanged();
        }

        public ImageSource IconSource
        {
            get { return (ImageSource)GetValue(IconSourceProperty); }
            set { SetValue(IconSourceProperty, value); }
        }

        Image _imageIcon;

        private Image ImageIcon
        {
            get { return _imageIcon; }
            set { _imageIcon = value; }
        }

        /// <summary>
        /// Creating the Image on demand means a source set before OnApplyTemplate is still recorded
        /// and later copied into the template element.
        /// </summary>
        protected void OnIconCancelChanged()
        {
            if (ImageIcon == null)
                ImageIcon = new Image();
            ImageIcon.Source = IconSource;
        }
        #endregion
    }
}
