// Stand-in for Telerik UI for Xamarin's PieSeries (commercial, not served here): the slices of a
// pie chart, one per item of ItemsSource, sized by the item property that ValueBinding names.
using System.Collections;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
    public class PieSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(PieSeries));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// The name of the item property that holds a slice's value.
        /// </summary>
        public string ValueBinding { get; set; }
    }
}
