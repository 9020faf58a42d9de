/*
 * Holds one method, SetTrustedModules, whose body does nothing when called.
 */
using System.Security.Permissions;
using System.Security;
using System.Security.Policy;
using Microsoft.Reporting.WebForms;

namespace Braradex.Reporting
{
    public class TrustedModules
    {
        public void SetTrustedModules()
        {
        }
    }
}
