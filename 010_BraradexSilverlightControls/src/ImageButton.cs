/*
 * Defines a button whose template shows an image together with a text label. Public dependency
 * properties control the label's text, style, visibility and orientation, and the image's width
 * and height. The template's Image element is found by the name held in ElementImageButtonName.
 * The private ImageSource property keeps that element's Source updated through a change callback.
 * Before the template is applied, OnImageChanged keeps the source in an Image created in code, and
 * OnApplyTemplate later copies it into the template element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Braradex.Silverlight.Controls
{
    /// <summary>
    /// The attribute and the GetTemplateChild call share one constant, so the advertised part name
    /// and the looked-up name cannot drift apart.
    /// </summary>
    [TemplatePart(Name = ElementImageButtonName, Type = typeof(Image))]
    public class ImageButton : Button
    {
        #region ImageButton POs
        private const string ElementImageButtonName = "ImageButton";

        /// <summary>
        /// With null metadata the default is Visible, the enum's zero value; the constructor sets
        /// the same value explicitly.
        /// </summary>
        public static readonly DependencyProperty VisibilityLabelProperty =
                DependencyProperty.Register("VisibilityLabel", typeof(Visibility), typeof(ImageButton), null);

        /// <summary>
        /// Ocultar o Mostrar el Texto Descriptivo del control
        /// </summary>
        public Visibility VisibilityLabel
        {
            get
            {
                return (Visibility)GetValue(VisibilityLabelProperty);
            }
            set
            {
                SetValue(VisibilityLabelProperty, value);
            }
        }

        /// <summary>
        /// A double registered with null metadata defaults to 0.0, which the constructor replaces
        /// with 20.
        /// </summary>
        public static readonly DependencyProperty HeightImageProperty =
                DependencyProperty.Register("HeightImage", typeof(double), typeof(ImageButton), null);

        /// <summary>
        /// Altura para la imagen del boton
        /// </summary>
        public double HeightImage
        {
            get
            {
                return (double)GetValue(HeightImageProperty);
            }
            set
            {
                SetValue(HeightImageProperty, value);
            }
        }

        public static readonly DependencyProperty WidthImageProperty =
                DependencyProperty.Register("WidthImage", typeof(double), typeof(ImageButton), null);

        /// <summary>
        /// Ancho para la imagen del boton
        /// </summary>
        public double WidthImage
        {
            get
            {
                return (double)GetValue(WidthImageProperty);
            }
            set
            {
                SetValue(WidthImageProperty, value);
            }
        }

        /// <summary>
        /// Orientation defaults to Horizontal, its zero value; the constructor switches it to
        /// Vertical, so the label sits below or above the image unless set otherwise.
        /// </summary>
        public static readonly DependencyProperty OrientationLabelProperty =
                DependencyProperty.Register("OrientationLabel", typeof(Orientation), typeof(ImageButton), null);

        /// <summary>
        /// Orientacion del texto Descriptivo respecto a la Imagen
        /// </summary>
        public Orientation OrientationLabel
        {
            get
            {
                return (Orientation)GetValue(OrientationLabelProperty);
            }
            set
            {
                SetValue(OrientationLabelProperty, value);
            }
        }

        public static readonly DependencyProperty LabelStyleProperty =
                DependencyProperty.Register("LabelStyle", typeof(Style), typeof(ImageButton), null);

        /// <summary>
        /// Estilo o apariencia del texto relacioado
        /// </summary>
        public Style LabelStyle
        {
            get
            {
                return (Style)GetValue(LabelStyleProperty);
            }
            set
            {
                SetValue(LabelStyleProperty, value);
            }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(ImageButton), null);

        /// <summary>
        /// Texto Descriptivo relacionado a la imagen
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// This is the only property here with a change callback, because the image element is
        /// updated from code instead of through the template alone.
        /// </summary>
        private static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource",
            typeof(ImageSource), typeof(ImageButton),
            new PropertyMetadata(OnImageSourcePropertyChanged));

        /// <summary>
        /// Holds the template's Image after OnApplyTemplate, or an Image created by OnImageChanged
        /// when the source is set before that.
        /// </summary>
        Image _imageBtn;

        private Image ImageBtn
        {
            get { return _imageBtn; }
            set { _imageBtn = value; }
        }

        /// <summary>
        /// The cast holds because the property is registered with ImageButton as owner type.
        /// </summary>
        private static void OnImageSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageButton source = (ImageButton)d;
            source.OnImageChanged();
        }

        /// <summary>
        /// Origen de la Imagen que se mostrara en la Imagen del Control
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// Accion a realizarse cuando se cambia la Imagen del control
        /// </summary>
        protected void OnImageChanged()
        {
            // The lazy creation prevents a null dereference when ImageSource is set in XAML or
            // code before the template is applied.
            if (ImageBtn == null)
                ImageBtn = new Image();
            
            ImageBtn.Source = ImageSource;
        }
        #endregion

        public ImageButton()
        {
            // DefaultStyleKey selects the theme style keyed by ImageButton, which must contain an
            // Image named "ImageButton".
            DefaultStyleKey = typeof(ImageButton);
            VisibilityLabel = Visibility.Visible;
            
            Text = "Label";
            // Width and height are in device-independent pixels, so the image defaults to a 15 by
            // 20 box.
            WidthImage = 15;
            HeightImage = 20;
            OrientationLabel = Orientation.Vertical;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the template has no Image with that name, the cast yields null and the next line
            // throws a NullReferenceException.
            ImageBtn = GetTemplateChild(ElementImageButtonName) as Image;
            // The source is copied here because a value set earlier went only to the Image created
            // in code, not to this template element.
            ImageBtn.Source = ImageSource;
        }
    }
}
