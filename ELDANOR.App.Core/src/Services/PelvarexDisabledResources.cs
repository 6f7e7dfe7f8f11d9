/*
 * Supplies fixed logo, login background and menu background images from bundled files, putting a
 * folder prefix on their names on UWP and WPF. Initialization and disposal complete at once, with
 * nothing to load or release.
 */
using System.Threading.Tasks;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Services
{
    public class PelvarexDisabledResources : ViewModel, ICustomerResources
    {
        public PelvarexDisabledResources()
        {
            this.Logo = ImageSource.FromFile(GetPath("logo.png"));
            this.LoginBackground = ImageSource.FromFile(GetPath("bg_login.png"));
            this.MenuBackground = ImageSource.FromFile(GetPath("bg_menu.png"));
        }

        /// <summary>
        /// On UWP or WPF, "logo.png" becomes "Images/logo.png"; on other platforms the name is
        /// returned unchanged.
        /// </summary>
        private static string GetPath(string path)
        {
            var currentPlatform = Device.RuntimePlatform;

            switch (currentPlatform)
            {
                // UWP and WPF platforms need full path
                case Device.UWP:
                case "WPF":
                    path = $"Images/{path}";
                    break;
            }

            return path;
        }

        /// <inheritdoc/>
        public ImageSource Logo { get; }

        /// <inheritdoc/>
        public ImageSource LoginBackground { get; }

        /// <inheritdoc/>
        public ImageSource MenuBackground { get; }

        /// <summary>
        /// Reports success at once, because the images were already set in the constructor.
        /// </summary>
        public Task<bool> InitializeResources()
        {
            return Task.FromResult(true);
        }

        public Task DisposeResources()
        {
            return Task.CompletedTask;
        }
    }
}
