using Melvolin.Core.Data;
using System.Linq;

namespace Melvolin.Data.NHibernateAccess.Helpers
{
    public class SQLPagedMultiQueryBuilder
    {
        /// <summary>
        /// Gets or sets the query parameters når using nhibernate session with sql. 
        /// <para>
        /// Ex: 'DECLARE @fornavn NVARCHAR; set @fornaven = 'Name'; ', this value is added at the beginning of generated sql queries, to trick nhibernate to set the parameter
        /// </para>
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public QueryPart Parameters { get; private set; } 

        /// <summary>
        /// Gets or sets the SQL query. Make sure the query does not have a limit in the end, since limits are appended dynamically
        /// </summary>
        /// <value>
        /// The SQL query.
        /// </value>
        public QueryPart SqlQuery { get; private set; }

        /// <summary>
        /// Gets or sets the rows count query. 
        /// <para>
        /// Ex: 'select {0}, COUNT(Foo) From Bar'. When override,  make sure that '..{0}..' is used at the column you want count
        /// </para>
        /// </summary>
        public QueryPart RowsCountQuery { get; set; }

        /// <summary>
        /// Gets or sets the rows query
        /// <para>
        /// When override, make sure the order of the format tokens {0}, {1}... is still preserved.
        /// </para>
        /// </summary>
        /// <value>
        /// The rows query.
        /// </value>
        public QueryPart RowsQuery { get; set; } 
        


        /// <summary>
        /// Gets or sets the order by field.
        /// </summary>
        /// <value>
        /// The order by field.
        /// </value>
        public string RowsCountField { get; set; } 

        /// <summary>
        /// Contains request parameters such as rows-by-page and pageIndex.
        /// </summary>
        /// <value>
        /// The pager request.
        /// </value>
        public PagerRequest PagerRequest { get; set; }

        /// <summary>
        /// Gets the rows count query.
        /// </summary>
        public QueryPart GetRowsCountQuery()
        {
            var preQuery = new QueryPart(RowsCountQuery);
           
                // Slot 0 of the count template holds two tokens: {0} takes RowsCountField as the
                // counted column and {1} takes ScalarResultFieldName as the result alias. The
                // alias must match the scalar registered on the count query.
                preQuery.Content[0] = string.Format(RowsCountQuery.Content[0],RowsCountField, ScalarResultFieldName);

            // Index 3 places the source query between the two dashed marker lines of the default
            // count template, inside "FROM ( ... ) temp". A template with a different layout needs
            // a different index here.
            preQuery.Insert(3, SqlQuery.QueryCommand);


            var query = new QueryPart();
            // The declarations are put before the count query only when a parameters string was
            // given, with ";" closing it before the template text.
            if (Parameters.Content.Count > 0)
            {
                query.Append(Parameters);
                query.Append(";");
            }            
            query.Append(preQuery);
            query.Append(" ");            
            return query;
        }

        /// <summary>
        /// Gets the rows query.
        /// </summary>
        public QueryPart GetRowsQuery()
        {
           
            var preQuery = new QueryPart(RowsQuery);
            // Content slots 3 and 4 are the two "SET ... = {0}" lines of the default RowsQuery;
            // each is formatted with its own value, which is why the token in both is {0}. An
            // override must keep those lines at these indexes.
            preQuery.Content[3] = string.Format(RowsQuery.Content[3], PagerRequest.PageIndex);
            preQuery.Content[4]= string.Format(RowsQuery.Content[4], PagerRequest.RowsByPage);
            // Slot 8 holds the ROW_NUMBER ORDER BY column, so RowsCountField sets the row order
            // for the page and is also the column counted in the count query.
            preQuery.Content[8] = string.Format(RowsQuery.Content[8], RowsCountField);
 
            // Index 11 is where the source query goes in the default RowsQuery, between the two
            // dashed marker lines inside "FROM ( ... ) temp". Insertion comes after the formatting
            // above, so the slots formatted there still sit at their template indexes.
            preQuery.Insert(11, SqlQuery.QueryCommand);


            var query = new QueryPart();
            // This uses the same prefix rule as the count query, so both queries get identical
            // declarations and take the same parameter names.
            if (Parameters.Content.Count > 0){
                query.Append(Parameters );
                query.Append(";");
            }
            query.Append(preQuery);
            query.Append(" ");


            return query;

        }

        /// <summary>
        /// Gets the name of the rows count result column.
        /// </summary>
        public string ScalarResultFieldName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLPagedMultiQueryBuilder" /> class.
        /// </summary>
        /// <param name="pageRequest">The page request.</param>
        /// <param name="sqlQuery">The SQL query.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="rowsCountField">The rows count field.</param>
        public SQLPagedMultiQueryBuilder(PagerRequest pageRequest, string sqlQuery, string parameters, string rowsCountField) : this(sqlQuery, parameters, rowsCountField)
        {
            this.PagerRequest = pageRequest;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SQLPagedMultiQueryBuilder" /> class.
        /// </summary>
        /// <param name="sqlQuery">The SQL query.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="rowsCountField">The rows count field.</param>
        public SQLPagedMultiQueryBuilder(string sqlQuery, string parameters, string rowsCountField) : this()
        {
            this.SqlQuery.Append(sqlQuery);
            this.Parameters.Append(parameters);
            this.RowsCountField = rowsCountField;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLPagedMultiQueryBuilder" /> class.
        /// </summary>
        public SQLPagedMultiQueryBuilder() {
            Parameters = new QueryPart();
            SqlQuery = new QueryPart();
            // The count query's AddScalar reads the column under this alias.
            ScalarResultFieldName = "ResultCount";
            PagerRequest = new PagerRequest();
            // With a zero-based page index, @startRowIndex = pageIndex * rowsByPage + 1. For
            // example, page 2 with 10 rows per page gives start 21, and BETWEEN 21 AND 30 returns
            // rows 21 through 30 of the numbered result.
            RowsQuery =
                new QueryPart().Append("DECLARE @startRowIndex int")
                .Append("DECLARE @pageIndex int")
                .Append("DECLARE @rowsByPage int")
                .Append("SET @pageIndex = {0} ") //start-index
                .Append("SET @rowsByPage = {0} ") //rowscount
                .Append("SET @startRowIndex = (@pageIndex * @rowsByPage) + 1 ;")
                .Append("WITH QueryResult AS")
                .Append("(")
                .Append("SELECT ROW_NUMBER() OVER ( ORDER BY temp.{0} ) AS Row, temp.* ") // orderby
                .Append("FROM (")
                .Append("------------------------------ source query ------------------------------")
                .Append("--------------------------------------------------------------------------")
                .Append(") temp ")
                .Append(")")
                .Append("SELECT * FROM QueryResult WHERE Row BETWEEN @startRowIndex AND @startRowIndex + @rowsByPage - 1");


            // The count template wraps the same source query as the rows template, so both queries
            // count and page over one row set. Slots 2 and 3 are marker lines, and the source
            // query is inserted between them.
            RowsCountQuery =
                new QueryPart().Append("SELECT COUNT( temp.{0} ) AS {1} ")
                .Append("FROM (")
                .Append("------------------------------ source query ------------------------------")
                .Append("--------------------------------------------------------------------------")
                .Append(") temp");

        }
    }

}
