/*
 * Supplies Android-specific services to the shared app's Ninject kernel through two overridden
 * registration hooks. The first binds screen info through Xamarin.Forms DependencyService, the
 * PCLStorage file system and a barcode generator. The second binds the activity passed to the
 * constructor as Context and MainActivity, binds its Application, and binds device info.
 */
using Android.Content;
using Ninject;
using Ninject.Activation;
using PCLStorage;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Droid.PlatformSpecific;
using ELDANOR.App.Droid.Services;
using Application = Android.App.Application;
using Context = Android.Content.Context;
using DependencyService = Xamarin.Forms.DependencyService;

namespace ELDANOR.App.Droid
{
    public class AndroidEldanorApp : EldanorApp
    {
        private readonly MainActivity context;

        public AndroidEldanorApp(MainActivity context)
        {
            this.context = context;
        }

        protected override void PreRegisterServices(IKernel kernel)
        {
            DependencyService.Register<AndroidScreenInfo>();
            // Register must run before this Get. Singleton scope means DependencyService is asked
            // only once, and later resolutions reuse that instance.
            kernel.Bind<IScreenInfo>().ToMethod(c => DependencyService.Get<IScreenInfo>()).InSingletonScope();
            // No scope is set, so FileSystem.Current is read again on every resolution.
            kernel.Bind<IFileSystem>().ToMethod(c => FileSystem.Current);
            kernel.Bind<IBarcodeGenerator>().To<AndroidBarcodeGenerator>().InSingletonScope();
        }

        protected override void PostRegisterServices(IKernel kernel)
        {
            // These three bindings all return objects taken from the single activity captured by
            // the constructor.
            kernel.Bind<Context>().ToMethod(x => context).InSingletonScope();
            kernel.Bind<Application>().ToMethod(x => context.Application).InSingletonScope();
            kernel.Bind<MainActivity>().ToMethod(x => context).InSingletonScope();
            kernel.Bind<IDeviceInfoService>().To<AndroidDeviceInfo>().InSingletonScope();
        }
    }
}
