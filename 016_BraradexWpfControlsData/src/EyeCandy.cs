/*
 * Declares an attached property that lets any DependencyObject carry an ImageSource, read and
 * written through the static GetImage and SetImage pair; an object where it was never set yields
 * null.
 */
using System.Windows;
using System.Windows.Media;

namespace Braradex.Wpf.Controls.Data
{
	public class EyeCandy : DependencyObject
	{
		public EyeCandy()
		{
		}
        
		#region Image DependencyProperty
        
		public static readonly DependencyProperty ImageProperty = DependencyProperty.RegisterAttached("Image", typeof(ImageSource), typeof(EyeCandy), new FrameworkPropertyMetadata(null));
		public static ImageSource GetImage(DependencyObject obj)
		{
			return (ImageSource)obj.GetValue(ImageProperty);
		}
		public static void SetImage(DependencyObject obj, ImageSource value)
		{
			obj.SetValue(ImageProperty, value);
		}
		#endregion
	}
}
