/*
 * Base for managers that keep an in-memory array of items, filled first from a local cache and
 * then from a remote source. FetchData starts the remote fetch, shows cached items while the
 * collection is still empty, and then replaces both the cache and the collection with the remote
 * result. Each replacement raises CollectionChanged, flagged as local or remote data. Subclasses
 * supply the fetch and an item id, and cache keys are the type prefix joined to that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.DataManagers;

namespace ELDANOR.App.Core.Services.DataManagers
{
    public abstract class BaseDataManager<T> : IBaseDataManager<T>
    {
        public bool HasFetchedItems { get; private set; }
        public T[] Collection { get; private set; } = new T[0];

        protected BaseDataManager(IDataCache cache)
        {
            Cache = cache;
        }

        protected abstract Task<T[]> FetchRemoteData();

        public event EventHandler<CollectionChangedArgs<T>> CollectionChanged;

        public async Task FetchData()
        {
            // The remote fetch starts before the cache read, so the two overlap.
            var fetchOp = FetchRemoteData();

            // Cached data is only used when nothing is loaded yet. On later calls the current
            // collection stays until the remote result arrives, and an empty cache raises no
            // event.
            if (!Collection.Any())
            {
                var items = (await GetLocalData())?.ToArray() ?? new T[0];

                if (items.Any())
                {
                    Collection = items;
                    CollectionChanged?.Invoke(this, new CollectionChangedArgs<T>(items, true));
                }
            }

            T[] models;

            try
            {
                models = await fetchOp;
            }
            catch (Exception)
            {
                // A failed fetch yields null, so the cache and the collection are kept.
                models = null;
            }
            finally
            {
                // Set whether the fetch succeeded or failed, so callers can tell a fetch was
                // attempted.
                HasFetchedItems = true;
            }

            if (models != null)
            {
                // The cache is written before the collection changes, so if saving throws, the
                // collection and event are skipped and the exception reaches the caller.
                await SaveLocalData(models);

                Collection = models;
                CollectionChanged?.Invoke(this, new CollectionChangedArgs<T>(models, false));
            }
        }

        protected IDataCache Cache { get; private set; }

        protected virtual async Task SaveLocalData(T[] models)
        {
            var expiry = Time.Now.AddDays(1);
            // Entries expire one day from now. ToDictionary throws on two items with the same id.
            var items = models.ToDictionary(t => GetTypePrefix() + "_" + GetItemId(t));
            await Cache.InsertObjects(items, expiry);
        }

        protected abstract string GetItemId(T item);

        protected virtual async Task<IEnumerable<T>> GetLocalData()
        {
            var prefix = GetTypePrefix();

            return await Cache.GetObjects<T>(prefix);
        }

        /// <summary>
        /// For example, SmsLogDataManager gives "SmsLog". A class name without that suffix throws,
        /// unless the subclass overrides this method.
        /// </summary>
        protected virtual string GetTypePrefix()
        {
            var typeName = GetType().Name;

            if (typeName.EndsWith("DataManager"))
            {
                return typeName.Substring(0, typeName.Length - "DataManager".Length);
            }

            throw new InvalidOperationException();
        }
    }
}
