/*
 * Shows a user's absence statistics as a two-by-two grid of status items and a square pie chart
 * sized from the page's dimensions. Both are rebuilt from callbacks on view model properties,
 * registered through ViewModel.Listen. The returned subscriptions are kept in three fields,
 * dropped when the page disappears, and registered again when it reappears or its binding context
 * changes. ListenToViewModel is the single entry point that resets these subscriptions and redraws
 * both views.
 */
using System;

using ELDANOR.App.Core.Forms.Pages.AbsenceStatistic;
using ELDANOR.App.Core.ViewModels.AbsenceStudent;
using ELDANOR.App.Core.Helpers;
using ELDANOR.Data.Models.Absence;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.MyAbsence
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAbsenceGraphsPage : ContentPage
    {
        /// <summary>
        /// Subscription handles returned by ViewModel.Listen, kept so DisposeEvents can end them;
        /// null until SetupEvents first runs.
        /// </summary>
        private IDisposable listenSettings;
        private IDisposable listenStatistics;
        private IDisposable listenPieChart;

        public MyAbsenceGraphsPage()
        {
            InitializeComponent();

            // The chart size is derived from Width and Height, so every resize has to recompute
            // it.
            SizeChanged += (s, e) =>
            {                
                RefreshPieChart();
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The listeners dropped in OnDisappearing are set up again.
            ListenToViewModel();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Listeners are re-created in OnAppearing when the page is shown again.
            DisposeEvents();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            ListenToViewModel();
        }

        private void ListenToViewModel()
        {
            // Disposing first means repeated calls, from OnAppearing and OnBindingContextChanged,
            // never stack duplicate callbacks.
            DisposeEvents();

            // Without a view model of the expected type the page stays unsubscribed and the grid
            // and chart are left as they are.
            if (ViewModel == null)
                return;

            SetupEvents();

            RefreshGrid();
            RefreshPieChart();
        }

        private void DisposeEvents()
        {
            listenSettings?.Dispose();
            listenStatistics?.Dispose();
            listenPieChart?.Dispose();
        }

        private void SetupEvents()
        {
            // Settings and statistics both feed the grid, so a change to either rebuilds it.
            listenSettings = ViewModel.Listen(nameof(ViewModel.AbsenceSettings), () => RefreshGrid());
            listenStatistics = ViewModel.Listen(nameof(ViewModel.AbsenceStatistic), () => RefreshGrid());
            listenPieChart = ViewModel
                .Listen(nameof(ViewModel.PieChartDataPoints), () => RefreshPieChart());
        }

        private void RefreshPieChart()
        {
            if (ViewModel?.PieChartDataPoints == null)
                return;

            // The chart is square, with each side half the larger page dimension: a 400 by 600
            // page gives 300.
            var size = Math.Max(Width / 2, Height / 2);

            AbsencePieChart.WidthRequest = size;
            AbsencePieChart.HeightRequest = size;
        }

        private void RefreshGrid()
        {
            // Clearing first keeps a rebuild from duplicating items, and leaves the grid empty
            // when settings or statistics are missing.
            GridStatisticsOverview.Children.Clear();

            var index = 0;

            var settings = ViewModel?.AbsenceSettings;

            if (settings == null)
                return;

            if (ViewModel.AbsenceStatistic == null)
                return;

            // Present always takes slot 0, and each enabled optional status takes the next free
            // slot, so hidden statuses leave no gaps.
            AddStatusItem(index, Color.FromHex(settings.AbsenceColorPresent), ViewModel.GetPresentPercentage(), settings.PresentLabel);
            index++;

            if (settings.AbsenceShowLate)
            {
                AddStatusItem(index, Color.FromHex(settings.AbsenceColorLate), ViewModel.GetLatePercentage(), settings.LateLabel);
                index++;
            }

            if (settings.AbsenceShowLegal)
            {
                AddStatusItem(index, Color.FromHex(settings.AbsenceColorLegal), ViewModel.GetLegalPercentage(), settings.LegalLabel);
                index++;
            }

            if (settings.AbsenceShowIllegal)
            {
                AddStatusItem(index, Color.FromHex(settings.AbsenceColorIllegal), ViewModel.GetIllegalPercentage(), settings.IllegalLabel);
            }
        }

        /// <summary>
        /// Null whenever BindingContext is not an AbsenceUserStatisticViewModel.
        /// </summary>
        public AbsenceUserStatisticViewModel ViewModel => BindingContext as AbsenceUserStatisticViewModel;

        private void AddStatusItem(int index, Color color, string text, string title)
        {
            var column = 0;
            var row = 0;

            // Slots fill row by row in two columns: 0 gives (0,0), 1 gives (1,0), 2 gives (0,1), 3
            // gives (1,1). Any other index falls back to (0,0).
            switch (index)
            {
                case 1: column = 1; break;
                case 2: row = 1; break;
                case 3: column = 1; row = 1; break;
            }

            View view;

            // Even indexes land in column 0 and get the left-hand variant, while odd indexes land
            // in column 1 and get the right-hand one.
            if (index % 2 == 0)
            {
                view = new AbsenceStatusItemLeft
                {
                    Text = text,
                    CircleColor = color,
                    Title = title
                };
            }
            else
            {
                view = new AbsenceStatusItemRight
                {
                    Text = text,
                    CircleColor = color,
                    Title = title
                };
            }

            view.Margin = new Thickness(0, 4);

            GridStatisticsOverview.Children.Add(view, column, row);
        }
    }
}
