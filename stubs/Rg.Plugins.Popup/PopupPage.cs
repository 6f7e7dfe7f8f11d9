// Stand-in for the Rg.Plugins.Popup package (not served here): a page shown above the current
// screen through PopupNavigation rather than the page stack.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>
        /// How a phone moves the popup in and out; kept for the record, nothing is animated here.
        /// </summary>
        public MoveAnimation Animation { get; set; }

        /// <summary>
        /// Back on an open popup closes it unless a page overrides this and returns true.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
