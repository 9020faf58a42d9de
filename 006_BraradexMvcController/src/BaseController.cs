/*
 * Provides generic create, read, update and delete actions for one entity type T, both as Razor
 * views and as JSON endpoints for list widgets and dropdowns. Every data operation goes through an
 * IDataModelBase<T> that must be injected with SetDataModelService before any action reads
 * Service. When there is no session key at construction time, the stored login redirect replaces
 * whatever action was requested. Derived controllers customise behaviour through the
 * redirect-action and dropdown fields and through the virtual Pre/Post hooks that run around
 * saving and deleting.
 */
using Reflection = Melvolin.Core.Reflection.CustomReflection;
using Braradex.Mvc.Controller.Contracts;
using Braradex.Mvc.DataModel;
using Braradex.Mvc.DataModel.Lites;
using Braradex.Mvc.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Braradex.Mvc.Controller
{
    public class BaseController<T> : ControllerActionExecutor, IJsonSearchBase where T : new()
    {
        /// <summary>
        /// The redirect-action fields are public strings, so a derived controller can retarget
        /// them, usually in its constructor, before an action returns RedirectToAction.
        /// </summary>
        public string CreatedRedirectAction = "Index";    // Action a donde regresara una vez creado el registro
        public string EditedRedirectAction = "Index";     // Action a donde regresara una vez actualizado el registro
        public string DeletedRedirectAction = "Index";   // Action a donde regresara una vez eliminado el registro
        /// <summary>
        /// These are property names read by reflection on each entity to build dropdown and search
        /// options, so they must match public properties of T.
        /// </summary>
        public string DropDownListIdProp = "Id";
        public string DropdownListStringsProp = "Nombre";
        public Boolean AddEmptyOptionToDropDownList = true;

        /// <summary>
        /// EL constructor base valida que el usuario se encuentre autenticado sino direcciona hacia la pagina de login
        /// la llave de los cookies
        /// </summary>
        public BaseController() {
            // The session is checked once, when the controller is constructed, and the result is
            // kept in loginRedirect for OnActionExecuting to apply.
            if (string.IsNullOrEmpty(SessionContext<object>.SessionKey))
                loginRedirect = RedirectToLoginPage();
        }

        private readonly ActionResult loginRedirect;

        /// <summary>
        /// Sin sesion, la redireccion del constructor hacia el login reemplaza a la accion
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Setting filterContext.Result short-circuits the pipeline, so the requested action
            // body never runs for a user without a session.
            if (loginRedirect != null)
                filterContext.Result = loginRedirect;
            else
                base.OnActionExecuting(filterContext);
        }

        /// <summary>
        /// This stays null until SetDataModelService is called; the Service property turns that
        /// into an explicit exception.
        /// </summary>
        private IDataModelBase<T> service = null;

        public IDataModelBase<T> Service {
            get {
                if (service == null)
                    throw new Exception("Service is required please use base.SetDataModelService(IDataModelBase<T> ser)");

                return service;
            }
        }

        /// <summary>
        /// A derived controller calls this with its data model, typically in its constructor, so
        /// that every later action has a service to use.
        /// </summary>
        public void SetDataModelService(IDataModelBase<T> ser) {
            service = ser;
        }

        #region Metodos Controller
        public virtual ActionResult Index()
        {
            return View();
        }

        public ActionResult Items()
        {
            var registros = Service.ObtenerTodas();
           
            return View(registros.ToList());
        }

        public ActionResult Details(int id)
        {
            var res = Service.ObtenerPorId(id);

            return View(res);
        }
                
        #region HttpGet Crear/Actualizar/Eliminar
        public ActionResult Delete(string ide ="")
        {
            // An empty ide leaves id at 0, which is then passed to ObtenerPorId as is.
            int id = 0;
            if (!string.IsNullOrEmpty(ide))
            {
                var decrypted = WebUtils.Decrypt(ide);
                // The decrypted text must be a decimal integer; anything else makes
                // Convert.ToInt32 throw, and this GET action does not catch it.
                id = Convert.ToInt32(decrypted);
            }

            return View(Service.ObtenerPorId(id));
        }
        #endregion



        #region HttpPost Crear/Actualizar/Eliminar

        /// <summary>
        /// The unused flag parameter gives this overload a signature different from the GET Delete,
        /// which C# requires even though both take ide.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(string ide = "",string flag="")
        {
            int id = 0;
            try
            {
                if (!string.IsNullOrEmpty(ide))
                {
                    var decrypted = WebUtils.Decrypt(ide);
                    id = Convert.ToInt32(decrypted);
                }

                // The hooks run inside the try, so an exception from PreDelete or PostDelete is
                // reported as a model error just like a failed delete.
                PreDelete(ViewBag);
                // The entity is loaded again by id rather than taken from the posted form, so only
                // the encrypted id has to round-trip.
                Service.Eliminar(Service.ObtenerPorId(id));
                PostDelete();
                return RedirectToAction(DeletedRedirectAction);
            }
            catch (Exception e)
            {
                ModelState.AddModelError("DataFormError", e.Message);
                // On failure the record is fetched again to redisplay the confirmation view with
                // the error message; if decryption itself failed, id is still 0.
                return View(Service.ObtenerPorId(id));
            }
        }
        #endregion

        #endregion

        #region HttpGet

        /// <summary>
        /// Si el id es diferente de vacio este regresa el registro y
        /// carga un modelo de datos, sino devuelve la vista con un modelo vacio para Crear
        /// </summary>
        /// <param name="id">id en texto que sea encriptar con el metodo
        /// Braradex.Mvc.Security.WebUtils.Encrypt(String Texto), por defecto es vacio para cargar un formulario vacio </param>
        [HttpGet]
        public ActionResult DataForm(string ide = "")
        {
            int id = 0;
            if (!string.IsNullOrEmpty(ide))
            {
                var decrypted = WebUtils.Decrypt(ide);
                id = Convert.ToInt32(decrypted);
            }
            
            //recibe id 0 se muestra el formulario vacio
            if (id == 0)
                return View(default(T) != null ? default(T) : new T());                
            else
                return View(Service.ObtenerPorId(id));
        }

        #endregion

        #region HttpPost

        /// <summary>
        /// Si el modelo es valido crea o actualiza el registro mediante el servicio
        /// sino devuelve la misma vista con el modelo que se envio y los errores correspondientes
        /// </summary>
        /// <param name="entity">Entidad a guardar T</param>
        /// <returns>Redirecciona en caso de que el registro sea guardado, sino muestra el formulario</returns>
        [HttpPost]
        public ActionResult DataForm(T entity)  
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // After a successful save, both new and existing records redirect to
                    // EditedRedirectAction, since Guardar handles both cases.
                    PreSave(ViewBag);
                    Service.Guardar(entity);
                    PostSave();
                    return RedirectToAction(EditedRedirectAction);
                }
                else 
                {
                    // Besides the per-field errors, the summary from MessageError is added under
                    // the DataFormError key, and the posted entity is returned so the user's input
                    // is kept.
                    ModelState.AddModelError("DataFormError", MessageError(ModelState));
                    return View(entity);
                }
            }
            catch (Exception e)
            {
                ModelState.AddModelError("DataFormError", e.Message);
                return View(entity);
            }
        }

        #endregion

        #region Lista JQuery
        public ActionResult PagingAndSorting()
        {
            return View();
        }        
        #endregion

        #region PagedList and FilterList

        public ActionResult FilterList()
        {
            return View();
        }  

        [HttpPost]
        public JsonResult JSONPagedList(int jtStartIndex = 0, int jtPageSize = 0, string jtSorting = null)
        {
            try
            {
                // Each call is delayed by 200 milliseconds before the data is queried.
                System.Threading.Thread.Sleep(200);
                // ObtenerTodas is called once to get the total and a second time to get the page.
                var count = service.ObtenerTodas().Count();
                var items = service.ObtenerTodas().Skip(jtStartIndex).Take(jtPageSize).ToList();
                return Json(new { Result = "OK", Records = items, TotalRecordCount = count });
            }
            catch (Exception ex)
            {
                return Json(new { Result = "ERROR", Message = ex.Message });
            }
        }

        [HttpPost]
        public JsonResult JSONPagedListByFilter(string filter = "", int jtStartIndex = 0, int jtPageSize = 0, string jtSorting = null)
        {
            try
            {
                //consulta en la bd
                var filtered = service.BuscarPorFiltro(filter);
                
                //Descarta los elementos por el numero de pagina
                var items = filtered.Skip(jtStartIndex).Take(jtPageSize).ToList();

                //retorna el numero de elementos encontrados  mas los elementos
                return Json(new { Result = "OK", Records = items, TotalRecordCount = filtered.Count() });

            }
            catch (Exception ex)
            {
                    return Json(new { Result = "ERROR", Message = ex.Message });
            }
        }

        [HttpPost]
        public JsonResult JSONGetElementsForDropDownList()
        {
            try
            {
                var keyValueList = new List<KeyValueLite>();
                try
                {
                    // Every entity becomes a text/value pair; if a configured property is missing
                    // or its value is null, the exception sends control to the catch below, which
                    // uses the fallback list instead.
                    keyValueList =  Service.ObtenerTodas().Select(
                    c => new KeyValueLite(){
                        DisplayText = Utils.GetPropertiesValues(c,DropdownListStringsProp),
                        Value = Reflection.GetValue(c,DropDownListIdProp).ToString()
                        }).ToList();

                    if (keyValueList == null)
                        if (AddEmptyOptionToDropDownList)
                        {
                            keyValueList = new List<KeyValueLite>();
                            keyValueList.Add(new KeyValueLite()
                            {
                                DisplayText = "Ninguno",
                                Value = "0"
                            });
                        }
                    // A "Ninguno" option with value 0 is placed first when enabled, so a selection
                    // of 0 means no choice was made.
                    if (AddEmptyOptionToDropDownList)
                    {
                        keyValueList.Insert(0,new KeyValueLite()
                        {
                            DisplayText = "Ninguno",
                            Value = "0"
                        });
                    }
                }
                catch
                {
                    //Dropdown List from function GetElementsForDropdownList
                    keyValueList = GetElementsForDropdownList();
                }


                // The JSON wraps the list in Options, next to Result, which is the shape the
                // dropdown client reads.
                return Json(new { Result = "OK", Options = keyValueList });
            }
            catch (Exception ex)
            {
                return Json(new { Result = "ERROR", Message = ex.Message });
            }
        }

        /// <summary>
        /// Esta función se debe implementar para proporcionar la lista de elementos del select
        /// cuando la función JSONGetElementsForDropDownList() no puede regresar todos los elementos.
        /// </summary>
        public virtual List<KeyValueLite> GetElementsForDropdownList() {
            // When not overridden, an empty list is returned, so a failed projection yields an OK
            // response with no options.
            return new List<KeyValueLite>();
        }

        #endregion

        #region Manejo de lista en JQuery - CRUD
        [HttpPost]
        public JsonResult JSONList()
        {
            try
            {
                System.Threading.Thread.Sleep(200);
                var registros = Service.ObtenerTodas();                
                // The whole set is returned without paging, so this suits only small tables.
                return Json(new { Result = "OK", Records = registros });
            }
            catch (Exception ex)
            {
                return Json(new { Result = "ERROR", Message = ex.Message });
            }
        }

        [HttpPost]
        public JsonResult JSONDelete(T entity)
        {
            try
            {
                Service.Eliminar(entity);
                return Json(new { Result = "OK" });
            }
            catch (Exception ex)
            {
                return Json(new { Result = "ERROR", Message = ex.Message });
            }
        }

        [HttpPost]
        public JsonResult JSONUpdate(T entity)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { Result = "ERROR", Message = MessageError(ModelState) });
                }                
                // Guardar's return value is discarded here, while JSONCreate returns it as Record
                // so the client can show the stored row.
                Service.Guardar(entity);
                return Json(new { Result = "OK" });
            }
            catch (Exception ex)
            {
                return Json(new { Result = "ERROR", Message = ex.Message });
            }
        }

        [HttpPost]
        public JsonResult JSONCreate(T entity)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                   // Validation errors are sent back as one message in the same ERROR shape that
                   // exceptions use, so the client handles both alike.
                   return Json(new { Result = "ERROR", Message = MessageError(ModelState) });
                }
                var res = Service.Guardar(entity);

                return Json(new { Result = "OK", Record = res });
                
            }
            catch (Exception ex)
            {
                return Json(new { Result = "ERROR", Message = ex.Message });
            }
        }

        #endregion


        #region Eventos
        //eventos para que puedan ser operados en el controlador
        public virtual void PreListItems(dynamic ViewBag) { }
        public virtual void PostListItems() { }
        /// <summary>
        /// Pre hooks receive the ViewBag so a derived controller can set view data before the
        /// service call.
        /// </summary>
        public virtual void PreSave(dynamic ViewBag) { }
        public virtual void PostSave() { }
        public virtual void PreDelete(dynamic ViewBag) { }
        public virtual void PostDelete() { }
        #endregion


        #region IJsonSearchBase
        public virtual JsonResult SearchByFilter(string query)
        {


            var found = service.BuscarPorFiltro(query);

            // The same reflected properties as the dropdown endpoint produce Text/Value pairs, but
            // with no empty option and no Result wrapper.
            var options = found.Select(c => new { Text = Utils.GetPropertiesValues(c, DropdownListStringsProp), Value = Reflection.GetValue(c,DropDownListIdProp).ToString() }).ToList();

            // AllowGet is needed because MVC blocks JSON responses to GET requests by default, and
            // this search may be called by GET.
            return Json(options, JsonRequestBehavior.AllowGet);

        }
        #endregion

    }
}
