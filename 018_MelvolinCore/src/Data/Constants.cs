/*
 * Wildcard string shared by the data code, set to a percent sign.
 */
namespace Melvolin.Core.Data
{
    public class Constants
    {
        public static string WILDCARD = "%";
    }
}
