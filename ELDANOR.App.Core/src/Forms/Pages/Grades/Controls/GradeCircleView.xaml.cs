/*
 * Draws a black, anti-aliased circle outline on a SkiaSharp canvas and exposes a bindable string
 * Value. Each binding-context change asks the canvas to repaint, and Android gets a second request
 * 100 ms later. The paint handler fits the circle to the smaller side of the surface. Its stroke
 * width scales with the IScreenInfo density factor.
 */
using System.Threading.Tasks;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using ELDANOR.App.Core.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace ELDANOR.App.Core.Forms.Pages.Grades.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GradeCircleView : ContentView
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(string), typeof(GradeCircleView));

        public GradeCircleView()
        {
            InitializeComponent();
        }

        public string Value
        {
            get => (string) GetValue(ValueProperty);
            set
            {
                // Equal values return early, so no redundant SetValue or extra PropertyChanged is
                // raised; string.Equals accepts null on either side.
                if (string.Equals(Value, value)) return;

                SetValue(ValueProperty, value);
                OnPropertyChanged();
            }
        }

        protected override async void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            Canvas.InvalidateSurface();

            //This is hacky and only needed on Android
            if (Device.RuntimePlatform == Device.Android)
            {
                await Task.Delay(100);
                Canvas.InvalidateSurface();
            }
        }
        
        void SKCanvasView_OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var info = e.Info;
            float min = System.Math.Min(info.Width, info.Height);
            var centerX = info.Width / 2f;
            var centerY = info.Height / 2f;
            var canvas = e.Surface.Canvas;

            // Clearing first stops a circle from an earlier, differently sized frame from staying
            // visible.
            canvas.Clear();

            // Scale is read on every paint, so the stroke grows with screen density.
            IScreenInfo screenInfo = DependencyService.Get<IScreenInfo>();
            float strokeWidth = 2*screenInfo.Scale;

            var borderPaint = new SKPaint
            {
                Color = Color.Black.ToSKColor(),
                IsAntialias = true,
                StrokeWidth = strokeWidth * 0.8f,
                Style = SKPaintStyle.Stroke
            };

            // For a 200x150 surface with Scale 2, min is 150, strokeWidth 4 and radius 71, so the
            // 3.2-wide stroke ends at 72.6, inside the 75 half-height.
            canvas.DrawCircle(centerX, centerY, min / 2 - strokeWidth, borderPaint);
        }
    }
}
