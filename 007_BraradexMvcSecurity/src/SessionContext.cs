/*
 * Provides a static facade over the ASP.NET session for a user type T. LoadSessionParams stores
 * the client IP, user agent, start time, session ID and user object under StringsParams keys, then
 * hands the user and key to a persistence object. That object is created anew on every call from
 * the type name in SessionConfigSection. It serves initialization, action logging and
 * authorization checks. The read-only properties read back the same keys and need
 * HttpContext.Current to be present.
 */
using System;
using System.Web.SessionState;
using System.Web;
using Braradex.Mvc.Security.Config;
using Reflection = Melvolin.Core.Reflection.CustomReflection;

namespace Braradex.Mvc.Security
{
    public class SessionContext<T>
    {
        public static void LoadSessionParams(T UserInfo)
        {
            // A null user leaves the session untouched and skips persistence.
            if (UserInfo != null) {
                HttpContext.Current.Session[StringsParams.IPVar] = HttpContext.Current.Request.UserHostAddress;
                HttpContext.Current.Session[StringsParams.Navigator] = HttpContext.Current.Request.UserAgent;
                HttpContext.Current.Session[StringsParams.DateStarted] = System.DateTime.Now;
                // The SessionKey property returns this stored SessionID.
                HttpContext.Current.Session[StringsParams.SessionKey] = HttpContext.Current.Session.SessionID;
                HttpContext.Current.Session[StringsParams.UserInfo] = UserInfo;
                // Must come after the writes above, because InitializeSession reads UserInfo and
                // SessionKey back from the session.
                InitializeSession();
            }
        }

        public static void SetPeriodTag(object PeriodTag)
        {
            HttpContext.Current.Session[StringsParams.PeriodTag] = PeriodTag;
        }

        public static bool CanExecuteAction(string controller, string action){
            // The type name is resolved on every call. The cast throws InvalidCastException unless
            // the created object implements ISessionContext<object>.
            ISessionContext<object> context = (ISessionContext<object>)Reflection.InstanciateObjectFromAssembly(SessionConfigSection.GetSection().PersistSessionType);
            return context.IsAuthorizedAction(controller, action);
        }

        private static void InitializeSession(){
            ISessionContext<object> context = (ISessionContext<object>)Reflection.InstanciateObjectFromAssembly(SessionConfigSection.GetSection().PersistSessionType);
            context.InitializeSession(UserInfo, SessionKey);
        }

        public static void CloseSession(){
           // Clear removes every stored value, including UserInfo, but does not abandon the
           // session itself.
           HttpContext.Current.Session.Clear();
        }

        public static void SaveAction(string controller, string action, string parameters){
            ISessionContext<object> context = (ISessionContext<object>)Reflection.InstanciateObjectFromAssembly(SessionConfigSection.GetSection().PersistSessionType);
            context.PersistSessionAction(UserInfo, SessionKey, controller, action, parameters);
        }
        
        #region "Propiedades Estaticas";

        public static System.Web.SessionState.HttpSessionState CurrentSession
        {
            get { return HttpContext.Current.Session; }
        }
	    

        public static string SessionKey {
            get { return (string)HttpContext.Current.Session[StringsParams.SessionKey]; }
        }

        public static string Navigator {
            get { return (string)HttpContext.Current.Session[StringsParams.Navigator]; }
        }

        public static string IP {
            get { return (string)HttpContext.Current.Session[StringsParams.IPVar]; }
        }

        public static DateTime DateStarted {
            // Unboxing throws NullReferenceException when LoadSessionParams has not run, since
            // nothing is stored under DateStarted.
            get { return (DateTime)HttpContext.Current.Session[StringsParams.DateStarted]; }
        }


        public static T UserInfo {
            // For a value-type T this cast also throws when nothing is stored; for a reference
            // type it yields null.
            get { return (T)HttpContext.Current.Session[StringsParams.UserInfo]; }
        }

        public static object PeriodTag
        {
            get { return HttpContext.Current.Session[StringsParams.PeriodTag]; }
        }

        public static object Tag
        {
            // No method in this class writes Tag, so it stays null unless the key is set
            // elsewhere.
            get { return HttpContext.Current.Session[StringsParams.Tag]; }
        }

        #endregion;

    }
}
