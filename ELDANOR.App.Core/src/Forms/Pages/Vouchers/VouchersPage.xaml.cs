/*
 * Vouchers page built from compiled XAML, whose bindings read from a VouchersViewModel that the
 * injected resolver supplies.
 */
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Vouchers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Vouchers
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VouchersPage : BaseContentPage
	{
		public VouchersPage(IResolver resolver)
		{
			InitializeComponent ();
            BindingContext = resolver.Get<VouchersViewModel>();
        }
	}
}
