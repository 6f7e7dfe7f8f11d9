/*
 * Resource dictionary whose styles are defined in its compiled XAML and loaded when it is
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StylesDark : ResourceDictionary
    {
        public StylesDark()
        {
            InitializeComponent();
        }
    }
}
