/*
 * Code-behind for a list cell built from its compiled XAML layout, which it reads through its
 * binding context as a push types view model.
 */
using System.CodeDom.Compiler;
using ELDANOR.App.Core.ViewModels.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPushTypeCell : ViewCell
    {
        public SettingsPushTypeCell()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Yields null when the binding context is unset or of another type.
        /// </summary>
        private PushTypesViewModel MyViewModel => BindingContext as PushTypesViewModel;

        void ItemToggled(object sender, ToggledEventArgs e)
        {
        }
    }
}
