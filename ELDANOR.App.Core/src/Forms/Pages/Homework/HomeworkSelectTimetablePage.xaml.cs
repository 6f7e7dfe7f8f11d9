/*
 * Lets the user pick a timetable entry for new homework. The selected entry initializes a resolved
 * update page, which is pushed before this page is removed from the stack.
 */
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels.Homework;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Homework
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeworkSelectTimetablePage
    {
        private readonly IResolver resolver;

        public HomeworkSelectTimetablePage(IResolver resolver)
        {
            this.resolver = resolver;
            this.InitializeComponent();

            this.BindingContext = resolver.Get<HomeworkSelectTimetableViewModel>();
        }

        public HomeworkSelectTimetableViewModel ViewModel => this.BindingContext as HomeworkSelectTimetableViewModel;

        private async void CalendarView_OnItemSelected(object sender, IBaseTimetable e)
        {
            // Assumes each selected entry implements IHomeworkTimetable; any other entry makes the
            // cast throw.
            var item = (IHomeworkTimetable)e;
            var page = this.resolver.Get<HomeworkUpdatePage>();
            page.ViewModel.Init(item);

            await this.Navigation.PushAsync(page);
            // Removing this page after the push means going back from the update page skips the
            // selection step.
            this.Navigation.RemovePage(this);
        }
    }
}
