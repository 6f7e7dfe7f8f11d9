/*
 * Builds the tabs of an absence view once the view model has loaded its settings. The constructor
 * resolves the view model through the injected resolver and colours the tab bar. Each time the
 * page appears, it translates the title, awaits the view model's initialization, and then adds
 * child pages. Without settings, the app's main page is swapped for a plain page showing an
 * empty-state message. Otherwise tabs follow either the order in the settings' page list or the
 * settings' show flags, and each tab switch updates the title and logs an analytics event.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ELDANOR.App.Core.Forms.Controls;
using ELDANOR.App.Core.Forms.Pages.Main;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Forms.Styles;
using ELDANOR.App.Core.ViewModels.AbsenceStudent;
using static ELDANOR.Common.App;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.MyAbsence
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAbsenceTabbedPage : TabbedPage
    {
        /// <summary>
        /// Kept so OnAppearing can resolve child pages each time the page is shown.
        /// </summary>
        private readonly IResolver resolver;

        public MyAbsenceTabbedPage(IResolver resolver)
        {
            this.resolver = resolver;
            this.InitializeComponent();
            BindingContext = resolver.Get<AbsenceUserStatisticViewModel>();
            BarTextColor = ELDANOR.App.Core.Helpers.ViewExtensions.GetNavBarTextColor();
            BarBackgroundColor = EldanorStyles.ColorPrimary;
        }

        public AbsenceUserStatisticViewModel ViewModel => BindingContext as AbsenceUserStatisticViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            Title = ViewModel.Translate("AbsenceUserStatisticViewModelTitle");
            // Initialize must complete before AbsenceSettings and OrderByPages are read below.
            await ViewModel.Initialize();

            // Load children!
            if (ViewModel.AbsenceSettings == null)
            {
                if (Application.Current.MainPage is MainPage mainPage)
                {
                    var grid = new Grid
                    {
                        Children =
                        {
                            new EmptyView { Message = ViewModel.EmptyStateTextSource }
                        }
                    };

                    // Replacement happens only when the main page is a MainPage; in every case the
                    // method returns without adding tabs.
                    mainPage.SetPage(new ContentPage { Content = grid, Title = Title });
                }

                return;
            }
            else if (ViewModel.OrderByPages)
            {
                var pageList = ViewModel.AbsenceSettings.Pages;
                foreach (var authorizedPage in pageList)
                {
                    Page newPage;
                    switch (authorizedPage)
                    {
                        case AbsencePage.Graphs:
                            newPage = resolver.Get<MyAbsenceGraphsPage>();
                            break;
                        case AbsencePage.Occurrences:
                            newPage = resolver.Get<MyAbsenceOccurrencesPage>();
                            break;
                        case AbsencePage.Courses:
                            newPage = resolver.Get<MyAbsenceCoursesPage>();
                            break;
                        case AbsencePage.Activities:
                            newPage = resolver.Get<MyAbsenceActivitiesPage>();
                            break;
                        default:
                            // A page value outside the four handled cases throws
                            // ArgumentOutOfRangeException.
                            throw new ArgumentOutOfRangeException();
                    }

                    // The type check stops repeat appearances, or a page listed twice in Pages,
                    // from adding a second tab of the same kind. For example, Pages of Graphs,
                    // Courses, Graphs yields two tabs.
                    if (!Children.Any(p => p.GetType() == newPage.GetType()))
                        Children.Add(newPage);
                }
            }
            else
            {
                // In this branch the graphs, occurrences and courses tabs all depend on
                // ShowCourse, only the activities tab on ShowActivity, and tab order is fixed.
                if (ViewModel.AbsenceSettings.ShowCourse && !Children.Any(x => x is MyAbsenceGraphsPage))
                    Children.Add(resolver.Get<MyAbsenceGraphsPage>());
                
                if (ViewModel.AbsenceSettings.ShowCourse && !Children.Any(x => x is MyAbsenceOccurrencesPage))
                    Children.Add(resolver.Get<MyAbsenceOccurrencesPage>());

                if (ViewModel.AbsenceSettings.ShowCourse && !Children.Any(x => x is MyAbsenceCoursesPage))
                    Children.Add(resolver.Get<MyAbsenceCoursesPage>());

                if (ViewModel.AbsenceSettings.ShowActivity && !Children.Any(x => x is MyAbsenceActivitiesPage))
                    Children.Add(resolver.Get<MyAbsenceActivitiesPage>());
            }

            // Takes the selected tab's title, or an empty string when no tab was added.
            Title = CurrentPage?.Title ?? string.Empty;
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            // Keeps the tabbed page's title in step with the selected tab, and the logged event
            // carries the tab's type name under "Current page".
            Title = CurrentPage.Title;
            EldanorApp.LogAnalytic("MyAbsence Page changed", new Dictionary<string, string>
            {
                { "Current page", CurrentPage.GetType().Name} 
            });
        }
    }
}
