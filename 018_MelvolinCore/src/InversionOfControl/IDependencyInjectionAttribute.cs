/*
 * Attributes implementing this produce an object on demand through GetValue.
 */
namespace Melvolin.Core.InversionOfControl
{
    public interface IDependencyInjectionAttribute
    {
        object GetValue();
    }
}
