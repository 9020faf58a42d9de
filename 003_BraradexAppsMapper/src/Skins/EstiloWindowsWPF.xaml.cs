/*
 * Provides the code-behind event handlers for a resource dictionary that styles windows. Each
 * handler finds the Window whose template produced the clicked element, through GetWindow, and
 * then drags, minimizes, maximizes or restores, or closes that window. The handlers share no
 * state, so they can be called in any order.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Braradex.Apps.Mapper.Skins
{
    public partial class EstiloWindowsWPF : ResourceDictionary
    {
        /// <summary>
        /// Returns a Window only when the element's TemplatedParent is itself a Window, meaning the
        /// element sits directly in that window's control template. A null element, or one
        /// templated by anything else, yields null.
        /// </summary>
        private Window GetWindow(FrameworkElement element)
        {
            if (element != null && element.TemplatedParent is Window)
            {
                return element.TemplatedParent as Window;
            }
            else
                return null;
        }

        private void Window_Drag(object sender, MouseButtonEventArgs e)
        {
            Window g = GetWindow(sender as FrameworkElement);
            // WPF's DragMove only works while the left mouse button is held down, which is why it
            // is called from mouse-down handlers.
            g.DragMove();
        }

        private void Window_MouseLeftButtonDownDialog(object sender, MouseButtonEventArgs e)
        {
            Window g = GetWindow(sender as FrameworkElement);
            g.DragMove();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Window g = GetWindow(sender as FrameworkElement);
            g.DragMove();
            // The drag runs first on every click. On the second click of a double-click, the
            // handler also toggles the window between maximized and normal.
            if (e.ClickCount == 2)
            {
                // Caps the window height at the primary screen's working area, which excludes the
                // taskbar. A maximized window therefore cannot grow taller than that area, even on
                // a different monitor.
                g.MaxHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                if (g.WindowState == WindowState.Normal)
                    g.WindowState = WindowState.Maximized;
                else
                    g.WindowState = WindowState.Normal;
            }

        }

        private void Window_MouseLeftButtonDownModal(object sender, MouseButtonEventArgs e)
        {
            Window g = GetWindow(sender as Panel);
            g.DragMove();
        }

        private void Minimize_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Window g = GetWindow(sender as Panel);
            g.WindowState = WindowState.Minimized;
        }

        private void Maximize_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Window g = GetWindow(sender as Panel);
            // Toggles the state: Normal becomes Maximized, and Maximized or Minimized becomes
            // Normal.
            if (g.WindowState == WindowState.Normal)
                g.WindowState = WindowState.Maximized;
            else
                g.WindowState = WindowState.Normal;
        }

        private void Close_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Window g = GetWindow(sender as Panel);
            g.Close();
        }

        private void btnCloseWindow_Click(object sender, RoutedEventArgs e)
        {
            Window g = GetWindow(sender as FrameworkElement); g.Close();
        }

        private void OnWindowMaximize(object sender, System.Windows.RoutedEventArgs e)
        {
            Window g = GetWindow(sender as FrameworkElement);
            g.MaxHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
            if (g.WindowState == WindowState.Normal)
            {
                g.WindowState = WindowState.Maximized;
            }
            else
            {
                g.WindowState = WindowState.Normal;
            }
        }

        private void OnWindowMinimize(object sender, System.Windows.RoutedEventArgs e)
        {
            Window g = GetWindow(sender as FrameworkElement);
            g.WindowState = WindowState.Minimized;
        }

        private void OnResizeSize(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement senderElement = sender as FrameworkElement; Window g = GetWindow(senderElement);
        }
    }
}
