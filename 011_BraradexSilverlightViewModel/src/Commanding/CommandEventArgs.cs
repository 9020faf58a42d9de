using System;

namespace Braradex.Silverlight.ViewModel.Commanding
{
    /// <summary>
    /// Raised by an ICommandEvent before it executes.
    /// </summary>
    public class BeforeExecutedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Raised by an ICommandEvent once its execution has completed.
    /// </summary>
    public class CommandCompletedEventArgs : EventArgs
    {
    }
}
