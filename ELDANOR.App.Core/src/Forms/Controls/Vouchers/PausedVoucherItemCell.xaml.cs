/*
 * A Xamarin.Forms ViewCell whose layout is defined entirely by its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Controls.Vouchers
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PausedVoucherItemCell : ViewCell
	{
		public PausedVoucherItemCell ()
		{
			// Builds the XAML-declared views; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
