/*
 * Code-behind for a Xamarin.Forms page showing a timetable entry, bound to a
 * TimetableDetailsViewModel. It watches the view model's AllowHomeworkCreate flag and adds or
 * removes the homework toolbar button to match. Both click handlers check the matching permission
 * flag first. They then get an editor page from the injected resolver, initialise its view model
 * from the selected entry, and push it onto the navigation stack.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Pages.AbsenceStatistic;
using ELDANOR.App.Core.Forms.Pages.Homework;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels.AbsenceStudent;
using ELDANOR.App.Core.ViewModels.Timetable;
using ELDANOR.Data.Models.Absence;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.TimeTable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeTableDetailsPage : BaseContentPage
    {
        /// <summary>
        /// Subscription to the current view model's AllowHomeworkCreate changes, replaced whenever
        /// the binding context changes.
        /// </summary>
        private IDisposable listenHomework;

        private readonly IResolver resolver;

        public TimeTableDetailsPage(IResolver resolver)
        {
            this.resolver = resolver;

            InitializeComponent();
        }

        public TimetableDetailsViewModel ViewModel => BindingContext as TimetableDetailsViewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            
            // Disposing the old subscription first stops a previous view model from still toggling
            // this page's toolbar.
            listenHomework?.Dispose();
            listenHomework = ViewModel.Listen(nameof(ViewModel.AllowHomeworkCreate), RefreshHomework);
            // Applies the new view model's current flag right away instead of waiting for a later
            // change.
            RefreshHomework();
        }
        
        private void RefreshHomework()
        {
            var vm = ViewModel;
            if (vm.AllowHomeworkCreate)
            {
                // The Contains checks keep the button from being added twice or removed when
                // absent if the flag is raised again with the same value.
                if (!ToolbarItems.Contains(BtnEditHomework))
                {
                    ToolbarItems.Add(BtnEditHomework);
                }
            }
            else
            {
                if (ToolbarItems.Contains(BtnEditHomework))
                {
                    ToolbarItems.Remove(BtnEditHomework);
                }
            }
        }

        private async void BtnEditHomework_OnClicked(object sender, EventArgs e)
        {
            var vm = ViewModel;
            // A null view model and a false flag both end the handler without navigating.
            if (vm?.AllowHomeworkCreate != true)
            {
                return;
            }
            
            var page = resolver.Get<HomeworkUpdatePage>();
            page.ViewModel.Init((IHomeworkTimetable)vm.SelectedTimetable);
            await Navigation.PushAsync(page);
        }
        
        private async void BtnEditAbsence_OnClicked(object sender, EventArgs e)
        {
            var vm = ViewModel;
            if (vm?.AllowAbsenceEdit != true)
            {
                return;
            }

            var response = await vm.LoadAbsenceSettings();
            // A null result means no absence settings are available, so the editor is not opened.
            if (response == null)
            {
                return;
            }

            var page = resolver.Get<AbsenceReasonEditPage>();
            var model = resolver.Get<AbsenceReasonViewModel>();
            // Passes the selected entry together with all its siblings, and a completion callback
            // that does nothing.
            model.Init((IAbsenceTimetable)vm.SelectedTimetable, vm.Siblings.Select(t => (IAbsenceTimetable)t).ToArray(), response, () => Task.CompletedTask);
            page.ViewModel = model;
            
            await Navigation.PushAsync(page);
        }
    }
}
