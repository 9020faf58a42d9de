/*
 * Runs a native SQL query and returns each row as a T, filled by NHibernate's alias-to-bean
 * transformer from scalars declared for T's writable public properties. Each such property whose
 * type is in a fixed list is registered as a scalar under its own name, with a matching NHibernate
 * type. The SQL's column aliases must therefore equal the property names. Unlike AddScalarUtil,
 * read-only properties are skipped and nullable short, int and long are also mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Transform;
using NHibernate.Type;
using System.Reflection;

namespace Melvolin.Data.NHibernateAccess
{
    /// <summary>
    /// @MELVOLIN-based library for helpers for database queries
    /// </summary>
    public static class SQLQueryExtensions
    {
        /// <summary>
        /// Returns result of SQLQuery as a list of T (it has the same result as AddScalarUtil&lt;TDTO&gt;),
        /// enhanced for nullable types (converts datetime to DateTime but null values are not reflected by nHibernate).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <returns></returns>
        public static IList<T> ScalarList<T>(this ISQLQuery query)
        {
            // The transformer is set on the caller's query object, which keeps it after this call.
            query.SetResultTransformer(Transformers.AliasToBean(typeof(T)));
            PropertyInfo[] propertyInfos = typeof(T).GetProperties();

            for (int iProperty = 0; iProperty < propertyInfos.Count(); iProperty++)
            {
                // A property without a setter is skipped, so no scalar is declared for it.
                if (propertyInfos[iProperty].CanWrite==false)
                    continue;

               // string and char map to ANSI types, not Unicode ones.
               if (propertyInfos[iProperty].PropertyType == typeof(string))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.AnsiString);
                if (propertyInfos[iProperty].PropertyType == typeof(char))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.AnsiChar);
                if (propertyInfos[iProperty].PropertyType == typeof(bool))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Boolean);
                if (propertyInfos[iProperty].PropertyType == typeof(Byte))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Byte);
                if (propertyInfos[iProperty].PropertyType == typeof(DateTime))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.DateTime);
                if (propertyInfos[iProperty].PropertyType == typeof(decimal))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Decimal);
                if (propertyInfos[iProperty].PropertyType == typeof(double))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Double);
                if (propertyInfos[iProperty].PropertyType == typeof(Guid))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Guid);
                // A nullable integer shares the NHibernate type of its plain form; for example, an
                // int? property Count is declared as Int32 under the alias Count.
                if (propertyInfos[iProperty].PropertyType == typeof(short) || propertyInfos[iProperty].PropertyType == typeof(Int16?))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Int16);
                if (propertyInfos[iProperty].PropertyType == typeof(int) || propertyInfos[iProperty].PropertyType == typeof(Int32?))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Int32);
                if (propertyInfos[iProperty].PropertyType == typeof(long) || propertyInfos[iProperty].PropertyType == typeof(Int64?))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Int64);
                if (propertyInfos[iProperty].PropertyType == typeof(float))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Single);
                if (propertyInfos[iProperty].PropertyType == typeof(TimeSpan))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.TimeSpan);
                // Nullable types outside this list, such as bool? or double?, match no test and
                // are left undeclared.
                if (propertyInfos[iProperty].PropertyType == typeof(DateTime?))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.DateTime);
                if (propertyInfos[iProperty].PropertyType == typeof(decimal?))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Decimal);            
            }

            // Runs with all scalars declared. Example: a T with string Name and DateTime? Created
            // gets Name as AnsiString and Created as DateTime, and each row yields one T.
            return query.List<T>();
        }
    }
}
