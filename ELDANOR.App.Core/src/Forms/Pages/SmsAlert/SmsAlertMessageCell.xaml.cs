using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsAlert
{
    /// <summary>
    /// Class that represents Sms item template in a list
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsAlertMessageCell : ViewCell
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SmsAlertMessageCell()
        {
            // Builds the title and message labels from the XAML; without it the cell has no view.
            InitializeComponent();
        }
    }
}
