/*
 * Runs one data-access example, chosen by the first argument. Each example inserts, reads and
 * deletes Product rows through a different library. A missing or unknown argument prints the usage
 * line and returns 1. The DataAccess004 alias reaches the DataAccessBase of the assembly
 * referenced under that alias, apart from the Braradex.DataAccess.NHibernate namespace imported
 * below.
 */
extern alias DataAccess004;
using System;
using System.Linq;
using Braradex.DataAccess.NHibernate;
using Melvolin.Data.NHibernateAccess;

namespace Examples
{
    public class Product
    {
        /// <summary>
        /// The members are virtual so that NHibernate can create proxies of Product for lazy
        /// loading.
        /// </summary>
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual decimal Price { get; set; }
        public override string ToString() { return string.Format("#{0} {1} {2}", Id, Name, Price); }
    }

    public class ProductDataAccess : DataAccess<Product> { }

    /// <summary>
    /// Runs one data-access library's example by name, against the PostgreSQL database of App.config:
    /// 004, 005 or 020.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A missing argument becomes the empty string, which falls through to default.
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "004":
                    var base004 = new DataAccess004::Braradex.DataAccess.NHibernate.DataAccessBase<Product>();
                    var pen = new Product { Name = "pen (004)", Price = 1.5m };
                    // This Insert returns nothing, so the GetById(pen.Id) call below needs Insert
                    // to have set the generated Id on pen itself.
                    base004.Insert(pen);
                    pen.Price = 2m;
                    base004.Update(pen);
                    Console.WriteLine("004 stored " + base004.GetById(pen.Id) + "; products: " + base004.GetAll().Count);
                    base004.Delete(pen);
                    return 0;
                case "005":
                    var basic = new DataAccessBasic<Product>();
                    basic.BeginTransaction();
                    // Both inserts run inside the one transaction begun on this DataAccessBasic.
                    // The entities that Insert returns are the ones printed.
                    var book = basic.Insert(new Product { Name = "book (005)", Price = 12m });
                    var lamp = basic.Insert(new Product { Name = "lamp (005)", Price = 30m });
                    basic.CommitTransaction();
                    Console.WriteLine("005 committed " + book + " and " + lamp + " in one transaction");
                    // The deletes run after CommitTransaction, outside the transaction that stored
                    // the rows.
                    basic.Delete(book);
                    basic.Delete(lamp);
                    return 0;
                case "020":
                    var cup = new ProductDataAccess().Insert(new Product { Name = "cup (020)", Price = 4m });
                    // The session that stored cup is closed before the Select below reads cup back
                    // by its Id.
                    NHibernateSessionManager.Instance.CloseSession();
                    Console.WriteLine("020 selected " + new ProductDataAccess().Select(cup.Id));
                    // The HQL selects only Name and Price, and BeanResultList is given the same
                    // names as a comma-separated list. Only the names are printed from the
                    // results.
                    var names = NHibernateSessionManager.Instance.GetSession()
                        .CreateQuery("select p.Name, p.Price from Product p order by p.Id")
                        .BeanResultList<Product>("Name, Price").Select(p => p.Name);
                    Console.WriteLine("020 product names: " + string.Join(", ", names));
                    var access = new ProductDataAccess();
                    // Deletes through a fresh instance, passing the entity that Select returns
                    // rather than cup.
                    access.Delete(access.Select(cup.Id));
                    return 0;
                default:
                    Console.WriteLine("usage: DataAccessExamples.exe 004|005|020");
                    return 1;
            }
        }
    }
}
