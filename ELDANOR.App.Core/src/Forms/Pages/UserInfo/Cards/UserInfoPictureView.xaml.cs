/*
 * Code-behind for a content view whose layout lives in compiled XAML, with no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserInfoPictureView : ContentView
    {
        public UserInfoPictureView()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
