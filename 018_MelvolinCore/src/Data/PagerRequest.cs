/*
 * Serializable paging request that defaults to page index 0 with 10 rows. Its setters notify
 * listeners through RaisePropertyChanged, naming the property by lambda.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Melvolin.Core.BindExtensions;

namespace Melvolin.Core.Data
{
    [DataContract]
    public class PagerRequest : Bindable
    {
        private int pageIndex;
        private int rowsByPage;

        public PagerRequest()
        {
            pageIndex = 0;
            rowsByPage = 10;
        }

        /// <summary>
        /// No range check is made, so zero or negative values are stored as given.
        /// </summary>
        public PagerRequest(int pageIndex, int rowsByPage)
        {
            this.pageIndex = pageIndex;
            this.rowsByPage = rowsByPage;
        }

        [DataMember]
        public int RowsByPage
        {
            get { return rowsByPage; }

            set
            {
                rowsByPage = value;
                // The notification is raised after the assignment, so handlers read the new value,
                // and it fires even when the value is unchanged.
                this.RaisePropertyChanged(p => p.RowsByPage);
            }
        }

        [DataMember]
        public int PageIndex
        {
            get { return pageIndex; }

            set
            {
                pageIndex = value;

                this.RaisePropertyChanged(p => p.PageIndex);
            }
        }
    }
}
