/*
 * Wraps a UserControl in a window with an empty title and with maximize and close turned off. The
 * window is sized from the control plus an 8-unit margin.
 */
using System.Windows;
using System.Windows.Controls;

namespace Braradex.Silverlight.ContentManager.Modals
{
    public partial class FormModal : Window
    {
        #region Constructor
        public FormModal(UserControl control)
        {
            InitializeComponent();
            LoadContent(control);
        }
        #endregion

        #region Methods

        public void LoadContent(UserControl control)
        {
            this.TitleContent = string.Empty;
            this.CanMaximize = false;
            this.CanClose = false;

            ContentPresenter contPres = new ContentPresenter(); contPres.Content = control;
            LayoutRoot.Children.Add(contPres);
            // There is no NaN check here. A width of 300 becomes 308, but an unset (NaN) width
            // stays NaN.
            this.Width = control.Width+8;
            this.MinWidth = control.MinWidth + 8;
            this.Height = control.Height+8;
            this.MinHeight = control.MinHeight + 8;
        }
        #endregion
    }
}
