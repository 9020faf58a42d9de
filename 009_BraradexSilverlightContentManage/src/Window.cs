using System.Windows.Controls;

namespace Braradex.Silverlight.ContentManager
{
    /// <summary>
    /// A floating window, shown inside a WindowsContainer.
    /// </summary>
    public class Window : ContentControl
    {
        public Window()
        {
            CanMaximize = true;
            CanClose = true;
        }

        public object TitleContent { get; set; }

        public bool CanMaximize { get; set; }

        public bool CanClose { get; set; }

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
