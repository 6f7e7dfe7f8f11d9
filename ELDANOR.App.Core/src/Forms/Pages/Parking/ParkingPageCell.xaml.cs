/*
 * A list cell whose layout is defined in its compiled XAML; the constructor only builds that
 * layout.
 */
using ELDANOR.App.Core.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Parking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParkingPageCell : ViewCell
    {
        public ParkingPageCell()
        {
            InitializeComponent();
        }
    }
}
