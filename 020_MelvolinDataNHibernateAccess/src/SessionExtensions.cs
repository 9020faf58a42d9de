using System.Linq;
using NHibernate;

namespace Melvolin.Data.NHibernateAccess
{
    /// <summary>
    /// @MELVOLIN-based component for accessing data sources with configuration loaded from configuration file
    /// </summary>
    public static class SessionExtensions
    {
        /// <summary>
        /// Builds the paged multi-query on the given session from the builder's settings.
        /// </summary>
        public static SQLPagedMultiQuery CreateSQLPagedQuery(this ISession session, Helpers.SQLPagedMultiQueryBuilder queryBuilder)
        {
            return new SQLPagedMultiQuery(session, queryBuilder);
        }
    }
}
