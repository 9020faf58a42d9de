/*
 * Defines two NHibernate SQL type descriptors, one for the database XML type and one for a string
 * column.
 */
using System;
using System.Data;
using NHibernate.SqlTypes;


namespace Melvolin.Data.NHibernateAccess.CustomTypes
{
    public class SqlXmlType : SqlType
    {
        public SqlXmlType()
            : base(DbType.Xml)
        { }
    }


    public class SqlXmlStringType : SqlType
    {
        public SqlXmlStringType()
            : base(DbType.String)
        { }
    }


} 
