/*
 * Builds the expandable department row for the school info list: the cell keeps a toggle arrow's
 * rotation in step with its item's expanded state, and a converter indents education rows by
 * level. On a binding context change the arrow snaps to its angle without animation; a tap
 * animates it, holds the tap target disabled, then flips the item's expansion.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.ViewModels.SchoolInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SchoolInfo
{
	public class LevelToMarginConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null or non-education value yields a null level and falls to the default margin;
			// only level 1 indents further, to 30.
			switch ((value as SchoolInfoCellItem<EducationViewModel>)?.GetLevel())
			{
				case 0:
					return new Thickness(10, 5);
				case 1:
					return new Thickness(30, 5);
				default:
					return new Thickness(10, 5);
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// Only one-way binding is supported.
			throw new InvalidOperationException();
		}
	}


	public partial class SchoolInfoDepartmentCell : ViewCell
	{
		public SchoolInfoCellItem<DepartmentViewModel> ViewModel => BindingContext as SchoolInfoCellItem<DepartmentViewModel>;


		public SchoolInfoDepartmentCell()
		{
			InitializeComponent();
		}


		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			if (ViewModel == null)
				ImgToggle.Rotation = 0;
			else
				ImgToggle.Rotation = ViewModel.Expanded ? -180 : 0;
		}


		async void GridToggle_Tapped(object sender, EventArgs e)
		{
			if (GridToggle.IsEnabled == false || ViewModel == null)
				return;

			GridToggle.IsEnabled = false;
			// The angle is read before ToggleExpand runs, so an expanded item rotates to 0 and a
			// collapsed one to -180.
			await ImgToggle.RotateTo(ViewModel.Expanded ? 0 : -180, 150, Easing.CubicInOut);
			await Task.Delay(100);
			GridToggle.IsEnabled = true;
			// The expansion changes only after the animation and the 100 ms pause have finished.
			ViewModel.ToggleExpand();
		}
	}
}
