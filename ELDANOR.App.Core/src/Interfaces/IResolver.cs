/*
 * Resolves instances by generic type, or by a runtime Type returned as T.
 */
using System;

namespace ELDANOR.App.Core.Interfaces
{
    public interface IResolver
    {
        T Get<T>();

        T Get<T>(Type type);
    }
}
