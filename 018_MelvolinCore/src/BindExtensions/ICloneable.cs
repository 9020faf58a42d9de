/*
 * Declares a single Clone method whose result is typed as object.
 */
namespace Melvolin.Core.BindExtensions
{
    public interface ICloneable
    {
        object Clone();
    }
}
