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

    
        /// <summary>
        /// FormTitle is set before LoadContent because LoadContent copies it into the window title.
        /// </summary>
        public Form(UserControl o,string dtitle="Form Title")
            : base()
        {
            InitializeComponent();
            this.FormTitle = dtitle;
            LoadContent(o);
        }
        #endregion

        /// <summary>
        /// ShowContent calls InitializeComponent itself because the parameterless constructor does
        /// not.
        /// </summary>
        public  void ShowContent(UserControl o,WindowsContainer container)
        {
            InitializeComponent();
            LoadContent(o);
            // A null container shows nothing.
            if (container!=null)
                Show(container);
        }
        public void ShowContent(UserControl o)
        {
            InitializeComponent();
            LoadContent(o);
          
                Show();
        }
        #region Methods

        public void LoadContent(UserControl o)
        {

            this.TitleContent = this.FormTitle;
            System.Windows.Controls.ContentPresenter cc = new System.Windows.Controls.ContentPresenter();
            cc.Content = o;
            contenido.Children.Add(cc);
            // An unset (NaN) size falls back to 500. Otherwise the window adds 25 to the width and
            // 40 to the height, so a 300 x 200 control gives a 325 x 240 window.
            this.Width = double.IsNaN(o.Width) ? 500 : o.Width + 25;
            this.MinWidth = double.IsNaN(o.MinWidth) ? 500 : o.MinWidth + 25;
            this.Height = double.IsNaN(o.Height) ? 500 : o.Height + 40;
            this.MinHeight = double.IsNaN(o.MinHeight) ? 500 : o.MinHeight + 40;
        }

        public static void CloseForm(UserControl u)
        {
        }
        #endregion

        /// <summary>
        /// Returns one shared instance, built with the parameterless constructor.
        /// </summary>
        public static Form Current
        {
            get { return Singleton<Form>.GetInstance(); }
        }

       
    }
}
