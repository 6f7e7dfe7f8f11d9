/*
 * A timetable list cell whose layout comes from its XAML; after each binding-context change, on
 * iOS, it re-applies the tint colors of three images.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Controls.Timetable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimetableCell : ViewCell
    {
        public TimetableCell()
        {
            InitializeComponent();
        }

        #region Workaround for iOS: doesnt apply tintcolor until screen is clicked

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // On other platforms this block is skipped and the tints are left as they are.
            if (Device.RuntimePlatform.Equals(Device.iOS))
            {
                var colorVerified = ImgBook.TintColor;
                // Setting the same color again would not count as a change, so a different value
                // goes first and the original color is then applied anew.
                ImgBook.TintColor = Color.Transparent;
                ImgBook.TintColor = colorVerified;

                colorVerified = ImgVerified.TintColor;
                ImgVerified.TintColor = Color.Transparent;
                ImgVerified.TintColor = colorVerified;

                var colorAbsent = ImgAbsent.TintColor;
                ImgAbsent.TintColor = Color.Transparent;
                ImgAbsent.TintColor = colorAbsent;
            }
        }

        #endregion
    }
}
