/*
 * Sets up a small MVC site over an in-memory product list. Routes send the root URL and /Login to
 * LoginController, whose Index loads the session for a user and redirects to the products pages.
 * ProductsController and GridController get their data through ProductService.
 * MemorySessionContext decides which actions are authorized and logs actions to a shared list,
 * which the controllers also write to and Log prints. Every access to the shared product and log
 * lists locks that list, since the lists are shared by all requests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using Braradex.Mvc.Controller;
using Braradex.Mvc.DataModel;
using Braradex.Mvc.Security;

namespace MvcSite
{
    public class MvcApplication : System.Web.HttpApplication
    {
        /// <summary>
        /// Login is mapped before Default because routes match in order. The default route also
        /// sends the root URL to Login/Index.
        /// </summary>
        protected void Application_Start()
        {
            // The login page keeps its own path, /Login, as deploymentUrl names it.
            RouteTable.Routes.MapRoute("Login", "Login/{action}", new { controller = "Login", action = "Index" });
            // For example, /Products/Index/2 gives controller Products, action Index and id 2; the
            // id may be left out.
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Login", action = "Index", id = UrlParameter.Optional });
        }
    }

    public class Product
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public decimal Precio { get; set; }
    }

    /// <summary>
    /// The products, kept in memory for the life of the site.
    /// </summary>
    public class ProductService : IDataModelBase<Product>
    {
        /// <summary>
        /// Static, so all requests and both controllers share one list; each method locks it before
        /// reading or changing it.
        /// </summary>
        private static readonly List<Product> products = new List<Product>
        {
            new Product { Id = 1, Nombre = "Pen", Precio = 1.5m },
            new Product { Id = 2, Nombre = "Notebook", Precio = 3m },
            new Product { Id = 3, Nombre = "Pencil", Precio = 0.5m }
        };

        /// <summary>
        /// Saves by replacing. A non-zero Id removes any stored product with that Id, and the
        /// entity is then added at the end. An Id of 0 gets one more than the highest stored Id, or
        /// 1 when the list is empty; with ids 1, 2 and 3 stored, a new product gets 4. A non-zero
        /// Id that is not yet stored is simply added under that Id.
        /// </summary>
        public Product Guardar(Product entidad)
        {
            lock (products)
            {
                // The entidad.Id != 0 test keeps a new product from removing stored entries whose
                // Id is 0.
                products.RemoveAll(p => p.Id == entidad.Id && entidad.Id != 0);
                if (entidad.Id == 0)
                    entidad.Id = products.Count == 0 ? 1 : products.Max(p => p.Id) + 1;
                // Stores the caller's own instance, so later changes the caller makes to it change
                // the stored product.
                products.Add(entidad);
                return entidad;
            }
        }

        /// <summary>
        /// Removes every stored product with the same Id; an unknown Id removes nothing.
        /// </summary>
        public void Eliminar(Product entidad) { lock (products) products.RemoveAll(p => p.Id == entidad.Id); }

        // An id that is not found, such as the 0 that the base controller uses when it has none,
        // gives an empty product, as DataForm's empty form.
        public Product ObtenerPorId(object Id) { lock (products) return products.FirstOrDefault(p => p.Id == System.Convert.ToInt32(Id)) ?? new Product(); }

        /// <summary>
        /// Returns a new sorted list, so callers can enumerate or change it without holding the
        /// lock.
        /// </summary>
        public List<Product> ObtenerTodas() { lock (products) return products.OrderBy(p => p.Id).ToList(); }

        /// <summary>
        /// The match is case-sensitive, and a null filter matches every product. It filters the
        /// copy that ObtenerTodas takes under the lock.
        /// </summary>
        public List<Product> BuscarPorFiltro(string filtro) { return ObtenerTodas().Where(p => p.Nombre.Contains(filtro ?? "")).ToList(); }
    }

    /// <summary>
    /// The session's persist type: authorizes every action but Products/Secret and keeps a log of
    /// the actions run.
    /// </summary>
    public class MemorySessionContext : ISessionContext<object>
    {
        /// <summary>
        /// Shared by all sessions and controllers, and each writer locks the list itself.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// Only InitializeSession and the five-argument PersistSessionAction add to the log; the
        /// other members do nothing.
        /// </summary>
        public void InitializeSession(object UserInfo, string sessionKey) { lock (Log) Log.Add("session of " + UserInfo); }
        public void PersistSessionAction(object UserInfo, string sessionKey) { }
        public void DeleteSession(object UserInfo, string sessionKey) { }
        public void CleanTempData(object UserInfo, string sessionKey) { }
        public void PersistSessionAction(string action, string parameters) { }
        public void PersistSessionAction(object userinfo, string SessionKey, string controller, string action, string parameters)
        {
            lock (Log) Log.Add(controller + "." + action + " " + parameters);
        }
        /// <summary>
        /// Any action named Secret is refused, whatever the controller.
        /// </summary>
        public bool IsAuthorizedAction(string controller, string action) { return action != "Secret"; }
    }

    public class LoginController : Controller
    {
        public ActionResult Index(string user = "demo")
        {
            // With no user in the request, the session is loaded for demo.
            SessionContext<object>.LoadSessionParams(user);
            return RedirectToAction("Index", "Products");
        }

        public ActionResult Logout()
        {
            SessionContext<object>.CloseSession();
            return Content("closed");
        }
    }

    public class ProductsController : BaseController<Product>
    {
        public ProductsController()
        {
            // The service is set in the constructor, so it is in place before any action of the
            // base controller runs.
            SetDataModelService(new ProductService());
        }

        /// <summary>
        /// MemorySessionContext.IsAuthorizedAction refuses this action by its name.
        /// </summary>
        public ActionResult Secret() { return Content("never shown"); }

        /// <summary>
        /// Writes under the same lock that MemorySessionContext uses for its own entries.
        /// </summary>
        public override void PostDelete() { lock (MemorySessionContext.Log) MemorySessionContext.Log.Add("product deleted"); }

        /// <summary>
        /// Reads the log under its lock and returns the entries as plain text, one per line.
        /// </summary>
        public ActionResult Log() { lock (MemorySessionContext.Log) return Content(string.Join("\n", MemorySessionContext.Log), "text/plain"); }

        /// <summary>
        /// Prints SessionContext's UserInfo and SessionKey, separated by a space.
        /// </summary>
        public ActionResult Who() { return Content(SessionContext<object>.UserInfo + " " + SessionContext<object>.SessionKey, "text/plain"); }
    }

    public class GridController : GridBaseController<Product>
    {
        public GridController()
        {
            // Uses the same product list as ProductsController, because ProductService's list is
            // static.
            SetDataModelService(new ProductService());
        }

        /// <summary>
        /// Like the edit and delete hooks below, this logs under the Log lock.
        /// </summary>
        public override void OnPostCreate() { lock (MemorySessionContext.Log) MemorySessionContext.Log.Add("grid row created"); }

        public override void OnPostEdit() { lock (MemorySessionContext.Log) MemorySessionContext.Log.Add("grid row edited"); }

        public override void OnPostDelete() { lock (MemorySessionContext.Log) MemorySessionContext.Log.Add("grid row deleted"); }
    }
}
