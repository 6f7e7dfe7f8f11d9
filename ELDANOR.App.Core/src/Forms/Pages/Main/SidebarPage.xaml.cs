/*
 * Runs the sidebar menu page. It binds to a MenuViewModel resolved at construction, turns list
 * selections into closing the flyout and asking MainPage to show the chosen page type, and turns
 * incoming notifications into navigation or dialogs. Push notifications pass through a type switch
 * to handlers, and those that navigate first check the menu type with the validator, showing a
 * "Forbidden" dialog when it fails. QR notifications run a check-in. MainPage is used without a
 * null check, so it must be set before any selection or notification arrives.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Pages.CheckInOut;
using ELDANOR.App.Core.Forms.Pages.News;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Core.ViewModels.CheckInOut;
using ELDANOR.App.Core.ViewModels.Menu;
using ELDANOR.App.Core.ViewModels.News;
using ELDANOR.Common;
using static ELDANOR.Common.App;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.App.Notifications;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SidebarPage : BaseContentPage
    {
        /// <summary>
        /// Set only around the preselection in OnAppearing, so the selection handler returns before
        /// navigating.
        /// </summary>
        private bool programmaticChange;
        private readonly IMenuTypeValidatorService validator;

        private IResolver resolver;
        private MainPage mainPage;

        public MenuViewModel ViewModel => BindingContext as MenuViewModel;

        /// <summary>
        /// Notifies only when the new value differs by Equals, so assigning the same page again
        /// raises no property change.
        /// </summary>
        public MainPage MainPage
        {
            get => mainPage;
            set
            {
                if (Equals(mainPage, value))
                {
                    return;
                }

                mainPage = value;
                OnPropertyChanged(nameof(MainPage));
            }
        }

        public SidebarPage(IResolver resolver, IMenuTypeValidatorService validator)
        {
            this.resolver = resolver;
            this.validator = validator;
            InitializeComponent();
            BindingContext = resolver.Get<MenuViewModel>();
            ViewModel.NotificationReceived += PushNotificationReceived;
            // Push setup is queued on the main thread once Initialize completes. A plain
            // ContinueWith also runs when Initialize faulted, and the returned task is not
            // awaited.
            ViewModel.Initialize().ContinueWith(t => Device.InvokeOnMainThreadAsync(ViewModel.SetupPushNotifications));
        }

        private async void PushNotificationReceived(object sender, BaseNotificationItem notification)
        {
            // The CID names the preference store that holds PushChoice. With no stored CID, the
            // store named "0" is read.
            var cid = Preferences.Get("CurrentCID", 0);
            var pushChoice = Preferences.Get("PushChoice", 0, $"{cid}");

            // Any other value, including the default 0 when nothing is stored, drops the
            // notification without a dialog.
            if (pushChoice == 1)
            {
                if (notification is PushNotificationItem pushNotification)
                {
                    var basePushNotification = pushNotification.PushNotification;
                    EldanorApp.LogAnalytic("Sidebar Handle push notification", new() { { "Type", basePushNotification.Type.ToString("G") } });
                    // The casts below rely on Type matching the concrete notification class.
                    switch (basePushNotification.Type)
                    {
                        case NotificationType.News:
                            await HandleNewsNotification((NewsPushNotification)basePushNotification);
                            break;

                        case NotificationType.Timetable:
                        case NotificationType.TimetableChanged:
                            await HandleTimetableChangedNotification();
                            break;

                        case NotificationType.Grades:
                            await HandleGradesNotification((GradesPushNotification)basePushNotification);
                            break;

                        case NotificationType.Alert:
                            await HandleAlertNotification((AlertPushNotification)basePushNotification);
                            break;

                        case NotificationType.PasswordExpired:
                            await HandlePasswordExpiredNotification(basePushNotification);
                            break;

                        // Unlisted types get a generic info dialog instead of being ignored.
                        default:
                            await ViewModel.ShowDialogBox("UnknownPushMessage", "Info", "Ok");
                            break;
                    }
                }

                // Checked separately from the push branch, so an item of neither type does
                // nothing.
                if (notification is QrNotificationItem qrNotification)
                {
                    await HandleQrNotification(qrNotification.QrCode);
                }
            }
        }

        private async Task HandleQrNotification(string qrCode)
        {
            if (!validator.ValidMenuType(MenuType.QrAttendance))
            {
                await ViewModel.ShowDialogBox("Forbidden", "Error", "Back");
                return;
            }

            var vm = resolver.Get<CheckInOutViewModel>();
            string cleanCode;
            // An InvalidOperationException from extraction ends the handler silently, without any
            // dialog.
            try
            {
                cleanCode = vm.ExtractQrCode(qrCode);
            }
            catch (InvalidOperationException)
            {
                return;
            }

            var checkedIn = await vm.CheckInWithQr(cleanCode);
            // A false result shows the failure dialog, and anything else shows the success dialog.
            if (checkedIn == false)
            {
                await CheckInOutHelper.ShowCheckInFailed(this, vm);
            }
            else
            {
                await CheckInOutHelper.ShowCheckInSuccess(this, vm);
            }
        }

        private async Task HandleNewsNotification(NewsPushNotification notification)
        {
            if (!validator.ValidMenuType(MenuType.News))
            {
                await ViewModel.ShowDialogBox("Forbidden", "Error", "Back");
                return;
            }

            NewsItem model;
            try
            {
                model = await ViewModel.GetNewsEntity(notification.NewsId).LongRunLoading(ViewModel);
            }
            catch (ELDANORException ex)
            {
                if (!ViewModel.LoadFirstStage(ex.ExceptionCode))
                {
                    await ViewModel.ShowDialogBox("InvalidNewsEntity", "Warning", "Ok");
                }

                await MainPage.ShowView(typeof(NewsPage));

                // The short delay gives ShowView time to replace Detail before it is read. The
                // cast requires Detail to be a NavigationPage.
                await Task.Delay(100);

                // Pushing through the current page's Navigation keeps the details page on top of
                // NewsPage, so back returns to the list.
                var navPage = (NavigationPage)this.MainPage.Detail;
                var currentPage = navPage.CurrentPage;

                var page = new NewsDetailsPage();

                await currentPage.Navigation.PushAsync(page);
                return;
            }

            await MainPage.ShowView(typeof(NewsPage));

            await Task.Delay(100);

            var navigationPage = (NavigationPage)this.MainPage.Detail;
            var page2 = navigationPage.CurrentPage;

            var detailsPage = new NewsDetailsPage();
            // The model is wrapped and handed to the page before the push, so it shows content
            // when it appears.
            var itemWrap = new NewsItemWrap(model);

            detailsPage.Initialize(itemWrap);

            await page2.Navigation.PushAsync(detailsPage);
        }

        private async Task HandleTimetableChangedNotification()
        {
            if (!validator.ValidMenuType(MenuType.Timetable))
            {
                await ViewModel.ShowDialogBox("Forbidden", "Error", "Back");
                return;
            }

            await MainPage.ShowView(typeof(TimeTable.TimeTablePage));
        }

        private async Task HandleGradesNotification(GradesPushNotification notification)
        {
            if (!validator.ValidMenuType(MenuType.Grades))
            {
                await ViewModel.ShowDialogBox("Forbidden", "Error", "Back");
                return;
            }

            await MainPage.ShowView(typeof(Grades.GradesTabbedPage));
        }

        private async Task HandleAlertNotification(AlertPushNotification notification)
        {
            // The message text is passed through a TranslationString with the flag set, in place
            // of a translation key.
            await ViewModel.ShowDialogBox(new(notification.Message, true), "Alert", "Continue");
        }

        private async Task HandlePasswordExpiredNotification(BasePushNotificationItem notification)
        {
            // Joins the translated "PassExpired" text and the notification message with a single
            // space.
            await ViewModel.ShowDialogBox($"{new TranslationString("PassExpired", true)} {notification.Message}", "PassExpiredTitle", "Continue");
        }

        /// <summary>
        /// Initialize runs on every appearance, in addition to the call in the constructor.
        /// </summary>
        protected override async void OnAppearing()
        {
            // no paddings, the menu fills the whole page
            Padding = new(0);

            base.OnAppearing();

            await ViewModel.Initialize();
            ViewModel.HideLoading();

            // Only non-Android platforms preselect the first license. On Android the handler
            // clears the selection instead, so tapping the same item again still raises
            // ItemSelected.
            if (Device.RuntimePlatform != Device.Android)
            {
                if (ViewModel.Licenses?.Any() == true && LstMenuItems.SelectedItem == null)
                {
                    // The flag is reset right after the assignment, so it only guards navigation
                    // if ItemSelected is raised during the assignment.
                    programmaticChange = true;
                    LstMenuItems.SelectedItem = ViewModel.Licenses[0];
                    programmaticChange = false;
                }
            }
        }

        private async void LstMenuItems_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem is not MenuWrapper wrap)
            {
                return;
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                // Clearing raises ItemSelected again with null, which the pattern check at the top
                // returns on.
                LstMenuItems.SelectedItem = null;
            }

            if (programmaticChange)
            {
                return;
            }

            // The flyout closes first, and the 100 ms wait lets it start animating before the
            // detail changes.
            MainPage.IsPresented = false;
            await Task.Delay(100);

            // logout time
            if (wrap.PageType == null)
            {
                // wait for side bar animation to finish
                await Task.Delay(500);
                ViewModel.LogMeOut(false);

                return;
            }

            // Every entry that is not logout is handed to MainPage by its page type.
            await MainPage.ShowView(wrap.PageType);
        }
    }
}
