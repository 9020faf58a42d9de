using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NHibernate;

namespace Melvolin.Data.NHibernateAccess.Helpers
{
    /// <summary>
    /// @MELVOLIN-based used from SQLPagedMultiQuery. Provides basic inmplementation for paging, remark: it will not work for all SQL Queries,
    /// it will work only for simple queries with select at the beginning, group by AND ORDER BY CLAUSES
    /// </summary>
    public class SQLPagedQuery : NHibernateSession
    {
        /// <summary>
        /// The caller's query is wrapped in a common table expression named QueryResult, which the
        /// count and paged footers select from.
        /// </summary>
        public const string QUERY_HEADER = @"
                                            With QueryResult as (";

        public const string QUERY_COUNT_FOOTER = @")
                                                    
                                                    Select count(*) as Result from QueryResult";

        //Paged Query constants
        public const string QUERY_PAGED_PARAMETERS = @"declare @startRowIndex int,
		                                                @pageIndex int,
		                                                @rowsByPage int
                                                        set @pageIndex = :PageIndex 
                                                        set @rowsByPage = :RowsByPage
                                                        set @startRowIndex = (@pageIndex * @rowsByPage) + 1 ;";

        /// <summary>
        /// SqlRowsCountExpresion supplies the body of the OVER clause, normally an ORDER BY, and
        /// must be valid there.
        /// </summary>
        public const string QUERY_PAGED_ROWS_NUMBER = " select row_number() over(";

        public const string QUERY_PAGED_FOOTER = @") select * from QueryResult where Row between @startRowIndex and @startRowIndex + @rowsByPage - 1";
//Paged Query constants

        string setParameters;
        string sqlQuery;

        string sqlRowsCountExpresion;

        /// <summary>
        /// The session passed to the base is the thread's session, taken when this object is built.
        /// </summary>
        public SQLPagedQuery(string setParameters,string sqlQuery, string sqlRowsCountExpresion)
            : base(NHibernateSessionManager.Instance.GetSession())
        {
            SetParameters = setParameters;
            SqlQuery = sqlQuery;
            SqlRowsCountExpresion = sqlRowsCountExpresion;
            
        }

        string SetParameters
        {
            get { return setParameters; }
            set { setParameters = value; }
        }

        string SqlQuery
        {
            get { return sqlQuery; }
            set { sqlQuery = value; }
        }

        
        string SqlRowsCountExpresion
        {
            get { return sqlRowsCountExpresion; }
            set { sqlRowsCountExpresion = value; }
        }

        public string GetQuery()
        {
            // SetParameters always comes first, separated by a semicolon, so declarations precede
            // the query body.
            return SetParameters + "; " + SqlQuery;
        }

        public string GetRowsCountQuery()
        {
            return SetParameters + "; " + QUERY_HEADER + " " + SqlQuery + " " + QUERY_COUNT_FOOTER;
        }

        public string GetPagedQuery()
        {
            // Only the first "select" is used; matching is case-insensitive, but the query must
            // contain one or Remove gets an index of -1 and throws.
            int fromPos = SqlQuery.ToLower().IndexOf("select");


            // The removed keyword is replaced by the row-number prefix, which starts with its own
            // select and ends with the Row column and a comma.
            string rowsNumberQry = SqlQuery.Remove(fromPos, "select".Length)
                .Insert(0, QUERY_PAGED_ROWS_NUMBER + SqlRowsCountExpresion + ") Row,");
                    
            //vzdy zrejme nemame distinct clau uoplne na zaciatku
            // Only the DISTINCT keyword right after that select is dropped, in any case; other
            // text, such as names holding the word, stays.
            rowsNumberQry = Regex.Replace(rowsNumberQry, @"(\) Row,)\s*distinct\b", "$1", RegexOptions.IgnoreCase);
                   
            return SetParameters + "; " + 
                QUERY_PAGED_PARAMETERS + " " + QUERY_HEADER +  " " + rowsNumberQry + " " + QUERY_PAGED_FOOTER;
        }


    }
}
