using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A card in the theme's card colour: an optional Title view above the Control view. Content
    /// written directly inside the card in XAML is the Control. Padding is the space kept around
    /// the card (8 unless set).
    /// </summary>
    [ContentProperty(nameof(Control))]
    public class CardView : ContentView
    {
        /// <summary>
        /// The title row is hidden while no Title is set, so a card without one starts with its
        /// Control.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(View), typeof(CardView),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var card = (CardView)bindable;
                card.titleHost.Content = (View)newValue;
                card.titleHost.IsVisible = newValue != null;
            });

        public static readonly BindableProperty ControlProperty = BindableProperty.Create(nameof(Control), typeof(View), typeof(CardView),
            propertyChanged: (bindable, oldValue, newValue) => ((CardView)bindable).controlHost.Content = (View)newValue);

        private readonly ContentView titleHost;
        private readonly ContentView controlHost;

        public CardView()
        {
            Padding = 8;

            titleHost = new ContentView
            {
                Padding = new Thickness(12, 10, 12, 6),
                IsVisible = false
            };
            controlHost = new ContentView();

            var card = new StackLayout
            {
                Spacing = 0,
                Children = { titleHost, controlHost }
            };
            // Follows the theme, so a theme change recolours cards that are already shown.
            card.SetDynamicResource(BackgroundColorProperty, "ThemeCard");

            Content = card;
        }

        public View Title
        {
            get => (View)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public View Control
        {
            get => (View)GetValue(ControlProperty);
            set => SetValue(ControlProperty, value);
        }
    }
}
