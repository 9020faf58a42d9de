/*
 * NHibernate user type that maps a single string column to an XmlDocument. Reads parse the column
 * text into a new document, and writes store the document's outer XML. Copying, caching and
 * equality all go through that serialized text, so two documents count as equal when their markup
 * strings match.
 */
using System;
using System.Data;
using System.Xml;
using NHibernate.SqlCommand;
using System.Xml.Serialization;
using NHibernate.UserTypes;
using NHibernate.SqlTypes;

namespace Melvolin.Data.NHibernateAccess.CustomTypes
{
    /// <summary>
    /// @MELVOLIN-based components for accessing data sources (NHIBERNATE user types to handle xml columns)
    /// </summary>
    public class XmlType : IUserType
    {

        #region IUserType Members

        public new bool Equals(object x, object y)
        {
            // Two nulls are equal; a null and a document are not.
            if (x == null || y == null) return x == y;

            XmlDocument docx = (XmlDocument)x;
            XmlDocument docy = (XmlDocument)y;

            // Equality compares serialized markup, not references.
            return docy.OuterXml == docx.OuterXml;

        }

        public int GetHashCode(object x)
        {
            return x.GetHashCode();
        }

        public object NullSafeGet(System.Data.Common.DbDataReader rs, string[] names, NHibernate.Engine.ISessionImplementor session, object owner)
        {

            // Only single-column mappings are accepted; any other count, including zero, throws.
            if (names.Length != 1)
                throw new InvalidOperationException("names array has more than one element. can't handle this!");

            XmlDocument doc = new XmlDocument();
            // A value that is not a string, such as DBNull for a null column, gives null rather
            // than an empty document; malformed text makes LoadXml throw.
            string val = rs[names[0]] as string;
            if (val != null)
            {
                doc.LoadXml(val);
                return doc;
            }
            else return null;
        }


        /// <summary>
        /// Null is written as DBNull; otherwise the parameter receives the document's outer XML
        /// string.
        /// </summary>
        public void NullSafeSet(System.Data.Common.DbCommand cmd, object value, int index, NHibernate.Engine.ISessionImplementor session)
        {
            IDbDataParameter parameter = (IDbDataParameter)cmd.Parameters[index];

            if (value == null)
            {
                parameter.Value = DBNull.Value;
            }
            else
                parameter.Value = ((XmlDocument)value).OuterXml;
        }

        /// <summary>
        /// Copies by reparsing the markup, which yields an independent document. Because IsMutable
        /// is true, NHibernate keeps such a copy as its snapshot, so edits to the live document do
        /// not change it.
        /// </summary>
        public object DeepCopy(object value)
        {
            XmlDocument oldDoc = value as XmlDocument;
            if (oldDoc == null) return null;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(oldDoc.OuterXml);
            return doc;
        }

        public object Replace(object original, object target, object owner)
        {
            return DeepCopy(original);
        }

        /// <summary>
        /// Inverse of Disassemble: the cached form is the outer XML string, parsed back into a new
        /// document; anything else yields null.
        /// </summary>
        public object Assemble(object cached, object owner)
        {
            string xml = cached as string;
            if (xml != null)
            {

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                return doc;
            }
            else
            {
                return null;
            }
        }

        public object Disassemble(object value)
        {
            XmlDocument doc = value as XmlDocument;
            if (doc != null)
            {
                return doc.OuterXml;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Declares one string-typed column, matching the single name NullSafeGet accepts; a new
        /// array is built on each call.
        /// </summary>
        public NHibernate.SqlTypes.SqlType[] SqlTypes
        {
            get
            {
                SqlType[] typearray = new SqlType[1];
                typearray[0] = new SqlXmlStringType();

                return typearray;
            }
        }

        public Type ReturnedType
        {
            get { return typeof(XmlDocument); }
        }

        public bool IsMutable
        {
            get { return true; }
        }

        #endregion

    }
}
