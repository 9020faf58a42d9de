/*
 * Shows a yes/no confirmation child window and reports the answer through a callback.
 * ShowConfirmDialog sets the title and text, stores the callback and shows the window. Each button
 * sets DialogResult, calls the stored callback with Yes or No, then closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Braradex.Silverlight.ContentManager
{
    public delegate void DelegadoRespuesta(object sender, DialogResultType dialogResult);
    public partial class Confirm : ChildWindow
    {
        /// <summary>
        /// Static, so it is shared by every Confirm. Each ShowConfirmDialog call replaces it, so
        /// any open dialog reports to the latest callback.
        /// </summary>
        static DelegadoRespuesta answerHandler;
     
        public static void ShowConfirmDialog(string title, string message, DelegadoRespuesta metodo)
        {
            Confirm confirm = new Confirm();
            confirm.InitializeComponent();
            confirm.Title = title;
            confirm.txtMessage.Text = message;
            answerHandler = new DelegadoRespuesta(metodo.Invoke);

            confirm.Show();
        }
        public Confirm()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            answerHandler(true, DialogResultType.Yes);
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            answerHandler(true, DialogResultType.No);
            this.Close();
        }
    }
}
