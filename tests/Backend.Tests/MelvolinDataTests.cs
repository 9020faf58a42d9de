/*
 * Exercises the NHibernate data layer: generic DataAccess classes, the thread session held by
 * NHibernateSessionManager.Instance, typed exceptions, query extension methods and paged T-SQL
 * builders. Writes go through the current thread's session. Reload closes that session before
 * selecting, so reads run on another session and not against objects already held in memory.
 * SaveCounter counts OnSave calls once it is registered as the manager's interceptor. Rows get
 * unique names or ids, because every test uses one shared database.
 */
using System;
using System.Linq;
using System.Xml;
using Melvolin.Core.Data;
using Melvolin.Core.Exceptions;
using Melvolin.Data.NHibernateAccess;
using Melvolin.Data.NHibernateAccess.Helpers;
using NHibernate;
using NHibernate.Cache;
using NHibernate.Type;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Empty subclasses bind DataAccess&lt;T&gt; to an entity; all their behaviour comes from the
    /// generic base.
    /// </summary>
    public class CustomerDataAccess : DataAccess<Customer> { }

    public class DocumentDataAccess : DataAccess<Document> { }

    public class SaveCounter : EmptyInterceptor
    {
        /// <summary>
        /// Read by the test after a commit; each OnSave call adds one.
        /// </summary>
        public int Saves;
        public override bool OnSave(object entity, object id, object[] state, string[] propertyNames, IType[] types)
        {
            Saves++;
            // Returning false tells NHibernate that the interceptor did not change the entity's
            // state.
            return false;
        }
    }

    public class MelvolinDataTests
    {
        /// <summary>
        /// Loads a customer on a fresh session, so the result shows what was flushed to the
        /// database; it gives null when the row is gone, which the delete and rollback checks rely
        /// on.
        /// </summary>
        private static Customer Reload(int id)
        {
            NHibernateSessionManager.Instance.CloseSession();
            return new CustomerDataAccess().Select(id);
        }

        [Fact]
        public void DataAccessWritesOnTheThreadSession()
        {
            var customer = new CustomerDataAccess().Insert(new Customer { Name = "Melvolin" });
            customer.Rank = 2;
            new CustomerDataAccess().Update(customer);
            Assert.Equal(2, Reload(customer.Id).Rank);

            // Save with an existing id overwrites that row; without an id, as below, it inserts
            // and the returned entity carries the generated id.
            new CustomerDataAccess().Save(new Customer { Id = customer.Id, Name = "Melvolin saved" });
            Assert.Equal("Melvolin saved", Reload(customer.Id).Name);
            Assert.Contains(new CustomerDataAccess().GetAll(), c => c.Id == customer.Id);
            Assert.NotEqual(0, new CustomerDataAccess().Save(new Customer { Name = "Melvolin merged" }).Id);

            var access = new CustomerDataAccess();
            access.Delete(access.Select(customer.Id));
            Assert.Null(Reload(customer.Id));
        }

        [Fact]
        public void ValidationAndDatabaseErrorsComeOutTyped()
        {
            // A customer with no Name breaks the Required rule and yields exactly one field error,
            // naming Name.
            var invalid = Assert.Throws<GlobalPropertyException>(() => new CustomerDataAccess().Insert(new Customer()));
            Assert.Equal("Name", Assert.Single(invalid.Exceptions).SourceField);

            // A forty-character name makes the insert, update and save fail, and each failure
            // comes out as that operation's own exception type, with the underlying error kept in
            // BaseException.
            var tooLong = new string('x', 40);
            var insert = Assert.Throws<InsertDataException<Customer>>(() => new CustomerDataAccess().Insert(new Customer { Name = tooLong }));
            Assert.Equal("Could not Insert data on Backend.Tests.Customer.", insert.Message);
            Assert.NotNull(insert.BaseException);

            var customer = new CustomerDataAccess().Insert(new Customer { Name = "Errors" });
            Assert.Throws<UpdateDataException<Customer>>(() => new CustomerDataAccess().Update(new Customer { Id = customer.Id, Name = tooLong }));
            // An NHibernate session has to be discarded after an exception, so the failed update's
            // session is closed before the save is tried.
            NHibernateSessionManager.Instance.CloseSession();
            Assert.Throws<SaveDataException<Customer>>(() => new CustomerDataAccess().Save(new Customer { Id = customer.Id, Name = tooLong }));
            // Id -1 matches no row, so the delete fails as a DeleteDataException.
            Assert.Throws<DeleteDataException<Customer>>(() => new CustomerDataAccess().Delete(new Customer { Id = -1, Name = "none" }));
            // None of the failed writes changed the stored name.
            Assert.Equal("Errors", Reload(customer.Id).Name);
        }

        [Fact]
        public void SessionManagerCommitsRollsBackAndRegistersInterceptors()
        {
            var manager = NHibernateSessionManager.Instance;
            manager.CloseSession();
            var counter = new SaveCounter();
            manager.RegisterInterceptor(counter);
            // A second interceptor is refused with a CacheException, so only one can be registered
            // on the manager.
            Assert.Throws<CacheException>(() => manager.RegisterInterceptor(new SaveCounter()));

            manager.BeginTransaction();
            var kept = new Customer { Name = "Committed" };
            manager.GetSession().Save(kept);
            manager.GetSession().Flush();
            manager.CommitTransaction();
            // The interceptor saw exactly one OnSave, for the one customer saved in the committed
            // transaction.
            Assert.Equal(1, counter.Saves);

            manager.BeginTransaction();
            var session = manager.GetSession();
            var dropped = new Customer { Name = "Rolled back" };
            session.Save(dropped);
            session.Flush();
            // Rollback closes the session it ran on, and the manager then hands out a different
            // one.
            manager.RollbackTransaction();
            Assert.False(session.IsOpen);
            Assert.NotSame(session, manager.GetSession());

            Assert.NotNull(Reload(kept.Id));
            // The rolled-back customer got an id at Save, but its row was undone with the
            // transaction.
            Assert.Null(Reload(dropped.Id));

            // An external session's transaction runs on that session.
            using (var own = manager.NewSession())
            {
                var external = new NHibernateSession(own);
                external.BeginTransaction();
                Assert.True(own.Transaction.IsActive);
                var outside = new Customer { Name = "External" };
                own.Save(outside);
                external.CommitTransaction();
                Assert.NotNull(Reload(outside.Id));
            }

            // Without one, the commit closes the thread's session and the manager opens another.
            var threadOnly = new NHibernateSession(null);
            threadOnly.BeginTransaction();
            var onThread = new Customer { Name = "Thread" };
            manager.GetSession().Save(onThread);
            threadOnly.CommitTransaction();
            Assert.True(manager.GetSession().IsOpen);
            Assert.NotNull(Reload(onThread.Id));
        }

        [Fact]
        public void QueryExtensionsBindNullsAndFillBeans()
        {
            // Twelve hex characters of a GUID make a name that is unique to this run and keep its
            // rows apart from earlier data.
            var stamp = Guid.NewGuid().ToString("N").Substring(0, 12);
            new CustomerDataAccess().Insert(new Customer { Name = stamp, Rank = 5, Since = new DateTime(2020, 5, 1) });
            new CustomerDataAccess().Insert(new Customer { Name = stamp });
            var session = NHibernateSessionManager.Instance.GetSession();

            // The nullable overload binds null for rank, so only the query's ":rank is null"
            // branch can match, which is the customer without a rank.
            var nullRank = session.CreateQuery("select count(*) from Customer c where c.Name = :name and (c.Rank = :rank or (:rank is null and c.Rank is null))")
                .SetString("name", stamp).SetInt32("rank", (int?)null).UniqueResult<long>();
            Assert.Equal(1, nullRank);
            // Positional parameters take the nullable DateTime overload with a value, which
            // matches the one customer that has a Since date.
            var since = session.CreateQuery("select count(*) from Customer c where c.Name = ? and c.Since = ?")
                .SetString(0, stamp).SetDateTime(1, (DateTime?)new DateTime(2020, 5, 1)).UniqueResult<long>();
            Assert.Equal(1, since);

            // BeanResultList fills CustomerLite from the selected columns, named in order by the
            // "Name, Rank" list; the test expects the ranked row before the row with no rank.
            var beans = session.CreateQuery("select c.Name, c.Rank from Customer c where c.Name = :name order by c.Rank")
                .SetString("name", stamp).BeanResultList<CustomerLite>("Name, Rank");
            Assert.Equal(new int?[] { 5, null }, beans.Select(b => b.Rank));

            // The aliases are quoted so their letter case survives in SQL and matches the property
            // names that ScalarList fills.
            var scalars = session.CreateSQLQuery("select name as \"Name\", rank as \"Rank\" from customer where name = :name and rank is not null");
            scalars.SetString("name", stamp);
            Assert.Equal(5, Assert.Single(scalars.ScalarList<CustomerLite>()).Rank);

#pragma warning disable 618
            var added = session.CreateSQLQuery("select name as \"Name\" from customer where name = :name");
            added.SetString("name", stamp);
            Assert.Equal(2, new AddScalarUtil<CustomerLite>(added).GetList().Count(b => b.Name == stamp));
#pragma warning restore 618

            // The page query is limited to one row and the count query shares its name parameter;
            // BasePagerResult puts the first result into Items and the count into Count, which
            // gives one item and a count of 2.
            var pager = session.CreateMultiQuery()
                .Add(session.CreateQuery("from Customer c where c.Name = :name").SetMaxResults(1))
                .Add(session.CreateQuery("select count(*) from Customer c where c.Name = :name"))
                .SetString("name", stamp)
                .BasePagerResult<Customer>();
            Assert.Single(pager.Items);
            Assert.Equal(2, pager.Count);
        }

        [Fact]
        public void XmlTypeStoresAndReadsAnXmlDocument()
        {
            var content = new XmlDocument();
            content.LoadXml("<order id=\"7\"><line qty=\"2\">pen</line></order>");
            var document = new DocumentDataAccess().Insert(new Document { Content = content });

            NHibernateSessionManager.Instance.CloseSession();
            var read = new DocumentDataAccess().Select(document.Id);

            // The document is read on a new session, so its content is compared as text through
            // OuterXml.
            Assert.Equal(content.OuterXml, read.Content.OuterXml);
        }

        [Fact]
        public void PagedQueryBuildersWriteTheirTSql()
        {
            // PagerRequest(2, 10) becomes the page index 2 and rows per page 10 written as SET
            // statements; the declaration goes first and rows are ordered by the Id column.
            var builder = new SQLPagedMultiQueryBuilder(new PagerRequest(2, 10), "SELECT Id, Name FROM Customer", "DECLARE @city varchar(20)", "Id");

            var rows = builder.GetRowsQuery().QueryCommand;
            Assert.StartsWith("DECLARE @city varchar(20)", rows);
            Assert.Contains("SET @pageIndex = 2", rows);
            Assert.Contains("SET @rowsByPage = 10", rows);
            Assert.Contains("ORDER BY temp.Id", rows);
            // Newlines are normalised to CRLF, so the check holds whatever Environment.NewLine is.
            Assert.Contains("----\r\nSELECT Id, Name FROM Customer", rows.Replace(Environment.NewLine, "\r\n"));
            var count = builder.GetRowsCountQuery().QueryCommand;
            Assert.Contains("SELECT COUNT( temp.Id ) AS ResultCount", count);
            Assert.Contains("SELECT Id, Name FROM Customer", count);

            // CreateSQLPagedQuery uses the builder's two texts unchanged as the items and count
            // queries.
            var multi = NHibernateSessionManager.Instance.GetSession().CreateSQLPagedQuery(builder);
            Assert.Equal(rows, multi.ItemsQuery.QueryString);
            Assert.Equal(count, multi.CountQuery.QueryString);

            // SQLPagedQuery joins the declaration and the select with "; ", wraps the select in a
            // counting CTE and adds row_number() over the given order to the select list.
            var paged = new SQLPagedQuery("DECLARE @city varchar(20)", "select Id, Name from Customer", "order by Id");
            Assert.Equal("DECLARE @city varchar(20); select Id, Name from Customer", paged.GetQuery());
            Assert.Contains("With QueryResult as (", paged.GetRowsCountQuery());
            Assert.Contains("select row_number() over(order by Id) Row, Id, Name from Customer", paged.GetPagedQuery());
            Assert.Contains("set @pageIndex = :PageIndex", paged.GetPagedQuery());
            // The DISTINCT keyword is taken out of the paged select, while a column that only
            // contains "distinct" in its name stays as it is.
            Assert.Contains("over(order by Id) Row, Id, is_distinct from Customer",
                new SQLPagedQuery("", "SELECT DISTINCT Id, is_distinct from Customer", "order by Id").GetPagedQuery());
        }
    }
}
