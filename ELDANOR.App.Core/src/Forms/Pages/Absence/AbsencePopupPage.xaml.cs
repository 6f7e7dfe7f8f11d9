/*
 * Code-behind for a page over an AbsenceTimetableViewModel that lets the user confirm the
 * timetable, mark every entry with one status, toggle note mode or pick a legend status. Most
 * actions log an analytics event, change view-model state and then pop this page. Confirming
 * verifies the timetable and, on success, leaves both this page and the page beneath it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Controls;
using ELDANOR.App.Core.Forms.Controls.Settings;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.ViewModels.Absence;
using ELDANOR.Data.Models.Absence;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Absence
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbsencePopupPage : BaseContentPage
    {
        public AbsencePopupPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Yields null when BindingContext is another type, and every handler dereferences it, so
        /// the binding context must be set before any handler runs.
        /// </summary>
        public AbsenceTimetableViewModel ViewModel => BindingContext as AbsenceTimetableViewModel;

        private async void BtnConfirm_Clicked(object sender, EventArgs e)
        {
            var verify = TaskHelper.LongRunLoading(ViewModel.VerifyTimetable(), ViewModel, 400);
            // Awaiting a 250 ms delay alongside verification makes the confirm step take at least
            // 250 ms even when verification finishes sooner.
            await Task.WhenAll(Task.Delay(250), verify);

            var success = await verify;
            if (success) {
                var navStack = Navigation.NavigationStack.ToList();
                // When this page is on top, the page below is removed first so one pop goes back
                // two levels; otherwise two pops are issued.
                if (navStack.Count > 1 && navStack[navStack.Count - 1] == this) {
                    Navigation.RemovePage(navStack[navStack.Count - 2]);
                    await Navigation.PopAsync();
                } else {
                    await Navigation.PopAsync();
                    await Navigation.PopAsync();
                }
            }

            EldanorApp.LogAnalytic("AbsenceRegistration Popup Confirmed", new() {
                {"Success", success.ToString()}
            });
        }

        private void SetStatus(int absenceStatus)
        {
            EldanorApp.LogAnalytic("AbsenceRegistration Popup item selected", new() {
                {"Selected choice", absenceStatus == -1 ? "Cycle" : ((AbsenceStatusEnum) absenceStatus).ToString("G")}
            });

            // A status of -1 means no fixed status (logged as "Cycle") and clears the lock; any
            // value of 0 or above locks the legend to that status.
            ViewModel.LegendLock = absenceStatus > -1;
            ViewModel.LegendStatus = absenceStatus;
        }

        private async void BtnMarkAllPresent_OnTapped(object sender, EventArgs e) =>
            await MarkAllAndPop(AbsenceStatusEnum.Attended);
        private async void BtnMarkAllLate_OnTapped(object sender, EventArgs e) =>
            await MarkAllAndPop(AbsenceStatusEnum.TooLate);
        private async void BtnMarkAllLegal_OnTapped(object sender, EventArgs e) =>
            await MarkAllAndPop(AbsenceStatusEnum.ApprovedAbsence);
        private async void BtnMarkAllIllegal_OnTapped(object sender, EventArgs e) =>
            await MarkAllAndPop(AbsenceStatusEnum.IllegalAbsence);

        private async Task MarkAllAndPop(AbsenceStatusEnum absenceStatus)
        {
            // The user is asked to confirm only when entries currently differ in status;
            // cancelling returns before anything changes.
            if (!ViewModel.AllHasSameStatus())
            {
                if (!await ViewModel.ShowDialogBox("AbsenceRegistrationConfirmStatusAll", "Warning", "Continue", "Cancel"))
                    return;
            }

            await ViewModel.ApplyStatusToAll(absenceStatus);

            // Pops only if this page is still on the stack after the awaits above.
            if (Navigation.NavigationStack.Contains(this))
                await Navigation.PopAsync();
        }

        private async void BtnAddNote_OnTapped(object sender, EventArgs e)
        {
            EldanorApp.LogAnalytic("AbsenceRegistration Popup item selected", new() {
                {"Selected choice", "Add note"}
            });

            ViewModel.AddNoteState = !ViewModel.AddNoteState;
            await Task.Delay(250);
            if (Navigation.NavigationStack.Contains(this))
                await Navigation.PopAsync();
        }

        private void CellChange_Tapped(object sender, EventArgs args) {
            var newPage = new AbsencePopupRadioPage(ViewModel);
            newPage.Selection += (s, e) =>
            {
                // Choosing the status that is already active clears it, e.g. LegendStatus 2 and
                // choice 2 give SetStatus(-1); any other choice becomes the new status.
                if (ViewModel.LegendStatus == (int) e)
                    SetStatus(-1);
                else
                    SetStatus((int) e);
            };
            // The push is not awaited, so the handler returns before navigation completes.
            Navigation.PushAsync(newPage);
        }
    }
}
