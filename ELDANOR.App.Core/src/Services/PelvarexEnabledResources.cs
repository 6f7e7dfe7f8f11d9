/*
 * Holds three customer-branded images (logo, login background, menu background) as bindable
 * properties. It shows cached copies from a local "Customer" folder first, then refreshes them
 * from the server. InitializeResources reads a JSON version table, loads the cached files, and
 * fetches all three images in parallel; each fetch sends its known version and rewrites the file
 * and property only when image bytes come back. The table is saved only when every fetch succeeds,
 * and is deleted otherwise so the next run asks again from scratch. DisposeResources clears the
 * table, the cached files and the properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PCLStorage;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Resources.Image;
using ELDANOR.App.Core.ViewModels;
using Xamarin.Forms;
using Newtonsoft.Json;

namespace ELDANOR.App.Core.Services
{
    public class PelvarexEnabledResources : ViewModel, ICustomerResources
    {
        private readonly IFileSystem fileSystem;
        private IFolder createdFolder;
        /// <summary>
        /// Wrapping the task in Lazy means CreateFolderAsync runs at most once per instance; every
        /// later await of Value reuses that same task.
        /// </summary>
        private readonly Lazy<Task<IFolder>> localFolder;

        /// <summary>
        /// Set before any await, so a second call made while the first is still running returns
        /// true at once instead of starting a parallel refresh.
        /// </summary>
        private bool initialized;

        public PelvarexEnabledResources(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;

            this.localFolder = new Lazy<Task<IFolder>>(async () =>
            {
                IFolder folder = this.createdFolder;
                if (folder == null)
                {
                    folder = this.createdFolder = await this.fileSystem.LocalStorage.CreateFolderAsync("Customer", CreationCollisionOption.OpenIfExists);
                }

                return folder;
            });
        }

        /// <summary>
        /// The three image names double as the keys of the version table stored in this file.
        /// </summary>
        private const string LastChangedFilename = "last_changed.conf";
        private const string LogoFilename = "logo.png";
        private const string LoginBackgroundFilename = "bg_login.png";
        private const string MenuBackgroundFilename = "bg_menu.png";

        private ImageSource logo;
        public ImageSource Logo
        {
            get => logo;
            private set
            {
                // Skips the notification when nothing changes, e.g. when DisposeResources sets an
                // already-null image to null.
                if (Equals(logo, value))
                {
                    return;
                }
                logo = value;
                OnPropertyChanged(nameof(Logo));
            }
        }

        private ImageSource loginBackground;
        public ImageSource LoginBackground
        {
            get => loginBackground;
            private set
            {
                if (Equals(loginBackground, value))
                {
                    return;
                }
                loginBackground = value;
                OnPropertyChanged(nameof(LoginBackground));
            }
        }

        private ImageSource menuBackground;
        public ImageSource MenuBackground
        {
            get => menuBackground;
            private set
            {
                if (Equals(menuBackground, value))
                {
                    return;
                }
                menuBackground = value;
                OnPropertyChanged(nameof(MenuBackground));
            }
        }

        public async Task<bool> InitializeResources()
        {
            if (this.initialized)
            {
                return true;
            }
            this.initialized = true;

            // Guarantees the separator before the relative API paths, e.g. "host/app" becomes
            // "host/app/" and then "host/app/api/Login/GetAppLogo".
            var uri = GlobalConfig.Config.Uri.ToString();
            if (!uri.EndsWith("/"))
            {
                uri += "/";
            }

            // Cached images are published before any network call, so bindings have something to
            // show while downloads run; a missing cache leaves the property null.
            this.Logo = await this.LoadDefault(LogoFilename);
            this.LoginBackground = await this.LoadDefault(LoginBackgroundFilename);
            this.MenuBackground = await this.LoadDefault(MenuBackgroundFilename);

            var lastChanged = await this.FetchDateTable();

            // The three downloads run concurrently, each updating its own key in the shared
            // lastChanged table; the results array holds one success flag per fetch.
            var results = await Task.WhenAll(this.FetchLogo(uri, lastChanged, LogoFilename), this.FetchLoginBg(uri, lastChanged, LoginBackgroundFilename), this.FetchMenuBg(uri, lastChanged, MenuBackgroundFilename));
            if (results.Any(success => success == false))
            {
                // at least one failed, discard last_changed.conf
                await this.SaveDateTable(null);
                // Clearing the flag lets a later call retry the whole refresh.
                this.initialized = false;
                return false;
            }

            // Persists the versions that FetchIfChanged wrote into the table, so the next launch
            // only downloads images that changed since.
            await this.SaveDateTable(lastChanged);
            return true;
        }

        /// <summary>
        /// Turns any exception from the download or file write into false after logging it, so
        /// Task.WhenAll never faults and one failure cannot hide the others.
        /// </summary>
        private async Task<bool> FetchLogo(string uri, Dictionary<string, int> lastChanged, string fileName)
        {
            try
            {
                await this.FetchIfChanged(lastChanged, uri + "api/Login/GetAppLogo", LogoFilename, s => this.Logo = s, fileName);
                return true;
            }
            catch (Exception e)
            {
                EldanorApp.LogAnalytic("CustomerResources.FetchLogo", new Dictionary<string, string> { { "Error", e.ToString() } });
                return false;
            }
        }

        private async Task<bool> FetchLoginBg(string uri, Dictionary<string, int> lastChanged, string fileName)
        {
            try
            {
                await this.FetchIfChanged(lastChanged, uri + "api/Login/GetAppLoginBackground", LoginBackgroundFilename, s => this.LoginBackground = s, fileName);
                return true;
            }
            catch (Exception e)
            {
                EldanorApp.LogAnalytic("CustomerResources.FetchLoginBg", new Dictionary<string, string> { { "Error", e.ToString() } });
                return false;
            }
        }

        private async Task<bool> FetchMenuBg(string uri, Dictionary<string, int> lastChanged, string fileName)
        {
            try
            {
                await this.FetchIfChanged(lastChanged, uri + "api/Login/GetAppMenuBackground", MenuBackgroundFilename, s => this.MenuBackground = s, fileName);
                return true;
            }
            catch (Exception e)
            {
                EldanorApp.LogAnalytic("CustomerResources.FetchMenuBg", new Dictionary<string, string> { { "Error", e.ToString() } });
                return false;
            }
        }

        /// <summary>
        /// imageFileName selects the version-table key and fileName names the cached file; every
        /// caller passes the same constant for both.
        /// </summary>
        private async Task FetchIfChanged(Dictionary<string, int> lastChanged, string downloadUri, string imageFileName, Action<ImageSource> setImageSource, string fileName)
        {
            // Throws KeyNotFoundException if a stored table lacks this key; the caller catches it,
            // so the table is deleted and the next run starts from zero versions.
            var knownVersion = lastChanged[imageFileName];

            var download = await ImageDownloader.GetLastChangedImage(downloadUri, knownVersion);
            var imageBytes = download.Item2;
            if (imageBytes != null && imageBytes.Length != 0) // exists and changed
            {
                // The factory builds a fresh stream on each call, so the image can be read more
                // than once from the captured bytes.
                setImageSource(ImageSource.FromStream(() => new MemoryStream(imageBytes)));

                // save file
                var localF = await this.localFolder.Value;
                // ReplaceExisting starts from an empty file, so a smaller new image leaves no
                // trailing bytes of the old one.
                var sf = await localF.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
                using (var stream = await sf.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                {
                    stream.Position = 0;
                    await stream.WriteAsync(imageBytes, 0, imageBytes.Length);
                }
            }

            // The version is recorded even when no bytes came back (unchanged image); a returned
            // version of 0 or less keeps the previous entry.
            if (download.Item1 > 0)
            {
                //store version
                lastChanged[imageFileName] = download.Item1;
            }
        }

        /// <summary>
        /// Passing null deletes the table file; OpenIfExists first creates it if absent, so the
        /// delete has a file to act on.
        /// </summary>
        private async Task SaveDateTable(Dictionary<string, int> lastChanged)
        {
            var localF = await this.localFolder.Value;
            IFile versionFile = await localF.CreateFileAsync(LastChangedFilename, CreationCollisionOption.OpenIfExists);

            if (lastChanged == null)
            {
                if (versionFile != null)
                {
                    await versionFile.DeleteAsync();
                }
                return;
            }
            string serializedObject = JsonConvert.SerializeObject(lastChanged);

            await versionFile.WriteAllTextAsync(serializedObject);
        }

        /// <summary>
        /// OpenIfExists makes the first run read an empty new file instead of failing; empty text
        /// gives a table of zeros, so each image is requested with version 0.
        /// </summary>
        private async Task<Dictionary<string, int>> FetchDateTable()
        {
            var localF = await this.localFolder.Value;
            IFile versionFile = await localF.CreateFileAsync(LastChangedFilename, CreationCollisionOption.OpenIfExists);

            var json = await versionFile.ReadAllTextAsync();

            if (!string.IsNullOrEmpty(json))
            {
                return JsonConvert.DeserializeObject<Dictionary<string, int>>(json);
            }
            else
            {
                return new Dictionary<string, int>
                {
                    { LogoFilename, 0 },
                    { LoginBackgroundFilename, 0 },
                    { MenuBackgroundFilename, 0 }
                };
            }
        }

        /// <summary>
        /// Returns null when the cached file is missing or zero-length, leaving the matching
        /// property unset.
        /// </summary>
        private async Task<ImageSource> LoadDefault(string filename)
        {
            var local = await this.localFolder.Value;
            if (await local.CheckExistsAsync(filename) != ExistenceCheckResult.FileExists)
            {
                return null;
            }

            byte[] data;

            // The file is copied into memory and closed here; the returned ImageSource reads only
            // from the copied byte array.
            using (var stream = await (await local.GetFileAsync(filename)).OpenAsync(PCLStorage.FileAccess.Read))
            {
                stream.Position = 0;
                var memory = new MemoryStream();

                await stream.CopyToAsync(memory);
                memory.Position = 0;
                if (memory.Length <= 0)
                {
                    return null;
                }

                data = memory.ToArray();
            }

            return ImageSource.FromStream(() => new MemoryStream(data));
        }

        /// <summary>
        /// Clearing the flag and the version table makes the next InitializeResources download all
        /// three images again with version 0.
        /// </summary>
        public async Task DisposeResources()
        {
            this.initialized = false;
            await this.SaveDateTable(null);

            var folder = await this.localFolder.Value;
            // The three existence checks and deletes run concurrently, and a file that is already
            // gone is skipped.
            await Task.WhenAll((new [] { LogoFilename, LoginBackgroundFilename, MenuBackgroundFilename }).Select(async filename =>
            {
                if (await folder.CheckExistsAsync(filename) != ExistenceCheckResult.FileExists)
                {
                    return;
                }

                var file = await folder.GetFileAsync(filename);
                if (file != null)
                {
                    await file.DeleteAsync();
                }
            }));

            this.createdFolder = null;
            // Setting null through the private setters raises change notifications so bound views
            // drop the images.
            this.Logo = null;
            this.LoginBackground = null;
            this.MenuBackground = null;
        }
    }
}
