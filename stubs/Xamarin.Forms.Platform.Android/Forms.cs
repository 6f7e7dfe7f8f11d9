// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android, which needs
// Android): Forms.Init installs a headless platform. UI work runs on Android's main looper, pages
// get Appearing and Disappearing when they come on and off the screen, as the renderers would send
// them, and alerts and action sheets wait in Forms.Dialogs until the device stand-in answers them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Forms
    {
        /// <summary>
        /// The alerts, action sheets and prompts shown and not yet answered, oldest first.
        /// </summary>
        public static List<object> Dialogs { get; } = new List<object>();

        /// <summary>
        /// The addresses the app asked the system to open.
        /// </summary>
        public static List<Uri> OpenedUris { get; } = new List<Uri>();

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The activity and bundle are not used here; Xamarin.Forms on Android keeps the activity
        /// as the context its renderers draw with.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            var looper = Looper.PrepareMainLooper();
            Device.PlatformServices = new PlatformServices(looper);
            Device.SetIdiom(TargetIdiom.Phone);
            Device.Info = new PhoneDeviceInfo();
            // The system resources here are an empty dictionary, so Device.Styles keys find no
            // platform value, unlike Android, which supplies its text styles.
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            if (!IsInitialized)
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(Dialogs, Page.AlertSignalName, (page, args) => Dialogs.Add(args));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(Dialogs, Page.ActionSheetSignalName, (page, args) => Dialogs.Add(args));
                MessagingCenter.Subscribe<Page, PromptArguments>(Dialogs, Page.PromptSignalName, (page, args) => Dialogs.Add(args));
            }
            IsInitialized = true;
        }

        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private class PhoneDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// This is a fixed 720 by 1280 screen at scale 2; Android reads these values from the
            /// device's display.
            /// </summary>
            public override Size PixelScreenSize => new Size(720, 1280);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 2;
        }

        private class LooperTicker : Ticker
        {
            private readonly Looper looper;
            private Timer timer;

            public LooperTicker(Looper looper)
            {
                this.looper = looper;
            }

            protected override void EnableTimer() => timer = new Timer(_ => looper.Post(() => SendSignals()), null, 0, 16);

            protected override void DisableTimer() => timer?.Dispose();
        }

        /// <summary>
        /// The app's isolated storage (UriImageSource keeps its image cache there): a folder in the
        /// data folder (ELDANOR_DATA, else LocalApplicationData/ELDANOR), read on every use.
        /// </summary>
        private class IsolatedStorage : IIsolatedStorageFile
        {
            private static string Root => Path.Combine(Environment.GetEnvironmentVariable("ELDANOR_DATA")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ELDANOR"), "IsolatedStorage");

            public static string Full(string path) => Path.Combine(Root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
                return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
            }
        }

        /// <summary>
        /// Keeps Application.Properties in the isolated storage, saved when the app goes to sleep
        /// and read back at the next start.
        /// </summary>
        private class Deserializer : IDeserializer
        {
            private static string File => IsolatedStorage.Full("PropertyStore.forms");

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                if (!System.IO.File.Exists(File))
                    return Task.FromResult<IDictionary<string, object>>(null);
                using (var stream = System.IO.File.OpenRead(File))
                    return Task.FromResult((IDictionary<string, object>)new System.Runtime.Serialization.DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream));
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(File));
                using (var stream = System.IO.File.Create(File))
                    new System.Runtime.Serialization.DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(properties));
                return Task.CompletedTask;
            }
        }

        private class PlatformServices : IPlatformServices
        {
            private static readonly HttpClient http = new HttpClient();
            private readonly Looper looper;

            public PlatformServices(Looper looper)
            {
                this.looper = looper;
            }

            public bool IsInvokeRequired => !looper.IsCurrentThread;

            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Always light here; on Android this follows the device's night mode setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => looper.Post(action);

            public Ticker CreateTicker() => new LooperTicker(looper);

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small:
                    case NamedSize.Caption: return 12;
                    case NamedSize.Medium: return 16;
                    case NamedSize.Subtitle: return 18;
                    case NamedSize.Large:
                    case NamedSize.Header: return 20;
                    case NamedSize.Title: return 22;
                    default: return 14;
                }
            }

            /// <summary>
            /// Every name gives Color.Default here, whereas Android maps the named platform colors
            /// to system colors.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                var response = await http.GetAsync(uri, cancellationToken);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync() : null;
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorage();

            /// <summary>
            /// The address is only recorded here; Android starts an activity to view it.
            /// </summary>
            public void OpenUriAction(Uri uri) => OpenedUris.Add(uri);

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => looper.Post(() =>
                {
                    if (!callback())
                        timer.Dispose();
                }), null, interval, interval);
            }

            public void QuitApplication()
            {
            }

            /// <summary>
            /// Every native view measures zero by zero here; Android measures the view's native
            /// renderer.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color)
        {
            return new global::Android.Graphics.Color((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }
    }
}
