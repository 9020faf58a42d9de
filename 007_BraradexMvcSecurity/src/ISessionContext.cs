/*
 * Contract for the pluggable session store that SessionContext creates from the configured type
 * name and casts to ISessionContext<object>. SessionContext calls only InitializeSession, the
 * five-argument PersistSessionAction and IsAuthorizedAction.
 */
using System;

namespace Braradex.Mvc.Security
{
    public interface ISessionContext<T>
    {
        void InitializeSession(T UserInfo, string sessionKey);
        void PersistSessionAction(T UserInfo, string sessionKey);
        void DeleteSession(T UserInfo, string sessionKey);
        void CleanTempData(T UserInfo, string sessionKey);
        void PersistSessionAction(string action, string parameters);
        void PersistSessionAction(object userinfo, string SessionKey, string controller, string action, string parameters);
        Boolean IsAuthorizedAction(string controller, string action);
    }
}
