/*
 * Bindable string Header property for a grade header view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Grades.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GradeHeaderView : ContentView
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(string), typeof(GradeHeaderView));

        public GradeHeaderView()
        {
            InitializeComponent();
        }

        public string Header
        {
            get => (string) GetValue(HeaderProperty);
            set
            {
                // Equal values return early, so no redundant SetValue or extra PropertyChanged is
                // raised; string.Equals accepts null on either side.
                if (string.Equals(Header, value)) return;

                SetValue(HeaderProperty, value);
                OnPropertyChanged();
            }
        }
    }
}
