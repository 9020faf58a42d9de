/*
 * Data access contract for entities of type T. Each operation returns nothing, and its result
 * comes through the matching completion event. For example, Save pairs with OnEntitySaveCompleted,
 * which carries the entity and a result flag.
 */
using System;
using Braradex.Silverlight.ViewModel.Commanding.Contracts;

namespace Braradex.Silverlight.ViewModel.Data.Contracts
{
    public interface IDataModelBase<T>
    {
        event EventHandler<SaveEntityEventArgs<T>> OnEntitySaveCompleted;
        event EventHandler<DeleteEntityEventArgs> OnEntityDeleteCompleted;
        event EventHandler<GetUniqueEntityEventArgs<T>> OnEntityGetCompleted;
        event EventHandler<GetAllEntitiesEventArgs<T>> OnEntityGetAllCompleted;
        event EventHandler<SearchByFilterEventArgs<T>> OnSearchByFilterCompleted;

        void Delete(T entity);

        void Get(object parameter);

        void Save(T entity);

        void GetAll();

        void SearchByFilter(string parameter);
    }
}
