/*
 * Supplies one process-wide EF context. The Current property lazily creates a single
 * DatabaseFactory, and Get builds the context class named by the first entry of the assemblies
 * config section through Activator, keeping the first instance it returns. Dispose releases that
 * kept context.
 */
using System;
using Braradex.Core.Config;
using System.Reflection;


namespace Braradex.DataAccess.EF
{
    public class DatabaseFactory: Disposable
    {
        private EFDBContext dataContext;
        private static DatabaseFactory current = null;

        public EFDBContext Get()
        {
            try
            {
                EFDBContext context = (EFDBContext)Activator.CreateInstance(ReaderAssembliesConfig.ReadSection.AssembliesItems[0].Assembly, ReaderAssembliesConfig.ReadSection.AssembliesItems[0].ClassName).Unwrap();

                // A fresh instance is created on every call, but only the first is stored; later
                // calls return the stored one.
                return dataContext ?? (dataContext = context);
            }

            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        protected override void DisposeCore()
        {
            if (dataContext != null)
                dataContext.Dispose();
        }


        public static DatabaseFactory Current
        {

            get
            {
                if (current == null)
                {
                    current = new DatabaseFactory();

                    return current;
                }
                else
                {
                    return current;
                }
            }
        }
    }
}
