/*
 * Base MVC controller that sets the thread culture from configuration and checks every action
 * against SessionContext<object>. The constructor applies GetCultureConfig, so each new controller
 * instance resets the culture from the Culture app setting. Before each action, OnActionExecuting
 * asks SessionContext whether the controller and action may run. Allowed actions are recorded with
 * their serialized parameters. Refused or failing actions close the session and redirect to the
 * configured deployment URL. Helper methods build redirects and pick a single validation message.
 */
using Melvolin.Core.Serialization;
using Braradex.Mvc.Security;
using Braradex.Mvc.Security.Config;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;

namespace Braradex.Mvc.Controller
{
    public class ControllerActionExecutor: System.Web.Mvc.Controller
    {
        /// <summary>
        /// Setting this changes both the formatting culture and the UI culture of the current
        /// thread; getting returns only the formatting culture.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                return Thread.CurrentThread.CurrentCulture;
            }
            set
            {
                Thread.CurrentThread.CurrentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
            }
        }

        public CultureInfo GetCultureConfig()
        {
            try
            {
                if (!String.IsNullOrEmpty(WebConfigurationManager.AppSettings["Culture"]))
                {
                    return new CultureInfo(WebConfigurationManager.AppSettings["Culture"]);
                }
                else
                    return Thread.CurrentThread.CurrentCulture;
            }
            catch(Exception)
            {
                // Any failure, such as an unknown culture name in the Culture setting, is replaced
                // by this exception, so the original cause is lost.
                throw new Exception("Set a valid Culture in config file with Key Culture");
            }
        }

        public ControllerActionExecutor()
        {
            Culture = GetCultureConfig();
        }

        /// <summary>
        /// Called before the action method is invoked.
        /// </summary>
        /// <param name="filterContext">Information about the current request and action.</param>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            try
            {

                // Permission is looked up by the controller's ToString text and the action name.
                if (SessionContext<object>.CanExecuteAction(filterContext.Controller.ToString(), filterContext.ActionDescriptor.ActionName))
                {
                    String parametersSerialized = String.Empty;
                    try
                    {
                        parametersSerialized = filterContext.ActionParameters.Count > 0 ?
                                            new GenericContractSerializer().Serialize(filterContext.ActionParameters) : String.Empty;
                    }
                    catch(Exception)
                    {
                        // When serializing the whole parameter dictionary throws, only a parameter
                        // named entity is serialized; without one, the saved record gets an empty
                        // string.
                        parametersSerialized = (filterContext.ActionParameters.ContainsKey("entity"))? new GenericContractSerializer().Serialize(filterContext.ActionParameters["entity"]): String.Empty;
                    }
                    
                    
                    SessionContext<object>.SaveAction(filterContext.Controller.ToString(),
                                                        filterContext.ActionDescriptor.ActionName,
                                                        parametersSerialized);

                    base.OnActionExecuting(filterContext);
                }
                else
                {
                    // A refused action ends the session before the redirect, and
                    // base.OnActionExecuting still runs afterwards.
                    SessionContext<object>.CloseSession();

                    filterContext.HttpContext.Response.Redirect(SessionConfigSection.GetSection().DeploymentUrl);
                    
                    base.OnActionExecuting(filterContext);
                }
            }
            catch(Exception)
            {
                SessionContext<object>.CloseSession();

                filterContext.HttpContext.Response.Redirect(SessionConfigSection.GetSection().DeploymentUrl);
                
                base.OnActionExecuting(filterContext);
            }
            
        }

        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
        }

        public ActionResult RedirectToErrorPage()
        {
            return RedirectToAction("Index", "Error");
        }

        public ActionResult RedirectToLoginPage()
        {
            return RedirectToAction("Index", "Login");
        }

        public String MessageError(ModelStateDictionary modelState)
        {
            // Takes the error collection of the first ModelState entry that has any errors; with
            // no errors anywhere, errors is null and the default message stays.
            var errors = modelState.Values.Where(m => m.Errors.Count() > 0)
                .Select(m => m.Errors).FirstOrDefault();

            string message = "El Formulario no es válido, revise antes de continuar";

            // Only the first error of that entry is returned, so a field with two errors yields
            // just its first message.
            if (errors != null && errors.Count() > 0)
                message = errors[0].ErrorMessage;

            return message;

        }
    }
}
