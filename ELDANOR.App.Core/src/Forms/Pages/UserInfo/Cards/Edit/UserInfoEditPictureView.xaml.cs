/*
 * Relays two click handlers as public events so the hosting page can react to a photo-change or
 * image-enlarge request.
 */
using System;
using ELDANOR.App.Core.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo.Cards.Edit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserInfoEditPictureView : ContentView
    {
        public UserInfoEditPictureView()
        {
            this.InitializeComponent();
        }

        public event EventHandler ChangePhoto;

        void BtnChangePhoto_OnClicked(System.Object sender, System.EventArgs e)
        {
            // Passes the original sender on, so subscribers get the clicked control rather than
            // this view; nothing happens without subscribers.
            ChangePhoto?.Invoke(sender, e);
        }

        public event EventHandler EnlargeImage;
        void ImageOnclicked(System.Object sender, System.EventArgs e)
        {
            // Same relay pattern as ChangePhoto.
            EnlargeImage?.Invoke(sender, e);
        }
    }
}
