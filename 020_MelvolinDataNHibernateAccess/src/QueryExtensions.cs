/*
 * Extension methods for NHibernate queries. Nullable int and DateTime setters, by position or by
 * name, bind a typed null when there is no value and return the query for chaining. A further
 * helper maps rows onto objects by column position.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Transform;
using NHibernate.Type;

namespace Melvolin.Data.NHibernateAccess
{
    /// <summary>
    /// @MELVOLIN-based library for helpers for database queries
    /// </summary>
    public static class QueryExtensions
    {
        public static IQuery SetInt32(this IQuery query, int position, int? val)
        {
            if (val.HasValue)
            {
                query.SetInt32(position, val.Value);
            }
            else
            {
                // Without a value, the parameter is bound as null with an explicit Int32 type,
                // since there is nothing to infer it from; the DateTime overloads do the same with
                // DateTime.
                query.SetParameter(position, null, NHibernate.NHibernateUtil.Int32);
            }
            return query;
        }

        public static IQuery SetInt32(this IQuery query, string name, int? val)
        {
            if (val.HasValue)
            {
                query.SetInt32(name, val.Value);
            }
            else
            {
                query.SetParameter(name, null, NHibernate.NHibernateUtil.Int32);
            }
            return query;
        }

        public static IQuery SetDateTime(this IQuery query, int position, DateTime? val)
        {
            if (val.HasValue)
            {
                query.SetDateTime(position, val.Value);
            }
            else
            {
                query.SetParameter(position, null, NHibernate.NHibernateUtil.DateTime);
            }
            return query;
        }

        public static IQuery SetDateTime(this IQuery query, string name, DateTime? val)
        {
            if (val.HasValue)
            {
                query.SetDateTime(name, val.Value);
            }
            else
            {
                query.SetParameter(name, null, NHibernate.NHibernateUtil.DateTime);
            }
            return query;
        }

        /// <summary>
        /// Column values go to T's members in alias-list order through
        /// AliasToBeanResultTransformer. Example: "Id,Name" puts column 0 in Id and column 1 in
        /// Name, whatever the columns are called.
        /// </summary>
        public static IList<T> BeanResultList<T>(this IQuery query, string commaSeparatedAliases)
        {
            AliasToBeanResultTransformer transformer = new AliasToBeanResultTransformer(typeof(T), commaSeparatedAliases);
            return query.SetResultTransformer(transformer)
                .List<T>();
        }

    }
}
