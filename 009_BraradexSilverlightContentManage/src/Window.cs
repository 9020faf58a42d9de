using System.Windows;
using System.Windows.Controls;

namespace Braradex.Silverlight.ContentManager
{
    /// <summary>
    /// A floating window, shown inside a WindowsContainer. Its default template (Themes/Generic.xaml)
    /// shows the title above the content, with a close and a maximize button.
    /// </summary>
    public class Window : ContentControl
    {
        public static readonly DependencyProperty TitleContentProperty =
            DependencyProperty.Register("TitleContent", typeof(object), typeof(Window), null);

        public static readonly DependencyProperty CanMaximizeProperty =
            DependencyProperty.Register("CanMaximize", typeof(bool), typeof(Window), new PropertyMetadata(true));

        public static readonly DependencyProperty CanCloseProperty =
            DependencyProperty.Register("CanClose", typeof(bool), typeof(Window), new PropertyMetadata(true));

        public Window()
        {
            DefaultStyleKey = typeof(Window);
        }

        public object TitleContent
        {
            get { return GetValue(TitleContentProperty); }
            set { SetValue(TitleContentProperty, value); }
        }

        public bool CanMaximize
        {
            get { return (bool)GetValue(CanMaximizeProperty); }
            set { SetValue(CanMaximizeProperty, value); }
        }

        public bool CanClose
        {
            get { return (bool)GetValue(CanCloseProperty); }
            set { SetValue(CanCloseProperty, value); }
        }

        /// <summary>
        /// The close button takes the window out of its container; the maximize button makes it
        /// fill the container.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var close = GetTemplateChild("CloseButton") as Button;
            if (close != null)
                close.Click += (sender, e) => ((Panel)Parent).Children.Remove(this);
            var maximize = GetTemplateChild("MaximizeButton") as Button;
            if (maximize != null)
                maximize.Click += (sender, e) =>
                {
                    var container = (Panel)Parent;
                    Canvas.SetLeft(this, 0);
                    Canvas.SetTop(this, 0);
                    Width = container.ActualWidth;
                    Height = container.ActualHeight;
                };
        }

        /// <summary>
        /// Shows the window in the container created last.
        /// </summary>
        public void Show()
        {
            Show(WindowsContainer.Current);
        }

        public void Show(WindowsContainer container)
        {
            if (!container.Children.Contains(this))
                container.Children.Add(this);
        }
    }

    /// <summary>
    /// The panel that hosts the floating windows.
    /// </summary>
    public class WindowsContainer : Canvas
    {
        public WindowsContainer()
        {
            Current = this;
        }

        public static WindowsContainer Current { get; private set; }
    }
}
