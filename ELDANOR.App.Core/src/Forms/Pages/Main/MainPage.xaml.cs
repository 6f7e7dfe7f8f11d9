/*
 * Sets up the app's flyout shell around a resolved MainViewModel. Initialize fetches a default
 * page and, on the main thread, installs a resolved sidebar as the flyout, shows that page, and
 * then starts the analytics and transfer prompts. ShowView and ShowSettingsView both go through
 * SetPage, which wraps each page in a new NavigationPage used as the detail and raises the static
 * PageChanged event when navigation happens.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using ELDANOR.App.Core.Forms.Dialogs;
using ELDANOR.App.Core.Forms.Pages.Settings;
using ELDANOR.App.Core.Forms.Styles;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.Main
{
    public partial class MainPage : FlyoutPage
    {
        /// <summary>
        /// Stays null until Initialize receives a default page; the sidebar gets a reference back
        /// to this page so it can navigate.
        /// </summary>
        SidebarPage sidebarPage;

        readonly IResolver resolver;

        public MainPage (IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent ();
            BindingContext = resolver.Get<MainViewModel> ();

            // On iOS the flyout cannot be swiped open, so it only opens when IsPresented is set,
            // as OpenMenu does.
            if (Device.RuntimePlatform == Device.iOS) IsGestureEnabled = false;

            Initialize ();
        }

        async void Initialize ()
        {
            var defaultPage = await ViewModel.GetDefaultView ();
            // With no default page, no flyout is installed and neither prompt is shown.
            if (defaultPage == null) return;

            Device.BeginInvokeOnMainThread (() => {
                sidebarPage = resolver.Get<SidebarPage> ();
                sidebarPage.MainPage = this;
                Flyout = sidebarPage;
                SetPage (defaultPage);

                PromptCollectAnalytics ();
                PromptPelvarexTransfer ();
            });
        }

        async void PromptPelvarexTransfer ()
        {
            var settings = resolver.Get<ICustomerSettings> ();
            if (settings.PelvarexForceTransition) {
                await ViewModel.PromptPelvarexTransition ();
            }
        }

        async void PromptCollectAnalytics ()
        {
            // Asks only once, until a choice is stored. It waits 3 s, then checks every 1 s while
            // loading, waits 1 s more, and shows the dialog only to a signed-in user.
            if (Helpers.Settings.CollectAnalytics.HasValue) return;

            await Task.Delay (3000);
            while (ViewModel.IsLoading) {
                await Task.Delay (1000);
            }

            await Task.Delay (1000);
            if (ViewModel.AuthService.CurrentUser == null) return;
            var dialog = new CollectAnalyticsDialog ();
            await Navigation.PushPopupAsync (dialog);
        }

        public MainViewModel ViewModel => BindingContext as MainViewModel;

        public async Task ShowView (ELDANOR.Common.App.MenuType menuType)
        {
            var pageType = await ViewModel.GetViewFor (menuType);
            if (pageType == null) return;
            await ShowView (pageType);
        }

        public async Task ShowView (Type pageType)
        {
            // Does nothing if the current page of the detail stack already has this type;
            // otherwise a new instance is resolved.
            if (Detail is NavigationPage && ((NavigationPage)Detail).CurrentPage.GetType () == pageType) return;

            var page = resolver.Get<Page> (pageType);
            SetPage (page);
        }

        public async void SetPage (Page page)
        {
            var navBarTextColor = ELDANOR.App.Core.Helpers.ViewExtensions.GetNavBarTextColor ();

            var navPage = new NavigationPage (page) {
                BarTextColor = navBarTextColor,
                BarBackgroundColor = EldanorStyles.ColorPrimary,
            };

            // Together with the delayed call below, subscribers may receive several PageChanged
            // events for one navigation.
            navPage.Pushed += (s, e) => PageChanged?.Invoke (this, EventArgs.Empty);
            navPage.Popped += (s, e) => PageChanged?.Invoke (this, EventArgs.Empty);
            navPage.PoppedToRoot += (s, e) => PageChanged?.Invoke (this, EventArgs.Empty);

            Detail = navPage;

            // Having issues w rotating subsequent pages - only detail page getting rotated :\; 
            // this is a bad hack to force portrait oriented pages when opened, make them rotatable
            await Task.Delay (500);
            // Announces the new root page, which Pushed does not report because it was given to
            // the constructor.
            PageChanged?.Invoke (this, EventArgs.Empty);
        }

        /// <summary>
        /// The event is static, so every MainPage instance raises it to the same subscribers, and
        /// they must unsubscribe themselves.
        /// </summary>
        public static event EventHandler PageChanged;

        public void OpenMenu ()
        {
            IsPresented = true;
        }

        public void ShowSettingsView ()
        {
            SetPage (resolver.Get<SettingsPage> ());
        }
    }
}
