extern alias DataAccess004;
extern alias DataAccess015;
using System;
using System.Linq;
using Backend.Tests.Fluent;
using Braradex.DataAccess.NHibernate;
using Braradex.DataAccess.NHibernate.Extensions;
using Braradex.DataAccess.NHibernate.Session;
using Xunit;
using DataAccessBase004 = DataAccess004::Braradex.DataAccess.NHibernate.DataAccessBase<Backend.Tests.Customer>;
using NHibernateSessionManager004 = DataAccess004::Braradex.DataAccess.NHibernate.NHibernateSessionManager;
using DatabaseFactory015 = DataAccess015::Braradex.DataAccess.EF.DatabaseFactory;

namespace Backend.Tests
{
    public class DataAccessTests
    {
        [Fact]
        public void DataAccessBaseKeepsCustomersOnTheSharedSession()
        {
            // A fresh DataAccessBase from the DataAccess004 alias; every call below goes through
            // its shared session.
            var dataAccess = new DataAccessBase004();
            var customer = new Customer { Name = "Base 004" };

            dataAccess.Insert(customer);
            // Clearing the session makes GetById read the row from the database, not the cached
            // instance.
            dataAccess.Session.Clear();
            Assert.Equal("Base 004", dataAccess.GetById(customer.Id).Name);

            customer.Name = "Base 004 renamed";
            dataAccess.Update(customer);
            dataAccess.Session.Clear();
            Assert.Contains(dataAccess.GetAll(), c => c.Id == customer.Id && c.Name == "Base 004 renamed");

            dataAccess.Delete(dataAccess.GetById(customer.Id));
            dataAccess.Session.Clear();
            Assert.Null(dataAccess.GetById(customer.Id));

            // A row already deleted: the flush fails inside the transaction, which is rolled back.
            var error = Assert.Throws<Exception>(() => dataAccess.Delete(customer));
            // The second delete of the same row affects no row, and the error message says so.
            Assert.Contains("row count", error.Message);
            dataAccess.Session.Clear();

            // An assigned id is not written by Save itself; Insert flushes it.
            var tags = new DataAccess004::Braradex.DataAccess.NHibernate.DataAccessBase<Tag>();
            var tag = new Tag { Id = Guid.NewGuid().ToString("N"), Label = "new" };
            tags.Insert(tag);
            // Closing the session drops anything unflushed, so the read below only succeeds if
            // Insert flushed the tag.
            NHibernateSessionManager004.Instance.CloseSession();
            Assert.Equal("new", tags.GetById(tag.Id).Label);
        }

        [Fact]
        public void DataAccessBasicWritesEachCallInItsOwnTransaction()
        {
            var dataAccess = new DataAccessBasic<Customer>();
            var customer = dataAccess.Insert(new Customer { Name = "Basic" });
            customer.Rank = 3;
            dataAccess.Update(customer);
            // Detached, the instance no longer sits in the session, so the Save below meets a
            // second object with the same id.
            dataAccess.Detach(customer);

            // A new object carrying an existing id updates that row rather than inserting, as the
            // reads below show.
            var merged = dataAccess.Save(new Customer { Id = customer.Id, Name = "Basic merged", Rank = 4 });
            dataAccess.Session.Clear();

            Assert.Equal("Basic merged", dataAccess.GetById(customer.Id).Name);
            Assert.Contains(dataAccess.GetAll(), c => c.Id == merged.Id && c.Rank == 4);
            dataAccess.Delete(dataAccess.GetById(customer.Id));
            Assert.Null(dataAccess.GetById(customer.Id));
        }

        [Fact]
        public void DataAccessFluentUsesTheFluentMappings()
        {
            var dataAccess = new DataAccessFluent<FluentItem>();
            var item = dataAccess.Insert(new FluentItem { Title = "Fluent" });
            item.Title = "Fluent renamed";
            dataAccess.Update(item);
            dataAccess.Session.Clear();

            Assert.Equal("Fluent renamed", dataAccess.GetById(item.Id).Title);
            dataAccess.Delete(dataAccess.GetById(item.Id));
            dataAccess.Session.Clear();
            Assert.DoesNotContain(dataAccess.GetAll(), i => i.Id == item.Id);
        }

        [Fact]
        public void BatchCommitsOnceAndAFailureRollsBack()
        {
            var dataAccess = new DataAccessBasic<Customer>();
            dataAccess.BeginTransaction();
            var first = dataAccess.Insert(new Customer { Name = "Batch 1" });
            var second = dataAccess.Insert(new Customer { Name = "Batch 2" });
            dataAccess.CommitTransaction();
            dataAccess.Session.Clear();
            Assert.NotNull(dataAccess.GetById(first.Id));
            Assert.NotNull(dataAccess.GetById(second.Id));

            dataAccess.BeginTransaction();
            var kept = dataAccess.Insert(new Customer { Name = "Batch 3" });
            // The flush sends Batch 3 to the database inside the batch, so the check below shows
            // the failed insert rolled back flushed rows too.
            dataAccess.Session.Flush();
            // A customer without a Name is refused.
            Assert.Throws<Exception>(() => dataAccess.Insert(new Customer()));
            Assert.Null(dataAccess.GetById(kept.Id));

            // A batch of the base class rolled back: the next insert commits on its own, as
            // another session sees.
            NhibernateDataAccess batch = dataAccess;
            batch.BeginTransaction();
            dataAccess.Insert(new Customer { Name = "Batch 4" });
            batch.RollbackTransaction();
            var after = dataAccess.Insert(new Customer { Name = "After batch" });
            // A separate data access reads through another session, so it finds the row only if it
            // was committed.
            Assert.NotNull(new DataAccessBase004().GetById(after.Id));
        }

        [Fact]
        public void ARefusedWriteLeavesLaterWritesWorking()
        {
            var dataAccess = new DataAccessBasic<Customer>();
            Assert.Throws<Exception>(() => dataAccess.Insert(new Customer()));
            var inserted = dataAccess.Insert(new Customer { Name = "After insert" });

            inserted.Name = null;
            Assert.Throws<Exception>(() => dataAccess.Update(inserted));
            // A new data access, after the refused update on the first one.
            var other = new DataAccessBasic<Customer>().Insert(new Customer { Name = "After update" });

            // Both valid writes are read back from the database, not from the session.
            dataAccess.Session.Clear();
            Assert.Equal("After insert", dataAccess.GetById(inserted.Id).Name);
            Assert.Equal("After update", dataAccess.GetById(other.Id).Name);
        }

        [Fact]
        public void SqlQueryExtensionsFillBeansAndPages()
        {
            var dataAccess = new DataAccessBasic<Customer>();
            var customer = dataAccess.Insert(new Customer { Name = "Sql 005", Rank = 7 });

            // The quoted aliases keep the case of the CustomerLite property names the transformer
            // fills.
            var query = dataAccess.Session.CreateSQLQuery("select name as \"Name\", rank as \"Rank\" from customer where id = :id");
            query.SetInt32("id", customer.Id);
            var beans = query.ListBeanTransformer<CustomerLite>();
            Assert.Equal(7, Assert.Single(beans).Rank);

            // The first query gives one page of items and the second the total, so Count exceeds
            // the page size unless one customer exists.
            var pager = dataAccess.Session.CreateMultiQuery()
                .Add(dataAccess.Session.CreateQuery("from Customer c order by c.Id").SetMaxResults(1))
                .Add(dataAccess.Session.CreateQuery("select count(*) from Customer"))
                .DoDataPager<Customer>();
            Assert.Single(pager.Items);
            Assert.Equal(dataAccess.GetAll().Count, pager.Count);
        }

        [Fact]
        public void DatabaseFactoryCreatesTheConfiguredContext()
        {
            // The configured context type is ShopContext.
            Assert.IsType<ShopContext>(DatabaseFactory015.Current.Get());
        }
    }
}
