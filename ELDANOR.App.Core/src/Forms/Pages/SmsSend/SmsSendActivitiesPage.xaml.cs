/*
 * Binds this page to a view model from the resolver and initializes it each time the page appears.
 * Continue does nothing until schemas are selected; otherwise it pushes the students page, passing
 * the same view model so the selections carry over.
 */
using System;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsSend
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SmsSendActivitiesPage : BaseContentPage
	{
		private readonly IResolver resolver;

		public SmsSendActivitiesPage(IResolver resolver)
		{
			this.resolver = resolver;
			InitializeComponent();
			BindingContext = resolver.Get<SmsSendViewModel>();
		}

		public SmsSendViewModel ViewModel => BindingContext as SmsSendViewModel;

		protected override async void OnAppearing()
		{
			base.OnAppearing();
			// Runs on every appearance, including when returning from the students page.
			await ViewModel.Initialize();
		}

		private async void BtnContinue_OnClicked(object sender, EventArgs e)
		{
			if (!ViewModel.HasSelectedSchemas)
			{
				return;
			}

			var smsSendStudentsPage = resolver.Get<SmsSendStudentsPage>();
			smsSendStudentsPage.BindingContext = ViewModel;
			await Navigation.PushAsync(smsSendStudentsPage);
		}
		private void LstActivities_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (e.SelectedItem != null)
			{
				// Setting null raises this event again, so the null check stops the loop.
				LstActivities.SelectedItem = null;
			}
		}
	}
}
