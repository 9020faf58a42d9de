/*
 * Links a UIElement to an ICommandEvent. Attach subscribes to the command's CanExecuteChanged and
 * sets the element's IsEnabled from CanExecute, using the element's command parameter; Detach
 * unsubscribes. Subclasses hook an element event that calls ElementExecuteCommand, as
 * ButtonBehavior does with Click on any ButtonBase. Attach and Detach must be paired. Attaching
 * twice subscribes twice, and without Detach the command keeps a reference to the behavior and its
 * element.
 */
using System;
using System.Windows;
using Braradex.Silverlight.ViewModel.Commanding.Contracts;

namespace Braradex.Silverlight.ViewModel.Commanding.Behaviors
{
    /// <summary>
    /// Ties a command to an element: the element is enabled while the command can execute, and
    /// runs it with the element's CommandParameter.
    /// </summary>
    public abstract class CommandBehavior<T> : ICommandBehavior where T : UIElement
    {
        private readonly T element;
        private readonly ICommandEvent command;

        protected CommandBehavior(T element, ICommandEvent command)
        {
            this.element = element;
            this.command = command;
        }

        public T GetElement()
        {
            return element;
        }

        public virtual void Attach()
        {
            command.CanExecuteChanged += OnCanExecuteChanged;
            // Sets IsEnabled at once, so the element shows the command's state before the first
            // CanExecuteChanged arrives.
            SetIsEnabled(element);
        }

        public virtual void Detach()
        {
            command.CanExecuteChanged -= OnCanExecuteChanged;
        }

        protected virtual void SetIsEnabled(T element)
        {
            // The parameter is read at each call, so a CommandParameter changed later is only seen
            // at the next CanExecuteChanged or execution.
            element.IsEnabled = command.CanExecute(Commands.GetCommandParameter(element));
        }

        protected void ElementExecuteCommand(object sender)
        {
            object parameter = Commands.GetCommandParameter(element);
            // CanExecute is checked again before Execute, because the state may have changed since
            // IsEnabled was last set. The sender argument is not used.
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            SetIsEnabled(element);
        }
    }

    /// <summary>
    /// Runs the command when the button is clicked.
    /// </summary>
    public class ButtonBehavior : CommandBehavior<System.Windows.Controls.Primitives.ButtonBase>
    {
        public ButtonBehavior(System.Windows.Controls.Primitives.ButtonBase element, ICommandEvent command)
            : base(element, command)
        {
        }

        public override void Attach()
        {
            base.Attach();
            // Click is hooked after base.Attach, so IsEnabled is already set when the first click
            // can arrive.
            GetElement().Click += OnClick;
        }

        public override void Detach()
        {
            base.Detach();
            GetElement().Click -= OnClick;
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            ElementExecuteCommand(sender);
        }
    }
}
