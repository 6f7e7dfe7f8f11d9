using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A card that holds only a Title view, as a heading above a list of cards; it is spaced and
    /// coloured like CardView's title row.
    /// </summary>
    public class CardHeader : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(View), typeof(CardHeader),
            propertyChanged: (bindable, oldValue, newValue) => ((CardHeader)bindable).titleHost.Content = (View)newValue);

        private readonly ContentView titleHost;

        public CardHeader()
        {
            Padding = 8;

            titleHost = new ContentView
            {
                Padding = new Thickness(12, 10)
            };
            titleHost.SetDynamicResource(BackgroundColorProperty, "ThemeCard");

            Content = titleHost;
        }

        public View Title
        {
            get => (View)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
    }
}
