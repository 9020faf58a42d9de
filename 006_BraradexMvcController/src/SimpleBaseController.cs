/*
 * Controller type that inherits culture setup and session checks unchanged.
 */
namespace Braradex.Mvc.Controller
{
    public class SimpleBaseController : ControllerActionExecutor
    {
    }
}
