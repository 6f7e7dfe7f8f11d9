/*
 * Wraps a PCLStorage file; Open returns an IDisposable that is disposed when done.
 */
using System;
using System.Threading.Tasks;
using PCLStorage;

namespace ELDANOR.App.Core.Models
{
    public interface ILockedFile : IDisposable
    {
        IFile File { get; }

        Task<IDisposable> Open();
    }
}
