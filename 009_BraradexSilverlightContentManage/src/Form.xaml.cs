/*
 * Hosts any UserControl inside a Window and sizes the window from that control. Content is loaded
 * either by the titled constructor or by ShowContent, which also shows the window, optionally
 * inside a WindowsContainer. LoadContent wraps the control in a ContentPresenter inside the
 * contenido panel. Current returns one lazily created shared Form.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Braradex.Silverlight.ContentManager.Modals;

namespace Braradex.Silverlight.ContentManager
{
    public partial class Form : Window
    {
        #region Properties
        public string FormTitle { get; set; }

        #endregion

        #region Constructors
        public Form()
            : base()
        {

        }

    
        public Form(UserControl control,string title="Form Title")
            : base()
        {
            InitializeComponent();
            this.FormTitle = title;
            LoadContent(control);
        }
        #endregion

        public  void ShowContent(UserControl control,WindowsContainer container)
        {
            InitializeComponent();
            LoadContent(control);
            // With a null container the content is loaded but the window is not shown.
            if (container!=null)
                Show(container);
        }
        public void ShowContent(UserControl control)
        {
            InitializeComponent();
            LoadContent(control);
          
                Show();
        }
        #region Methods

        public void LoadContent(UserControl control)
        {

            // ShowContent never sets FormTitle, so the title is whatever FormTitle already holds.
            this.TitleContent = this.FormTitle;
            ContentPresenter presenter = new ContentPresenter();
            presenter.Content = control;
            contenido.Children.Add(presenter);
            // NaN means the size was left unset, and then 500 is used. Otherwise a width of 300
            // gives 325; heights add 40 instead.
            this.Width = double.IsNaN(control.Width) ? 500 : control.Width + 25;
            this.MinWidth = double.IsNaN(control.MinWidth) ? 500 : control.MinWidth + 25;
            this.Height = double.IsNaN(control.Height) ? 500 : control.Height + 40;
            this.MinHeight = double.IsNaN(control.MinHeight) ? 500 : control.MinHeight + 40;
        }

        public static void CloseForm(UserControl u)
        {
        }
        #endregion

        public static Form Current
        {
            // Built by the parameterless constructor, which skips InitializeComponent. ShowContent
            // runs it.
            get { return Singleton<Form>.GetInstance(); }
        }

       
    }
}
