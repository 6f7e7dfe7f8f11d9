/*
 * Xamarin.Forms page for editing homework: the constructor resolves a HomeworkUpdateViewModel as
 * binding context, appearing moves focus to the edit field, and the save button asks the view
 * model to update and closes the page on success.
 */
using System;
using ELDANOR.App.Core.Forms.Pages;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Homework;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Homework
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeworkUpdatePage : BaseContentPage
    {
        public HomeworkUpdatePage(IResolver resolver)
        {
            InitializeComponent();
            
            BindingContext = resolver.Get<HomeworkUpdateViewModel>();
        }

        /// <summary>
        /// Yields null if BindingContext is later replaced by anything other than a
        /// HomeworkUpdateViewModel.
        /// </summary>
        public HomeworkUpdateViewModel ViewModel => BindingContext as HomeworkUpdateViewModel;
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Focus is requested half a second after appearing, not immediately.
            await System.Threading.Tasks.Task.Delay(500); 
            TxtEdit.Focus();
        }
        async void BtnSave_OnClicked(object sender, EventArgs e)
        {
            // Clicks are ignored while the view model hides saving.
            if (!ViewModel.ShowSave)
                return;

            // On a false result the page stays open.
            if (await ViewModel.UpdateHomework()) {
                await Navigation.PopAsync(true);
            }
        }
    }
}
