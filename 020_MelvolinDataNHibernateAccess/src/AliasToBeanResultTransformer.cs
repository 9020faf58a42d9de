/*
 * Result transformer that builds one object of a given type per result row and fills its members
 * by column position from a comma-separated alias list. The constructor splits the list and
 * resolves one setter per alias up front. TransformTuple then creates the instance and applies
 * those setters to the row values in order. TransformList passes the list through unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using NHibernate.Transform;
using NHibernate.Properties;
using NHibernate;
using Melvolin.Core.Reflection;


namespace Melvolin.Data.NHibernateAccess
{
    [Serializable]
    public class AliasToBeanResultTransformer : IResultTransformer
    {
        private readonly Type resultClass;
        /// <summary>
        /// Alias names in list order; the index of an alias is the index of the row value it
        /// receives.
        /// </summary>
        private readonly string[] aliases;
        /// <summary>
        /// Parallel to aliases; an entry stays null where the alias is empty, and that row position
        /// is then skipped.
        /// </summary>
        private ISetter[] setters;
        private readonly IPropertyAccessor propertyAccessor;


        public AliasToBeanResultTransformer(Type resultClass, string commaSeparatedAliases)
        {
            string separator = ",";
            if (resultClass == null)
            {
                throw new ArgumentNullException("resultClass");
            }

            this.resultClass = resultClass;
            if (commaSeparatedAliases == null)
            {
                throw new ArgumentNullException("commaSeparatedAliases");
            }

            aliases = commaSeparatedAliases.Split(separator.ToCharArray());
            // Setters are looked up as fields first and then through the default property
            // accessor, so an alias may name either a field or a property.
            propertyAccessor = new ChainedPropertyAccessor(
                 new IPropertyAccessor[]{
					PropertyAccessorFactory.GetPropertyAccessor("field"),
					PropertyAccessorFactory.GetPropertyAccessor(null)}
             );

            AssignSetters();

        }

        private void AssignSetters()
        {
            setters = new ISetter[aliases.Length];
            for (int i = 0; i < aliases.Length; i++)
            {
                // Example: "Id, Name,,Total" gives setters for Id, Name (trimmed of its space),
                // none at index 2, and Total.
                string alias = aliases[i];
                if (!string.IsNullOrEmpty(alias))
                {
                    setters[i] = propertyAccessor.GetSetter(resultClass, alias.Trim());
                }
             
            }
        }


        #region IResultTransformer Members

        public IList TransformList(IList collection)
        {
            return collection;
        }

        /// <summary>
        /// The aliases argument is not used; values are matched only by position against the
        /// constructor's list, and row values beyond the setter count are ignored.
        /// </summary>
        public object TransformTuple(object[] tuple, string[] aliases)
        {
            //fast instanciation via assembly
            object result = CustomReflection.InstanciateObjectFromAssembly(this.resultClass.FullName, this.resultClass.Assembly.GetName().ToString());

            try
            {
                for (int i = 0; i < setters.Length; i++)
                {
                    if (setters[i] != null)
                        setters[i].Set(result, tuple[i]);
                }
            }
            catch (IndexOutOfRangeException)
            {
                // Raised when the row has fewer values than there are aliases, for example three
                // aliases against a two-value row.
                throw new HibernateException("Tuple have less scalars then trasformer class: " + resultClass.FullName);
            }
            return result;
        }

        #endregion
    }




}
