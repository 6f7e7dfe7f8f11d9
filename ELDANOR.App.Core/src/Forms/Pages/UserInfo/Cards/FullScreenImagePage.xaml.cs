/*
 * Shows a byte-array image full screen: the page is its own binding context, so setting
 * ImageSource with a different array raises a change notice that refreshes its bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.UserInfo.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FullScreenImagePage : ContentPage
    {
        private byte[] _imageSource;

        public FullScreenImagePage()
        {
            InitializeComponent();
            BindingContext = this;
        }

        public byte[] ImageSource
        {
            get
            {
                return _imageSource;
            }

            set
            {
                // Arrays compare by reference here, so re-assigning the same instance (or null
                // over null) sends no notice, while a new array with identical bytes still does.
                if (Equals(_imageSource, value))
                {
                    return;
                }

                _imageSource = value;
                OnPropertyChanged();

            }
        }
    }
}
