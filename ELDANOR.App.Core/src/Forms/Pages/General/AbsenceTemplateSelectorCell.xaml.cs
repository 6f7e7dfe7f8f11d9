/*
 * Code-behind for a list cell defined in compiled XAML; its constructor only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.General
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbsenceTemplateSelectorCell : ViewCell
    {
        public AbsenceTemplateSelectorCell()
        {
            InitializeComponent();
        }
    }
}
