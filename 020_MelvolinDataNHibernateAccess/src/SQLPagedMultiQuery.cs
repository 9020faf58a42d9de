/*
 * Wraps two native SQL queries, both built from one SQLPagedMultiQueryBuilder, behind a single
 * ISQLQuery. The items query returns one page of rows, and the count query returns the total row
 * count of the same source query. Binding calls such as parameters, timeouts, cache, lock and
 * flush settings are copied to both inner queries, because both SQL texts embed the same parameter
 * prefix and source query. Result-shaping calls (entities, joins, scalars, result transformers,
 * first result) go to the items query alone, so the count query keeps its single Int32 scalar.
 * Listing, enumerating, futures and updates run the items query, while UniqueResult runs the count
 * query.
 */
using NHibernate;
using NHibernate.Type;
using NHibernate.Transform;
using Melvolin.Core.Data;
using Melvolin.Data.NHibernateAccess.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Melvolin.Data.NHibernateAccess
{
    /// <summary>
    /// Each setter returns this wrapper rather than an inner query, so calls chained on the
    /// returned IQuery keep reaching both inner queries.
    /// </summary>
    public class SQLPagedMultiQuery : ISQLQuery
    {
        /// <summary>
        /// Gets or sets the items query.
        /// </summary>
        /// <value>
        /// The items query.
        /// </value>
        public ISQLQuery ItemsQuery { get; internal set; }
        /// <summary>
        /// Gets or sets the count query.
        /// </summary>
        /// <value>
        /// The count query.
        /// </value>

        public ISQLQuery CountQuery { get; internal set; }
        public SQLPagedMultiQuery(ISession session, SQLPagedMultiQueryBuilder queryBuilder)
        {
            ItemsQuery = session.CreateSQLQuery(queryBuilder.GetRowsQuery().QueryCommand);
            // The count SQL wraps the same source query as SELECT COUNT( temp.field ) AS
            // ResultCount, so it yields one row with one column.
            CountQuery = session.CreateSQLQuery(queryBuilder.GetRowsCountQuery().QueryCommand);
            // This alias must equal the AS name in the count SQL, and both take it from
            // ScalarResultFieldName. Typing it as Int32 is what lets BasePagerResult read it with
            // UniqueResult<int>.
            CountQuery.AddScalar(queryBuilder.ScalarResultFieldName, NHibernateUtil.Int32);
            
        }


        /// <summary>
        /// Converts the query result data to Basepager
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public BasePager<T> BasePagerResult<T>()
        {
            BasePager<T> pager = new BasePager<T>();

            // Runs the items query and copies the rows it returns through ScalarList into a list,
            // so Items holds only the current page, not the whole source result.
            pager.Items = this.ItemsQuery.ScalarList<T>().ToList();
            // A second round trip runs the count query. Count is the total for the source query,
            // not the size of Items, and it counts only rows where RowsCountField is not null,
            // because COUNT of a column skips nulls.
            pager.Count = this.CountQuery.UniqueResult<int>();
            return pager;


        }
        #region IQuery Members
        /// <summary>
        /// Every read method in this region runs the items query only, so it yields the current
        /// page's rows and never the total count.
        /// </summary>
        public IEnumerable<T> Enumerable<T>()
        {
            return ItemsQuery.Enumerable<T>();
        }
        public IEnumerable Enumerable()
        {
            return ItemsQuery.Enumerable();
            
        }
        public IList<T> List<T>()
        {
            return ItemsQuery.List<T>();
            
        }
        
        public void List(IList results)
        {
            ItemsQuery.List(results);
        }


        public IList List()
        {
            return ItemsQuery.List();
        }



        /// <summary>
        /// Reports the items query's parameter names; the count SQL embeds the same prefix and
        /// source query, so it expects the same names.
        /// </summary>
        public string[] NamedParameters
        {
            get { return ItemsQuery.NamedParameters; }
        }

        /// <summary>
        /// This is the generated paging SQL, including any parameter prefix and the ROW_NUMBER
        /// wrapper, not the caller's source query.
        /// </summary>
        public string QueryString
        {
            get { return ItemsQuery.QueryString; }
        }

        public IType[] ReturnTypes
        {
            get 
            {
                return ItemsQuery.ReturnTypes;
            }
        }

        /// <summary>
        /// The setters from here on give the value to the count query first and then to the items
        /// query. This keeps both texts bound alike, which matters because each holds the same
        /// source query.
        /// </summary>
        public IQuery SetAnsiString(string name, string val)
        {
            CountQuery.SetAnsiString(name, val);
            ItemsQuery.SetAnsiString(name, val);
            return this;
        }

        public IQuery SetAnsiString(int position, string val)
        {
            CountQuery.SetAnsiString(position, val);
            ItemsQuery.SetAnsiString(position, val);
            return this;
        }

        public IQuery SetBinary(string name, byte[] val)
        {
            CountQuery.SetBinary(name, val);
            ItemsQuery.SetBinary(name, val);
            return this;
        }

        public IQuery SetBinary(int position, byte[] val)
        {
            CountQuery.SetBinary(position, val);
            ItemsQuery.SetBinary(position, val);
            return this;
        }

        public IQuery SetBoolean(string name, bool val)
        {
            CountQuery.SetBoolean(name, val);
            ItemsQuery.SetBoolean(name, val);
            return this;
        }

        public IQuery SetBoolean(int position, bool val)
        {
            CountQuery.SetBoolean(position, val);
            ItemsQuery.SetBoolean(position, val);
            return this;
        }

        public IQuery SetByte(string name, byte val)
        {
            CountQuery.SetByte(name, val);
            ItemsQuery.SetByte(name, val);
            return this;
        }

        public IQuery SetByte(int position, byte val)
        {
            CountQuery.SetByte(position, val);
            ItemsQuery.SetByte(position, val);
            return this;
        }

        /// <summary>
        /// Cache region and flag go to both queries, so the count and the page are cached under the
        /// same settings.
        /// </summary>
        public IQuery SetCacheRegion(string cacheRegion)
        {
            CountQuery.SetCacheRegion(cacheRegion);
            ItemsQuery.SetCacheRegion(cacheRegion);
            return this;
        }

        public IQuery SetCacheable(bool cacheable)
        {
            CountQuery.SetCacheable(cacheable);
            ItemsQuery.SetCacheable(cacheable);
            return this;
        }

        public IQuery SetCharacter(string name, char val)
        {
            CountQuery.SetCharacter(name, val);
            ItemsQuery.SetCharacter(name, val);
            return this;
        }

        public IQuery SetCharacter(int position, char val)
        {
            CountQuery.SetCharacter(position, val);
            ItemsQuery.SetCharacter(position, val);
            return this;
        }

        public IQuery SetDateTime(string name, DateTime val)
        {
            CountQuery.SetDateTime(name, val);
            ItemsQuery.SetDateTime(name, val);
            return this;
        }

        public IQuery SetDateTime(int position, DateTime val)
        {
            CountQuery.SetDateTime(position, val);
            ItemsQuery.SetDateTime(position, val);
            return this;
        }

        public IQuery SetDecimal(string name, decimal val)
        {
            CountQuery.SetDecimal(name, val);
            ItemsQuery.SetDecimal(name, val);
            return this;
        }

        public IQuery SetDecimal(int position, decimal val)
        {
            CountQuery.SetDecimal(position, val);
            ItemsQuery.SetDecimal(position, val);
            return this;
        }

        public IQuery SetDouble(string name, double val)
        {
            CountQuery.SetDouble(name, val);
            ItemsQuery.SetDouble(name, val);
            return this;
        }

        public IQuery SetDouble(int position, double val)
        {
            CountQuery.SetDouble(position, val);
            ItemsQuery.SetDouble(position, val);
            return this;
        }

        public IQuery SetEntity(string name, object val)
        {
            CountQuery.SetEntity(name, val);
            ItemsQuery.SetEntity(name, val);
            return this;
        }

        public IQuery SetEntity(int position, object val)
        {
            CountQuery.SetEntity(position, val);
            ItemsQuery.SetEntity(position, val);
            return this;
        }

        public IQuery SetEnum(string name, Enum val)
        {
            CountQuery.SetEnum(name, val);
            ItemsQuery.SetEnum(name, val);
            return this;
        }

        public IQuery SetEnum(int position, Enum val)
        {
            CountQuery.SetEnum(position, val);
            ItemsQuery.SetEnum(position, val);
            return this;
        }

        public IQuery SetFirstResult(int firstResult)
        {
            // The first result applies to the items query only, where it acts on top of the
            // BETWEEN window already in the SQL; the count query keeps its single row.
            ItemsQuery.SetFirstResult(firstResult);
            return this;
        }

        /// <summary>
        /// Flush mode is set on both queries, so running either one flushes the session the same
        /// way.
        /// </summary>
        public IQuery SetFlushMode(FlushMode flushMode)
        {
            CountQuery.SetFlushMode(flushMode);
            ItemsQuery.SetFlushMode(flushMode);
            return this;
        }

        /// <summary>
        /// Maps the flag onto a cache mode (true gives CacheMode.Refresh, false gives
        /// CacheMode.Normal), and SetCacheMode then applies it to both queries.
        /// </summary>
        public IQuery SetForceCacheRefresh(bool forceCacheRefresh)
        {
            return SetCacheMode(forceCacheRefresh ? CacheMode.Refresh : CacheMode.Normal);
        }

        public IQuery SetGuid(string name, Guid val)
        {
            CountQuery.SetGuid(name, val);
            ItemsQuery.SetGuid(name, val);
            return this;
        }

        public IQuery SetGuid(int position, Guid val)
        {
            CountQuery.SetGuid(position, val);
            ItemsQuery.SetGuid(position, val);
            return this;
        }

        public IQuery SetInt16(string name, short val)
        {
            CountQuery.SetInt16(name, val);
            ItemsQuery.SetInt16(name, val);
            return this;
        }

        public IQuery SetInt16(int position, short val)
        {
            CountQuery.SetInt16(position, val);
            ItemsQuery.SetInt16(position, val);
            return this;
        }

        public IQuery SetInt32(string name, int val)
        {
            CountQuery.SetInt32(name, val);
            ItemsQuery.SetInt32(name, val);
            return this;
        }

        public IQuery SetInt32(int position, int val)
        {
            CountQuery.SetInt32(position, val);
            ItemsQuery.SetInt32(position, val);
            return this;
        }

        public IQuery SetInt64(string name, long val)
        {
            CountQuery.SetInt64(name, val);
            ItemsQuery.SetInt64(name, val);
            return this;
        }

        public IQuery SetInt64(int position, long val)
        {
            CountQuery.SetInt64(position, val);
            ItemsQuery.SetInt64(position, val);
            return this;
        }

        /// <summary>
        /// The lock mode is applied by alias to both queries.
        /// </summary>
        public IQuery SetLockMode(string alias, LockMode lockMode)
        {
            CountQuery.SetLockMode(alias, lockMode);
            ItemsQuery.SetLockMode(alias, lockMode);
            return this;
        }

        /// <summary>
        /// Unlike SetFirstResult, the maximum goes to both queries. The count query returns a
        /// single row, so any maximum of one or more leaves its result unchanged, while on the
        /// items query it acts on top of the BETWEEN window.
        /// </summary>
        public IQuery SetMaxResults(int maxResults)
        {
            CountQuery.SetMaxResults(maxResults);
            ItemsQuery.SetMaxResults(maxResults);
            return this;
        }

        /// <summary>
        /// Named parameters reach both queries, so the count is filtered by the same values as the
        /// page it describes.
        /// </summary>
        public IQuery SetParameter(string name, object val)
        {
            CountQuery.SetParameter(name, val);
            ItemsQuery.SetParameter(name, val);
            return this;
        }

        /// <summary>
        /// Positional binding lines up in both queries because neither wrapper template adds a
        /// placeholder of its own, so the n-th placeholder is the same in the count SQL and the
        /// items SQL.
        /// </summary>
        public IQuery SetParameter(int position, object val)
        {
            CountQuery.SetParameter(position, val);
            ItemsQuery.SetParameter(position, val);
            return this;
        }

        public IQuery SetParameter(string name, object val, IType type)
        {
            CountQuery.SetParameter(name,val,type);
            ItemsQuery.SetParameter(name, val, type);
            return this;
        }

        public IQuery SetParameter(int position, object val, IType type)
        {
            CountQuery.SetParameter(position, val, type);
            ItemsQuery.SetParameter(position, val, type);
            return this;
        }

        /// <summary>
        /// The list is bound to both queries, so an IN filter in the source query narrows the page
        /// and the total alike.
        /// </summary>
        public IQuery SetParameterList(string name, IEnumerable vals)
        {
            CountQuery.SetParameterList(name, vals);
            ItemsQuery.SetParameterList(name, vals);
            return this;
        }

        public IQuery SetParameterList(string name, IEnumerable vals, IType type)
        {
            CountQuery.SetParameterList(name,vals,type);
            ItemsQuery.SetParameterList(name, vals, type);
            return this;
        }

        /// <summary>
        /// Property values of the object are bound to both queries in turn, by parameter name.
        /// </summary>
        public IQuery SetProperties(object obj)
        {
            CountQuery.SetProperties(obj);
            ItemsQuery.SetProperties(obj);
            return this;
        }

        public IQuery SetResultTransformer(IResultTransformer resultTransformer)
        {
            // A result mapping, so it goes to the items query only, and the count query keeps the
            // scalar result read by UniqueResult.
            ItemsQuery.SetResultTransformer(resultTransformer);
            return this;
        }

        public IQuery SetSingle(string name, float val)
        {
            CountQuery.SetSingle(name, val);
            ItemsQuery.SetSingle(name, val);
            return this;
        }

        public IQuery SetSingle(int position, float val)
        {
            CountQuery.SetSingle(position, val);
            ItemsQuery.SetSingle(position, val);
            return this;
        }

        public IQuery SetString(string name, string val)
        {
            CountQuery.SetString(name, val);
            ItemsQuery.SetString(name, val);
            return this;
        }

        public IQuery SetString(int position, string val)
        {
            CountQuery.SetString(position, val);
            ItemsQuery.SetString(position, val);
            return this;
        }

        public IQuery SetTime(string name, DateTime val)
        {
            CountQuery.SetTime(name, val);
            ItemsQuery.SetTime(name, val);
            return this;
        }

        public IQuery SetTime(int position, DateTime val)
        {
            CountQuery.SetTime(position, val);
            ItemsQuery.SetTime(position, val);
            return this;
        }

        /// <summary>
        /// Each inner query gets this timeout on its own, so the limit holds per query rather than
        /// for the pair run by BasePagerResult.
        /// </summary>
        public IQuery SetTimeout(int timeout)
        {
            CountQuery.SetTimeout(timeout);
            ItemsQuery.SetTimeout(timeout);
            return this;
        }

        public IQuery SetTimestamp(string name, DateTime val)
        {
            CountQuery.SetTimestamp(name, val);
            ItemsQuery.SetTimestamp(name, val);
            return this;
        }

        public IQuery SetTimestamp(int position, DateTime val)
        {
            CountQuery.SetTimestamp(position, val);
            ItemsQuery.SetTimestamp(position, val);
            return this;
        }

        /// <summary>
        /// UniqueResult reads the count query, not the items query, so on this wrapper
        /// UniqueResult&lt;int&gt;() returns the total row count.
        /// </summary>
        public T UniqueResult<T>()
        {
            return CountQuery.UniqueResult<T>();
        }

        public object UniqueResult()
        {
            return CountQuery.UniqueResult();
        }

        #endregion

        #region ISQLQuery Members


        /// <summary>
        /// Entity, join, scalar and result-set mappings shape the page rows only; the count query
        /// keeps the single ResultCount scalar registered in the constructor.
        /// </summary>
        public ISQLQuery AddEntity(string alias, System.Type entityClass, LockMode lockMode)
        {
            this.ItemsQuery.AddEntity(alias, entityClass, lockMode);
            return this;
        }

        public ISQLQuery AddEntity(string alias, System.Type entityClass)
        {
            this.ItemsQuery.AddEntity(alias, entityClass);
            return this;
        }

        public ISQLQuery AddEntity(System.Type entityClass)
        {
            this.ItemsQuery.AddEntity(entityClass);
            return this;
        }

        public ISQLQuery AddEntity(string alias, string entityName, LockMode lockMode)
        {
            this.ItemsQuery.AddEntity(alias, entityName, lockMode);
            return this;
        }

        public ISQLQuery AddEntity(string alias, string entityName)
        {
            this.ItemsQuery.AddEntity(alias, entityName);
            return this;
        }

        public ISQLQuery AddEntity(string entityName)
        {
            this.ItemsQuery.AddEntity(entityName);
            return this;
        }

        public ISQLQuery AddJoin(string alias, string path, LockMode lockMode)
        {
            this.ItemsQuery.AddJoin(alias, path, lockMode);
            return this;
        }

        public ISQLQuery AddJoin(string alias, string path)
        {
            this.ItemsQuery.AddJoin(alias, path);
            return this;
        }

        /// <summary>
        /// A scalar added here maps a column of the page rows. Besides the source columns from
        /// temp.*, the items SQL also returns the Row column produced by ROW_NUMBER.
        /// </summary>
        public ISQLQuery AddScalar(string columnAlias, IType type)
        {
            this.ItemsQuery.AddScalar(columnAlias, type);
            return this;

        }

        public ISQLQuery SetResultSetMapping(string name)
        {
            this.ItemsQuery.SetResultSetMapping(name);
            return this;
        }

        #endregion

        #region NHibernate 5 IQuery Members
        /// <summary>
        /// Cache mode, comment, fetch size and the read-only flag go to both queries, like the
        /// setters above.
        /// </summary>
        public IQuery SetCacheMode(CacheMode cacheMode)
        {
            CountQuery.SetCacheMode(cacheMode);
            ItemsQuery.SetCacheMode(cacheMode);
            return this;
        }

        public IQuery SetComment(string comment)
        {
            CountQuery.SetComment(comment);
            ItemsQuery.SetComment(comment);
            return this;
        }

        public IQuery SetFetchSize(int fetchSize)
        {
            CountQuery.SetFetchSize(fetchSize);
            ItemsQuery.SetFetchSize(fetchSize);
            return this;
        }

        /// <summary>
        /// Because the flag goes to both queries, IsReadOnly below can read the items query alone
        /// and still reflect this call.
        /// </summary>
        public IQuery SetReadOnly(bool readOnly)
        {
            CountQuery.SetReadOnly(readOnly);
            ItemsQuery.SetReadOnly(readOnly);
            return this;
        }

        /// <summary>
        /// The date, time and time-span setters in this region pass the value to both queries, in
        /// the same order as the other setters.
        /// </summary>
        public IQuery SetDateTime2(string name, DateTime val)
        {
            CountQuery.SetDateTime2(name, val);
            ItemsQuery.SetDateTime2(name, val);
            return this;
        }

        public IQuery SetDateTime2(int position, DateTime val)
        {
            CountQuery.SetDateTime2(position, val);
            ItemsQuery.SetDateTime2(position, val);
            return this;
        }

        public IQuery SetDateTimeNoMs(string name, DateTime val)
        {
            CountQuery.SetDateTimeNoMs(name, val);
            ItemsQuery.SetDateTimeNoMs(name, val);
            return this;
        }

        public IQuery SetDateTimeNoMs(int position, DateTime val)
        {
            CountQuery.SetDateTimeNoMs(position, val);
            ItemsQuery.SetDateTimeNoMs(position, val);
            return this;
        }

        public IQuery SetDateTimeOffset(string name, DateTimeOffset val)
        {
            CountQuery.SetDateTimeOffset(name, val);
            ItemsQuery.SetDateTimeOffset(name, val);
            return this;
        }

        public IQuery SetDateTimeOffset(int position, DateTimeOffset val)
        {
            CountQuery.SetDateTimeOffset(position, val);
            ItemsQuery.SetDateTimeOffset(position, val);
            return this;
        }

        public IQuery SetTimeAsTimeSpan(string name, TimeSpan val)
        {
            CountQuery.SetTimeAsTimeSpan(name, val);
            ItemsQuery.SetTimeAsTimeSpan(name, val);
            return this;
        }

        public IQuery SetTimeAsTimeSpan(int position, TimeSpan val)
        {
            CountQuery.SetTimeAsTimeSpan(position, val);
            ItemsQuery.SetTimeAsTimeSpan(position, val);
            return this;
        }

        public IQuery SetTimeSpan(string name, TimeSpan val)
        {
            CountQuery.SetTimeSpan(name, val);
            ItemsQuery.SetTimeSpan(name, val);
            return this;
        }

        public IQuery SetTimeSpan(int position, TimeSpan val)
        {
            CountQuery.SetTimeSpan(position, val);
            ItemsQuery.SetTimeSpan(position, val);
            return this;
        }

        /// <summary>
        /// The generic overloads bind to both queries with the type argument passed through
        /// unchanged.
        /// </summary>
        public IQuery SetParameter<T>(string name, T val)
        {
            CountQuery.SetParameter<T>(name, val);
            ItemsQuery.SetParameter<T>(name, val);
            return this;
        }

        public IQuery SetParameter<T>(int position, T val)
        {
            CountQuery.SetParameter<T>(position, val);
            ItemsQuery.SetParameter<T>(position, val);
            return this;
        }

        /// <summary>
        /// Reports the items query's flag only; SetReadOnly keeps both queries in step.
        /// </summary>
        public bool IsReadOnly
        {
            get { return ItemsQuery.IsReadOnly; }
        }

        /// <summary>
        /// The aliases are those of the items query, which include Row from the paging wrapper.
        /// </summary>
        public string[] ReturnAliases
        {
            get { return ItemsQuery.ReturnAliases; }
        }

        /// <summary>
        /// Executes the items SQL, which is the paging SELECT, as a non-query; the count query is
        /// not run.
        /// </summary>
        public int ExecuteUpdate()
        {
            return ItemsQuery.ExecuteUpdate();
        }

        public Task<int> ExecuteUpdateAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return ItemsQuery.ExecuteUpdateAsync(cancellationToken);
        }

        /// <summary>
        /// Only the items query is registered as a future, and FutureValue also resolves from the
        /// items query rather than the count.
        /// </summary>
        public IFutureEnumerable<T> Future<T>()
        {
            return ItemsQuery.Future<T>();
        }

        public IFutureValue<T> FutureValue<T>()
        {
            return ItemsQuery.FutureValue<T>();
        }

        /// <summary>
        /// The async reads, like the synchronous ones above, run the items query and yield only the
        /// current page.
        /// </summary>
        public Task<IEnumerable> EnumerableAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return ItemsQuery.EnumerableAsync(cancellationToken);
        }

        public Task<IEnumerable<T>> EnumerableAsync<T>(CancellationToken cancellationToken = default(CancellationToken))
        {
            return ItemsQuery.EnumerableAsync<T>(cancellationToken);
        }

        public Task<IList> ListAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return ItemsQuery.ListAsync(cancellationToken);
        }

        public Task ListAsync(IList results, CancellationToken cancellationToken = default(CancellationToken))
        {
            return ItemsQuery.ListAsync(results, cancellationToken);
        }

        public Task<IList<T>> ListAsync<T>(CancellationToken cancellationToken = default(CancellationToken))
        {
            return ItemsQuery.ListAsync<T>(cancellationToken);
        }

        /// <summary>
        /// The async unique results read the count query, matching UniqueResult above.
        /// </summary>
        public Task<object> UniqueResultAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return CountQuery.UniqueResultAsync(cancellationToken);
        }

        public Task<T> UniqueResultAsync<T>(CancellationToken cancellationToken = default(CancellationToken))
        {
            return CountQuery.UniqueResultAsync<T>(cancellationToken);
        }

        #endregion



    }

}
