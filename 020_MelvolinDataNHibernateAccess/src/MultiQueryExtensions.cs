/*
 * Extension methods for NHibernate multi-queries. One reads a two-query result into a pager. The
 * others bind nullable int and DateTime parameters, sending a typed null when there is no value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Type;
using System.Collections;
using Melvolin.Core.Data;

namespace Melvolin.Data.NHibernateAccess
{
    /// <summary>
    /// @MELVOLIN-based library for helpers for database queries
    /// </summary>
    public static class MultiQueryExtensions
    {
        [System.ComponentModel.Description("The result is based on positional object[], last query should be for COUNT(*)")]
        public static BasePager<T> BasePagerResult<T>(this IMultiQuery multiQuery)
        {
           IList result = multiQuery.List();
           List<T> items = ((IList)result[0]).Cast<T>().ToList();
           int count = Convert.ToInt32(((IList)result[1])[0]);

           BasePager<T> pager = new BasePager<T>();
           pager.Count = count;
           pager.Items = items;
         
            return pager; 
        }

        public static IMultiQuery SetInt32(this IMultiQuery multiQuery, string name, int? val)
        {
            if (val.HasValue)
            {
                multiQuery.SetInt32(name, val.Value);
            }
            else
            {
                // The null is bound with an explicit Int32 type because there is no value to infer
                // a type from.
                multiQuery.SetParameter(name, null, NHibernate.NHibernateUtil.Int32);
            }
            return multiQuery;
        }

        public static IMultiQuery SetDateTime(this IMultiQuery multiQuery, string name, DateTime? val)
        {
            if (val.HasValue)
            {
                multiQuery.SetDateTime(name, val.Value);
            }
            else
            {
                multiQuery.SetParameter(name, null, NHibernate.NHibernateUtil.DateTime);
            }
            return multiQuery;
        }

    }
}
