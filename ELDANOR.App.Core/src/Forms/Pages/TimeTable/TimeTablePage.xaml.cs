/*
 * Shows the timetable view model's lessons as a calendar or an agenda list, and opens a details
 * page for a chosen lesson. The constructor resolves the view model and sets it as the binding
 * context. OnAppearing initializes it, matches the change-view toolbar button to ShowView and
 * subscribes to later changes, and OnDisappearing disposes that subscription. Tapping a list row
 * and selecting a calendar item both lead to CalendarView_OnItemSelected, which pushes the details
 * page with that day's selected lessons. In Agenda mode the list scrolls to ScrollToItem after a
 * short wait.
 */
using System.Linq;
using System.Threading.Tasks;
using Telerik.XamarinForms.Input;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels;
using ELDANOR.App.Core.ViewModels.Timetable;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.TimeTable
{
    public partial class TimeTablePage : BaseContentPage
    {
        private readonly IResolver resolver;
        /// <summary>
        /// Handle returned by ViewModel.Listen, created in OnAppearing and disposed in
        /// OnDisappearing, so each appearance pairs one subscription with one disposal.
        /// </summary>
        private System.IDisposable bindingShowView;

        public TimeTablePage(IResolver resolver)
        {
            this.resolver = resolver;

            InitializeComponent();
            // ViewModel reads BindingContext, so it must be set before the saved mode is applied
            // below.
            BindingContext = resolver.Get<TimetableViewModel>();

            // The persisted "TTVM" value picks the starting mode as the Settings page offers it: 1 is
            // Month, 2 is Week, 3 is Day, and any other value or a non-int keeps the view model's default. Week is set before
            // the lessons load, so they are grouped by day, and again in OnAppearing.
            if (Application.Current.Properties.ContainsKey("TTVM"))
            {
                if (Application.Current.Properties["TTVM"] is int ttvm)
                {
                    switch (ttvm)
                    {
                        case 1:
                            ViewModel.CalendarViewMode = CalendarViewMode.Month;
                            break;
                        case 2:
                            ViewModel.CalendarViewMode = CalendarViewMode.Week;
                            break;
                        case 3:
                            ViewModel.CalendarViewMode = CalendarViewMode.Day;
                            break;
                    }
                }
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await ViewModel.Initialize();
            // The button is synced once here for the current ShowView value, and the listener
            // below keeps it in step with later changes.
            ToggleToolbarButton();
            bindingShowView = ViewModel.Listen(nameof(TimetableViewModel.ShowView), ToggleToolbarButton);

            // Only a saved Week (2) is applied again after Initialize. A saved Month or Day is set
            // only in the constructor.
            if (Application.Current.Properties.ContainsKey("TTVM"))
            {
                if (Application.Current.Properties["TTVM"] is int ttvm)
                {
                    if (ttvm == 2)
                    {
                        ViewModel.CalendarViewMode = CalendarViewMode.Week;
                    }
                }
            }


            // The wait comes before the check, so the mode and ScrollToItem are read half a second
            // after initialization.
            await Task.Delay(500);
            if (ViewModel.ScrollToItem != null && ViewModel.CalendarViewMode == CalendarViewMode.Agenda)
                LstDaysView.ScrollTo(ViewModel.ScrollToItem, ScrollToPosition.Start, false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            bindingShowView?.Dispose();
        }


        private void ToggleToolbarButton()
        {
            if (ViewModel.ShowView)
            {
                // The Contains checks stop the button from being added twice, or removed when
                // absent, if ShowView is raised repeatedly with the same value.
                if (!ToolbarItems.Contains(BtnTimetableChangeView))
                    ToolbarItems.Add(BtnTimetableChangeView);
            }
            else
            {
                if (ToolbarItems.Contains(BtnTimetableChangeView))
                    ToolbarItems.Remove(BtnTimetableChangeView);
            }
        }

        public TimetableViewModel ViewModel => BindingContext as TimetableViewModel;

        private void LstDaysView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is not IBaseTimetable item)
                return;

            // Clearing the selection keeps the row from staying highlighted after the tap.
            LstDaysView.SelectedItem = null;
            CalendarView_OnItemSelected(sender, item);
        }

        private void CalendarView_OnItemSelected(object sender, IBaseTimetable e)
        {
            // A page already pushed above this one blocks navigation, so quick repeated taps open
            // only one details page.
            if (Navigation.NavigationStack.Count > 1)
                return;

            EldanorApp.LogAnalytic("Timetable Show details", new());

            var viewModel = resolver.Get<TimetableDetailsViewModel>();
            // Both casts are direct, so the tapped item and its same-day siblings must implement
            // IHomeworkTimetable. Items are grouped by calendar date only: for a lesson at 10:00,
            // every selected item on that date is passed, whatever its time.
            viewModel.Init(
                (IHomeworkTimetable) e,
                ViewModel.SelectedItems.Where(w => w.StartTime.Date == e.StartTime.Date).Select(i => (IHomeworkTimetable) i)
                    .ToArray());
            var page = resolver.Get<TimeTableDetailsPage>();
            page.BindingContext = viewModel;
            Navigation.PushAsync(page);
        }

        private async void BtnChangeView_OnClicked(object sender, System.EventArgs e)
        {
            // The old mode is captured before cycling so the analytics event can log both the old
            // and the new view.
            var oldViewMode = ViewModel.CalendarViewMode;
            ViewModel.CycleCalendarViewMode();
            EldanorApp.LogAnalytic("Timetable ChangeViewButton clicked",
                new() {{"Old view", $"{oldViewMode:G}"}, {"Selected view", $"{ViewModel.CalendarViewMode:G}"}});

            // The delay applies only when a scroll will follow, so other mode changes return at
            // once.
            if (ViewModel.ScrollToItem != null && ViewModel.CalendarViewMode == CalendarViewMode.Agenda)
            {
                await Task.Delay(500);
                LstDaysView.ScrollTo(ViewModel.ScrollToItem, ScrollToPosition.Start, false);
            }
        }
    }
}
