/*
 * A list cell for an education item that rotates an arrow image to match the item's expanded
 * state, animates the arrow before flipping that state on a toggle tap, and forwards plain cell
 * taps to listeners.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.ViewModels.SchoolInfo;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.SchoolInfo
{
	public partial class SchoolInfoEducationCell : ViewCell
	{
		public SchoolInfoEducationCell()
		{
			InitializeComponent();
		}

		public SchoolInfoCellItem<EducationViewModel> ViewModel => BindingContext as SchoolInfoCellItem<EducationViewModel>;

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// Fix wtf image doesnt update
			if (Device.RuntimePlatform == Device.iOS)
			{
				// Passing through another value makes the tint change twice, so iOS applies it
				// again.
				var tint = ImgToggle.TintColor;
				ImgToggle.TintColor = Color.Transparent;
				ImgToggle.TintColor = tint;
			}

			if (ViewModel == null) return;
			ImgToggle.Rotation = ViewModel.Expanded ? -180 : 0;
		}

		private async void GridToggle_Tapped(object sender, EventArgs e)
		{
			// The disabled grid drops taps while an animation runs.
			if (!GridToggle.IsEnabled || ViewModel == null) return;
			GridToggle.IsEnabled = false;

			// The target uses the state before toggling: a collapsed item turns to -180.
			await ImgToggle.RotateTo(!ViewModel.Expanded ? -180 : 0, 150, Easing.CubicInOut);
			await Task.Delay(100);

			GridToggle.IsEnabled = true;
			ViewModel.ToggleExpand();
		}

		public event EventHandler ItemTapped;
		private void Cell_Tapped(object sender, EventArgs e)
		{
			ItemTapped?.Invoke(sender, e);
		}
	}
}
