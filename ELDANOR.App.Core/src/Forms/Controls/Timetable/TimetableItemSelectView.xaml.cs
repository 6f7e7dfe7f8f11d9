/*
 * Timetable picker view that keeps a bindable ViewMode in step with the Telerik calendar, sizes
 * its top and bottom grid rows by that mode, and raises ItemSelected when a list entry is tapped.
 * When the binding context becomes an ITimetableSelectViewModel, the view subscribes to its
 * property changes, initializes it, and then nudges the calendar's selected date. Row sizes are
 * recomputed whenever ViewMode or the view model's SelectedItems changes.
 */
using System;
using System.Threading.Tasks;
using Telerik.XamarinForms.Common;
using Telerik.XamarinForms.Input;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels.General;
using Xamarin.Essentials;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace ELDANOR.App.Core.Forms.Controls.Timetable
{
    public partial class TimetableItemSelectView
    {
        #region BindableProperties

        public static readonly BindableProperty ViewModeProperty = BindableProperty.Create("ViewMode",
            typeof(CalendarViewMode),
            typeof(TimetableItemSelectView), CalendarViewMode.Month);

        #endregion BindableProperties

        public TimetableItemSelectView()
        {
            InitializeComponent();

            PropertyChanged += (s, e) =>
            {
                // Only ViewMode changes matter here; they push the mode to the calendar and re-run
                // the row sizing.
                if (e.PropertyName != ViewModeProperty.PropertyName) return;
                CalendarTimeTable?.TrySetViewMode(ViewMode, false);
                RefreshRowSizes();
            };

            // Some Android optimizations
            if (Device.RuntimePlatform == Device.Android)
            {
                CalendarTimeTable.AppointmentsStyle.DisplayMode = AppointmentDisplayMode.ShowIndicatorsAndText;
            }
        }

        public CalendarViewMode ViewMode
        {
            get => (CalendarViewMode) GetValue(ViewModeProperty);
            set
            {
                // Skipping equal values stops a repeated assignment from re-running the calendar
                // mode change and row resize in the constructor's handler.
                if (ViewMode == value) return;

                SetValue(ViewModeProperty, value);
                OnPropertyChanged();
            }
        }

        public event EventHandler<IBaseTimetable> ItemSelected;

        public ITimetableSelectViewModel ViewModel => BindingContext as ITimetableSelectViewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (ViewModel == null) return;
            // Removing before adding keeps a single subscription when the same view model is bound
            // again.
            ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;

            CalendarTimeTable.TrySetViewMode(ViewMode, false);
            CalendarTimeTable.WeekNumbersDisplayMode = DisplayMode.Always;

            RefreshRowSizes();
            FixCalendar();
        }

        /// <summary>
        /// Captures the view model before awaiting so that, after initialization and a 500 ms wait,
        /// it can stop if the binding context was replaced in the meantime.
        /// </summary>
        private async void FixCalendar()
        {
            var viewModel = ViewModel;
            await viewModel.Initialize();

            await Task.Delay(500);
            if (!ReferenceEquals(ViewModel, viewModel)) return;
            var today = viewModel.SelectedDate ?? DateTime.Today;
            // Setting one day ahead and then back forces a real change of SelectedDate even when
            // it already holds the target, e.g. for 5 March it sets 6 March, then 5 March.
            CalendarTimeTable.SelectedDate = today.AddDays(1);
            CalendarTimeTable.SelectedDate = today;
        }

        private void LstSelectedItems_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Entries that are not IBaseTimetable are ignored; clearing the selection lets the
            // same entry be tapped again.
            if (!(e.Item is IBaseTimetable item)) return;
            LstSelectedItems.SelectedItem = null;
            ItemSelected?.Invoke(sender, item);
        }

        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ITimetableSelectViewModel.SelectedItems))
                return;

            RefreshRowSizes();
        }

        private void RefreshRowSizes()
        {
            // Calls from other threads are re-posted to the main thread and this call returns at
            // once.
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(RefreshRowSizes);
                return;
            }

            // Week mode gives the top row a fixed 130 units and the bottom row the rest; other
            // modes split 3:2, e.g. 500 units gives 300 and 200.
            if (ViewMode == CalendarViewMode.Week)
            {
                RowTop.Height = new GridLength(130);
                RowBottom.Height = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                RowTop.Height = new GridLength(3, GridUnitType.Star);
                RowBottom.Height = new GridLength(2, GridUnitType.Star);
            }
        }
    }
}
