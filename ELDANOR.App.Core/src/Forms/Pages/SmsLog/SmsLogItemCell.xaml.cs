/*
 * A content view with compiled XAML whose constructor only loads its markup layout.
 */
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsLog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsLogItemCell : ContentView
    {
        public SmsLogItemCell()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
