/*
 * A Xamarin.Forms content view whose layout is defined in its XAML markup.
 */
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.SmsLog
{
    public partial class SmsLogItemDetailCell : ContentView
    {
        public SmsLogItemDetailCell()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
