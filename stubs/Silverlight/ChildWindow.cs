// Stand-in for Silverlight's ChildWindow, which WPF lacks: shows its content in a WPF window of
// its own, with the child window's title.
namespace System.Windows.Controls
{
    public class ChildWindow : ContentControl
    {
        private Window host;

        public string Title { get; set; }

        public bool? DialogResult { get; set; }

        public void Show()
        {
            host = new Window { Title = Title, Content = this, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            host.Show();
        }

        public void Close()
        {
            if (host != null)
                host.Close();
        }
    }
}
