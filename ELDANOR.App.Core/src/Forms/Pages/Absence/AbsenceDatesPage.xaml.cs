/*
 * Drives the date step of absence registration: the page takes its view model from the resolver
 * and re-initializes it each time it appears. When a lesson is picked, dates after today or older
 * than the lesson's allowed days back are refused with a dialog. Otherwise the lesson is stored on
 * the view model and the registration page is pushed, sharing that same view model.
 */
using System;
using ELDANOR.App.Core.Forms.Extensions;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels.Absence;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Utilities.AsyncLoader;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Absence
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbsenceDatesPage : BaseContentPage
    {
        private readonly IResolver resolver;
        public AbsenceDatesPage(IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent();
            BindingContext = resolver.Get<AbsenceTimetableViewModel>();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, including when navigating back from the registration page.
            await ViewModel.Initialize();
        }

        public AbsenceTimetableViewModel ViewModel => BindingContext as AbsenceTimetableViewModel;

        private async void TimetableItemSelectView_OnItemSelected(object sender,
            IBaseTimetable args)
        {
            // Throws InvalidCastException if the selected item does not implement IFullTimetable.
            var selectedTimetable = (IFullTimetable)args;

            //If the date is in the future
            if (selectedTimetable.StartTime.Date > DateTime.Today.Date)
            {
                await ViewModel.ShowDialogBox("AbsenceRegistrationCannotRegisterIntoFuture", "Info", "Back");
                return;
            }

            //If the date is too far back
            var daysAllowBack = selectedTimetable.AbsenceSettings.DaysBack;
            // Only dates are compared, so time of day is ignored; with DaysBack 3 and today the
            // 10th, the 7th passes and the 6th is refused.
            if (selectedTimetable.StartTime.Date < DateTime.Today.Date.AddDays(-daysAllowBack))
            {
                var text = ViewModel.TextSource.GetText("AbsenceRegistrationCannotRegisterIntoPast");
                text = Jeffijoe.MessageFormat.MessageFormatter.Format(text, new { daysAllowBack });
                await ViewModel.ShowDialogBox(new TranslationString(text, true), "Info", "Back");
                return;
            }

            ViewModel.SelectedTimetableWrapper = selectedTimetable;
            var page = resolver.Get<AbsenceRegistrationPage>();
            // Sharing the view model lets the registration page read the SelectedTimetableWrapper
            // set above.
            page.BindingContext = ViewModel;
            await Navigation.PushAsync(page);
        }
    }
}
