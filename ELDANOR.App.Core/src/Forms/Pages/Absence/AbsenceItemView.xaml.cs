/*
 * Shows one absence registration item, taking its data from a bound AbsenceRegistrationWrap. When
 * the binding context changes, the view asks the wrapper to fetch its picture. Taps on the cell,
 * the note icons, the reason, the messages and the lateness grid go to the wrapper's async
 * methods, and a cell tap flashes the background first.
 */
using System;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.ViewModels.Absence;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Absence {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbsenceItemView : ContentView {
//////////////////// Fields ////////////////////
        private bool isWorking = false;

/////////////////// Properties ////////////////////
        public AbsenceRegistrationWrap ViewModel => BindingContext as AbsenceRegistrationWrap;

//////////////////// Constructors /////////////////////
        public AbsenceItemView() {
            InitializeComponent();
        }

//////////////////// Methods ////////////////////
        protected override async void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            // ViewModel is null when the context is cleared or is not an AbsenceRegistrationWrap,
            // so no picture fetch is tried.
            if (ViewModel == null) {
                return;
            }

            await ViewModel.FetchPicture();
        }

        private async void CellTapped(object sender, EventArgs e) {
            // Ignores taps while an earlier tap is still animating or awaiting ItemTapped, since
            // the flag clears only after ItemTapped returns.
            if (isWorking) {
                return;
            }

            isWorking = true;
            // Gray at half opacity is the target colour of the tap highlight.
            var orgColor = new Color(Color.Gray.R, Color.Gray.G, Color.Gray.B, 0.5);
            await RootView.AnimateColor(Color.Transparent, orgColor, c => { RootView.BackgroundColor = c; }, 200u, Easing.CubicOut, Easing.CubicIn);
            await ViewModel.ItemTapped();
            isWorking = false;
        }

        private async void ImgNotes_OnTapped(object sender, EventArgs e) {
            await ViewModel.ShowNote();
        }

        private async void ImgAdminNotes_OnTapped(object sender, EventArgs e) {
            await ViewModel.ShowAdminNotes();
        }

        private async void ImgAbsenceReason_OnTapped(object sender, EventArgs e) {
            await ViewModel.ShowAbsenceReason();
        }

        private async void ImgAbsenceMessages_OnTapped(object sender, EventArgs e) {
            await ViewModel.ShowAbsenceMessages();
        }

        private async void GridTooLate_OnTapped(object sender, EventArgs e) {
            await ViewModel.TooLateTapped();
        }
    }
}
