/*
 * Stores the captions and visibility settings for actions named new, edit, cancel, save, delete
 * and find as dependency properties, so markup can bind to them. The class holds no command logic
 * and reads none of these values; it only keeps them for whatever template or markup displays
 * them. The static constructor points WPF at a style keyed by this type, and each instance
 * constructor then seeds the six captions with defaults.
 */
using System.Windows;
using System.Windows.Controls;

namespace Braradex.Wpf.Controls.Data
{
	public class Navigator : UserControl
	{
		/// <summary>
		/// Without this override the key inherited from UserControl would stay in effect, and a
		/// style keyed by typeof(Navigator), such as one in a theme dictionary, would not be picked
		/// up as the default.
		/// </summary>
		static Navigator()
		{
			// Set something that WPF can find so style can be derived.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Navigator), new FrameworkPropertyMetadata(typeof(Navigator)));
		}

		/// <summary>
		/// These captions are local values, which outrank style setters in WPF's precedence order,
		/// so a style cannot replace them; only a local assignment or binding on the instance, such
		/// as a XAML attribute, does.
		/// </summary>
		public Navigator()
		{ 
			this.LabelButtonNew = "Nuevo";
			this.LabelButtonEdit = "Editar";
			this.LabelButtonCancel = "Cancelar";
			this.LabelButtonSave = "Guardar";
			this.LabelButtonDelete = "Eliminar";
			this.LabelButtonFind = "Buscar";
		}

        #region LabelButtonNew Dependency Property

        /// <summary>
        /// Null metadata makes the default the type's own default, here null, until the constructor
        /// overwrites it. No change callback is registered, so setting a value only stores it and
        /// notifies bindings.
        /// </summary>
        public static readonly DependencyProperty LabelButtonNewProperty = DependencyProperty.Register("LabelButtonNew", typeof(string), typeof(Navigator), null);

        /// <summary>
        /// XAML and bindings call GetValue and SetValue on the dependency property directly, so any
        /// logic added to this wrapper would be bypassed by them.
        /// </summary>
        public string LabelButtonNew
        {
            get { return (string)GetValue(LabelButtonNewProperty); }
            set { SetValue(LabelButtonNewProperty, value); }
        }

        #endregion
        
        #region LabelButtonDelete Dependency Property

        public static readonly DependencyProperty LabelButtonDeleteProperty = DependencyProperty.Register("LabelButtonDelete", typeof(string), typeof(Navigator), null);

        public string LabelButtonDelete
        {
            get { return (string)GetValue(LabelButtonDeleteProperty); }
            set { SetValue(LabelButtonDeleteProperty, value); }
        }

        #endregion
        
        #region LabelButtonEdit Dependency Property

        public static readonly DependencyProperty LabelButtonEditProperty = DependencyProperty.Register("LabelButtonEdit", typeof(string), typeof(Navigator), null);

        public string LabelButtonEdit
        {
            get { return (string)GetValue(LabelButtonEditProperty); }
            set { SetValue(LabelButtonEditProperty, value); }
        }

        #endregion
        
        #region LabelButtonSave Dependency Property

        public static readonly DependencyProperty LabelButtonSaveProperty = DependencyProperty.Register("LabelButtonSave", typeof(string), typeof(Navigator), null);

        public string LabelButtonSave
        {
            get { return (string)GetValue(LabelButtonSaveProperty); }
            set { SetValue(LabelButtonSaveProperty, value); }
        }

        #endregion
        
        #region LabelButtonCancel Dependency Property

        public static readonly DependencyProperty LabelButtonCancelProperty = DependencyProperty.Register("LabelButtonCancel", typeof(string), typeof(Navigator), null);

        public string LabelButtonCancel
        {
            get { return (string)GetValue(LabelButtonCancelProperty); }
            set { SetValue(LabelButtonCancelProperty, value); }
        }

        #endregion
        
        #region LabelButtonFind Dependency Property

        public static readonly DependencyProperty LabelButtonFindProperty = DependencyProperty.Register("LabelButtonFind", typeof(string), typeof(Navigator), null);

        public string LabelButtonFind
        {
            get { return (string)GetValue(LabelButtonFindProperty); }
            set { SetValue(LabelButtonFindProperty, value); }
        }

        #endregion

        #region VisibilityLabelButtons Dependency Property

        /// <summary>
        /// With null metadata the default Visibility is Visible, the enum's zero value, so each
        /// visibility property here starts visible until it is set otherwise.
        /// </summary>
        public static readonly DependencyProperty VisibilityLabelButtonsProperty = DependencyProperty.Register("VisibilityLabelButtons", typeof(Visibility), typeof(Navigator), null);

        /// <summary>
        /// Nothing in this class ties this value to the caption or per-action properties; any
        /// coupling lives in the markup that consumes it.
        /// </summary>
        public Visibility VisibilityLabelButtons
        {
            get { return (Visibility)GetValue(VisibilityLabelButtonsProperty); }
            set { SetValue(VisibilityLabelButtonsProperty, value); }
        }

        #endregion

        #region VisibilityButtonNew Dependency Property

        /// <summary>
        /// Independent of VisibilityLabelButtons: changing either one leaves the other and all
        /// captions untouched, since no property here coerces another.
        /// </summary>
        public static readonly DependencyProperty VisibilityButtonNewProperty = DependencyProperty.Register("VisibilityButtonNew", typeof(Visibility), typeof(Navigator), null);

        public Visibility VisibilityButtonNew
        {
            get { return (Visibility)GetValue(VisibilityButtonNewProperty); }
            set { SetValue(VisibilityButtonNewProperty, value); }
        }

        #endregion
        
        #region VisibilityButtonDelete Dependency Property

        public static readonly DependencyProperty VisibilityButtonDeleteProperty = DependencyProperty.Register("VisibilityButtonDelete", typeof(Visibility), typeof(Navigator), null);

        public Visibility VisibilityButtonDelete
        {
            get { return (Visibility)GetValue(VisibilityButtonDeleteProperty); }
            set { SetValue(VisibilityButtonDeleteProperty, value); }
        }

        #endregion
        
        #region VisibilityButtonEdit Dependency Property

        public static readonly DependencyProperty VisibilityButtonEditProperty = DependencyProperty.Register("VisibilityButtonEdit", typeof(Visibility), typeof(Navigator), null);

        public Visibility VisibilityButtonEdit
        {
            get { return (Visibility)GetValue(VisibilityButtonEditProperty); }
            set { SetValue(VisibilityButtonEditProperty, value); }
        }

        #endregion
        
        #region VisibilityButtonSave Dependency Property

        public static readonly DependencyProperty VisibilityButtonSaveProperty = DependencyProperty.Register("VisibilityButtonSave", typeof(Visibility), typeof(Navigator), null);

        public Visibility VisibilityButtonSave
        {
            get { return (Visibility)GetValue(VisibilityButtonSaveProperty); }
            set { SetValue(VisibilityButtonSaveProperty, value); }
        }

        #endregion
        
        #region VisibilityButtonCancel Dependency Property

        public static readonly DependencyProperty VisibilityButtonCancelProperty = DependencyProperty.Register("VisibilityButtonCancel", typeof(Visibility), typeof(Navigator), null);

        public Visibility VisibilityButtonCancel
        {
            get { return (Visibility)GetValue(VisibilityButtonCancelProperty); }
            set { SetValue(VisibilityButtonCancelProperty, value); }
        }

        #endregion
        
        #region VisibilityButtonFind Dependency Property

        /// <summary>
        /// No validation is registered, so any Visibility is accepted as given; Hidden still
        /// reserves layout space while Collapsed does not.
        /// </summary>
        public static readonly DependencyProperty VisibilityButtonFindProperty = DependencyProperty.Register("VisibilityButtonFind", typeof(Visibility), typeof(Navigator), null);

        public Visibility VisibilityButtonFind
        {
            get { return (Visibility)GetValue(VisibilityButtonFindProperty); }
            set { SetValue(VisibilityButtonFindProperty, value); }
        }

        #endregion
	}
}
