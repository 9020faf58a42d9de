/*
 * Event argument types carry the results of the operations in IDataModelBase: a saved entity, a
 * delete outcome, one fetched entity, and lists from fetch-all and filter searches. Every setter
 * is internal, so code outside this assembly can only read the values after construction.
 */
using System;
using System.Collections.ObjectModel;

namespace Braradex.Silverlight.ViewModel.Data
{
    public class SaveEntityEventArgs<T> : EventArgs
    {
        /// <summary>
        /// AssertResult holds the flag given by whoever raises the event. These args attach no
        /// meaning to it.
        /// </summary>
        public bool AssertResult { get; internal set; }
        public T Entity { get; internal set; }
        public SaveEntityEventArgs(T entity, bool assertResult) 
        { 
            this.Entity = entity;
            this.AssertResult = assertResult; 
        }
    }

    public class DeleteEntityEventArgs : EventArgs
    {
        public bool AssertResult { get; internal set; }
        public DeleteEntityEventArgs(bool assertResult)
        {
            this.AssertResult = assertResult;
        }
    }

    /// <summary>
    /// This one carries only the entity and has no result flag.
    /// </summary>
    public class GetUniqueEntityEventArgs<T> : EventArgs
    {
        public T EntityResult { get; internal set; }
        public GetUniqueEntityEventArgs(T entityResult)
        {
            this.EntityResult = entityResult;
        }
    }

    public class GetAllEntitiesEventArgs<T> : EventArgs
    {
        public ObservableCollection<T> ListResult { get; internal set; }
        public bool AssertResult { get; internal set; }
        public GetAllEntitiesEventArgs(ObservableCollection<T> result, bool assertResult)
        {
            // The collection reference is stored as given, not copied, so later changes to that
            // collection show through ListResult.
            ListResult = result;
            this.AssertResult = assertResult;
        }
    }

    public class SearchByFilterEventArgs<T> : EventArgs
    {
        public ObservableCollection<T> ListResult { get; internal set; }
        public bool AssertResult { get; internal set; }
        public SearchByFilterEventArgs(ObservableCollection<T> result, bool assertResult)
        {
            ListResult = result;
            this.AssertResult = assertResult;
        }
    }
}
