using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A one-unit grey divider across the full width, in the colour of the app's other dividers.
    /// </summary>
    public class Line : ContentView
    {
        public Line()
        {
            HeightRequest = 1;
            HorizontalOptions = LayoutOptions.Fill;
            BackgroundColor = Color.FromHex("#DDDDDD");
        }
    }
}
