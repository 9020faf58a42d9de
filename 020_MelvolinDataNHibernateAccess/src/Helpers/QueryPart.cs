/*
 * Builds query text as an ordered list of lines that can be appended, inserted or removed by
 * index, then joined with each line followed by a line break. Append and Insert return the same
 * instance, so calls can be chained.
 */
using System.Collections.Generic;
using System.Text;

namespace Melvolin.Data.NHibernateAccess.Helpers
{
    /// <summary>
    /// @MELVOLIN-based components for accessing data sources
    /// </summary>
    public class QueryPart
    {
        List<string> content;

        public QueryPart()
        {
            content = new List<string>();
        }

        public QueryPart(string qry)
            : this()
        {
            content.Add(qry);
        }

        /// <summary>
        /// Copies the other part's lines into a new list, so later edits to either part leave the
        /// other unchanged.
        /// </summary>
        public QueryPart(QueryPart queryPart)
        {
            this.content = new List<string>(queryPart.Content);
        }

        public QueryPart Append(string qryLine)
        {
            content.Add(qryLine);
            return this;
        }

        /// <summary>
        /// Adds the other part's whole rendered text as one entry. That text already ends with a
        /// line break, so an empty line follows it. Example: a part with lines a and b adds the
        /// entry a, newline, b, newline.
        /// </summary>
        public QueryPart Append(QueryPart queryPart)
        {
            content.Add(queryPart.QueryCommand);
            return this;
        }

        public QueryPart Insert(int index, string qryLine)
        {
            content.Insert(index, qryLine);
            return this;
        }


        public void Remove(int index)
        {
            content.RemoveAt(index);

        }

        /// <summary>
        /// Rebuilt on each read; an empty part gives an empty string.
        /// </summary>
        public string QueryCommand
        {
            get
            {
                StringBuilder sbQry = new StringBuilder();
                foreach (var item in content)
                {
                    sbQry.AppendLine(item);
                }

                return sbQry.ToString();
            }
        }

        /// <summary>
        /// Returns the live list, so changes made through it alter this part.
        /// </summary>
        public List<string> Content
        {
            get
            {
                return content;
            }
        }

        public override string ToString()
        {
            return QueryCommand;
        }
    }
}
