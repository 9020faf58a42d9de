/*
 * Displays a message in a child window whose OK button closes it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Braradex.Silverlight.ContentManager
{
    public partial class ExceptionMessage : ChildWindow
    {
        public ExceptionMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call builds a new window, so repeated calls open separate dialogs instead of
        /// reusing one.
        /// </summary>
        public static void Show(string message)
        {
            ExceptionMessage window = new ExceptionMessage();

            window.txtMessage.Text = message;
        
            window.Show();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
