/*
 * Declares the answers a confirmation reports and the message categories MessageBox.Show takes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Braradex.Silverlight.ContentManager
{
    public enum DialogResultType { Yes, No, Cancel }
    public enum MessageType { Alert, Information, Exception, Error, Block }
}
