using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melvolin.Core.Reflection
{
    public static class CustomReflection
    {
        /// <summary>
        /// Execute a custom method.
        /// </summary>
        /// <param name="source">Object containing the custom method</param>
        /// <param name="param">value to pass on the method parameter</param>
        /// <param name="methodName">Method name</param>
        /// <returns>Custom Method object return</returns>
        public static object ExecuteMethod(object source, object param, string methodName)
        {
            // A null param means no arguments, so only parameterless methods match; null cannot be
            // passed as a single argument through this overload.
            object[] paramValues = null;
            if (param != null)
            {
                paramValues = new object[] { param };
            }
            return ExecuteMethodParams(source, paramValues, methodName);
        }

        /// <summary>
        /// Execute a custom method.
        /// </summary>
        /// <param name="source">Object containing the custom method</param>
        /// <param name="parameters">Object parameters array</param>
        /// <param name="methodName">Method name</param>
        /// <returns>Custom Method object return</returns>
        public static object ExecuteMethodParams(object source, object[] parameters, string methodName)
        {
            // GetMethod by name alone throws AmbiguousMatchException when the method is
            // overloaded, and it sees public members only.
            var method = source.GetType().GetMethod(methodName);
            if (method == null) throw new NotSupportedException("ManagedMethod: Couldn't find method " + methodName);

            return method.Invoke(source, parameters);
        }

        /// <summary>
        /// Instaciate an object based on the class name.
        /// </summary>
        /// <param name="className">Class name (with full namespace)</param>
        /// <returns>Object instance</returns>
        public static object InstanciateObject(string className)
        {
            // Type.GetType finds a plain class name only in this assembly or mscorlib, so the
            // loaded assemblies are searched next; an unknown name leaves type null and the next
            // line throws outside the try.
            Type type = Type.GetType(className) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            object obj;
            try
            {
                // Only e.Message is kept; the original exception type and stack are dropped.
                obj = type.Assembly.CreateInstance(className);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(e.Message);
            }
            return obj;
        }

        /// <summary>
        /// Instaciate an object based on the class name.
        /// </summary>
        /// <param name="className">Class name (with full namespace)</param>
        /// <param name="assemblyName">Assembly name</param>
        /// <returns>Object instance</returns>
        public static object InstanciateObjectFromAssembly(string className, string assemblyName)
        {
            object obj;
            try
            {
                // Both names are trimmed so "Ns.Class, Assembly" splits cleanly. CreateInstance
                // returns null when the class is not in the assembly.
                obj = Assembly.Load(assemblyName.Trim()).CreateInstance(className.Trim());
            }
            catch (Exception ex)
            {
                // Rethrows the inner exception, for example a constructor failure, so callers see
                // the real cause and not its wrapper.
                if (ex.InnerException != null) throw ex.InnerException;

                throw;
            }
            return obj;
        }


        /// <summary>
        /// Instaciate an object based on the class name and the assembly name
        /// </summary>
        /// <param name="classAssemblyName">Class name and assembly name separated by a comma</param>
        /// <returns>Object instance</returns>
        public static object InstanciateObjectFromAssembly(string classAssemblyName)
        {
            // Expects "Ns.Class,Assembly". Only the first two parts are used, so version or
            // culture tokens after a further comma are ignored.
            var parts = classAssemblyName.Split(',');
            // Text with no comma throws here; an empty assembly part still goes on to
            // Assembly.Load.
            if (parts.Count() == 1) throw new IndexOutOfRangeException();

            var className = parts[0];
            var assemblyName = parts[1];

            return InstanciateObjectFromAssembly(className, assemblyName);
        }

        /// <summary>
        /// Return the property info based on a property name.
        /// </summary>
        /// <param name="source">Object with the property you are searching for</param>
        /// <param name="propertyName">Property name</param>
        /// <returns>Property information object</returns>
        public static PropertyInfo GetProperty(object source, string propertyName)
        {
            return source.GetType().GetProperty(propertyName);
        }

        /// <summary>
        /// Get value of a property.
        /// </summary>
        /// <param name="source">Object that contains the value of the property</param>
        /// <param name="propertyName">Name of the property</param>
        /// <returns>Value of the property</returns>
        public static object GetValue(object source, string propertyName)
        {
            // Throws NullReferenceException when the property does not exist, since GetProperty
            // returns null.
            return GetProperty(source, propertyName).GetValue(source, null);
        }

        /// <summary>
        /// Verifies if the object contains the property.
        /// </summary>
        /// <param name="source">Object to check</param>
        /// <param name="propertyName">Name of the property</param>
        /// <returns>True if the object has a property with the given name</returns>
        public static bool HasProperty(object source, string propertyName)
        {
            // Comparison is ordinal and case-sensitive over public properties.
            return source.GetType().GetProperties().Any(p => p.Name.Equals(propertyName));
        }

        /// <summary>
        /// Set a value to a given property in the object.
        /// </summary>
        /// <param name="targetObject">Object containing the property</param>
        /// <param name="propertyName">Name of the property</param>
        /// <param name="value">Value to be set</param>
        /// <exception cref="InvalidCastException">Error raised when value and property type are different</exception>
        public static void SetValue(object targetObject, string propertyName, object value)
        {
            // An unknown property name is silently ignored.
            var info = targetObject.GetType().GetProperty(propertyName);
            if (info != null)
            {
                try
                {
                    info.SetValue(targetObject, value, null);
                }
                catch (Exception ex)
                {
                    // Any setter failure is reported as InvalidCastException, including exceptions
                    // thrown inside the setter itself.
                    throw new InvalidCastException("Custom Reflection error: ", ex);
                }
            }
        }

        /// <summary>
        /// Get Enum value from some enum and converts in a IEnum Handler object
        /// </summary>
        /// <param name="enumType">type of the enum</param>
        /// <param name="enumValue">enum value in int</param>
        /// <returns>Enum item of the IEnum type</returns>
        [Obsolete]
        public static TIEnumHandler GetEnumHandler<TIEnumHandler>(Type enumType, int enumValue)
        {
            List<TIEnumHandler> enumValues = GetEnumValues<TIEnumHandler>(enumType);
            // Returns default(TIEnumHandler) when no member has that numeric value.
            return enumValues.FirstOrDefault(item => (((IEnumHandler)item).EnumId == enumValue));
        }

        /// <summary>
        /// Get All Values of a enum object and converts in a iEnum handler object
        /// </summary>
        /// <typeparam name="TIEnumHandler">type of the iEnum</typeparam>
        /// <param name="enumType">type of the enum</param>
        /// <returns>List of iEnum</returns>
        [Obsolete]
        public static List<TIEnumHandler> GetEnumValues<TIEnumHandler>(Type enumType)
        {
            List<TIEnumHandler> result = new List<TIEnumHandler>();
            // GetFields also returns the enum's instance value__ field; reading it with a
            // FieldInfo as the target throws, and the catch skips it.
            foreach (FieldInfo fi in enumType.GetFields())
            {
                TIEnumHandler enumHandler;
                try
                {
                    // Ids are read as Int32, as EnumId holds them.
                    enumHandler = Activator.CreateInstance<TIEnumHandler>();
                    ((IEnumHandler)enumHandler).EnumId = Convert.ToInt32(fi.GetValue(fi));
                    ((IEnumHandler)enumHandler).Name = String.Format("{0}.{1}", enumType.FullName, fi.Name);
                    ((IEnumHandler)enumHandler).Description = fi.Name;
                    result.Add(enumHandler);

                    // item has been converted successfully...
                }
                catch
                {
                    // item was not a valid member belonging to this enumeration...ignore....
                }
            }
            return result;

        }

        /// <summary>
        /// Get All Values of a enum object and converts in a iEnum handler object
        /// </summary>
        /// <typeparam name="TIEnumHandler">type of the iEnum</typeparam>
        /// <typeparam name="TEnum">type of the enum</typeparam>
        /// <returns>List of iEnum</returns>
        [Obsolete]
        public static List<TIEnumHandler> GetEnumValues<TIEnumHandler, TEnum>()
        {
            List<TIEnumHandler> result = new List<TIEnumHandler>();
            Type type = typeof(TEnum);
            foreach (FieldInfo fi in type.GetFields())
            {
                // handles method where the passed Enum had any field/property that was not part 
                // of the enum itself...
                TEnum value;
                TIEnumHandler enumHandler;
                try
                {
                    // Static enum fields ignore the target argument; the non-static value__ field
                    // fails the cast and is skipped.
                    value = (TEnum)fi.GetValue(fi);
                    enumHandler = Activator.CreateInstance<TIEnumHandler>();

                    ((IEnumHandler<TEnum>)enumHandler).EnumId = Convert.ToInt32(value);
                    ((IEnumHandler<TEnum>)enumHandler).Description = fi.Name;
                    ((IEnumHandler<TEnum>)enumHandler).Name = String.Format("{0}.{1}", type.FullName, fi.Name);
                    ((IEnumHandler<TEnum>)enumHandler).Value = value;
                    result.Add(enumHandler);

                    // item has been converted successfully...
                }
                catch
                {
                    // item was not a valid member belonging to this enumeration...ignore....
                }
            }
            return result;

        }
    }
}
