/*
 * Event data for CollectionChanged: the new items, and whether they came from the local cache
 * (true) or the remote fetch (false).
 */
namespace ELDANOR.App.Core.Services.DataManagers
{
    public class CollectionChangedArgs<T>
    {
        public CollectionChangedArgs(T[] items, bool localData)
        {
            Items = items;
            LocalData = localData;
        }

        public bool LocalData { get; }

        public T[] Items { get; }
    }
}
