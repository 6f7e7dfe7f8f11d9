/*
 * Shows the view model's absence entries as item views in a wrap layout. The layout is rebuilt
 * whenever the page size changes and after the first appearance fetches the data. When the page
 * really leaves, it asks the user to verify an unverified selected timetable and then clears the
 * selection. The More button pushes a resolved popup page that shares this view model.
 */
using System.Linq;
using ELDANOR.App.Core.Forms.Pages;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Absence;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.Absence
{
	public partial class AbsenceRegistrationPage : BaseContentPage
	{
		readonly IResolver resolver;
		public AbsenceRegistrationPage(IResolver resolver)
		{
			this.resolver = resolver;
			InitializeComponent();
            SizeChanged += (s, e) =>
            {
				RefreshView();
            };
		}

		public AbsenceTimetableViewModel ViewModel => BindingContext as AbsenceTimetableViewModel;

		/// <summary>
		/// Only the first appearance fetches, so coming back from a pushed page does not fetch
		/// again.
		/// </summary>
		bool initialAppear = true;
		protected override async void OnAppearing()
		{
			base.OnAppearing();
			if (!initialAppear)
				return;
			initialAppear = false;
			await ViewModel.FetchAbsenceForTimetable();
			RefreshView();
		}

		void RefreshView()
        {
			// Clearing first keeps repeated size changes from stacking duplicate views.
			WrapAbsenceItems.Children.Clear();
			var itemMinSize = Width;
			if (Device.Idiom == TargetIdiom.Tablet)
			{
				// Example on a tablet with ColumnSpacing 10: width 1300 gives 1300/3-10 ≈ 423,
				// width 1000 gives 490, and width 700 gives 690. Phones use the full width.
				if (Width > 1200)
					itemMinSize = Width / 3 - WrapAbsenceItems.ColumnSpacing;
				else if (Width > 800)
					itemMinSize = Width / 2 - WrapAbsenceItems.ColumnSpacing;
				else
					itemMinSize = Width - WrapAbsenceItems.ColumnSpacing;
			}
			foreach (var entry in ViewModel.AbsenceParticipant)
			{
				var view = new AbsenceItemView
				{
					BindingContext = entry,
					WidthRequest = itemMinSize
				};
				WrapAbsenceItems.Children.Add(view);
			}
		}

		protected override async void OnDisappearing()
		{
			base.OnDisappearing();

			if (ViewModel == null)
				return;

			// Skips the prompt while this page is still on the stack and a page of another type is
			// on top, for example the More popup.
			if (Navigation?.NavigationStack?.Contains(this) == true &&
				!(Navigation?.NavigationStack?.LastOrDefault() is AbsenceRegistrationPage))
				return;

			if (ViewModel.SelectedTimetableWrapper != null &&
				!ViewModel.SelectedTimetableWrapper.Verified)
			{
				await ViewModel.PromptVerify();
			}

			// Cleared even when the prompt ran, so the next visit starts with no selection.
			ViewModel.SelectedTimetableWrapper = null;
		}

		private async void BtnMore_OnClicked(object sender, System.EventArgs args)
		{
			EldanorApp.LogAnalytic("AbsenceRegistration MoreButton clicked", new System.Collections.Generic.Dictionary<string, string>());
			var page = resolver.Get<AbsencePopupPage> ();
			page.BindingContext = ViewModel;
			await Navigation.PushAsync(page);
		}
	}
}
