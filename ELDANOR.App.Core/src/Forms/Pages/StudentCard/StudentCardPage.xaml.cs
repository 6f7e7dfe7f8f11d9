/*
 * Shows a student card whose front lists the card's fields and expiry date, with an optional back
 * side, holding a barcode, that a tap on the card flips to. The constructor binds the view model
 * from the resolver and starts with only the front visible. OnAppearing waits for the view model's
 * Initialize before building the field grid, removing the validate button once the card is
 * validated, and dropping the back side when it is not shown. Tapping generates the barcode once,
 * sized to the layout, then runs a two-stage flip animation.
 */
using System;
using System.Collections.Generic;
using ELDANOR.App.Core.Forms.Pages.UserInfo;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Resources;
using ELDANOR.Data.Api;
using EldanorApp = ELDANOR.App.Core.Forms.EldanorApp;
using ELDANOR.App.Core.ViewModels.CardId;
using ELDANOR.Data.Models.MemberCard;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Common;
using ZXing.Mobile;

namespace ELDANOR.App.Core.Forms.Pages.StudentCard
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentCardPage : BaseContentPage
    {
		#region Fields
        private readonly IResolver resolver;
        private bool flipped = false;
        private bool flipping;
        /// <summary>
        /// Set while ApproveStudentCard is pending so further clicks are ignored until it returns.
        /// </summary>
        public bool validating = false;
        #endregion

		#region Constructor
        public StudentCardPage(IResolver resolver)
        {
            this.resolver = resolver;
            this.InitializeComponent();
            var viewModel = resolver.Get<StudentCardViewModel>();
            BindingContext = viewModel;
            FrameStudentId.Opacity = 1;
            FrameStudentBackside.Opacity = 0;
        }
		#endregion

		#region Lifecycle Hooks
		protected override async void OnAppearing()
		{
			base.OnAppearing();
            // Initialize must finish first, since InitItems reads Fields, ExpirationDate and
            // TextSource from the view model.
            await ViewModel.Initialize();
            InitItems();
            if (ToolbarItems.Contains(BtnValidate))
            {
	            if (ViewModel.Validated != null)
	            {
		            ToolbarItems.Remove(BtnValidate);
	            }
            }
            if (!ViewModel.ShowBackside && GridRoot.Children.Contains(FrameStudentBackside))
            {
	            GridRoot.Children.Remove(FrameStudentBackside);
	            // Removes the first gesture recognizer on GridRoot together with the back side;
	            // the Contains check above keeps later appearances from removing another one.
	            GridRoot.GestureRecognizers.RemoveAt(0);
            }
		}
		#endregion

		#region Properties
        /// <summary>
        /// Yields null if BindingContext holds anything other than a StudentCardViewModel.
        /// </summary>
        public StudentCardViewModel ViewModel => BindingContext as StudentCardViewModel;
        #endregion

		#region Methods
		private void InitItems()
		{
			List<Tuple<string, string>> items = new List<Tuple<string, string>>
			{
			};
			var textSource = ViewModel.TextSource;
			foreach (var field in ViewModel.Fields ?? Array.Empty<CardSection>())
			{
				items.Add(Tuple.Create(field.Header, field.Value));
			}
			// Both null and default(DateTime) count as no expiry, so no row is added.
			if (ViewModel.ExpirationDate != null && ViewModel.ExpirationDate != default(DateTime))
			{
				items.Add(Tuple.Create(textSource.GetText("ExpiryDateHeader"), ViewModel.ExpirationDate?.ToString("d", CultureInfoHelper.GetCultureInfo())));
			}
			// Clearing first lets each OnAppearing rebuild the grid instead of appending duplicate
			// rows.
			GridItems.Children.Clear();
			GridItems.RowDefinitions.Clear();

			// Items fill two columns in reading order: i=0 goes to column 0 row 0, i=1 to column 1
			// row 0, i=2 to column 0 row 1. A row is added only at even indices, so five items
			// give three rows.
			for (int i = 0; i < items.Count; i++)
			{
				var isEvenRow = i%2 == 0;
				if (isEvenRow)
				{
					GridItems.RowDefinitions.Add(new RowDefinition{Height = GridLength.Auto});
				}

				var textBlock = new StudentCardSection
				{
					TextAlignment = isEvenRow ? TextAlignment.Start : TextAlignment.End,
					Header = items[i].Item1,
					Text = items[i].Item2
				};

				GridItems.Children.Add(textBlock,isEvenRow ? 0 : 1, i/2);
			}
		}

		private async void BtnValidate_OnClicked(object sender, EventArgs eventArgs)
		{
			if (!validating)
			{
				validating = true;
				await ViewModel.ApproveStudentCard();

				if (ToolbarItems.Contains(BtnValidate))
				{
					if (ViewModel.Validated != null)
					{
						ToolbarItems.Remove(BtnValidate);
					}
				}
				validating = false;
			}
		}

		private async void UploadPhotoGrid_Tapped(object sender, EventArgs e)
		{
			var userInfo = resolver.Get<UserInfoPage>();
			await Navigation.PushAsync(userInfo);
		}
		
        private async void StudentCard_Tapped(object sender, EventArgs e)
		{
			if (!ViewModel.ShowBackside)
			{
				return;
			}

			
			// Only create barcodeImage if not already created
			if (!string.IsNullOrEmpty(ViewModel.BarcodeId) && ViewModel.BarcodeImage == null)
			{
				var displayInfo = DeviceDisplay.MainDisplayInfo;
				// Converts layout units to device pixels; a 400-unit-wide grid at density 2.5
				// gives 400 × 0.9 × 2.5 = 900 pixels.
				var barcodeWidth = GridRoot.Width * 0.9d * displayInfo.Density;
				var barcodeHeight = ImgBarCode.Height * displayInfo.Density;
				await ViewModel.GenerateBarcode((int)barcodeWidth, (int)barcodeHeight);
			}

			// Disallow switching during animation
			if (flipping)
			{
				return;
			}

			// Toggled before the animation, so flipped names the side being brought forward;
			// flipping blocks new taps until both stages finish.
			flipped = !flipped;
			flipping = true;

			var easeIn = Easing.CubicIn;
			var easeOut = Easing.CubicOut;

			if (flipped)
			{
				FrameStudentId.RotationY = 0;
				FrameStudentId.Scale = 1;

				// The front shrinks to 85% and turns to 80 degrees, nearly edge-on, before it is
				// hidden; the back starts at -80 degrees and turns in, so the swap happens while
				// both are edge-on. Each flip takes 750 ms.
				await FrameStudentId.ScaleTo(0.85, 125, easeIn);
				await FrameStudentId.RotateYTo(80, 250, easeIn);
				FrameStudentId.Opacity = 0;

				FrameStudentBackside.Scale = 0.85;
				FrameStudentBackside.RotationY = -80;
				FrameStudentBackside.Opacity = 1;

				await FrameStudentBackside.RotateYTo(0, 250, easeOut);
				await FrameStudentBackside.ScaleTo(1, 125, easeOut);

				// Pins the resting values explicitly after the animations.
				FrameStudentBackside.RotationY = 0;
				FrameStudentBackside.Scale = 1;
			}
			else
			{
				FrameStudentBackside.RotationY = 0;
				FrameStudentBackside.Scale = 1;

				await FrameStudentBackside.ScaleTo(0.85, 125, easeIn);
				await FrameStudentBackside.RotateYTo(-80, 250, easeIn);
				FrameStudentBackside.Opacity = 0;

				FrameStudentId.Scale = 0.85;
				FrameStudentId.RotationY = 80;
				FrameStudentId.Opacity = 1;

				await FrameStudentId.RotateYTo(0, 250, easeOut);
				await FrameStudentId.ScaleTo(1, 125, easeOut);

				FrameStudentId.RotationY = 0;
				FrameStudentId.Scale = 1;
			}

			flipping = false;
			// Logs the side now showing.
			EldanorApp.LogAnalytic("StudentCard Flipped", new Dictionary<string, string>
			{
				{"Side", flipped == false ? "Front" : "Back" }
			});

        }
		#endregion
	}
}
