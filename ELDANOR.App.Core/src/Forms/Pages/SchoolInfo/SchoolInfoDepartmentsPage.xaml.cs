/*
 * Code-behind for a Xamarin.Forms department list: tapping a row clears its selection, logs an
 * analytics event and opens a details page for that department.
 */
using System;
using System.Collections.Generic;
using ELDANOR.App.Core.ViewModels.SchoolInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SchoolInfo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchoolInfoDepartmentsPage
    {
        public SchoolInfoDepartmentsPage()
        {
            InitializeComponent();
        }

        private async void LstDepartments_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Taps on rows of any other type are ignored.
            if (!(e.Item is SchoolInfoCellItem<DepartmentViewModel> item))
                return;
            
            // Clearing the selection removes the row highlight.
            LstDepartments.SelectedItem = null;

            EldanorApp.LogAnalytic("SchoolInfoDepartments Item selected", new Dictionary<string, string>());
            // The details page binds to the wrapped department, not to the cell wrapper.
            await Navigation.PushAsync(new SchoolInfoDetailsPage { BindingContext = item.Item }, true);
        }
    }
}
