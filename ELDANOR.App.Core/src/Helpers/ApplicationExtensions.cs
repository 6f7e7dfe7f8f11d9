using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Helpers
{
    public static class ApplicationExtensions
    {
        /// <summary>
        /// What the running EldanorApp knows about the school's frontend version, for code that is
        /// not built by its kernel. The application must be a EldanorApp, or the cast throws.
        /// </summary>
        public static IWebVersion EldanorApplication(this Application application)
        {
            return ((EldanorApp)application).Resolve<IWebVersion>();
        }
    }
}
