/*
 * Shows a text message in a child window closed by its button.
 */
using System.Windows.Controls;
using System.Windows;

namespace Braradex.Silverlight.ContentManager
{
    public partial class MessageBox : ChildWindow
    {

        public MessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses a fixed title. The three-argument overload takes the title from the caller.
        /// </summary>
        public static void Show(string message)
        {
            MessageBox box = new MessageBox();
            box.Title = "Informacion";
            box.txtMessage.Text = message;
            box.Show();
        }

        public static void Show(string title,string message, MessageType messageType)
        {
            MessageBox box = new MessageBox();
            box.txtMessage.Text = message;
            box.Title = title;
          
            box.Show();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            this.Close();
        }
    }
}
