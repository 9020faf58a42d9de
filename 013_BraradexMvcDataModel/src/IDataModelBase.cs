using System.Collections.Generic;

namespace Braradex.Mvc.DataModel
{
    public interface IDataModelBase<T>
    {
        T Guardar(T entidad);
        void Eliminar(T entidad);
        /// <summary>
        /// The id is typed object, so a wrong key type still compiles.
        /// </summary>
        T ObtenerPorId(object id);
        List<T> ObtenerTodas();
        List<T> BuscarPorFiltro(string filtro);
    }
}
