/*
 * Declares one operation that closes a window, given a sender object.
 */
namespace Braradex.Silverlight.ContentManager.Modals
{
    public interface IModalDialogPresenter
    {
        void CloseWindow(object sender);
    }
}
