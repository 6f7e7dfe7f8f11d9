/*
 * Declares a data source that fetches items asynchronously into an array, records whether a fetch
 * has happened and reports changes through a typed CollectionChanged event.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ELDANOR.App.Core.Services.DataManagers;

namespace ELDANOR.App.Core.Interfaces.DataManagers
{
    public interface IBaseDataManager<T>
    {
        bool HasFetchedItems { get; }

        T[] Collection { get; }

        event EventHandler<CollectionChangedArgs<T>> CollectionChanged;

        Task FetchData();
    }
}
