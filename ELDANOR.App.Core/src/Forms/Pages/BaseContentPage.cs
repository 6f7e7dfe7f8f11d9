/*
 * Base page that turns on iOS safe-area insets and a white background. It passes appearing and
 * disappearing on to the bound BaseViewModel and then to hooks that subclasses can override.
 */
namespace ELDANOR.App.Core.Forms.Pages
{
	using System;
	using System.Threading.Tasks;
	using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
	using Utilities;
	using ViewModels.Base;
	using Xamarin.Forms;
	using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

	public class BaseContentPage : ContentPage
	{
		public BaseContentPage()
		{
			this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
			BackgroundColor = Color.White;
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();

			// Focus is reported half a second after the page appears. Because OnAppearing is async
			// void, the caller does not wait for it.
			await Task.Delay(500);

			(BindingContext as BaseViewModel)?.Focused();
			OnFocused();
		}

		protected override void OnDisappearing()
		{
			(BindingContext as BaseViewModel)?.Unfocused();
			OnUnfocused();
			base.OnDisappearing();
		}

		protected virtual void OnFocused()
		{

		}

		protected virtual void OnUnfocused()
		{

		}
	}
}
