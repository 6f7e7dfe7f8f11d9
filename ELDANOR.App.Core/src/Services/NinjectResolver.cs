/*
 * Resolves objects from a Ninject kernel. Any result that is a BaseViewModel gets OnResolved
 * called, whichever Get overload is used.
 */
using System;
using Ninject;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Base;

namespace ELDANOR.App.Core.Services
{
    public class NinjectResolver : IResolver
    {
        private readonly IKernel kernel;

        public NinjectResolver(IKernel kernel) => this.kernel = kernel;

        public T Get<T>()
        {
            var result = kernel.Get<T>();
            (result as BaseViewModel)?.OnResolved();

            return result;
        }

        public T Get<T>(Type type)
        {
            // The cast throws InvalidCastException if the bound object is not a T.
            var result = (T)kernel.Get(type);
            (result as BaseViewModel)?.OnResolved();
            return result;
        }
    }
}
