/*
 * Splits a type string of the form "Class, Assembly" into a class name, an assembly name and a
 * file name built from the assembly name. Setting FullName parses it at once, and the three parts
 * have internal setters that only the parse uses.
 */
using System;
using System.Linq;

namespace Melvolin.Core.Reflection
{
    public class TypeFullName
    {
        private string fullName;
        private string assemblyName;
        private string className;
        private string assemblyFileName;


        /// <summary>
        /// Leaves every part null, because nothing is parsed until FullName is set.
        /// </summary>
        public TypeFullName()
        {
            
        }

        public TypeFullName(string fullName)
        {
            FullName = fullName;
        }


        public string FullName
        {
            get
            {
                // A null value reads as empty, so assigning null leads the parse to throw.
                if (fullName == null)
                    fullName = string.Empty;

                return fullName;
            }
            set
            {
                fullName = value;
                // Parsing is tied to the setter, so the parts never lag behind a newly assigned
                // name.
                ParseFullName();
            }
        }

        protected void ParseFullName()
        {
            char[] caracteresSeparacion = { ',' };

            var arrayFullName = FullName.Split(caracteresSeparacion);
            // A string with no comma stops here. Parts after the second one, such as a version,
            // are ignored.
            if (arrayFullName.Count() == 1)
                throw new IndexOutOfRangeException("full name has a bad formatting, expecting ',' ");

            // "My.Data.Order, My.Data" gives ClassName "My.Data.Order", AssemblyName "My.Data" and
            // AssemblyFileName "My.Data.dll". Only the assembly part is trimmed.
            ClassName = arrayFullName[0];
            AssemblyName = arrayFullName[1].Trim();
            AssemblyFileName = AssemblyName + ".dll";
        }

        public string AssemblyName
        {
            get { return assemblyName; }
            internal set { assemblyName = value; }
        }
        /// <summary>
        /// Read only property, assigned by FullName property value
        /// </summary>
        public string ClassName
        {
            get { return className; }
            internal set { className = value; }
        }

        /// <summary>
        /// Read only property, assigned by FullName property value, AssemblyName + .dll
        /// </summary>
        public string AssemblyFileName
        {
            get { return assemblyFileName; }
            internal set { assemblyFileName = value; }
        }
    }
}
