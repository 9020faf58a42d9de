namespace Braradex.DataAccess.NHibernate
{
    /// <summary>
    /// Data access bound to the fluent-mapped session.
    /// </summary>
    public class DataAccessFluent<T> : DataAccessBaseClass<T> where T : class 
    {
        /// <summary>
        /// Instanciate with Fluent mapping
        /// </summary>
        public DataAccessFluent() : base(true) { }
    }
}
