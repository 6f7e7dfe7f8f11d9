/*
 * Shows a list of education entries; tapping one clears the list's selection, logs an analytics
 * event with no properties and pushes a details page bound to that entry's item.
 */
using System;
using System.Collections.Generic;
using ELDANOR.App.Core.Forms.Extensions;
using ELDANOR.App.Core.ViewModels.SchoolInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SchoolInfo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchoolInfoEducationsPage : BaseContentPage
    {
        public SchoolInfoEducationsPage()
        {
            InitializeComponent();
        }

        private async void LstEducations_OnItemTapped(object sender, EventArgs eventArgs)
        {
            // A tap whose sender's binding context is not this cell item type is ignored, with
            // nothing logged and no navigation.
            if (!((sender as BindableObject)?.BindingContext is SchoolInfoCellItem<EducationViewModel> bindingContext))
            {
                return;
            }

            this.LstEducations.SelectedItem = null;
            EldanorApp.LogAnalytic("SchoolInfoEducations Item selected", new Dictionary<string, string>());

            var schoolInfoDetailsPage = new SchoolInfoDetailsPage {BindingContext = bindingContext.Item};

            await this.Navigation.PushAsync(schoolInfoDetailsPage);
        }
    }
}
