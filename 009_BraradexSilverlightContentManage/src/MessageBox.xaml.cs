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
        /// ChildWindow.Show does not block, so this returns before the user dismisses the box.
        /// </summary>
        public static void Show(string message)
        {
            MessageBox mss = new MessageBox();
            // The title is always "Informacion" for this overload.
            mss.Title = "Informacion";
            mss.txtMessage.Text = message;
            mss.Show();
        }

        public static void Show(string title,string message, MessageType messageType)
        {
            MessageBox mss = new MessageBox();
            mss.txtMessage.Text = message;
            mss.Title = title;
          
            mss.Show();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            this.Close();
        }
    }
}
