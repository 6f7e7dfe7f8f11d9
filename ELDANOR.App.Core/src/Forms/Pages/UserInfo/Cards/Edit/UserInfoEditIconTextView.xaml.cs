using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo.Cards.Edit
{
    /// <summary>
    /// One editable detail of the user: the Icon beside a field holding Text, with the Title faded
    /// below it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserInfoEditIconTextView : IconTextView
    {
        public UserInfoEditIconTextView()
        {
            InitializeComponent();
        }
    }
}
