/*
 * Defines a templated form panel that shows a title, a description, an icon and four action
 * captions (One, Two, Ok, Cancel), each caption with its own visibility flag. There is also a
 * footer visibility flag. The constructor loads a default icon from an embedded resource and
 * assigns default texts. OnApplyTemplate then connects the template's imgContent Image to
 * IconSource. Every icon property shares one change callback path that ends in
 * OnIconCancelChanged. That method lazily creates Image objects and copies all four tracked icon
 * sources into them. This means an icon set before the template is applied is kept, and it is
 * shown once the template element is assigned.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;

namespace Braradex.Silverlight.Controls
{
    /// <summary>
    /// The attributes tell templating tools which button and text block names a template may
    /// supply; the code in this class looks up only the Image named imgContent by name.
    /// </summary>
    [TemplatePart(Name = "btnCancel", Type = typeof(Button))]
    [TemplatePart(Name = "btnOne", Type = typeof(Button))]
    [TemplatePart(Name = "txtOne", Type = typeof(TextBlock))]
    [TemplatePart(Name = "txtTwo", Type = typeof(TextBlock))]
    [TemplatePart(Name = "txtOk", Type = typeof(TextBlock))]
    [TemplatePart(Name = "txtCancel", Type = typeof(TextBlock))]
    [TemplatePart(Name = "btnTwo", Type = typeof(Button))]
    [TemplatePart(Name = "btnOk", Type = typeof(Button))]
    public class FormContent : ContentControl
    {
        public FormContent()
        {
            // DefaultStyleKey makes the runtime look up the default style, and with it the control
            // template, keyed by this type in the library's theme resources.
            DefaultStyleKey = typeof(FormContent);
            // These are local values, so under dependency property precedence they win over style
            // setters for the same properties, while XAML attributes or bindings on an instance
            // replace them.
            TitleText = "Form Title";
            DescriptionText = "Some Description about form";
            // Setting IconSource here already fires OnImageSourcePropertyChanged before any
            // template exists, so OnIconCancelChanged creates detached Image objects that hold the
            // sources until OnApplyTemplate swaps in the template's Image.
            IconSource = GetBitMapImage("Braradex.Silverlight.Controls.Images.Find.png");
            OneText = "Some Action 1";
            TwoText = "Some Action 2";
            OkText = "Aceptar";
            CancelText = "Cancelar";
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must contain an Image named imgContent; otherwise the "as" cast yields
            // null and the next line throws a NullReferenceException.
            ImageIcon = GetTemplateChild("imgContent") as Image;
            // The source is copied again because the Image that received it in the constructor
            // callback was a detached one, not this template element.
            ImageIcon.Source = IconSource;
        }

        /// <summary>
        /// Loads an embedded resource by its manifest name, which is the root namespace plus the
        /// folder path with dots, e.g. Images/Find.png becomes
        /// "Braradex.Silverlight.Controls.Images.Find.png"; each call decodes a fresh bitmap, so
        /// every control instance gets its own copy.
        /// </summary>
        private static BitmapImage GetBitMapImage(string imgPath)
        {
            // GetExecutingAssembly returns the assembly holding this code, so the image must be
            // embedded in this control library, not in the application that uses it.
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream(imgPath);
            BitmapImage bitmap = new BitmapImage();
            bitmap.SetSource(stream);
            return bitmap;
        }

        #region Title and Description
        /// <summary>
        /// Null metadata means no change callback and a default of null; the constructor replaces
        /// that default with a sample title.
        /// </summary>
        private static readonly DependencyProperty TitleTextProperty =
            DependencyProperty.Register("TitleText", typeof(string), typeof(FormContent), null);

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
        DependencyProperty.Register("DescriptionText", typeof(string), typeof(FormContent), null);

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

        #region Icons
        /// <summary>
        /// Unlike the text properties, the icon properties register a change callback so that the
        /// Image objects tracked in code follow every new source.
        /// </summary>
        private static readonly DependencyProperty IconSourceProperty =
        DependencyProperty.Register("IconSource",
        typeof(ImageSource), typeof(FormContent),
        new PropertyMetadata(OnImageSourcePropertyChanged));

        /// <summary>
        /// The cast cannot fail for values set through this property, since it is registered with
        /// FormContent as owner type.
        /// </summary>
        static void OnImageSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FormContent source = (FormContent)d;
            source.OnIconCancelChanged();
        }

        public ImageSource IconSource
        {
            get { return (ImageSource)GetValue(IconSourceProperty); }
            set { SetValue(IconSourceProperty, value); }
        }

        /// <summary>
        /// Holds either the template's imgContent element after OnApplyTemplate, or an Image
        /// created by OnIconCancelChanged before that.
        /// </summary>
        Image _imageIcon;
        private Image ImageIcon
        {
            get { return _imageIcon; }
            set { _imageIcon = value; }
        }

        /// <summary>
        /// IconSourceOne follows the same pattern as IconSource: its callback also routes to
        /// OnIconCancelChanged.
        /// </summary>
        private static readonly DependencyProperty IconSourceOneProperty =
        DependencyProperty.Register("IconSourceOne",
        typeof(ImageSource), typeof(FormContent),
        new PropertyMetadata(OnImageSourcePropertyChangedOne));

        static void OnImageSourcePropertyChangedOne(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FormContent source = (FormContent)d;
            source.OnIconCancelChanged();
        }

        public ImageSource IconSourceOne
        {
            get { return (ImageSource)GetValue(IconSourceOneProperty); }
            set { SetValue(IconSourceOneProperty, value); }
        }

        /// <summary>
        /// Only OnIconCancelChanged assigns this field in this class, so it always holds an Image
        /// created in code.
        /// </summary>
        Image _imageIconOne;
        private Image ImageIconOne
        {
            get { return _imageIconOne; }
            set { _imageIconOne = value; }
        }

        private static readonly DependencyProperty IconSourceTwoProperty =
        DependencyProperty.Register("IconSourceTwo",
        typeof(ImageSource), typeof(FormContent),
        new PropertyMetadata(OnImageSourcePropertyChangedTwo));

        static void OnImageSourcePropertyChangedTwo(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FormContent source = (FormContent)d;
            source.OnIconCancelChanged();
        }

        public ImageSource IconSourceTwo
        {
            get { return (ImageSource)GetValue(IconSourceTwoProperty); }
            set { SetValue(IconSourceTwoProperty, value); }
        }

        Image _imageIconTwo;
        private Image ImageIconTwo
        {
            get { return _imageIconTwo; }
            set { _imageIconTwo = value; }
        }

        private static readonly DependencyProperty IconSourceOkProperty =
        DependencyProperty.Register("IconSourceOk",
        typeof(ImageSource), typeof(FormContent),
        new PropertyMetadata(OnImageSourcePropertyChangedOk));

        static void OnImageSourcePropertyChangedOk(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FormContent source = (FormContent)d;
            source.OnIconCancelChanged();
        }

        public ImageSource IconSourceOk
        {
            get { return (ImageSource)GetValue(IconSourceOkProperty); }
            set { SetValue(IconSourceOkProperty, value); }
        }

        Image _imageIconOk;
        private Image ImageIconOk
        {
            get { return _imageIconOk; }
            set { _imageIconOk = value; }
        }

        private static readonly DependencyProperty IconSourceCancelProperty =
        DependencyProperty.Register("IconSourceCancel",
        typeof(ImageSource), typeof(FormContent),
        new PropertyMetadata(OnImageSourcePropertyChangedCancel));

        /// <summary>
        /// Like the other four callbacks, this one calls the shared OnIconCancelChanged instead of
        /// handling only its own property.
        /// </summary>
        static void OnImageSourcePropertyChangedCancel(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FormContent source = (FormContent)d;
            source.OnIconCancelChanged();
        }

        public ImageSource IconSourceCancel
        {
            get { return (ImageSource)GetValue(IconSourceCancelProperty); }
            set { SetValue(IconSourceCancelProperty, value); }
        }

        Image _imageIconCancel;
        private Image ImageIconCancel
        {
            get { return _imageIconCancel; }
            set { _imageIconCancel = value; }
        }

        /// <summary>
        /// Whichever icon property changed, this refreshes all four tracked images at once; e.g.
        /// setting IconSourceTwo in XAML creates ImageIconTwo and assigns it, and it also reassigns
        /// the current, possibly null, sources of the other three.
        /// </summary>
        protected void OnIconCancelChanged()
        {
            // The null checks let the callbacks run safely during construction, when no template
            // element has been assigned yet.
            if (ImageIcon == null)
                ImageIcon = new Image();
            if (ImageIconOne == null)
                ImageIconOne = new Image();
            if (ImageIconTwo == null)
                ImageIconTwo = new Image();
            if (ImageIconOk == null)
                ImageIconOk = new Image();

            ImageIcon.Source = IconSource;
            ImageIconOne.Source = IconSourceOne;
            ImageIconTwo.Source = IconSourceTwo;
            ImageIconOk.Source = IconSourceOk;
        }
        #endregion

        #region Field Actions
        /// <summary>
        /// With null metadata a Visibility property defaults to Visible, the enum's zero value, so
        /// OneVisibility reads Visible until it is set to Collapsed.
        /// </summary>
        private static readonly DependencyProperty OneVisibilityProperty =
                DependencyProperty.Register("OneVisibility", typeof(Visibility), typeof(FormContent), null);

        public Visibility OneVisibility
        {
            get
            {
                return (Visibility)GetValue(OneVisibilityProperty);
            }
            set
            {
                SetValue(OneVisibilityProperty, value);
            }
        }

        /// <summary>
        /// The caption has no callback; any display of it relies on the template reading the
        /// property.
        /// </summary>
        private static readonly DependencyProperty OneTextProperty =
        DependencyProperty.Register("OneText", typeof(string), typeof(FormContent), null);

        public string OneText
        {
            get
            {
                return (string)GetValue(OneTextProperty);
            }
            set
            {
                SetValue(OneTextProperty, value);
            }
        }

        private static readonly DependencyProperty TwoVisibilityProperty =
                DependencyProperty.Register("TwoVisibility", typeof(Visibility), typeof(FormContent), null);

        public Visibility TwoVisibility
        {
            get
            {
                return (Visibility)GetValue(TwoVisibilityProperty);
            }
            set
            {
                SetValue(TwoVisibilityProperty, value);
            }
        }

        private static readonly DependencyProperty TwoTextProperty =
            DependencyProperty.Register("TwoText", typeof(string), typeof(FormContent), null);

        public string TwoText
        {
            get
            {
                return (string)GetValue(TwoTextProperty);
            }
            set
            {
                SetValue(TwoTextProperty, value);
            }
        }

        /// <summary>
        /// Ok and Cancel follow the same text-plus-visibility pairing as One and Two, and both
        /// default to Visible.
        /// </summary>
        private static readonly DependencyProperty OkVisibilityProperty =
                DependencyProperty.Register("OkVisibility", typeof(Visibility), typeof(FormContent), null);

        public Visibility OkVisibility
        {
            get
            {
                return (Visibility)GetValue(OkVisibilityProperty);
            }
            set
            {
                SetValue(OkVisibilityProperty, value);
            }
        }

        private static readonly DependencyProperty OkTextProperty =
            DependencyProperty.Register("OkText", typeof(string), typeof(FormContent), null);

        public string OkText
        {
            get
            {
                return (string)GetValue(OkTextProperty);
            }
            set
            {
                SetValue(OkTextProperty, value);
            }
        }

        private static readonly DependencyProperty CancelVisibilityProperty =
                DependencyProperty.Register("CancelVisibility", typeof(Visibility), typeof(FormContent), null);

        public Visibility CancelVisibility
        {
            get
            {
                return (Visibility)GetValue(CancelVisibilityProperty);
            }
            set
            {
                SetValue(CancelVisibilityProperty, value);
            }
        }

        private static readonly DependencyProperty CancelTextProperty =
            DependencyProperty.Register("CancelText", typeof(string), typeof(FormContent), null);

        public string CancelText
        {
            get
            {
                return (string)GetValue(CancelTextProperty);
            }
            set
            {
                SetValue(CancelTextProperty, value);
            }
        }
        #endregion

        #region Footer
        /// <summary>
        /// The constructor leaves FooterVisibility unset, so it keeps the Visible default.
        /// </summary>
        private static readonly DependencyProperty FooterVisibilityProperty =
                DependencyProperty.Register("FooterVisibility", typeof(Visibility), typeof(FormContent), null);

        public Visibility FooterVisibility
        {
            get
            {
                return (Visibility)GetValue(FooterVisibilityProperty);
            }
            set
            {
                SetValue(FooterVisibilityProperty, value);
            }
        }
        #endregion
    }
}
