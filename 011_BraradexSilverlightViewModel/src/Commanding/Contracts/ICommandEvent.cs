/*
 * Extends ICommand with events for execution, a before-execution step, refusal and completion. It
 * adds methods to raise completion and CanExecuteChanged, plus the IsExpectedExecution flag.
 */
using System;
using System.Windows.Input;
using System.Windows;

namespace Braradex.Silverlight.ViewModel.Commanding.Contracts
{
    public interface ICommandEvent : ICommand
    {
        event EventHandler<EventArgs> CommandExecuted;
        event EventHandler<BeforeExecutedEventArgs> CommandBeforeExecuted;
        event EventHandler<EventArgs> CommandCanNotBeExecuted;

        event EventHandler<CommandCompletedEventArgs> CommandCompleted;
        void OnCommandCompleted();
        void RaiseCanExecuteChanged();

        bool IsExpectedExecution { get; }
    }
}
