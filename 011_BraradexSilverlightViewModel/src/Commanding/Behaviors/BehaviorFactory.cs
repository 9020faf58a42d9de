/*
 * Picks a command behavior by control type. Any ButtonBase gets a ButtonBehavior and a TextBox
 * gets a TextBoxBehavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Braradex.Silverlight.ViewModel.Commanding.Contracts;

namespace Braradex.Silverlight.ViewModel.Commanding.Behaviors
{
    public class BehaviorFactory
    {   
        public static ICommandBehavior GetBehavior(UIElement element, ICommandEvent command)
        {
            if (element is ButtonBase) return new ButtonBehavior(element as ButtonBase, command);
            if (element is TextBox) return new TextBoxBehavior(element as TextBox, command);
            // Any other element gets null, which HookCommand turns into an exception.
            return null;
        }
    }
}
