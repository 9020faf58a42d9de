/*
 * Attached properties let markup bind an ICommandEvent to an element. Setting Command first
 * detaches the behavior stored for the old value. It then builds a behavior for the new value
 * through BehaviorFactory, attaches it and keeps it in a private attached property for later
 * detaching. Changing CommandParameter only asks the current command to raise CanExecuteChanged.
 * Setting a command on an element type the factory does not know makes HookCommand throw.
 */
using System;
using System.Windows;

using Braradex.Silverlight.ViewModel.Commanding.Contracts;
using Braradex.Silverlight.ViewModel.Commanding.Behaviors;

namespace Braradex.Silverlight.ViewModel.Commanding
{
    public static class Commands
    {
        /// <summary>
        /// This private slot holds each element's live behavior. It is typed as object and read
        /// back as ICommandBehavior in UnhookCommand.
        /// </summary>
        private static readonly DependencyProperty CommandBehaviorProperty =
            DependencyProperty.RegisterAttached("CommandBehavior", typeof(object), typeof(Commands), null);               

        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommandEvent), typeof(Commands), 
                                                                                                             new PropertyMetadata(new PropertyChangedCallback(CommandPropertyChanged)));                        

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(Commands), 
                                                                                                             new PropertyMetadata(new PropertyChangedCallback(CommandParameterPropertyChanged)));

        public static ICommandEvent GetCommand(UIElement element)
        {
            return (ICommandEvent)element.GetValue(CommandProperty);
        }

        public static void SetCommand(UIElement element, ICommandEvent value)
        {
            element.SetValue(CommandProperty, value);
        }

        private static void CommandParameterPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var uiElement = o as UIElement;
            var command = GetCommand(uiElement);
            if (command != null)
            {
                // Listeners can then query CanExecute again, whose answer may depend on the new
                // parameter.
                command.RaiseCanExecuteChanged();
            }
        }
        
        #region CommandParameter Options

        public static object GetCommandParameter(UIElement element)
        {
            return element.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(UIElement element, object value)
        {
            element.SetValue(CommandParameterProperty, value);
        }
        
        #endregion 

        #region Command Options

        private static void CommandPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var element = o as UIElement;
            if (element != null)
            {
                // Unhooking before hooking leaves at most one behavior on the element when the
                // command is swapped. Unhooking works from the stored behavior, not from the old
                // command.
                if (e.OldValue != null)
                    UnhookCommand(element, (ICommandEvent)e.OldValue);
                if (e.NewValue != null)
                    HookCommand(element, (ICommandEvent)e.NewValue);
            }
        }


        private static void HookCommand(UIElement element, ICommandEvent command)
        {
            var behavior = BehaviorFactory.GetBehavior(element, command);
            if (behavior != null) {
                behavior.Attach();
                // The behavior is stored only after Attach returns, so a failed Attach records
                // nothing.
                element.SetValue(CommandBehaviorProperty, behavior);
            } else
                throw new Exception("Not defined a Behavior to this UIElement Type!");
        }

        private static void UnhookCommand(UIElement element, ICommandEvent command)
        {
                ICommandBehavior behavior = element.GetValue(CommandBehaviorProperty) as ICommandBehavior;
                // No behavior is stored when the earlier hook threw.
                if (behavior != null)
                    behavior.Detach();
                // With the slot cleared, a second unhook without a hook in between finds null and
                // skips Detach.
                element.ClearValue(CommandBehaviorProperty);
        }
        #endregion
    }
}
