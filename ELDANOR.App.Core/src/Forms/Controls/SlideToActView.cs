using System;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A slider that confirms an action: the Thumb is dragged along the TrackBar, and letting go
    /// at the far end raises SlideCompleted. Let go anywhere else, or after completing, the thumb
    /// slides back to the start.
    /// </summary>
    public class SlideToActView : ContentView
    {
        public static readonly BindableProperty ThumbProperty = BindableProperty.Create(nameof(Thumb), typeof(View), typeof(SlideToActView),
            propertyChanged: (bindable, oldValue, newValue) => ((SlideToActView)bindable).thumbHost.Content = (View)newValue);

        public static readonly BindableProperty TrackBarProperty = BindableProperty.Create(nameof(TrackBar), typeof(View), typeof(SlideToActView),
            propertyChanged: (bindable, oldValue, newValue) => ((SlideToActView)bindable).trackHost.Content = (View)newValue);

        private readonly ContentView thumbHost;
        private readonly ContentView trackHost;

        public event EventHandler SlideCompleted;

        public SlideToActView()
        {
            trackHost = new ContentView();
            thumbHost = new ContentView();

            var pan = new PanGestureRecognizer();
            pan.PanUpdated += Thumb_PanUpdated;
            thumbHost.GestureRecognizers.Add(pan);

            // The track fills the view; the thumb keeps its own size at the left, centred in
            // height, and is drawn above the track.
            var layout = new AbsoluteLayout();
            AbsoluteLayout.SetLayoutBounds(trackHost, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(trackHost, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(thumbHost, new Rectangle(0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(thumbHost, AbsoluteLayoutFlags.PositionProportional);
            layout.Children.Add(trackHost);
            layout.Children.Add(thumbHost);

            Content = layout;
        }

        public View Thumb
        {
            get => (View)GetValue(ThumbProperty);
            set => SetValue(ThumbProperty, value);
        }

        public View TrackBar
        {
            get => (View)GetValue(TrackBarProperty);
            set => SetValue(TrackBarProperty, value);
        }

        /// <summary>
        /// How far the thumb can travel: from the start to where its right edge meets the end of
        /// the track.
        /// </summary>
        private double SlideLength => Math.Max(0, Width - Padding.HorizontalThickness - thumbHost.Width);

        private async void Thumb_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    // The thumb follows the finger but never leaves the track.
                    thumbHost.TranslationX = Math.Max(0, Math.Min(e.TotalX, SlideLength));
                    break;

                case GestureStatus.Completed:
                case GestureStatus.Canceled:
                    // The last position counts, as a completed pan reports no distance of its own.
                    if (e.StatusType == GestureStatus.Completed && SlideLength > 0 && thumbHost.TranslationX >= SlideLength)
                    {
                        SlideCompleted?.Invoke(this, EventArgs.Empty);
                    }

                    await thumbHost.TranslateTo(0, 0, 250, Easing.CubicOut);
                    break;
            }
        }
    }
}
