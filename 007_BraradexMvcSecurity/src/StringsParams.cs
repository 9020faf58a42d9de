/*
 * Holds the key names under which SessionContext stores and reads session values. The fields are
 * mutable statics, so changing one redirects both writes and reads.
 */
using System.Web;

namespace Braradex.Mvc.Security
{
    public class StringsParams
    {
        public static string IPVar = "IPVar";
        public static string Navigator = "Navigator";
        public static string DateStarted = "DateStarted";
        public static string SessionKey = "SessionKey";
        public static string UserInfo = "UserInfo";
        public static string PeriodTag = "PeriodTag";
        public static string Tag = "Tag";
    }
}
