using ELDANOR.App.Core.Interfaces;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Services
{
    /// <summary>
    /// Reads the flags from the application resources of the same names, as EldanorApp.xaml
    /// defines them for each customer build.
    /// </summary>
    public class DefaultCustomerSettings : ICustomerSettings
    {
        public bool PelvarexEnabled => (bool)Application.Current.Resources["PelvarexEnabled"];

        public bool PelvarexForceTransition => (bool)Application.Current.Resources["PelvarexForceTransition"];
    }
}
