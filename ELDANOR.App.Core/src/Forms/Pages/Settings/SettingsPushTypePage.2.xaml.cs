/*
 * Gives the settings push type page base class compiled XAML and an empty constructor.
 */
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPushTypePageBase
    {
        /// <summary>
        /// The constructor runs no setup of its own.
        /// </summary>
        public SettingsPushTypePageBase()
        {
        }
    }
}
