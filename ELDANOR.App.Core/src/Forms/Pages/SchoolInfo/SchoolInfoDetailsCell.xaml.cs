/*
 * Shows one school info detail and, when tapped, opens its view model's link through the platform
 * launcher.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace ELDANOR.App.Core.Forms.Pages.SchoolInfo
{
	public partial class SchoolInfoDetailsCell : Xamarin.Forms.ContentView
	{
		public SchoolInfoDetailsCell ()
		{
			InitializeComponent ();
		}

		void View_OnTapped(System.Object sender, System.EventArgs e)
        {
			// Needs the binding context to be a SchoolInfoDetailCell whose Uri is an absolute URI
			// string.
			Xamarin.Essentials.Launcher.OpenAsync(new System.Uri(ViewModel.Uri));
        }

		/// <summary>
		/// Null when the binding context is unset or of another type.
		/// </summary>
		public ELDANOR.App.Core.ViewModels.SchoolInfo.SchoolInfoDetailCell ViewModel => BindingContext as ELDANOR.App.Core.ViewModels.SchoolInfo.SchoolInfoDetailCell;
	}
}
