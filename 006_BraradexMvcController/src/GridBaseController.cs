/*
 * Generic grid controller that lists, pages, sorts, creates, edits and deletes entities of T
 * through an IDataModelBase<T> service. The service must be set with SetDataModelService before
 * any action uses it, or the Service getter throws. Successful Create and Edit posts render the
 * saved entity as a one-row GridData partial, and failed validation returns the Edit partial
 * instead. Empty virtual On* hooks let derived controllers fill ViewBag or act around create, edit
 * and delete.
 */
using Braradex.Mvc.DataModel;
using System;
using System.Linq;
using System.Web.Mvc;
namespace Braradex.Mvc.Controller
{
    public class GridBaseController<T> : System.Web.Mvc.Controller where T : new()
    {
        private IDataModelBase<T> service;
        /// <summary>
        /// Throws instead of returning null when no service has been set.
        /// </summary>
        public IDataModelBase<T> Service
        {
            get
            {
                if (service == null)
                    throw new Exception("Service is required please use base.SetDataModelService(IDataModelBase<T> ser)");
                return service;

            }
        }

        public void SetDataModelService(IDataModelBase<T> ser)
        {
            service = ser;
        }

        public ViewResult Index(int start = 0, int itemsPerPage = 20, 
                                string orderBy = "Id", bool desc = false)
        {
            // Index passes only the total count and the paging and sort settings to the view; no
            // rows are fetched here.
            ViewBag.Count = Service.ObtenerTodas().Count();
            ViewBag.Start = start;
            ViewBag.ItemsPerPage = itemsPerPage;
            ViewBag.OrderBy = orderBy;
            ViewBag.Desc = desc;
            return View();
        }

        public ActionResult GridData(int start = 0, int itemsPerPage = 20,
                                        string orderBy = "Id", bool desc = false)
        {
            // The total count, taken before paging, is sent in the X-Total-Row-Count header.
            Response.AppendHeader("X-Total-Row-Count", Service.ObtenerTodas().Count().ToString());

            var registros = Service.ObtenerTodas();
            // Ordered by the orderBy property, descending when desc is set; a name that T lacks
            // keeps the service's order.
            var property = typeof(T).GetProperty(orderBy ?? string.Empty);
            if (property != null)
                registros = (desc ? registros.OrderByDescending(x => property.GetValue(x, null)) : registros.OrderBy(x => property.GetValue(x, null))).ToList();
            // Paging is applied after sorting: start=40 and itemsPerPage=20 return items 41 to 60,
            // or fewer near the end of the list.
            var list = registros.Skip(start).Take(itemsPerPage);
            return PartialView(list);
        }

        public ActionResult RowData(int id)
        {
            var entity = Service.ObtenerPorId(id);
            // Wraps the single entity in an array so the GridData partial, which takes a sequence,
            // renders one row.
            return PartialView("GridData", new T[] { entity });
        }

        public ActionResult Create()
        {
            OnPreCreate(ViewBag);
            return PartialView("Edit");
        }

        [HttpPost]
        public ActionResult Create(T entity)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    Service.Guardar(entity);
                    OnPostCreate();
                    return PartialView("GridData",new T[] {entity});
                }

                return PartialView("Edit", entity);
            }
            catch
            {
                // On an exception, ViewBag is refilled through OnPreCreate and a model error is
                // added before Edit is shown again; the invalid-model path returns Edit without
                // calling OnPreCreate.
                OnPreCreate(ViewBag);
                ModelState.AddModelError("", "Usuario o clave no existe");
                return PartialView("Edit", entity);
            }
        }

        public ActionResult Edit(int id)
        {
            OnPreEdit(ViewBag);
            var entity = Service.ObtenerPorId(id);
            return PartialView(entity);
        }

        [HttpPost]
        public ActionResult Edit(T entity)
        {
            if (ModelState.IsValid)
            {
                Service.Guardar(entity);
                OnPostEdit();
                return PartialView("GridData", new T[] { entity });
            }
            else
                return PartialView(entity);
            
        }

        [HttpPost]
        public void Delete(int id)
        {
            OnPreDelete(ViewBag);
            // Loads the entity by id and passes that object to Eliminar; the void return gives an
            // empty response body.
            Service.Eliminar(Service.ObtenerPorId(id));
            OnPostDelete();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// These hooks do nothing here and exist for derived controllers to override.
        /// </summary>
        public virtual void OnPreListItems(dynamic ViewBag)
        {

        }
        public virtual void OnPostListItems()
        {

        }
        public virtual void OnPreSave(dynamic ViewBag)
        {

        }
        public virtual void OnPostSave()
        {

        }
        
        public virtual void OnPreEdit(dynamic ViewBag)
        {

        }
        public virtual void OnPostEdit()
        {

        }
        public virtual void OnPreDelete(dynamic ViewBag)
        {

        }
        public virtual void OnPostDelete()
        {

        }
        public virtual void OnPreCreate(dynamic ViewBag)
        {

        }
        public virtual void OnPostCreate()
        {

        }
    }
}
