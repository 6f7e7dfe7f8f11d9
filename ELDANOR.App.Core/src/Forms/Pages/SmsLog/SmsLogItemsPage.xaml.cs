/*
 * Xamarin.Forms page code-behind whose layout, declared in XAML, is loaded on construction.
 */
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsLog
{
    public partial class SmsLogItemsPage : BaseContentPage
    {
        public SmsLogItemsPage()
        {
            // Loads the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
