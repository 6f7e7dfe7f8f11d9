/*
 * Resource dictionary of styles defined in compiled XAML, which InitializeComponent loads into it
 * when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StylesLight : ResourceDictionary
    {
        public StylesLight()
        {
            InitializeComponent();
        }
    }
}
