/*
 * Edits an absence reason through the page's binding context, which the ViewModel property
 * exposes. The reason entry is focused half a second after the page appears, and saving closes the
 * page only when the view model reports success.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;
using ELDANOR.App.Core.ViewModels.AbsenceStudent;

namespace ELDANOR.App.Core.Forms.Pages.AbsenceStatistic
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AbsenceReasonEditPage : BaseContentPage
	{
		public AbsenceReasonEditPage()
		{
			InitializeComponent();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();

			await Task.Delay(500);
			TxtAbsenceReason.Focus();
		}

		public AbsenceReasonViewModel ViewModel
		{
			get { return BindingContext as AbsenceReasonViewModel; }
			set
			{
				// Setting the same model again leaves the binding untouched and raises no change
				// notification.
				if (Equals(ViewModel, value))
				{
					return;
				}

				BindingContext = value;
				OnPropertyChanged();
			}
		}

		private async void BtnSave_OnClicked(object sender, EventArgs e)
		{
			var successfullySaved = await ViewModel.SaveChanges();

			// The page is popped only when something lies below it on the stack, so a page at the
			// root stays open.
			if (successfullySaved && Navigation.NavigationStack.Count > 1)
			{
				await Navigation.PopAsync();
			}
		}
	}
}
