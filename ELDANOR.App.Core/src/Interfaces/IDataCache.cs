/*
 * Asynchronous keyed object cache that inserts a dictionary under one shared expiry, reads objects
 * by key prefix and clears all entries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ELDANOR.App.Core.Interfaces
{
    public interface IDataCache
    {
        Task InsertObjects<T>(Dictionary<string, T> items, DateTimeOffset expiration);

        Task<IEnumerable<T>> GetObjects<T>(string keyPrefix);

        Task ClearCache();
    }
}
