/*
 * Boots a Ninject kernel when the app starts and registers bindings in a fixed order: core
 * bindings, the platform pre-hook, shared infrastructure, the platform post-hook, the APIs, then
 * convention-scanned services and data managers. It then initializes authentication, the customer
 * and the global config, and replaces the splash screen with the page that fits the sign-in state.
 * A login command only re-picks the page. A logout command throws the whole kernel away and
 * repeats initialization, so nothing resolved for the previous user survives. In demo mode the
 * real API bindings are swapped for fakes before login. The kernel field and the static Logger are
 * the shared state, and InitializeOp tells waiters when the first start has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Ninject;
using Ninject.Modules;
using Ninject.Parameters;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Events.Commands;
using ELDANOR.App.Core.Forms.Pages;
using ELDANOR.App.Core.Forms.Pages.Login;
using ELDANOR.App.Core.Forms.Pages.Main;
using ELDANOR.App.Core.Forms.Pages.TargetSchool;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Services;
using ELDANOR.App.Core.WebApi;
using ELDANOR.Data.Api.API;
using ELDANOR.Data.Api.API.Fakes;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Sms.Alert;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using ResourceLoader = Xamarin.Forms.Internals.ResourceLoader;
using Setter = Xamarin.Forms.Setter;
using Style = Xamarin.Forms.Style;

namespace ELDANOR.App.Core.Forms
{
    // Compiled, so the XAML's types resolve in this assembly, not in the platform app's that derives from it.
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public abstract partial class EldanorApp : Application, IListener<LoginCommand>, IListener<LogoutCommand>
    {
        /// <summary>
        /// Every kernel binds the logger interface to this field through ToMethod, so injected
        /// loggers and the static log helpers below all write to the same object, even across
        /// logout rebuilds.
        /// </summary>
        public static ELDANOR.Data.Api.Interfaces.ILogger Logger = new EldanorAppLogger();
        /// <summary>
        /// Stays null until OnStart assigns it, and is replaced on every logout, so Resolve,
        /// GetAuthService, AddNotification and LoadCurrentPage only work once OnStart has begun.
        /// </summary>
        private StandardKernel kernel;

        protected EldanorApp()
        {
            this.InitializeComponent();
            this.InitializeOp = new TaskCompletionSource<bool>();

            // Recolours the bar only when MainPage is a NavigationPage. A signed-in user's
            // MainPage is not wrapped, so theme changes leave it as it is here.
            Styles.EldanorStyles.StyleChanged += (s, e) =>
            {
                if (this.MainPage is NavigationPage np)
                {
                    var textColor = ELDANOR.App.Core.Helpers.ViewExtensions.GetNavBarTextColor();
                    np.BarTextColor = textColor;
                    np.BarBackgroundColor = Styles.EldanorStyles.ColorPrimary;
                }
            };

            // Reads whatever kernel is current when a crash report is built. The null-conditionals
            // let reports from before OnStart fall back to the XAML resources. Each service's
            // Initialize is awaited synchronously with Wait before its values are read.
            Crashes.GetErrorAttachments = report =>
            {
                kernel?.Get<IAuthService>().Initialize().Wait();
                var username = kernel?.Get<IAuthService>().Username;

                kernel?.Get<ICustomerService>().Initialize().Wait();
                var customerName = kernel?.Get<ICustomerService>().Info?.CustomerName ??
                                   this.GetCustomerName() ?? "UNKNOWN";
                var customerId =
                    kernel?.Get<ICustomerService>().Info?.CustomerId ?? this.GetCustomerId();
                // For example, name "Demo" and id 138 give "Demo (138)". With no kernel and an
                // unparseable CustomerId resource the id part is -1.
                var customer = $"{customerName} ({customerId})";
                return new[] { ErrorAttachmentLog.AttachmentWithText("User / customer", $"{username} - {customer}"), };
            };
            // Stays visible until OnStart finishes initializing and ShowActivePage replaces it.
            this.MainPage = new SplashScreen();
        }

        public string SenderId => "YOUR_SENDER_ID";

        /// <summary>
        /// Runs after the resolver, event aggregator and default customer settings are bound but
        /// before ICustomerSettings is first resolved, so whatever it registers is in place when
        /// PelvarexEnabled is read.
        /// </summary>
        protected abstract void PreRegisterServices(IKernel kernel);
        /// <summary>
        /// Runs after the shared infrastructure and the resources choice, but before the APIs and
        /// the scanned services and data managers are bound.
        /// </summary>
        protected abstract void PostRegisterServices(IKernel kernel);

        /// <summary>
        /// Only OnStart completes this, after the first page is shown. Reinitialisation on logout
        /// does not touch it again.
        /// </summary>
        public TaskCompletionSource<bool> InitializeOp { get; }

        private string qrCode;

        public string QrCode
        {
            get => this.qrCode;
            set
            {
                // An ordinal comparison means setting the same string twice raises PropertyChanged
                // only once. A value set before startup is consumed by CheckQrCode at the end of
                // Initialize.
                if (string.Equals(this.qrCode, value, StringComparison.Ordinal)) return;
                this.qrCode = value;
                this.OnPropertyChanged();
            }
        }

        protected override void OnResume()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override async void OnStart()
        {
            base.OnStart();

            AppCenter.LogLevel = LogLevel.Verbose;

            // The measured span covers building the kernel, the whole of Initialize and showing
            // the first page.
            var startTime = DateTime.Now;

            // Initialize ninject
            this.kernel = new StandardKernel();

            await this.Initialize(this.kernel);

            this.ShowActivePage();

            var elapsedMs = (DateTime.Now - startTime).TotalMilliseconds;
            // The span is truncated to whole milliseconds, so 1234.7 ms is logged as "1234".
            LogAnalytic("App_Start", new Dictionary<string, string> { { "Launch time", ((int)elapsedMs).ToString() } });
            this.InitializeOp.TrySetResult(true);
        }

        public virtual async Task Initialize(IKernel kernel)
        {
            kernel.Bind<IResolver>().To<NinjectResolver>().InSingletonScope();
            kernel.Bind<IEventAggregator>().To<EventAggregator>().InSingletonScope();
            // Registering the app here is how LoginCommand and LogoutCommand reach the Handle
            // methods. Each new kernel gets a new aggregator and a new registration.
            kernel.Get<IEventAggregator>().AddListener(this);
            kernel.Bind<ICustomerSettings>().To<DefaultCustomerSettings>().InSingletonScope();

            this.PreRegisterServices(kernel);
            kernel.Bind<Data.Api.Interfaces.ILogger>().ToMethod(c => Logger);

            kernel.Bind<ILockedFileFactory>().To<LockedFileFactory>().InSingletonScope();
            kernel.Bind<IDataCache>().To<FileDataCache>().InSingletonScope();
            kernel.Bind<ITranslator>().To<Translator>().InSingletonScope();
            kernel.Bind<IFileManager>().To<FileManager>().InSingletonScope();
            kernel.Bind<IStorage<SmsAlertSettings>>().To<SmsAlertSettingsStorage>().InSingletonScope();
            kernel.Bind<IDialogManager>().To<DialogManager>().InSingletonScope();

            // This is resolved only after PreRegisterServices has run. The choice below is made
            // once for this kernel.
            var customerSettings = kernel.Get<ICustomerSettings>();
            // Which resources are used is fixed once per kernel. Changing PelvarexEnabled takes
            // effect only after a new kernel is built.
            if (customerSettings.PelvarexEnabled)
                kernel.Bind<ICustomerResources>().To<PelvarexEnabledResources>().InSingletonScope();
            else
                kernel.Bind<ICustomerResources>().To<PelvarexDisabledResources>().InSingletonScope();

            kernel.Bind<IWebVersion>().To<WebVersion>().InSingletonScope();

            this.PostRegisterServices(kernel);
            // APIs are bound before the services so that services resolved later can have them
            // injected.
            RegisterApis(kernel);
            RegisterServices(kernel);
            // Resolved only after the convention scan, because its binding comes from the
            // registration steps above. The same instance supplies the scope for the data
            // managers.
            var authService = kernel.Get<IAuthService>();
            RegisterDataManagers(kernel, authService);

            await authService.Initialize();
            // The stored school with its public settings, which WebVersion reads, comes back with
            // the user.
            await kernel.Get<ICustomerService>().Initialize();
            // Loads the global config from the file manager, with the XAML FallbackUrl resource
            // passed as the fallback. The demo check below depends on this config being loaded.
            await GlobalConfig.Initialize(kernel.Get<IFileManager>(), this.Resources["FallbackUrl"].ToString());

            if (GlobalConfig.Config.IsDemo())
            {
                // TriggerDemoData rebinds the APIs to fakes and returns the fake login API, which
                // the auth service then uses for the demo.
                authService.TriggerDemo(this.TriggerDemoData());
            }

            this.Translator.Initialize(kernel.Get<ITranslator>());

            // A QR code that arrived before startup finished becomes a notification here, once the
            // notification service can be resolved.
            CheckQrCode();
        }

        private static void RegisterServices(IKernel kernel)
        {
            // Only concrete classes in this assembly are scanned, so platform-assembly services
            // must come from the hooks. A class binds only if one of its interfaces is named "I"
            // plus its own name. For example, AuthService implementing IAuthService is bound as a
            // singleton, while a Service class without such an interface is skipped.
            var servicesInterfaces = typeof(EldanorApp).GetTypeInfo().Assembly.DefinedTypes.Where(t => t.Name.EndsWith("Service") && t.IsClass && !t.IsAbstract);
            foreach (var ti in servicesInterfaces)
            {
                var service = ti.ImplementedInterfaces.FirstOrDefault(i => i.Name == "I" + ti.Name);
                if (service != null)
                {
                    kernel.Bind(service).To(ti.AsType()).InSingletonScope();
                }
            }
        }

        private static void RegisterDataManagers(IKernel kernel, IAuthService authService)
        {
            var dataManagerService = typeof(EldanorApp).GetTypeInfo().Assembly.DefinedTypes.Where(t => t.Name.EndsWith("DataManager") && t.IsClass && !t.IsAbstract);
            foreach (var ti in dataManagerService)
            {
                var service = ti.ImplementedInterfaces.FirstOrDefault(i => i.Name == "I" + ti.Name);
                if (service != null)
                {
                    // Instances are cached per CurrentUser object, so a different signed-in user
                    // gets new data managers. In Ninject a null scope object means no caching, so
                    // while nobody is signed in each request creates a new instance.
                    kernel.Bind(service).To(ti.AsType()).InScope(c => authService.CurrentUser);
                }
            }
        }

        private static void RegisterApis(IKernel kernel)
        {
            // Every API is a singleton of this kernel. IAzureApi and IApiConfig are the only two
            // that TriggerDemoData does not replace.
            var azureApi = kernel.Bind<IAzureApi>().To<AzureApi>();
            azureApi.InSingletonScope();

            var apiConfig = kernel.Bind<IApiConfig>().To<ApiConfig>();
            apiConfig.InSingletonScope();

            var absenceApi = kernel.Bind<IAbsenceApi>().To<AbsenceApi>();
            absenceApi.InSingletonScope();

            var gradesApi = kernel.Bind<IGradesApi>().To<GradesApi>();
            gradesApi.InSingletonScope();

            var homeworkApi = kernel.Bind<IHomeworkApi>().To<HomeworkApi>();
            homeworkApi.InSingletonScope();

            var lendingApi = kernel.Bind<ILendingApi>().To<LendingApi>();
            lendingApi.InSingletonScope();

            var linksApi = kernel.Bind<ILinksApi>().To<LinksApi>();
            linksApi.InSingletonScope();

            var loginApi = kernel.Bind<ILoginApi>().To<LoginApi>();
            loginApi.InSingletonScope();

            var memberCardApi = kernel.Bind<IMemberCardApi>().To<MemberCardApi>();
            memberCardApi.InSingletonScope();

            var newsApi = kernel.Bind<INewsApi>().To<NewsApi>();
            newsApi.InSingletonScope();

            var oldParkingApi = kernel.Bind<IOldParkingApi>().To<OldParkingApi>();
            oldParkingApi.InSingletonScope();

            var newParkingApi = kernel.Bind<INewParkingApi>().To<NewParkingApi>();
            newParkingApi.InSingletonScope();

            var passwordApi = kernel.Bind<IPasswordApi>().To<PasswordApi>();
            passwordApi.InSingletonScope();

            var pushNotificationApi = kernel.Bind<IPushNotificationApi>().To<PushNotificationApi>();
            pushNotificationApi.InSingletonScope();

            var schoolInformationApi = kernel.Bind<ISchoolInformationApi>().To<SchoolInformationApi>();
            schoolInformationApi.InSingletonScope();

            var smsAlertApi = kernel.Bind<ISmsAlertApi>().To<SmsAlertApi>();
            smsAlertApi.InSingletonScope();

            var smsApi = kernel.Bind<ISmsApi>().To<SmsApi>();
            smsApi.InSingletonScope();

            var timetableApi = kernel.Bind<ITimetableApi>().To<TimetableApi>();
            timetableApi.InSingletonScope();

            var userInfoApi = kernel.Bind<IUserInfoApi>().To<UserInfoApi>();
            userInfoApi.InSingletonScope();

            var voucherApi = kernel.Bind<IVoucherApi>().To<VoucherApi>();
            voucherApi.InSingletonScope();
        }

        private void CheckQrCode()
        {
            // The code is cleared after it is handed on, so it is delivered once. Setting QrCode
            // to null also raises PropertyChanged.
            if (!string.IsNullOrEmpty(this.QrCode))
            {
                this.AddNotification(new QrNotificationItem { QrCode = this.QrCode, });
                this.QrCode = null;
            }
        }

        /// <summary>
        /// Goes through the current kernel, so it needs OnStart to have created one.
        /// </summary>
        public void AddNotification(BaseNotificationItem notification) =>
            this.Resolve<ELDANOR.App.Core.Interfaces.Services.INotificationService>()
                .SetNotification(notification);

        private Page LoadCurrentPage()
        {
            // A signed-out user sees school selection when Pelvarex is enabled, or the login page
            // otherwise. A signed-in user gets MainPage without a navigation wrapper.
            if (this.kernel.Get<IAuthService>().CurrentUser == null)
            {
                if (this.kernel.Get<ICustomerSettings>().PelvarexEnabled)
                {
                    // Pages come from the kernel so their constructor dependencies are injected.
                    // Both signed-out branches give the bar the current theme colours, as the
                    // StyleChanged handler does later.
                    var np = new NavigationPage(this.kernel.Get<TargetSchoolPage>());
                    np.BarBackgroundColor = Styles.EldanorStyles.ColorPrimary;
                    np.BarTextColor = ELDANOR.App.Core.Helpers.ViewExtensions.GetNavBarTextColor();
                    return np;
                }
                else
                {
                    var np = new NavigationPage(this.kernel.Get<LoginPage>());
                    np.BarBackgroundColor = Styles.EldanorStyles.ColorPrimary;
                    np.BarTextColor = ELDANOR.App.Core.Helpers.ViewExtensions.GetNavBarTextColor();
                    return np;
                }
            }

            return this.kernel.Get<MainPage>();
        }

        public int GetCustomerId()
        {
            // A non-numeric CustomerId resource gives -1. After TriggerDemoData has set the
            // resource to "138", this returns 138.
            if (int.TryParse(this.Resources["CustomerId"].ToString(), out var id))
            {
                return id;
            }

            return -1;
        }

        public string GetCustomerName()
        {
            return this.Resources["AppTitle"].ToString();
        }

        public string GetCustomerUrl()
        {
            return this.Resources["FallbackUrl"].ToString();
        }

        public IAuthService GetAuthService()
        {
            return this.kernel.Get<IAuthService>();
        }

        /// <summary>
        /// Applies a school's public settings: its forced language, its text overrides and its
        /// theme colours. Without a Theme the current colours are kept.
        /// </summary>
        public static void ApplyPublicSettings(ITranslator translator, Data.Models.App.PublicSettings settings)
        {
            GlobalConfig.Config.ForcedLanguage = settings.ForceLanguage;
            translator.Language = ELDANOR.App.Core.Resources.CultureInfoHelper.GetCultureInfo();

            // Null translations clear the overrides so that a previously applied school's text
            // does not linger.
            if (settings.Translations == null)
                translator.ClearOverrides();
            else
                translator.Overrides = settings.Translations;

            if (settings.Theme != null)
                Styles.EldanorStyles.UpdateColors(Color.FromHex(settings.Theme.ColorPrimary), Color.FromHex(settings.Theme.ColorSecondary));
        }

        /// <summary>
        /// The caller attributes are filled in at the call site, so callers normally pass only the
        /// exception and optional messages.
        /// </summary>
        public static void LogException(Exception ex, IDictionary<string, string> messages = null,
            [CallerMemberName] string memberName = null,
            [CallerFilePath] string filePath = null,
            [CallerLineNumber] int lineNumber = 0)
        {
            Logger.LogException(ex, messages, memberName, filePath, lineNumber);
        }

        public static void LogAnomaly(IDictionary<string, string> content,
            [CallerFilePath] string filePath = null,
            [CallerMemberName] string memberName = null)
        {
            Logger.LogAnomaly(content, filePath, memberName);
        }

        /// <summary>
        /// OnStart uses this for the "App_Start" launch-time event.
        /// </summary>
        public static void LogAnalytic(string memberName, Dictionary<string, string> content)
        {
            Logger.LogAnalytic(memberName, content);
        }

        public T Resolve<T>()
        {
            return this.kernel.Get<T>();
        }

        public ILoginApi TriggerDemoData()
        {
            // Overwrites the CustomerId resource, which GetCustomerId and the crash attachment
            // fall back on.
            this.Resources["CustomerId"] = "138";

            GlobalConfig.Config.SetDemo();

            // Eighteen API bindings are removed and then bound again to fakes. Without the Unbind
            // calls each interface would end up with two bindings.
            this.kernel.Unbind<IHomeworkApi>();
            this.kernel.Unbind<ILendingApi>();
            this.kernel.Unbind<ILinksApi>();
            this.kernel.Unbind<ILoginApi>();
            this.kernel.Unbind<IMemberCardApi>();
            this.kernel.Unbind<INewsApi>();
            this.kernel.Unbind<IOldParkingApi>();
            this.kernel.Unbind<INewParkingApi>();
            this.kernel.Unbind<IPasswordApi>();
            this.kernel.Unbind<IPushNotificationApi>();
            this.kernel.Unbind<ISchoolInformationApi>();
            this.kernel.Unbind<ISmsAlertApi>();
            this.kernel.Unbind<ISmsApi>();
            this.kernel.Unbind<ITimetableApi>();
            this.kernel.Unbind<IUserInfoApi>();
            this.kernel.Unbind<IVoucherApi>();
            this.kernel.Unbind<IAbsenceApi>();
            this.kernel.Unbind<IGradesApi>();
            // ICustomerService is rebound to the same class, so the next request creates a new
            // instance instead of reusing the one built before demo mode.
            this.kernel.Unbind<ICustomerService>();
            this.kernel.Bind<ICustomerService>().To<CustomerService>().InSingletonScope();
            this.kernel.Bind<IHomeworkApi>().To<FakeHomeworkApi>().InSingletonScope();
            this.kernel.Bind<ILendingApi>().To<FakeLendingApi>().InSingletonScope();
            this.kernel.Bind<ILinksApi>().To<FakeLinksApi>().InSingletonScope();
            this.kernel.Bind<ILoginApi>().To<FakeLoginApi>().InSingletonScope();
            this.kernel.Bind<IMemberCardApi>().To<FakeMemberCardApi>().InSingletonScope();
            this.kernel.Bind<INewsApi>().To<FakeNewsApi>().InSingletonScope();
            this.kernel.Bind<IOldParkingApi>().To<FakeOldParkingApi>().InSingletonScope();
            this.kernel.Bind<INewParkingApi>().To<FakeNewParkingApi>().InSingletonScope();
            this.kernel.Bind<IPasswordApi>().To<FakePasswordApi>().InSingletonScope();
            this.kernel.Bind<IPushNotificationApi>().To<FakePushNotificationApi>().InSingletonScope();
            this.kernel.Bind<ISchoolInformationApi>().To<FakeSchoolInformationApi>().InSingletonScope();
            this.kernel.Bind<ISmsAlertApi>().To<FakeSmsAlertApi>().InSingletonScope();
            this.kernel.Bind<ISmsApi>().To<FakeSmsApi>().InSingletonScope();
            this.kernel.Bind<ITimetableApi>().To<FakeTimetableApi>().InSingletonScope();
            this.kernel.Bind<IUserInfoApi>().To<FakeUserInfoApi>().InSingletonScope();
            this.kernel.Bind<IVoucherApi>().To<FakeVoucherApi>().InSingletonScope();
            this.kernel.Bind<IAbsenceApi>().To<FakeAbsenceApi>().InSingletonScope();
            this.kernel.Bind<IGradesApi>().To<FakeGradesApi>().InSingletonScope();

            // Resolved after the rebinding, so this is the fake login API.
            return this.kernel.Get<ILoginApi>();
        }

        private void ShowActivePage()
        {
            this.MainPage = this.LoadCurrentPage();
        }

        public void Handle(LoginCommand message)
        {
            // The auth service's CurrentUser is read again, so after a successful login the
            // signed-in MainPage replaces the login or school page.
            this.ShowActivePage();
        }

        public async void Handle(LogoutCommand message)
        {
            // A fresh kernel drops every singleton and per-user data manager of the old session.
            // Initialize rebuilds everything, including the listener registration, and the current
            // page stays visible until ShowActivePage runs.
            this.kernel = new StandardKernel();

            await this.Initialize(this.kernel);

            this.ShowActivePage();
        }
    }
}
