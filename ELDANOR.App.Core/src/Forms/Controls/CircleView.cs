using System;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A filled dot in Color, 16 across unless sized otherwise, e.g. an absence status colour. The
    /// dot fills the view inside its Padding and stays round at any size.
    /// </summary>
    public class CircleView : ContentView
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(CircleView), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((CircleView)bindable).circle.Color = (Color)newValue);

        private readonly BoxView circle;

        public CircleView()
        {
            WidthRequest = 16;
            HeightRequest = 16;

            circle = new BoxView();
            // The radius is half the shorter side, so a view that is not square still gets a
            // round dot.
            circle.SizeChanged += (s, e) => circle.CornerRadius = Math.Min(circle.Width, circle.Height) / 2;

            Content = circle;
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
    }
}
