/*
 * Lists the user's absence occurrences and, when an editable occurrence is tapped by a user
 * holding the AppAbsence license, opens the absence reason editor for it together with the other
 * absences registered on the same date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELDANOR.App.Core.Forms.Pages.AbsenceStatistic;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.ViewModels.AbsenceStudent;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.MyAbsence
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAbsenceOccurrencesPage : ContentPage
    {
        private readonly IResolver resolver;

        public MyAbsenceOccurrencesPage(IResolver resolver)
        {
            this.resolver = resolver;

            InitializeComponent();
        }

        /// <summary>
        /// Is null when the BindingContext is not an AbsenceUserStatisticViewModel, and the tap
        /// handler dereferences it without a check.
        /// </summary>
        public AbsenceUserStatisticViewModel ViewModel => BindingContext as AbsenceUserStatisticViewModel;

        private async void LstContent_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var wrap = LstContent.SelectedItem as IAbsenceTimetable;
            if (wrap == null)
                return;

            // The selection is cleared before any check, so a rejected tap also leaves nothing
            // selected.
            LstContent.SelectedItem = null;
            var authService = resolver.Get<IAuthService>();
            var hasLicense = authService.HasLicense(License.AppAbsence);
            // Logging comes before the check below, so rejected taps are recorded too.
            EldanorApp.LogAnalytic("MyAbsenceOccurrences Tapping item", new Dictionary<string, string> {{"CanEditAbsence", wrap.CanEditAbsence.ToString()}, {"Has AppAbsence license", hasLicense.ToString()}});

            if (!wrap.CanEditAbsence || !hasLicense)
                return;

            AbsenceReasonEditPage page = resolver.Get<AbsenceReasonEditPage>();
            AbsenceReasonViewModel model = resolver.Get<AbsenceReasonViewModel>();
            // Siblings are matched by calendar date only: a tapped absence starting 10:00 on a day
            // pulls in every registered absence starting that day, itself included.
            var models = ViewModel.RegisteredAbsences.Where(w => w.StartTime.Date == wrap.StartTime.Date).ToArray().Select(w => new AbsenceTimetableItemModel(w.GetTimetableItem(), w.AbsenceSettings, authService) {ShowAbsenceIcon = false}).ToArray();
            // ReInit is handed over as a callback.
            model.Init(new AbsenceTimetableItemModel(wrap.GetTimetableItem(), wrap.AbsenceSettings, authService) {ShowAbsenceIcon = false}, models, ViewModel.AbsenceSettings, () => ViewModel.ReInit());

            page.ViewModel = model;

            await Navigation.PushAsync(page);
        }
    }
}
