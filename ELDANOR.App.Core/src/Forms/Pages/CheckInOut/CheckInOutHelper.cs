/*
 * Shows the check-in and check-out outcome popups with localized text, and plays a matching sound
 * when the device audio state is Sound. Each method builds an AnimDialog, pushes it as a popup
 * over the given page and then, if sound is on, loads a clip, waits briefly and plays it. It then
 * waits for the dialog's Dismiss task. The two failure methods return the dialog result, so the
 * caller can choose between retrying and going back.
 */
using System.Threading.Tasks;

using Plugin.SimpleAudioPlayer;

using Rg.Plugins.Popup.Extensions;

using ELDANOR.App.Core.Forms.Dialogs;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Core.ViewModels.CheckInOut;

using Xamarin.Forms;

using AnimDialogResult = ELDANOR.App.Core.Forms.Dialogs.AnimDialog.DialogResult;

namespace ELDANOR.App.Core.Forms.Pages.CheckInOut
{
	public static class CheckInOutHelper
	{
		public static async Task ShowCheckInSuccess(Page parent, CheckInOutViewModel viewModel)
		{
			var dialog = new AnimDialog
			{
				Title = viewModel.TextSource.GetText("CheckinSuccessCode"),
				OkButton = viewModel.TextSource.GetText("Ok"),
			};

			// Awaiting the push only waits until the popup is shown, so the sound plays while the
			// dialog is on screen.
			await parent.Navigation.PushPopupAsync(dialog);

			// Any audio state other than Sound skips playback, and the dialog stays silent.
			if (DependencyService.Get<IAudioState>().GetState() == DeviceAudioState.Sound)
			{
				var player = CrossSimpleAudioPlayer.Current;
				player.Load("CheckIn.mp3");
				// Playback starts about one second after the popup is pushed.
				await Task.Delay(1000);
				player.Play();
			}

			// The method completes only once the dialog is dismissed, so callers resume after the
			// user closes it.
			await dialog.Dismiss.Task;
		}

		/// <summary>
		/// The OK button is labelled Retry and the Cancel button Back.
		/// </summary>
		public static async Task<AnimDialogResult> ShowCheckInFailed(Page parent, CheckInOutViewModel viewModel)
		{
			new TranslationString("CheckinFailedCode", false).TranslateIfNeeded(viewModel.TextSource);

			var dialog = new AnimDialog
			{
				IconAnimation = "warning.json",
				Title = viewModel.TextSource.GetText("CheckinFailedCode"),
				OkButton = viewModel.TextSource.GetText("Retry"),
				CancelButton = viewModel.TextSource.GetText("Back"),
			};

			await parent.Navigation.PushPopupAsync(dialog);

			if (DependencyService.Get<IAudioState>().GetState() == DeviceAudioState.Sound)
			{
				var player = CrossSimpleAudioPlayer.Current;
				player.Load("CheckInOutFail.mp3");
				// Failure sounds wait 1250 ms, longer than the 1000 ms used for success.
				await Task.Delay(1250);
				player.Play();
			}

			return await dialog.Dismiss.Task;
		}

		public static async Task ShowCheckOutSuccess(Page parent, CheckInOutViewModel viewModel)
		{
			var dialog = new AnimDialog
			{
				Title = viewModel.TextSource.GetText("CheckoutSuccess"),
				OkButton = viewModel.TextSource.GetText("Back"),
			};

			await parent.Navigation.PushPopupAsync(dialog);

			if (DependencyService.Get<IAudioState>().GetState() == DeviceAudioState.Sound)
			{
				var player = CrossSimpleAudioPlayer.Current;
				player.Load("CheckOut.mp3");
				await Task.Delay(1000);
				player.Play();
			}

			await dialog.Dismiss.Task;
		}

		public static async Task<AnimDialogResult> ShowCheckOutFailed(Page parent, CheckInOutViewModel viewModel)
		{
			var dialog = new AnimDialog
			{
				IconAnimation = "warning.json",
				Title = viewModel.TextSource.GetText("CheckoutFailed"),
				OkButton = viewModel.TextSource.GetText("Retry"),
				CancelButton = viewModel.TextSource.GetText("Back"),
			};

			await parent.Navigation.PushPopupAsync(dialog);

			if (DependencyService.Get<IAudioState>().GetState() == DeviceAudioState.Sound)
			{
				var player = CrossSimpleAudioPlayer.Current;
				player.Load("CheckInOutFail.mp3");
				await Task.Delay(1250);
				player.Play();
			}

			// This result tells the caller whether Retry or Back was chosen.
			return await dialog.Dismiss.Task;
		}
	}
}
