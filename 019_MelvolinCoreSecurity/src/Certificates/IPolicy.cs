/*
 * Contract for a policy object that is run through a single parameterless Execute call.
 */
namespace Melvolin.Core.Security.Certificates
{
    public interface IPolicy
    {
        void Execute();
    }
}
