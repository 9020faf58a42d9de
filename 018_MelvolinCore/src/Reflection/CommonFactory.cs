using System;

namespace Melvolin.Core.Reflection
{
    public class CommonFactory
    {
        /// <summary>
        /// loads a instance of object, if the assembly is referenced in same app.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="classFullName"></param>
        /// <returns></returns>
        public static T Create<T>(string classFullName)
        {
            // If the created object is not a T, the cast throws InvalidCastException before the
            // null check.
            var objInstance = (T)CustomReflection.InstanciateObjectFromAssembly(classFullName);

            // A null from creation is turned into an exception that names the class.
            if (objInstance == null)
                throw new NullReferenceException(string.Format("cannot create instance of type {0} , verify the name and if the assembly is referenced in your project.", classFullName));

            return objInstance;
        }
    }
}
