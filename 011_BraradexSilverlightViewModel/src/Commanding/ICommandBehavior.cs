/*
 * Contract for wiring a command to an element and unwiring it.
 */
namespace Braradex.Silverlight.ViewModel.Commanding
{
    public interface ICommandBehavior
    {
        void Attach();
        void Detach();
    }
}
