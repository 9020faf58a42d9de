/*
 * Adds two extension methods over NHibernate queries. ListBeanTransformer runs a native SQL query
 * into instances of T, declaring a typed scalar for each writable property whose type it maps, so
 * each result column is set on the property of the same name. DoDataPager reads a multi-query
 * whose first query returns the page items and whose second returns the total row count, and puts
 * both into a BasePager.
 */
using Melvolin.Core.Data;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Braradex.DataAccess.NHibernate.Extensions
{
    public static class SQLQuery
    {
        public static IList<T> ListBeanTransformer<T>(this ISQLQuery query)
        {
            // AliasToBean sets each property from the result column with the same alias, so column
            // aliases must match property names.
            query.SetResultTransformer(Transformers.AliasToBean(typeof(T)));

            PropertyInfo[] properties = typeof(T).GetProperties();
            // Read-only properties are skipped. A writable property whose type matches none of the
            // checks below gets no scalar.
            for (int i = 0; i < properties.Count(); i++)
            {
                if (!properties[i].CanWrite)
                    continue;
                // Example: a writable property int? Age falls into the Int32 check below and adds
                // AddScalar("Age", Int32). Once any scalar is declared, NHibernate returns only
                // the declared columns.
                if (properties[i].PropertyType == typeof(string))
                    query.AddScalar(properties[i].Name, NHibernateUtil.AnsiString);
                if (properties[i].PropertyType == typeof(char))
                    query.AddScalar(properties[i].Name, NHibernateUtil.AnsiChar);
                if (properties[i].PropertyType == typeof(bool))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Boolean);
                if (properties[i].PropertyType == typeof(byte))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Byte);
                if (properties[i].PropertyType == typeof(DateTime))
                    query.AddScalar(properties[i].Name, NHibernateUtil.DateTime);
                if (properties[i].PropertyType == typeof(decimal))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Decimal);
                if (properties[i].PropertyType == typeof(double))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Double);
                if (properties[i].PropertyType == typeof(float))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Single);
                if (properties[i].PropertyType == typeof(Guid))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Guid);
                if (properties[i].PropertyType == typeof(Int16) || properties[i].PropertyType == typeof(Int16?))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Int16);
                if (properties[i].PropertyType == typeof(Int32) || properties[i].PropertyType == typeof(Int32?))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Int32);
                if (properties[i].PropertyType == typeof(Int64) || properties[i].PropertyType == typeof(Int64?))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Int64);
                if (properties[i].PropertyType == typeof(float))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Single);
                if (properties[i].PropertyType == typeof(TimeSpan))
                    query.AddScalar(properties[i].Name, NHibernateUtil.TimeSpan);
                if (properties[i].PropertyType == typeof(DateTime?))
                    query.AddScalar(properties[i].Name, NHibernateUtil.DateTime);
                if (properties[i].PropertyType == typeof(decimal?))
                    query.AddScalar(properties[i].Name, NHibernateUtil.Decimal);
            }

            // The query runs only here, after the transformer and all scalars are set.
            return query.List<T>();
        }

        public static BasePager<T> DoDataPager<T>(this IMultiQuery multiquery)
        {
            // The outer list holds one result list per query, in the order the queries were added.
            IList queryResults = multiquery.List();
            List<T> outputs = ((IList)queryResults[0]).Cast<T>().ToList();
            // Takes the first row of the second query's result as the total. For example, a count
            // that comes back as 42L becomes 42, while a count above Int32.MaxValue makes
            // Convert.ToInt32 throw an OverflowException.
            int totalCount = Convert.ToInt32(((IList)queryResults[1])[0]);
            BasePager<T> pager = new BasePager<T>() { Items = outputs, Count = totalCount };
            return pager;
        }
    }
}
