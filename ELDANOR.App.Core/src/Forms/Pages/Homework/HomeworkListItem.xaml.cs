using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Homework
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeworkListItem : ContentView
    {
        public HomeworkListItem()
        {
            // DateTimeToEldanorDateString must be a reachable resource; bindings use the
            // inherited BindingContext.
            InitializeComponent();
        }
    }
}
