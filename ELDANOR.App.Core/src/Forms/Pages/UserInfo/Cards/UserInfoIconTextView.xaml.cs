using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo.Cards
{
    /// <summary>
    /// One detail of the user: the Icon beside the Text, with the Title faded below it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserInfoIconTextView : IconTextView
    {
        public UserInfoIconTextView()
        {
            InitializeComponent();
        }
    }
}
