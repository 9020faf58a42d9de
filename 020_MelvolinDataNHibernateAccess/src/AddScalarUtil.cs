/*
 * Runs a native SQL query and turns each row into a TDTO through NHibernate's alias-to-bean
 * transformer. The constructor installs the transformer on the query. GetList then reads TDTO's
 * public properties by reflection, registers one typed scalar per property whose type is in a
 * fixed list, and runs the query. Each scalar is named after its property, so the SQL's column
 * aliases must equal TDTO's property names. The static List does both steps in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Type;
using System.Reflection;
using NHibernate.Transform;

namespace Melvolin.Data.NHibernateAccess
{
    //In hibernate we can use addScalar method to add scalar projection to hibernate created SQLQuery and specify the projection type. 
    //It greatly help to reduce the bar size in this scenario because by default all the columns in table are added in result set.
    [Obsolete("Tyr to use instead SQLQuery Extensions ScalarList<T> ")]
    public class AddScalarUtil<TDTO>
    {
        /// <summary>
        /// The query being configured; the constructor changes this object, so the caller's query
        /// carries the transformer as well.
        /// </summary>
        ISQLQuery query;

        public AddScalarUtil(ISQLQuery query)
        {
            this.query = query;
            query.SetResultTransformer(Transformers.AliasToBean(typeof(TDTO)));
        }

        /// <summary>
        /// Each property is tested against every listed type in turn, and at most one test can
        /// match because the types differ. A property of any type not listed, for example int? or
        /// byte[], gets no scalar entry.
        /// </summary>
        public IList<TDTO> GetList()
        {
            PropertyInfo[] propertyInfos = typeof(TDTO).GetProperties();
            for (int iProperty = 0; iProperty < propertyInfos.Count(); iProperty++)
            {
                // string maps to the ANSI string type, not the Unicode one; char likewise maps to
                // AnsiChar.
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
                if (propertyInfos[iProperty].PropertyType == typeof(Int16))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Int16);
                if (propertyInfos[iProperty].PropertyType == typeof(int))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Int32);
                if (propertyInfos[iProperty].PropertyType == typeof(long))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Int64);
                if (propertyInfos[iProperty].PropertyType == typeof(float))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Single);
                if (propertyInfos[iProperty].PropertyType == typeof(TimeSpan))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.TimeSpan);
                // Nullable DateTime and decimal are registered with the same NHibernate types as
                // their plain forms.
                if (propertyInfos[iProperty].PropertyType == typeof(DateTime?))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.DateTime);
                if (propertyInfos[iProperty].PropertyType == typeof(decimal?))
                    query.AddScalar(propertyInfos[iProperty].Name, NHibernateUtil.Decimal);
            }
            // The query runs only after every scalar above has been added, so all of them apply to
            // this execution.
            return query.List<TDTO>();
        }

        /// <summary>
        /// Example: for a TDTO with Id (int) and Name (string), the query gets scalar Id as Int32
        /// and Name as AnsiString before it runs.
        /// </summary>
        public static IList<TDTO> List(ISQLQuery query)
        {
            AddScalarUtil<TDTO> addScalarUtil = new AddScalarUtil<TDTO>(query);
            return  addScalarUtil.GetList();
        }
    }
}
