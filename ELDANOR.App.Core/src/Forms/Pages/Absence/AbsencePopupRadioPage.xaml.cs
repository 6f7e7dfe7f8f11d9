/*
 * Builds a list of colored, tappable cells, one for each absence status that the view model's
 * settings turn on. Attended is always added, and the other three statuses depend on their
 * settings flags. Tapping a cell raises Selection with that status and then pops this page. The
 * cell whose status equals LegendStatus gets the "checkmark" StyleId.
 */
using ELDANOR.App.Core.ViewModels.Absence;
using ELDANOR.Data.Models.Absence;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Absence
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class AbsencePopupRadioPage : ContentPage
	{
		public AbsencePopupRadioPage (AbsenceTimetableViewModel viewModel)
		{
			InitializeComponent ();

			var settings = viewModel.AbsenceSettings;
			// The last argument compares LegendStatus, an int, with the enum cast to int, so at
			// most one cell is marked.
			AddButton (settings.PresentLabel, settings.AbsenceColorPresent, (s, e) => {
				Selection?.Invoke (this, AbsenceStatusEnum.Attended);
				Navigation.PopAsync (true);
			}, viewModel.LegendStatus == (int) AbsenceStatusEnum.Attended);

			if (settings.AbsenceShowLate) {
				AddButton (settings.LateLabel, settings.AbsenceColorLate, (s, e) => {
					Selection?.Invoke (this, AbsenceStatusEnum.TooLate);
					Navigation.PopAsync (true);
				}, viewModel.LegendStatus == (int) AbsenceStatusEnum.TooLate);
			}

			if (settings.AbsenceShowLegal) {
				AddButton (settings.LegalLabel, settings.AbsenceColorLegal, (s, e) => {
					Selection?.Invoke (this, AbsenceStatusEnum.ApprovedAbsence);
					Navigation.PopAsync (true);
				}, viewModel.LegendStatus == (int) AbsenceStatusEnum.ApprovedAbsence);
			}

			if (settings.AbsenceShowIllegal) {
				AddButton (settings.IllegalLabel, settings.AbsenceColorIllegal, (s, e) => {
					Selection?.Invoke (this, AbsenceStatusEnum.IllegalAbsence);
					Navigation.PopAsync (true);
				}, viewModel.LegendStatus == (int) AbsenceStatusEnum.IllegalAbsence);
			}
		}

		/// <summary>
		/// Raised before the page pops, so a subscriber must attach before the user taps a cell.
		/// </summary>
		public event System.EventHandler<AbsenceStatusEnum> Selection;

		void AddButton (string text, string hexColor, System.EventHandler Tapped, bool toggled)
		{
			// Color.FromHex parses the setting's hex string; each status takes its color from its
			// own setting.
			var color = Color.FromHex (hexColor);

			var cell = new Controls.ColoredTextCell {
				Text = text,
				BackgroundColor = color,
				StyleId = toggled ? "checkmark" : string.Empty
			};
			cell.Tapped += Tapped;
			SectionContent.Add (cell);
		}
	}
}
