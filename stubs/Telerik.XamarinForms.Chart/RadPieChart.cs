// Stand-in for Telerik UI for Xamarin's RadPieChart (commercial, not served here): a pie chart
// whose series take the chart's binding context.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
    public class RadPieChart : View
    {
        public static readonly BindableProperty PaletteProperty =
            BindableProperty.Create(nameof(Palette), typeof(ChartPalette), typeof(RadPieChart));

        public RadPieChart()
        {
            Series.CollectionChanged += OnSeriesChanged;
        }

        public ChartPalette Palette
        {
            get => (ChartPalette)GetValue(PaletteProperty);
            set => SetValue(PaletteProperty, value);
        }

        public ObservableCollection<PieSeries> Series { get; } = new ObservableCollection<PieSeries>();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var series in Series)
            {
                SetInheritedBindingContext(series, BindingContext);
            }
        }

        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }

            foreach (PieSeries series in e.NewItems)
            {
                SetInheritedBindingContext(series, BindingContext);
            }
        }
    }
}
