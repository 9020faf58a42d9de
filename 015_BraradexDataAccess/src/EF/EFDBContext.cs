/*
 * Entity Framework context with its own lazily created static instance, separate from the one
 * DatabaseFactory keeps. Model building drops pluralized table names, so an entity class Order
 * maps to a table Order rather than Orders.
 */
using System.Collections.Generic;
using System.Data.Entity;

namespace Braradex.DataAccess.EF
{
    public class EFDBContext : DbContext
    {
        public static EFDBContext context = null;
        public EFDBContext()
        {
        }



        public static EFDBContext Current
        {

            get
            {
                if (context == null)
                {
                    context = new EFDBContext();

                    return context;
                }
                else
                {
                    return context;
                }
            }
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
        }
    }
}
