/*
 * Code-behind whose constructor only loads the page's XAML-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Test
{
    public partial class TestPage : BaseContentPage
    {
        public TestPage()
        {
            InitializeComponent();
        }
    }
}
