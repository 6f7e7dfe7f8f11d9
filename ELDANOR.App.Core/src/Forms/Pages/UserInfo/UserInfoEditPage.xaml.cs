/*
 * Code-behind for a profile-editing page whose handlers forward user actions to a view model that
 * the constructor resolves and sets as the binding context. Tapping either picture pushes a
 * full-screen page showing that picture's bytes. The change-photo, delete-pending and privacy
 * handlers block their control while the view model call runs. Saving leaves the page only when
 * the view model reports success.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Pages.UserInfo.Cards;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.UserInfo;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UserInfoEditPage : BaseContentPage
    {
        public UserInfoEditPage(IResolver resolver)
		{
            InitializeComponent();
            // ViewModel casts this binding context back, so if it is replaced with another type,
            // ViewModel becomes null and every handler fails.
            BindingContext = resolver.Get<UserInfoEditViewModel>();
        }

        public UserInfoEditViewModel ViewModel => BindingContext as UserInfoEditViewModel;
        
        private async void ProfilePicSelected(Object sender, EventArgs e)
        {
            var fullScreenImage= new FullScreenImagePage
            {
                ImageSource = ViewModel.PictureBytes,
            };
            await Navigation.PushAsync(fullScreenImage);
        }
        private async void PendingPicSelected(Object sender, EventArgs e)
        {
            var fullScreenImage = new FullScreenImagePage
            {
                ImageSource = ViewModel.PendingPictureBytes
            };
            await Navigation.PushAsync(fullScreenImage);
        }

        private async void UserInfoEditPictureView_OnChangePhoto(object sender, EventArgs e)
        {
            // Input transparency makes the view ignore taps, so a second change cannot start while
            // one is running.
            ChangeProfileView.InputTransparent = true;
            await ViewModel.EditProfilePicture();
            ChangeProfileView.InputTransparent = false;
        }

        private async void DeletePendingImage(object sender, EventArgs e)
        {
            DeletePendingView.InputTransparent = true;
            await ViewModel.DeletePendingImage();
            DeletePendingView.InputTransparent = false;
        }

        private async void BtnPicturePrivacy_OnClick(object sender, EventArgs e)
        {
            PrivacyBTN.IsEnabled = false;
            await ViewModel.ChangePicturePrivacy();
            PrivacyBTN.IsEnabled = true;
        }

        private async void BtnSave_OnClicked(object sender, EventArgs e)
        {
            if(await ViewModel.SaveUserInfo())
            {
                // After a successful save, waits half a second before popping back to the previous
                // page.
                await Task.Delay(500);
                await Navigation.PopAsync();
            }
        }
    }
}
