using Braradex.DataAccess.NHibernate.Session;

namespace Braradex.DataAccess.NHibernate
{
    /// <summary>
    /// Basic data access functions with transaction management
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DataAccessBasic<T> : DataAccessBaseClass<T> where T : class 
    {
        /// <summary>
        /// Uses the default session through the parameterless base constructor.
        /// </summary>
        public DataAccessBasic() : base() { }
    }
}
